namespace RevitHost
{
    using System;
    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Xml.Linq;

    using AC.Applications.StruWalker.Controls;
    using AC.Shared.Utility;

    using Autodesk.Revit.UI;

    using LorviVia.BIMProject.RevitAddin;

    /// <summary>
    /// Does Revit's part: builds a model, loads the command the add-in's manifest names, runs it,
    /// and prints what the written file holds.
    /// </summary>
    public static class Program
    {
        #region Functions
        /// <summary>
        /// Entry point.
        /// </summary>
        /// <param name="args">The path of the model file; the export is written beside it.</param>
        /// <returns>0 when the export was written, 1 otherwise.</returns>
        public static int Main(string[] args)
        {
            string pathName = Path.GetFullPath(args.Length > 0 ? args[0] : "Sample.rvt");
            Directory.CreateDirectory(Path.GetDirectoryName(pathName));
            UIApplication application = SampleDocument.Create(pathName);

            IExternalCommand command = CreateCommand();
            string message = null;
            Result result = command.Execute(new ExternalCommandData { Application = application }, ref message, new ElementSet());

            string fileName = Path.ChangeExtension(pathName, ExportCommand.FileExtension);
            if (result != Result.Succeeded || !File.Exists(fileName))
            {
                Console.Error.WriteLine("No export was written: " + fileName + " " + message);
                return 1;
            }

            StruWalkerDocument document;
            using (FileStream stream = File.OpenRead(fileName))
            {
                document = (StruWalkerDocument)new BinaryFormatter().Deserialize(stream);
            }

            Console.WriteLine("{0}: {1} model(s), written to {2}", document.Type, document.Models.Count, fileName);
            foreach (StruWalkerModel model in document.Models)
            {
                foreach (Entity entity in model.Entities)
                {
                    Console.WriteLine("Entity   {0} | {1} | length {2} mm", Text(entity, "Category"), Text(entity, "Family"), Millimeters(entity));
                }

                foreach (Assembly part in model.Assemblies)
                {
                    Console.WriteLine("Assembly {0} | {1} | length {2} mm | {3} entities", Text(part, "Category"), Text(part, "Family"), Millimeters(part), part.Entities.Count);
                }
            }

            return 0;
        }

        /// <summary>
        /// Creates the command that the add-in's manifest names, from the assembly it names, as
        /// Revit does.
        /// </summary>
        /// <returns>The command.</returns>
        public static IExternalCommand CreateCommand()
        {
            XElement addIn = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "LorviViaBIMProjectRevitAddin.addin")).Root.Element("AddIn");
            System.Reflection.Assembly addInAssembly = System.Reflection.Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, addIn.Element("Assembly").Value));
            return (IExternalCommand)addInAssembly.CreateInstance(addIn.Element("FullClassName").Value);
        }

        /// <summary>
        /// A text attribute.
        /// </summary>
        /// <param name="item">The entity or assembly.</param>
        /// <param name="name">The name of the attribute.</param>
        /// <returns>The text.</returns>
        private static string Text(AttributedObject item, string name)
        {
            string text;
            item.GetAttribute<string>(name, out text);
            return text;
        }

        /// <summary>
        /// The length attribute in millimetres.
        /// </summary>
        /// <param name="item">The entity or assembly.</param>
        /// <returns>The length.</returns>
        private static double Millimeters(AttributedObject item)
        {
            Length length;
            item.GetAttribute<Length>("length", out length);
            return length.Millimeters;
        }
        #endregion //Functions
    }
}
