namespace Tests.RevitAddin
{
    using System.IO;
    using System.Linq;

    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;

    using LorviVia.BIMProject.RevitAddin;

    using Xunit;

    /// <summary>
    /// The export's worker thread and its progress.
    /// </summary>
    public class ExporterThreadAgentTests
    {
        #region Tests
        /// <summary>
        /// Waiting returns at once when no thread runs, and an agent can start again after its
        /// thread ended.
        /// </summary>
        [Fact]
        public void WaitReturnsWhenNoThreadRuns()
        {
            UIApplication application = Export.NewApplication("Idle");
            string fileName = Path.ChangeExtension(application.ActiveUIDocument.Document.PathName, ExportCommand.FileExtension);
            ExporterThreadAgent agent = new ExporterThreadAgent(application.ActiveUIDocument, fileName);
            agent.WaitForFinish();
            Assert.False(agent.ThreadIsAlive);

            Assert.True(agent.Start());
            agent.WaitForFinish();
            Assert.False(agent.ThreadIsAlive);
            Assert.True(agent.Start());
            agent.WaitForFinish();
            Assert.True(File.Exists(fileName));
            File.Delete(fileName);
        }

        /// <summary>
        /// Progress ends at 1, one tick per step of elements, 10, then less 100; ids the document
        /// does not hold still count, and an argument that is not the document and file does
        /// nothing.
        /// </summary>
        [Fact]
        public void ProgressCountsEveryStepOfElements()
        {
            UIApplication application = Export.NewApplication("Progress");
            application.ActiveUIDocument.Selection.SetElementIds(Enumerable.Range(1000, 180).Select(id => new ElementId(id)).ToList());
            string fileName = Path.ChangeExtension(application.ActiveUIDocument.Document.PathName, ExportCommand.FileExtension);
            ExporterThreadAgent agent = new ExporterThreadAgent(application.ActiveUIDocument, fileName);

            agent.Run("not a document");
            Assert.Equal(0, agent.Progress);
            agent.Run(System.Tuple.Create(application.ActiveUIDocument, fileName));
            File.Delete(fileName);

            Assert.Equal(1 + 60 + 10 - 100, agent.Progress);
        }

        /// <summary>
        /// An export that throws on the worker thread, here for a model never saved, ends with the
        /// error kept, and the command fails with its message.
        /// </summary>
        [Fact]
        public void ExportErrorReachesTheCommand()
        {
            UIApplication application = Export.NewApplication("Unsaved");
            application.ActiveUIDocument.Document.PathName = string.Empty;
            string message = null;

            Result result = new ExportCommand().Execute(new ExternalCommandData { Application = application }, ref message, new ElementSet());

            Assert.Equal(Result.Failed, result);
            Assert.False(string.IsNullOrEmpty(message));
        }
        #endregion //Tests
    }
}
