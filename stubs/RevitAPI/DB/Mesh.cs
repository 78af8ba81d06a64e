// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A triangle mesh.
    /// </summary>
    public class Mesh : GeometryObject, IDisposable
    {
        #region Variables
        private readonly IList<MeshTriangle> mTriangles;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Mesh"/> class.
        /// </summary>
        /// <param name="vertices">The vertices.</param>
        /// <param name="triangles">The triangles, by vertex index.</param>
        public Mesh(IList<XYZ> vertices, IList<MeshTriangle> triangles)
        {
            Vertices = vertices;
            mTriangles = triangles;
        }

        #endregion

        #region Properties

        /// <summary>Gets the vertices.</summary>
        public IList<XYZ> Vertices { get; private set; }

        /// <summary>Gets the number of triangles.</summary>
        public int NumTriangles
        {
            get
            {
                return mTriangles.Count;
            }
        }

        #endregion

        #region Functions

        /// <summary>A triangle of the mesh.</summary>
        /// <param name="index">The index of the triangle.</param>
        /// <returns>The triangle.</returns>
        public MeshTriangle get_Triangle(int index)
        {
            return mTriangles[index];
        }

        /// <summary>Releases nothing: the mesh holds no unmanaged data.</summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
