// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.UI
{
    /// <summary>
    /// What the host hands to an external command.
    /// </summary>
    public class ExternalCommandData
    {
        #region Properties

        /// <summary>Gets or sets the application.</summary>
        public UIApplication Application { get; set; }

        #endregion
    }
}
