// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB.Mechanical
{
    /// <summary>
    /// An MEP space.
    /// </summary>
    public class Space : Element
    {
    }
}
