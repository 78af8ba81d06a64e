// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    using System;

    /// <summary>
    /// A solid bounded by faces.
    /// </summary>
    public class Solid : GeometryObject, IDisposable
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Solid"/> class.
        /// </summary>
        /// <param name="faces">The faces.</param>
        public Solid(params Face[] faces)
        {
            Faces = new FaceArray();
            Faces.AddRange(faces);
        }

        #endregion

        #region Properties

        /// <summary>Gets the faces.</summary>
        public FaceArray Faces { get; private set; }

        #endregion

        #region Functions

        /// <summary>Releases nothing: the solid holds no unmanaged data.</summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
