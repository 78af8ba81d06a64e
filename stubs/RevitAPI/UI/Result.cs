// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.UI
{
    /// <summary>
    /// The result of a command.
    /// </summary>
    public enum Result
    {
        /// <summary>The command succeeded.</summary>
        Succeeded,

        /// <summary>The command failed.</summary>
        Failed
    }
}
