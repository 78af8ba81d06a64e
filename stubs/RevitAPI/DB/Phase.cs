// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// A phase of the project.
    /// </summary>
    public class Phase : Element
    {
    }
}
