// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// A triangle of a mesh, by the indices of its three vertices.
    /// </summary>
    public class MeshTriangle
    {
        #region Variables
        private readonly uint[] mIndices;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MeshTriangle"/> class.
        /// </summary>
        /// <param name="first">The index of the first vertex.</param>
        /// <param name="second">The index of the second vertex.</param>
        /// <param name="third">The index of the third vertex.</param>
        public MeshTriangle(uint first, uint second, uint third)
        {
            mIndices = new[] { first, second, third };
        }

        #endregion

        #region Functions

        /// <summary>The vertex index of a corner.</summary>
        /// <param name="corner">The corner: 0, 1 or 2.</param>
        /// <returns>The vertex index.</returns>
        public uint get_Index(int corner)
        {
            return mIndices[corner];
        }

        #endregion
    }
}
