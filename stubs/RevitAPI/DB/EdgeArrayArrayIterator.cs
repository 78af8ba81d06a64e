// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    using System.Collections;

    /// <summary>
    /// Walks edge loops one at a time.
    /// </summary>
    public class EdgeArrayArrayIterator
    {
        #region Variables
        private readonly IEnumerator mEnumerator;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EdgeArrayArrayIterator"/> class.
        /// </summary>
        /// <param name="enumerator">The enumerator of the edge loops.</param>
        public EdgeArrayArrayIterator(IEnumerator enumerator)
        {
            mEnumerator = enumerator;
        }

        #endregion

        #region Properties

        /// <summary>Gets the current item.</summary>
        public object Current
        {
            get
            {
                return mEnumerator.Current;
            }
        }

        #endregion

        #region Functions

        /// <summary>Moves to the next item.</summary>
        /// <returns>False when there is none.</returns>
        public bool MoveNext()
        {
            return mEnumerator.MoveNext();
        }

        #endregion
    }
}
