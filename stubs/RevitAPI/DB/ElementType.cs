// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// The type of other elements; a collector can leave element types out.
    /// </summary>
    public class ElementType : Element
    {
    }
}
