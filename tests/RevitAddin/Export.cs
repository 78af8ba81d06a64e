namespace Tests.RevitAddin
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization.Formatters.Binary;

    using AC.Applications.StruWalker.Controls;

    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;

    using LorviVia.BIMProject.RevitAddin;

    using RevitHost;

    using Xunit;

    /// <summary>
    /// Builds documents in the Revit stand-in, runs the export command on them and reads the
    /// written file back.
    /// </summary>
    internal static class Export
    {
        #region Functions
        /// <summary>
        /// An application with an empty document open, saved under a new temporary path.
        /// </summary>
        /// <param name="title">The title of the document.</param>
        /// <returns>The application.</returns>
        public static UIApplication NewApplication(string title)
        {
            Document document = new Document { Title = title, PathName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".rvt") };
            UIApplication application = new UIApplication();
            application.ActiveUIDocument = new UIDocument(application, document);
            return application;
        }

        /// <summary>
        /// Adds an element with the next id to the active document.
        /// </summary>
        /// <typeparam name="T">The type of element.</typeparam>
        /// <param name="application">The application.</param>
        /// <param name="element">The element.</param>
        /// <param name="name">Its name.</param>
        /// <param name="category">Its category, or null.</param>
        /// <returns>The element.</returns>
        public static T Add<T>(UIApplication application, T element, string name, Category category = null) where T : Element
        {
            return SampleDocument.Add(application.ActiveUIDocument.Document, element, name, category);
        }

        /// <summary>
        /// A family instance of a new family, with a cube for its geometry.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <param name="name">The name of the instance and its type.</param>
        /// <param name="category">Its category, or null.</param>
        /// <returns>The instance.</returns>
        public static FamilyInstance AddInstance(UIApplication application, string name, Category category = null)
        {
            FamilySymbol symbol = SampleDocument.Symbol(application.ActiveUIDocument.Document, name + " Family", name);
            return Add(application, new FamilyInstance { Geometry = SampleDocument.Box(0, 0, 0, 1), Symbol = symbol }, name, category);
        }

        /// <summary>
        /// Runs the export command and reads the written file back.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <returns>The one model of the written document.</returns>
        public static StruWalkerModel Run(UIApplication application)
        {
            return Run(application, new ExportCommand()).Models.Single();
        }

        /// <summary>
        /// Runs a command and reads the written file back.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <param name="command">The command.</param>
        /// <returns>The written document.</returns>
        public static StruWalkerDocument Run(UIApplication application, IExternalCommand command)
        {
            string message = null;
            Assert.Equal(Result.Succeeded, command.Execute(new ExternalCommandData { Application = application }, ref message, new ElementSet()));
            string fileName = Path.ChangeExtension(application.ActiveUIDocument.Document.PathName, ExportCommand.FileExtension);
            try
            {
                using (FileStream stream = File.OpenRead(fileName))
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    StruWalkerDocument document = (StruWalkerDocument)formatter.Deserialize(stream);
                    Assert.IsType<AdditionalSerialisedData>(formatter.Deserialize(stream));
                    return document;
                }
            }
            finally
            {
                File.Delete(fileName);
            }
        }

        /// <summary>
        /// The entity exported for an element.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="element">The element.</param>
        /// <returns>The entity.</returns>
        public static Entity EntityOf(StruWalkerModel model, Element element)
        {
            return model.Entities.Single(entity => Attribute<string>(entity, "UniqueElementID") == element.UniqueId);
        }

        /// <summary>
        /// An attribute that must be set with a value of its type.
        /// </summary>
        /// <typeparam name="T">The type of the value.</typeparam>
        /// <param name="item">The entity or assembly.</param>
        /// <param name="name">The name.</param>
        /// <returns>The value.</returns>
        public static T Attribute<T>(AttributedObject item, string name)
        {
            T value;
            Assert.True(item.GetAttribute<T>(name, out value), "no " + typeof(T).Name + " attribute " + name);
            return value;
        }
        #endregion //Functions
    }
}
