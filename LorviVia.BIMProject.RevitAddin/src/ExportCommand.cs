namespace LorviVia.BIMProject.RevitAddin
{
    using System.IO;

    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;

    /// <summary>
    /// The command Revit runs from the add-in's manifest: exports the active document, or its
    /// selection, to a BIM review file beside the model.
    /// </summary>
    [Transaction(TransactionMode.ReadOnly)]
    public sealed class ExportCommand : IExternalCommand
    {
        #region Constants
        /// <summary>
        /// The extension of the BIM review file.
        /// </summary>
        public const string FileExtension = ".bimreview";
        #endregion //Constants

        #region Functions
        /// <summary>
        /// Exports on the agent's worker thread and waits for it to finish.
        /// </summary>
        /// <param name="commandData">What Revit hands to the command.</param>
        /// <param name="message">A message back to the user.</param>
        /// <param name="elements">Elements to show to the user.</param>
        /// <returns>Succeeded, or Failed with the message when the export threw.</returns>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIDocument uiDocument = commandData.Application.ActiveUIDocument;
            string fileName = Path.ChangeExtension(uiDocument.Document.PathName, FileExtension);

            ExporterThreadAgent agent = new ExporterThreadAgent(uiDocument, fileName);
            agent.Start();
            agent.WaitForFinish();
            if (agent.Error != null)
            {
                message = agent.Error.Message;
                return Result.Failed;
            }

            return Result.Succeeded;
        }
        #endregion //Functions
    }
}
