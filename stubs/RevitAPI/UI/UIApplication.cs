// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.UI
{
    /// <summary>
    /// The host application as the user interface sees it.
    /// </summary>
    public class UIApplication
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UIApplication"/> class.
        /// </summary>
        public UIApplication()
        {
            Application = new ApplicationServices.Application();
        }

        #endregion

        #region Properties

        /// <summary>Gets the application.</summary>
        public ApplicationServices.Application Application { get; private set; }

        /// <summary>Gets or sets the open document the user works in.</summary>
        public UIDocument ActiveUIDocument { get; set; }

        #endregion
    }
}
