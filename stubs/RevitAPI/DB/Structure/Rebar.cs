// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB.Structure
{
    /// <summary>
    /// A reinforcement bar.
    /// </summary>
    public class Rebar : Element
    {
    }
}
