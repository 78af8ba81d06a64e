// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    using System.Collections;

    /// <summary>
    /// Walks edge loops one at a time.
    /// </summary>
    public class EdgeArrayArrayIterator : ArrayIterator
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EdgeArrayArrayIterator"/> class.
        /// </summary>
        /// <param name="enumerator">The enumerator of the edge loops.</param>
        public EdgeArrayArrayIterator(IEnumerator enumerator)
            : base(enumerator)
        {
        }

        #endregion
    }
}
