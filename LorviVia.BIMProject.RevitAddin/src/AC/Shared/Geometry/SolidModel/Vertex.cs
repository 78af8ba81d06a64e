namespace AC.Shared.Geometry.SolidModel
{
    using System;

    /// <summary>
    /// A vertex of the boundary.
    /// </summary>
    [Serializable]
    public class Vertex
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Vertex"/> class.
        /// </summary>
        /// <param name="position">The position of the vertex.</param>
        public Vertex(Vector3 position)
        {
            Position = position;
        }
        #endregion //Constructors

        #region Properties
        /// <summary>
        /// Gets the position of the vertex.
        /// </summary>
        public Vector3 Position { get; private set; }
        #endregion //Properties
    }
}
