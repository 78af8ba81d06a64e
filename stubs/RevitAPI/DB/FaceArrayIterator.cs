// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    using System.Collections;

    /// <summary>
    /// Walks faces one at a time.
    /// </summary>
    public class FaceArrayIterator : ArrayIterator
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FaceArrayIterator"/> class.
        /// </summary>
        /// <param name="enumerator">The enumerator of the faces.</param>
        public FaceArrayIterator(IEnumerator enumerator)
            : base(enumerator)
        {
        }

        #endregion
    }
}
