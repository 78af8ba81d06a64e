namespace Tests.RevitAddin
{
    using System;
    using System.IO;
    using System.Linq;

    using AC.Applications.StruWalker.Controls;
    using AC.Shared.Geometry;

    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;

    using RevitHost;

    using Xunit;

    /// <summary>
    /// Exporting a document, or its selection, from the command.
    /// </summary>
    public class ExportTests
    {
        #region Tests
        /// <summary>
        /// The command the manifest names exports every view-independent element that is no type
        /// and no mass into one BIM review document with one model named after the document.
        /// </summary>
        [Fact]
        public void CommandNamedByTheManifestExportsTheDocument()
        {
            // A fresh subdirectory lets the document keep the plain name Sample, which the model
            // name is expected to repeat.
            string pathName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "Sample.rvt");
            Directory.CreateDirectory(Path.GetDirectoryName(pathName));
            UIApplication application = SampleDocument.Create(pathName);
            Document document = application.ActiveUIDocument.Document;
            Category stairs = document.Settings.Categories[BuiltInCategory.OST_Stairs];
            // Each of the next three elements carries geometry but should be left out: a type, a
            // view-specific element and an instance in the mass category.
            SampleDocument.Add(document, new ElementType { Geometry = SampleDocument.Box(0, 0, 0, 1) }, "Stair Type", stairs);
            SampleDocument.Add(document, new Element { Geometry = SampleDocument.Box(0, 0, 0, 1), ViewSpecific = true }, "Detail", stairs);
            FamilyInstance mass = SampleDocument.Add(document, new FamilyInstance { Geometry = SampleDocument.Box(0, 0, 0, 1), Symbol = SampleDocument.Symbol(document, "Mass", "Mass") }, "Mass", document.Settings.Categories[BuiltInCategory.OST_Mass]);

            StruWalkerDocument written = Export.Run(application, Program.CreateCommand());
            // Export.Run has already read and deleted the written file, so the directory can be
            // removed before the assertions.
            Directory.Delete(Path.GetDirectoryName(pathName), true);

            Assert.Equal(StruWalkerDocument.DocumentType.BIMReview, written.Type);
            StruWalkerModel model = written.Models.Single();
            Assert.Equal("Sample", model.Name);
            // The model scale is 304.8 on every axis, the number of millimetres in one foot.
            Assert.Equal(new Vector3(304.8, 304.8, 304.8), model.ModelScale);
            // Only the sample's own elements remain, in this order, and none of the three elements
            // added above appears.
            Assert.Equal(new[] { "Walls", "Structural Columns", "Furniture", "Furniture" }, model.Entities.Select(entity => Export.Attribute<string>(entity, "Category")).ToArray());
            Assert.All(model.Entities, entity => Assert.Equal(Entity.DisplayFlag.DisplayAsShape, entity.DisplayFlags));
            Assert.Equal(2, model.Assemblies.Single().Entities.Count);
            Assert.DoesNotContain(model.Entities, entity => Export.Attribute<string>(entity, "UniqueElementID") == mass.UniqueId);
        }

        /// <summary>
        /// With a selection, only the selected elements are exported.
        /// </summary>
        [Fact]
        public void SelectionLimitsTheExport()
        {
            UIApplication application = Export.NewApplication("Selected");
            Export.AddInstance(application, "Beam");
            FamilyInstance column = Export.AddInstance(application, "Column");
            // Only the column is selected, so the beam added before it must be skipped and no
            // assembly is written.
            application.ActiveUIDocument.Selection.SetElementIds(new[] { column.Id });

            StruWalkerModel model = Export.Run(application);

            Assert.Equal(column.UniqueId, Export.Attribute<string>(model.Entities.Single(), "UniqueElementID"));
            Assert.Empty(model.Assemblies);
        }
        #endregion //Tests
    }
}
