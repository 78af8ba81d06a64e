// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.UI
{
    /// <summary>
    /// A set of elements handed to a command.
    /// </summary>
    public class ElementSet
    {
    }
}
