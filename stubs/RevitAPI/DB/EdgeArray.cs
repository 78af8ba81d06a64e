// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    using System.Collections.Generic;

    /// <summary>
    /// The edges of one loop of a face.
    /// </summary>
    public class EdgeArray : List<Edge>
    {
        #region Functions

        /// <summary>An iterator from the first edge to the last.</summary>
        /// <returns>The iterator.</returns>
        public EdgeArrayIterator ForwardIterator()
        {
            return new EdgeArrayIterator(GetEnumerator());
        }

        #endregion
    }
}
