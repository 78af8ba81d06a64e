// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// A family of types.
    /// </summary>
    public class Family : Element
    {
    }
}
