// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.Attributes
{
    /// <summary>
    /// How a command may change the document.
    /// </summary>
    public enum TransactionMode
    {
        /// <summary>The command only reads the document.</summary>
        ReadOnly
    }
}
