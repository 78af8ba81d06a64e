namespace AC.Shared.Geometry.SolidModel
{
    using System;

    /// <summary>
    /// A solid given by its boundary.
    /// </summary>
    [Serializable]
    public class BrepSolid : ISolid
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="BrepSolid"/> class.
        /// </summary>
        /// <param name="lump">The lump of the solid.</param>
        public BrepSolid(Lump lump)
        {
            Lump = lump;
        }
        #endregion //Constructors

        #region Properties
        /// <summary>
        /// Gets the lump of the solid.
        /// </summary>
        public Lump Lump { get; private set; }
        #endregion //Properties
    }
}
