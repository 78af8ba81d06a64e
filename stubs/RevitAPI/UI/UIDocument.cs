// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.UI
{
    using Autodesk.Revit.DB;

    /// <summary>
    /// An open document with its selection.
    /// </summary>
    public class UIDocument
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UIDocument"/> class.
        /// </summary>
        /// <param name="application">The application the document is open in.</param>
        /// <param name="document">The document.</param>
        public UIDocument(UIApplication application, Document document)
        {
            Application = application;
            Document = document;
            Selection = new Selection.Selection();
        }

        #endregion

        #region Properties

        /// <summary>Gets the application.</summary>
        public UIApplication Application { get; private set; }

        /// <summary>Gets the document.</summary>
        public Document Document { get; private set; }

        /// <summary>Gets the selection.</summary>
        public Selection.Selection Selection { get; private set; }

        #endregion
    }
}
