// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    /// <summary>
    /// Creates new objects of the API.
    /// </summary>
    public class Application
    {
        #region Functions

        /// <summary>New geometry options.</summary>
        /// <returns>The options.</returns>
        public Options NewGeometryOptions()
        {
            return new Options();
        }

        #endregion
    }
}
