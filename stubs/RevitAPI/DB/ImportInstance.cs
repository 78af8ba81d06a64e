// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// An instance of imported geometry.
    /// </summary>
    public class ImportInstance : Instance
    {
    }
}
