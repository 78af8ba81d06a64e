// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// An extrusion form.
    /// </summary>
    public class Extrusion : Element
    {
    }
}
