namespace AC.Shared.Geometry.SolidModel
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A solid given by its vertices and its faces, each face a list of vertex indices.
    /// </summary>
    [Serializable]
    public class FacetedSolid : ISolid
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="FacetedSolid"/> class.
        /// </summary>
        /// <param name="vertices">The vertices.</param>
        /// <param name="faces">The faces, by vertex index.</param>
        public FacetedSolid(List<Vector3> vertices, List<List<int>> faces)
        {
            Vertices = vertices;
            Faces = faces;
        }
        #endregion //Constructors

        #region Properties
        /// <summary>
        /// Gets the vertices.
        /// </summary>
        public List<Vector3> Vertices { get; private set; }

        /// <summary>
        /// Gets the faces, by vertex index.
        /// </summary>
        public List<List<int>> Faces { get; private set; }
        #endregion //Properties
    }
}
