// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB.Architecture
{
    /// <summary>
    /// A room.
    /// </summary>
    public class Room : Element
    {
    }
}
