// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// An element that hosts others, such as a wall, floor or roof.
    /// </summary>
    public class HostObject : Element
    {
    }
}
