// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// A face of a solid, with the triangulation and edge loops it was given.
    /// </summary>
    public class Face
    {
        #region Properties

        /// <summary>Gets or sets the mesh handed back by Triangulate.</summary>
        public Mesh Triangulation { get; set; }

        /// <summary>Gets or sets the edge loops.</summary>
        public EdgeArrayArray EdgeLoops { get; set; }

        #endregion

        #region Functions

        /// <summary>The face as triangles.</summary>
        /// <returns>The mesh.</returns>
        public Mesh Triangulate()
        {
            return Triangulation;
        }

        #endregion
    }
}
