/*
 * Exports documents whose family instances carry hand-built parameters and checks how the exporter
 * turns them into entity attributes. Each test adds instances through Export.AddInstance and sets
 * parameters on the instance, its symbol or its built-in parameter table. It then runs the export
 * once and finds each instance's entity by its unique id through Export.EntityOf. The first test
 * covers typed attributes, name casing, skipped parameters and type values over instance values.
 * The second covers which source an exported length is taken from.
 */
namespace Tests.RevitAddin
{
    using AC.Applications.StruWalker.Controls;
    using AC.Shared.Utility;

    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Structure;
    using Autodesk.Revit.UI;

    using Xunit;

    /// <summary>
    /// Parameters becoming attributes, and the length rules.
    /// </summary>
    public class ParameterTests
    {
        #region Tests
        /// <summary>
        /// Each listed parameter type is stored as its attribute type, lengths, areas and volumes
        /// in millimetres, under the lower-cased name; type parameters overwrite instance ones.
        /// </summary>
        [Fact]
        public void ParametersBecomeTypedAttributes()
        {
            UIApplication application = Export.NewApplication("Parameters");
            FamilyInstance beam = Export.AddInstance(application, "Beam");
            // Yes/No parameters are given by their value string. The last two are set up to be
            // skipped: one has an invalid type and the other has no value.
            beam.Parameters.AddRange(new[]
            {
                new Parameter("Is External", ParameterType.YesNo) { ValueString = "Yes" },
                new Parameter("Is Fire Rated", ParameterType.YesNo) { ValueString = "No" },
                new Parameter("Bolt Count", ParameterType.Integer) { IntegerValue = 3 },
                new Parameter("Camber", ParameterType.Slope) { DoubleValue = 1.5 },
                new Parameter("Clear Span", ParameterType.Length) { DoubleValue = 2 },
                new Parameter("Area", ParameterType.Area) { DoubleValue = 1 },
                new Parameter("Volume", ParameterType.Volume) { DoubleValue = 1 },
                new Parameter("Datasheet", ParameterType.URL) { ValueString = "www" },
                new Parameter("Finish", ParameterType.Text) { StringValue = "painted" },
                new Parameter("Mark", ParameterType.Text) { StringValue = "B1" },
                new Parameter("Phasing", ParameterType.Invalid) { StringValue = "skipped" },
                new Parameter("Unset", ParameterType.Text) { StringValue = "skipped", HasValue = false }
            });
            // This name differs from the instance's Finish only in case, so after lower-casing
            // both land on one attribute, and the type value galvanised must win.
            beam.Symbol.Parameters.Add(new Parameter("finish", ParameterType.Text) { StringValue = "galvanised" });
            FamilyInstance column = Export.AddInstance(application, "Post");
            // This has the same name as the beam's integer parameter but is of Text type; the test
            // expects the definition to stay int and this entity to get its IntegerValue 7, not
            // many.
            column.Parameters.Add(new Parameter("Bolt Count", ParameterType.Text) { StringValue = "many", IntegerValue = 7 });

            StruWalkerModel model = Export.Run(application);

            Entity entity = Export.EntityOf(model, beam);
            Assert.True(Export.Attribute<bool>(entity, "is external"));
            Assert.False(Export.Attribute<bool>(entity, "is fire rated"));
            Assert.Equal(3, Export.Attribute<int>(entity, "bolt count"));
            Assert.Equal(1.5, Export.Attribute<double>(entity, "camber"));
            // 2 feet times 304.8 gives 609.6 millimetres, compared to six decimal places because
            // the product is a floating-point value.
            Assert.Equal(609.6, Export.Attribute<Length>(entity, "clear span").Millimeters, 6);
            // Areas and volumes are scaled by the square and the cube of 304.8, so one square foot
            // becomes 92903.04.
            Assert.Equal((Area)(304.8 * 304.8), Export.Attribute<Area>(entity, "area"));
            Assert.Equal((Volume)(304.8 * 304.8 * 304.8), Export.Attribute<Volume>(entity, "volume"));
            Assert.Equal("www", Export.Attribute<string>(entity, "datasheet"));
            Assert.Equal("galvanised", Export.Attribute<string>(entity, "finish"));
            // Mark is stored under Revit mark rather than under its lower-cased name.
            Assert.Equal("B1", Export.Attribute<string>(entity, "Revit mark"));
            object value;
            // Skipped parameters leave no value on the entity and, for the invalid type, no
            // definition in the model.
            Assert.False(entity.GetAttribute<object>("phasing", out value));
            Assert.False(entity.GetAttribute<object>("unset", out value));
            Assert.Null(model.GetAttributeDefinition("phasing"));
            Assert.Equal(typeof(int), model.GetAttributeDefinition("bolt count").DataType);
            Assert.Equal(7, Export.Attribute<int>(Export.EntityOf(model, column), "bolt count"));
        }

        /// <summary>
        /// A family instance takes its length from the cut length, the instance length or the
        /// curve length where no parameter set one, and a structural column from its analytical
        /// model in any case.
        /// </summary>
        [Fact]
        public void LengthRulesOfFamilyInstances()
        {
            // Each instance sets its length through a different source. Every value is in feet and
            // becomes millimetres at 304.8 each, so 5, 6 and 7 give 1524, 1828.8 and 2133.6.
            UIApplication application = Export.NewApplication("Lengths");
            FamilyInstance cut = Export.AddInstance(application, "Cut");
            cut.BuiltInParameters.Add(BuiltInParameter.STRUCTURAL_FRAME_CUT_LENGTH, new Parameter("Cut Length", ParameterType.Length) { DoubleValue = 5 });
            FamilyInstance instance = Export.AddInstance(application, "Instance");
            instance.BuiltInParameters.Add(BuiltInParameter.INSTANCE_LENGTH_PARAM, new Parameter("Length", ParameterType.Length) { DoubleValue = 6 });
            FamilyInstance curve = Export.AddInstance(application, "Curve");
            curve.BuiltInParameters.Add(BuiltInParameter.CURVE_ELEM_LENGTH, new Parameter("Length", ParameterType.Length) { DoubleValue = 7 });
            FamilyInstance measured = Export.AddInstance(application, "Measured");
            // An ordinary Length parameter of 2 is set here, and the expected 609.6 shows that it
            // takes precedence over the cut length of 5.
            measured.Parameters.Add(new Parameter("Length", ParameterType.Length) { DoubleValue = 2 });
            measured.BuiltInParameters.Add(BuiltInParameter.STRUCTURAL_FRAME_CUT_LENGTH, new Parameter("Cut Length", ParameterType.Length) { DoubleValue = 5 });
            FamilyInstance column = Export.AddInstance(application, "Column", application.ActiveUIDocument.Document.Settings.Categories[BuiltInCategory.OST_StructuralColumns]);
            // Here the Length parameter of 2 is overridden, and the analytical model's 10 feet, or
            // 3048 millimetres, is expected instead.
            column.Parameters.Add(new Parameter("Length", ParameterType.Length) { DoubleValue = 2 });
            column.AnalyticalModel = new AnalyticalModel();
            column.AnalyticalModel.BuiltInParameters.Add(BuiltInParameter.GENERIC_LENGTH, new Parameter("Length", ParameterType.Length) { DoubleValue = 10 });

            StruWalkerModel model = Export.Run(application);

            Assert.Equal(1524, Length(model, cut), 6);
            Assert.Equal(1828.8, Length(model, instance), 6);
            Assert.Equal(2133.6, Length(model, curve), 6);
            Assert.Equal(609.6, Length(model, measured), 6);
            Assert.Equal(3048, Length(model, column), 6);
        }
        #endregion //Tests

        #region Helpers
        /// <summary>
        /// The length attribute of an element's entity in millimetres.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="element">The element.</param>
        /// <returns>The length.</returns>
        private static double Length(StruWalkerModel model, Element element)
        {
            // Reads the attribute as a Length and fails the test if it is missing or of another
            // type.
            return Export.Attribute<Length>(Export.EntityOf(model, element), "length").Millimeters;
        }
        #endregion //Helpers
    }
}
