namespace AC.Shared.Geometry.SolidModel
{
    using System;

    /// <summary>
    /// A face of a shell: a surface bounded by loops.
    /// </summary>
    [Serializable]
    public class Face
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Face"/> class.
        /// </summary>
        /// <param name="surface">The surface of the face, or null.</param>
        /// <param name="loops">The loops that bound the face.</param>
        public Face(Surface surface, Loop[] loops)
        {
            Surface = surface;
            Loops = loops;
        }
        #endregion //Constructors

        #region Properties
        /// <summary>
        /// Gets the surface of the face, or null.
        /// </summary>
        public Surface Surface { get; private set; }

        /// <summary>
        /// Gets the loops that bound the face.
        /// </summary>
        public Loop[] Loops { get; private set; }
        #endregion //Properties
    }
}
