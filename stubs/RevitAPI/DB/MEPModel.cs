// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// The MEP part of a family instance.
    /// </summary>
    public class MEPModel
    {
        #region Properties

        /// <summary>Gets or sets the connector manager, or null.</summary>
        public ConnectorManager ConnectorManager { get; set; }

        #endregion
    }
}
