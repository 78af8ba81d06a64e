// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The edge loops of a face.
    /// </summary>
    public class EdgeArrayArray : List<EdgeArray>
    {
        #region Functions

        /// <summary>An iterator from the last loop to the first.</summary>
        /// <returns>The iterator.</returns>
        public EdgeArrayArrayIterator ReverseIterator()
        {
            return new EdgeArrayArrayIterator(Enumerable.Reverse(this).GetEnumerator());
        }

        #endregion
    }
}
