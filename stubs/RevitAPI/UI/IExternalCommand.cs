// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.UI
{
    using Autodesk.Revit.DB;

    /// <summary>
    /// A command that the host runs.
    /// </summary>
    public interface IExternalCommand
    {
        /// <summary>
        /// Runs the command.
        /// </summary>
        /// <param name="commandData">What the host hands to the command.</param>
        /// <param name="message">A message back to the user.</param>
        /// <param name="elements">Elements to show to the user.</param>
        /// <returns>The result.</returns>
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }
}
