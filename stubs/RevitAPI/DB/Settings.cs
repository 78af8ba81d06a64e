// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// The settings of a document.
    /// </summary>
    public class Settings
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Settings"/> class.
        /// </summary>
        public Settings()
        {
            Categories = new Categories();
        }

        #endregion

        #region Properties

        /// <summary>Gets the categories of the document.</summary>
        public Categories Categories { get; private set; }

        #endregion
    }
}
