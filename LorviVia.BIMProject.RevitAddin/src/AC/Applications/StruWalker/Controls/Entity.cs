namespace AC.Applications.StruWalker.Controls
{
    using System;
    using System.Drawing;

    using AC.Shared.Geometry;

    /// <summary>
    /// A shown part of a model: a body placed by a transform, with a colour and attributes.
    /// </summary>
    [Serializable]
    public class Entity : AttributedObject
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Entity"/> class, with no colour.
        /// </summary>
        /// <param name="model">The model it belongs to.</param>
        /// <param name="body">The body.</param>
        /// <param name="transform">The transform that places the body.</param>
        public Entity(StruWalkerModel model, Body body, Matrix4 transform)
            : this(model, body, transform, Color.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Entity"/> class.
        /// </summary>
        /// <param name="model">The model it belongs to.</param>
        /// <param name="body">The body.</param>
        /// <param name="transform">The transform that places the body.</param>
        /// <param name="displayColor">The colour.</param>
        public Entity(StruWalkerModel model, Body body, Matrix4 transform, Color displayColor)
            : base(model)
        {
            Body = body;
            Transform = transform;
            DisplayColor = displayColor;
        }
        #endregion //Constructors

        #region Enums
        /// <summary>
        /// How an entity is shown.
        /// </summary>
        [Flags]
        public enum DisplayFlag
        {
            /// <summary>
            /// Shown as a shaded shape.
            /// </summary>
            DisplayAsShape = 1
        }
        #endregion //Enums

        #region Properties
        /// <summary>
        /// Gets the body.
        /// </summary>
        public Body Body { get; private set; }

        /// <summary>
        /// Gets the transform that places the body.
        /// </summary>
        public Matrix4 Transform { get; private set; }

        /// <summary>
        /// Gets or sets the colour; empty when none was given.
        /// </summary>
        public Color DisplayColor { get; set; }

        /// <summary>
        /// Gets or sets how the entity is shown.
        /// </summary>
        public DisplayFlag DisplayFlags { get; set; }
        #endregion //Properties
    }
}
