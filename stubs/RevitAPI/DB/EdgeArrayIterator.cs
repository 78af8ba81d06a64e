// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    using System.Collections;

    /// <summary>
    /// Walks edges one at a time.
    /// </summary>
    public class EdgeArrayIterator : ArrayIterator
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EdgeArrayIterator"/> class.
        /// </summary>
        /// <param name="enumerator">The enumerator of the edges.</param>
        public EdgeArrayIterator(IEnumerator enumerator)
            : base(enumerator)
        {
        }

        #endregion
    }
}
