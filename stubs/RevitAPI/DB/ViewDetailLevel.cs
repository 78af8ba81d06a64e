// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// The detail level of geometry.
    /// </summary>
    public enum ViewDetailLevel
    {
        /// <summary>The finest detail.</summary>
        Fine
    }
}
