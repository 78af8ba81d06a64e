// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    using System.Collections.Generic;

    /// <summary>
    /// The faces of a solid.
    /// </summary>
    public class FaceArray : List<Face>
    {
        #region Properties

        /// <summary>Gets the number of faces.</summary>
        public int Size
        {
            get
            {
                return Count;
            }
        }

        #endregion

        #region Functions

        /// <summary>An iterator from the first face to the last.</summary>
        /// <returns>The iterator.</returns>
        public FaceArrayIterator ForwardIterator()
        {
            return new FaceArrayIterator(GetEnumerator());
        }

        #endregion
    }
}
