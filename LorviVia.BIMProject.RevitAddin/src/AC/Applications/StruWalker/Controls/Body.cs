namespace AC.Applications.StruWalker.Controls
{
    using System;

    using AC.Shared.Geometry.SolidModel;

    /// <summary>
    /// The geometry of an entity.
    /// </summary>
    [Serializable]
    public class Body
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Body"/> class.
        /// </summary>
        /// <param name="model">The model it belongs to.</param>
        /// <param name="solid">The solid.</param>
        public Body(StruWalkerModel model, ISolid solid)
        {
            Model = model;
            Solid = solid;
        }
        #endregion //Constructors

        #region Properties
        /// <summary>
        /// Gets the model it belongs to.
        /// </summary>
        public StruWalkerModel Model { get; private set; }

        /// <summary>
        /// Gets the solid.
        /// </summary>
        public ISolid Solid { get; private set; }
        #endregion //Properties
    }
}
