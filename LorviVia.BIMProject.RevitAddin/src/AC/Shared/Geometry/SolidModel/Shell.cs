namespace AC.Shared.Geometry.SolidModel
{
    using System;

    /// <summary>
    /// A closed set of faces.
    /// </summary>
    [Serializable]
    public class Shell
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Shell"/> class.
        /// </summary>
        /// <param name="faces">The faces of the shell.</param>
        public Shell(Face[] faces)
        {
            Faces = faces;
        }
        #endregion //Constructors

        #region Properties
        /// <summary>
        /// Gets the faces of the shell.
        /// </summary>
        public Face[] Faces { get; private set; }
        #endregion //Properties
    }
}
