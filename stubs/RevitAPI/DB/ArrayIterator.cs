// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    using System.Collections;

    /// <summary>
    /// Walks the items of an array one at a time: the common part of the array iterators.
    /// </summary>
    public abstract class ArrayIterator
    {
        #region Variables
        private readonly IEnumerator mEnumerator;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ArrayIterator"/> class.
        /// </summary>
        /// <param name="enumerator">The enumerator of the items.</param>
        protected ArrayIterator(IEnumerator enumerator)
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
