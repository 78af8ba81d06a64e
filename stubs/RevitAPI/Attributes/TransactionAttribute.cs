// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.Attributes
{
    using System;

    /// <summary>
    /// Tells the host how a command may change the document.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TransactionAttribute"/> class.
        /// </summary>
        /// <param name="mode">The transaction mode.</param>
        public TransactionAttribute(TransactionMode mode)
        {
            Mode = mode;
        }

        #endregion

        #region Properties

        /// <summary>Gets the transaction mode.</summary>
        public TransactionMode Mode { get; private set; }

        #endregion
    }
}
