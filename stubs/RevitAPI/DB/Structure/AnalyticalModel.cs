// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB.Structure
{
    /// <summary>
    /// The analytical model of a structural element.
    /// </summary>
    public class AnalyticalModel : Element
    {
    }
}
