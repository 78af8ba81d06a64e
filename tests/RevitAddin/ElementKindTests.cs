/*
 * Runs the Revit export end to end over hand-built documents, one for each kind of element, and
 * checks the StruWalkerModel it returns. Each test makes a fresh application with
 * Export.NewApplication and adds elements through the Export and SampleDocument helpers, with
 * materials, levels, phases, parameters and geometry. It then calls Export.Run once, looks up
 * entities and assemblies, and reads their attributes by name. Length parameters are given in
 * Revit's internal feet and read back in millimetres, so each expected length is the feet value
 * times 304.8.
 */
namespace Tests.RevitAddin
{
    using System.Linq;

    using AC.Applications.StruWalker.Controls;
    using AC.Shared.Geometry;
    using AC.Shared.Geometry.SolidModel;
    using AC.Shared.Utility;

    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Architecture;
    using Autodesk.Revit.DB.Mechanical;
    using Autodesk.Revit.DB.Structure;
    using Autodesk.Revit.UI;

    using RevitHost;

    using Xunit;

    using Assembly = AC.Applications.StruWalker.Controls.Assembly;

    /// <summary>
    /// Each kind of element through its own branch of the export.
    /// </summary>
    public class ElementKindTests
    {
        #region Tests
        /// <summary>
        /// A family instance becomes one welded faceted solid coloured by its first material, with
        /// its family, type, category, level, room, space and phases; a structural column without
        /// an analytical model keeps its cut length.
        /// </summary>
        [Fact]
        public void FamilyInstanceCarriesItsFamilyAndPlace()
        {
            UIApplication application = Export.NewApplication("Instances");
            // The door's category is built by hand; its name "Doors" becomes the Category
            // attribute and the first half of the Description "Doors - Single Door".
            Category doors = new Category { Id = new ElementId(-2000023), Name = "Doors" };
            FamilyInstance door = Export.AddInstance(application, "Single Door", doors);
            Material oak = Export.Add(application, new Material { Color = new Color(160, 110, 60) }, "Oak");
            Material steel = Export.Add(application, new Material { Color = new Color(10, 10, 10) }, "Steel");
            // Id 999 is placed ahead of the oak material, yet the colour read back is oak's 160,
            // 110, 60. So the colour comes from the first id that resolves to a material, and
            // steel's colour is not used.
            door.MaterialIds.AddRange(new[] { new ElementId(999), oak.Id, steel.Id });
            door.LevelId = Export.Add(application, new Level(), "Level 1").Id;
            Phase phase = Export.Add(application, new Phase(), "New Construction");
            door.CreatedPhaseId = phase.Id;
            door.DemolishedPhaseId = Export.Add(application, new Phase(), "Demolition").Id;
            // The room and the space are both stored under the creation phase, and those are the
            // values the Room and Space attributes show.
            door.ToRooms.Add(phase.Id, Export.Add(application, new Room(), "Office"));
            door.MEPModel = new MEPModel { ConnectorManager = new ConnectorManager() };
            door.Spaces.Add(phase.Id, Export.Add(application, new Space(), "Zone A"));
            // The column has no analytical model, so its length comes from the cut length: 2 feet
            // times 304.8 gives 609.6 millimetres.
            FamilyInstance column = Export.AddInstance(application, "Column", application.ActiveUIDocument.Document.Settings.Categories[BuiltInCategory.OST_StructuralColumns]);
            column.BuiltInParameters.Add(BuiltInParameter.STRUCTURAL_FRAME_CUT_LENGTH, new Parameter("Cut Length", ParameterType.Length) { DoubleValue = 2 });

            StruWalkerModel model = Export.Run(application);

            Entity entity = Export.EntityOf(model, door);
            // The door's body is a faceted box of 8 vertices and 12 faces, each side split into
            // two triangles, and its translation is zero.
            FacetedSolid solid = Assert.IsType<FacetedSolid>(entity.Body.Solid);
            Assert.Equal(8, solid.Vertices.Count);
            Assert.Equal(12, solid.Faces.Count);
            Assert.Equal(new Vector3(0, 0, 0), entity.Transform.Translation);
            Assert.Equal(new[] { 160, 110, 60 }, new int[] { entity.DisplayColor.R, entity.DisplayColor.G, entity.DisplayColor.B });
            Assert.Equal(door.Id.IntegerValue, Export.Attribute<int>(entity, "ElementID"));
            Assert.Equal(ExportUtils.GetExportId(application.ActiveUIDocument.Document, door.Symbol.Family.Id).ToString(), Export.Attribute<string>(entity, "FamilyID"));
            // Attribute names pair with the expected values by position. AddInstance names the
            // family after the type plus " Family", and PartID is the symbol's id as text.
            string[] names = { "Family", "Type", "PartID", "Category", "Description", "Level", "Room", "Space", "Phase Created", "Phase Demolished" };
            string[] expected = { "Single Door Family", "Single Door", door.Symbol.Id.ToString(), "Doors", "Doors - Single Door", "Level 1", "Office", "Zone A", "New Construction", "Demolition" };
            Assert.Equal(expected, names.Select(name => Export.Attribute<string>(entity, name)).ToArray());
            // No width was set, yet the width attribute exists and reads 0 millimetres.
            Assert.Equal(0, Export.Attribute<Length>(entity, "width").Millimeters);
            Assert.Equal(609.6, Export.Attribute<Length>(Export.EntityOf(model, column), "length").Millimeters, 6);
        }

        /// <summary>
        /// A family instance with sub-components goes with them into an assembly of its own, under
        /// the assembly of the group that holds it; a sub-component is not exported again.
        /// </summary>
        [Fact]
        public void SubComponentsShareAnAssembly()
        {
            UIApplication application = Export.NewApplication("Nested");
            // The group holds only the window; the frame is reached through the window's
            // sub-component ids.
            Group group = Export.Add(application, new Group(), "Facade");
            FamilyInstance window = Export.AddInstance(application, "Window");
            FamilyInstance frame = Export.AddInstance(application, "Frame");
            window.SubComponentIds.Add(frame.Id);
            group.MemberIds.Add(window.Id);

            StruWalkerModel model = Export.Run(application);

            // Two entities for two instances shows the frame is exported once, although it is both
            // an instance in the document and a sub-component. Assemblies[0] is the window's
            // assembly, with the frame listed before the window, and Assemblies[1] is the group's,
            // which is set as its parent.
            Assert.Equal(2, model.Entities.Count);
            Assembly windowAssembly = model.Assemblies[0];
            Assert.Equal(new[] { Export.EntityOf(model, frame), Export.EntityOf(model, window) }, windowAssembly.Entities);
            Assert.Same(model.Assemblies[1], windowAssembly.ParentAssembly);
            Assert.Equal("Facade", Export.Attribute<string>(windowAssembly.ParentAssembly, "Family"));
        }

        /// <summary>
        /// Walls and the other located elements are placed by their location point; a wall's
        /// height comes from its height, not its base offset; the last solid or mesh of the
        /// geometry is the body.
        /// </summary>
        [Fact]
        public void LocatedElementsArePlacedByTheirPoint()
        {
            UIApplication application = Export.NewApplication("Located");
            Material brick = Export.Add(application, new Material { Color = new Color(200, 50, 40) }, "Brick");
            // The unit box at the origin is placed at location point 1, 2, 3, which comes through
            // unchanged as the entity's translation.
            Wall wall = Export.Add(application, new Wall { Geometry = SampleDocument.Box(0, 0, 0, 1), Location = new LocationPoint { Point = new XYZ(1, 2, 3) } }, "Basic Wall");
            wall.MaterialIds.Add(brick.Id);
            wall.TypeId = Export.Add(application, new ElementType(), "Generic 200mm").Id;
            // With a base offset of 2 and an unconnected height of 10, the height is 10 times
            // 304.8, or 3048 millimetres, so the offset is not added; the length of 20 gives 6096.
            wall.BuiltInParameters.Add(BuiltInParameter.WALL_BASE_OFFSET, new Parameter("Base Offset", ParameterType.Length) { DoubleValue = 2 });
            wall.BuiltInParameters.Add(BuiltInParameter.WALL_USER_HEIGHT_PARAM, new Parameter("Unconnected Height", ParameterType.Length) { DoubleValue = 10 });
            wall.BuiltInParameters.Add(BuiltInParameter.CURVE_ELEM_LENGTH, new Parameter("Length", ParameterType.Length) { DoubleValue = 20 });
            Mesh triangle = new Mesh(new[] { new XYZ(0, 0, 0), new XYZ(1, 0, 0), new XYZ(0, 1, 0) }, new[] { new MeshTriangle(0, 1, 2) });
            Extrusion extrusion = Export.Add(application, new Extrusion { Geometry = new GeometryElement(triangle) }, "Extrusion");
            // The rebar's geometry holds the triangle mesh first and a box solid last. Its body
            // has the box's 8 vertices, while the extrusion, which has only the mesh, gets 3.
            Rebar rebar = Export.Add(application, new Rebar { Geometry = new GeometryElement(triangle, SampleDocument.Box(0, 0, 0, 1).Single()) }, "Bar");
            Element[] others = { Export.Add(application, new Sweep { Geometry = new GeometryElement(triangle) }, "Sweep"), Export.Add(application, new MEPSystem { Geometry = new GeometryElement(triangle) }, "Duct System") };

            StruWalkerModel model = Export.Run(application);

            Entity wallEntity = Export.EntityOf(model, wall);
            Assert.Equal(new Vector3(1, 2, 3), wallEntity.Transform.Translation);
            Assert.Equal(8, ((FacetedSolid)wallEntity.Body.Solid).Vertices.Count);
            Assert.Equal(System.Drawing.Color.FromArgb(200, 50, 40).ToArgb(), wallEntity.DisplayColor.ToArgb());
            Assert.Equal("Generic 200mm", Export.Attribute<string>(wallEntity, "Type"));
            Assert.Equal(3048, Export.Attribute<Length>(wallEntity, "height").Millimeters, 6);
            Assert.Equal(6096, Export.Attribute<Length>(wallEntity, "length").Millimeters, 6);
            Assert.Equal(3, ((FacetedSolid)Export.EntityOf(model, extrusion).Body.Solid).Vertices.Count);
            Assert.Equal(8, ((FacetedSolid)Export.EntityOf(model, rebar).Body.Solid).Vertices.Count);
            // For the sweep and the duct system only the entity lookup is run; their shapes are
            // not checked.
            Assert.All(others, element => Export.EntityOf(model, element));
            // No height was set on the extrusion, so its height reads 0.
            Assert.Equal(0, Export.Attribute<Length>(Export.EntityOf(model, extrusion), "height").Millimeters);
        }

        /// <summary>
        /// A curtain wall's panels and mullions are merged into one entity for the wall and are
        /// not exported again; its height comes from its height, not its base offset.
        /// </summary>
        [Fact]
        public void CurtainWallIsOneEntity()
        {
            UIApplication application = Export.NewApplication("Curtain");
            Wall wall = Export.Add(application, new Wall { CurtainGrid = new CurtainGrid() }, "Curtain Wall");
            // The mullion and the panel are unit boxes at x 0 and x 2, so the merged body has 16
            // vertices and 24 faces, two boxes' worth. Because the wall is the only entity,
            // neither is exported on its own.
            FamilyInstance mullion = Export.Add(application, new Mullion { Geometry = SampleDocument.Box(0, 0, 0, 1) }, "Mullion");
            FamilyInstance panel = Export.Add(application, new Panel { Geometry = SampleDocument.Box(2, 0, 0, 1) }, "Panel");
            wall.CurtainGrid.MullionIds.Add(mullion.Id);
            wall.CurtainGrid.PanelIds.Add(panel.Id);
            wall.BuiltInParameters.Add(BuiltInParameter.WALL_BASE_OFFSET, new Parameter("Base Offset", ParameterType.Length) { DoubleValue = 2 });
            wall.BuiltInParameters.Add(BuiltInParameter.WALL_USER_HEIGHT_PARAM, new Parameter("Unconnected Height", ParameterType.Length) { DoubleValue = 10 });

            StruWalkerModel model = Export.Run(application);

            // The wall has no geometry of its own, so its whole body is built from the mullion and
            // the panel.
            FacetedSolid solid = (FacetedSolid)Export.EntityOf(model, wall).Body.Solid;
            Assert.Single(model.Entities);
            Assert.Equal(16, solid.Vertices.Count);
            Assert.Equal(24, solid.Faces.Count);
            Assert.Equal(3048, Export.Attribute<Length>(Export.EntityOf(model, wall), "height").Millimeters, 6);
        }

        /// <summary>
        /// A group becomes an assembly of its members' entities with the group's own attributes,
        /// and its length from the cut length or else the instance length.
        /// </summary>
        [Fact]
        public void GroupBecomesAnAssembly()
        {
            UIApplication application = Export.NewApplication("Groups");
            // This group's category gives the Category "Model Groups" and the Description "Model
            // Groups - Truss". The Bench group is added without a category, and its Category reads
            // as an empty string.
            Group cut = Export.Add(application, new Group(), "Truss", new Category { Id = new ElementId(-2000095), Name = "Model Groups" });
            cut.TypeId = Export.Add(application, new ElementType(), "Truss Type").Id;
            cut.LevelId = Export.Add(application, new Level(), "Roof").Id;
            cut.MemberIds.Add(Export.AddInstance(application, "Chord").Id);
            cut.MemberIds.Add(Export.AddInstance(application, "Strut").Id);
            // A user parameter named "Comments" is read back under the lower-case attribute name
            // "comments".
            cut.Parameters.Add(new Parameter("Comments", ParameterType.Text) { StringValue = "prefabricated" });
            // A cut length of 3 feet gives 914.4 millimetres for the truss. The bench has only an
            // instance length of 1 foot, which gives 304.8 and shows the fallback.
            cut.BuiltInParameters.Add(BuiltInParameter.STRUCTURAL_FRAME_CUT_LENGTH, new Parameter("Cut Length", ParameterType.Length) { DoubleValue = 3 });
            Group plain = Export.Add(application, new Group(), "Bench");
            plain.BuiltInParameters.Add(BuiltInParameter.INSTANCE_LENGTH_PARAM, new Parameter("Length", ParameterType.Length) { DoubleValue = 1 });

            StruWalkerModel model = Export.Run(application);

            // Assemblies[0] is the truss and Assemblies[1] the bench. Entities holds only the two
            // member instances, because each group becomes an assembly rather than an entity.
            Assembly truss = model.Assemblies[0];
            Assert.Equal(new[] { "Chord Family", "Strut Family" }, truss.Entities.Select(entity => Export.Attribute<string>(entity, "Family")).ToArray());
            Assert.Equal(2, model.Entities.Count);
            string[] names = { "UniqueElementID", "FamilyID", "Type", "Family", "Category", "Description", "Level", "comments" };
            string[] expected = { cut.UniqueId, ExportUtils.GetExportId(application.ActiveUIDocument.Document, cut.Id).ToString(), "Truss Type", "Truss", "Model Groups", "Model Groups - Truss", "Roof", "prefabricated" };
            Assert.Equal(expected, names.Select(name => Export.Attribute<string>(truss, name)).ToArray());
            Assert.Equal(914.4, Export.Attribute<Length>(truss, "length").Millimeters, 6);
            Assert.Equal(304.8, Export.Attribute<Length>(model.Assemblies[1], "length").Millimeters, 6);
            Assert.Equal(string.Empty, Export.Attribute<string>(model.Assemblies[1], "Category"));
        }

        /// <summary>
        /// An import instance is one entity named after itself; a topography surface is the first
        /// mesh of its geometry, with the required attributes filled only where none were set.
        /// </summary>
        [Fact]
        public void ImportsAndTopographyAreExported()
        {
            UIApplication application = Export.NewApplication("Site");
            // The import's box is wrapped in a GeometryInstance, yet the body still has 8
            // vertices, so instance geometry is unpacked. The Family attribute is the element's
            // own name, and a generic length of 4 feet gives 1219.2 millimetres.
            ImportInstance import = Export.Add(application, new ImportInstance { Geometry = new GeometryElement(new GeometryInstance(SampleDocument.Box(0, 0, 0, 1))) }, "survey.dwg");
            import.BuiltInParameters.Add(BuiltInParameter.GENERIC_LENGTH, new Parameter("Length", ParameterType.Length) { DoubleValue = 4 });
            Mesh first = new Mesh(new[] { new XYZ(0, 0, 0), new XYZ(1, 0, 0), new XYZ(0, 1, 0) }, new[] { new MeshTriangle(0, 1, 2) });
            Mesh second = new Mesh(new[] { new XYZ(0, 0, 0), new XYZ(1, 0, 0), new XYZ(0, 1, 0), new XYZ(1, 1, 0) }, new[] { new MeshTriangle(0, 1, 2), new MeshTriangle(1, 3, 2) });
            // The surface's geometry lists a box solid, a one-triangle mesh and a two-triangle
            // mesh; the body's 3 vertices show that the first mesh is taken and the solid is
            // passed over.
            TopographySurface ground = Export.Add(application, new TopographySurface { Geometry = new GeometryElement(SampleDocument.Box(0, 0, 0, 1).Single(), first, second) }, "Ground");
            // The width of 10 feet set here is kept as 3048 millimetres, while the height, which
            // was never set, is filled with 0.
            ground.Parameters.Add(new Parameter("Width", ParameterType.Length) { DoubleValue = 10 });

            StruWalkerModel model = Export.Run(application);

            Entity importEntity = Export.EntityOf(model, import);
            Assert.Equal(8, ((FacetedSolid)importEntity.Body.Solid).Vertices.Count);
            Assert.Equal("survey.dwg", Export.Attribute<string>(importEntity, "Family"));
            Assert.Equal(ExportUtils.GetExportId(application.ActiveUIDocument.Document, import.Id).ToString(), Export.Attribute<string>(importEntity, "FamilyID"));
            Assert.Equal(1219.2, Export.Attribute<Length>(importEntity, "length").Millimeters, 6);
            Entity groundEntity = Export.EntityOf(model, ground);
            Assert.Equal(3, ((FacetedSolid)groundEntity.Body.Solid).Vertices.Count);
            Assert.Equal(3048, Export.Attribute<Length>(groundEntity, "width").Millimeters, 6);
            Assert.Equal(0, Export.Attribute<Length>(groundEntity, "height").Millimeters);
        }

        /// <summary>
        /// Of the elements no other branch takes, only stairs, stair railings and railings are
        /// exported; an element without geometry gives nothing.
        /// </summary>
        [Fact]
        public void OnlyStairsAndRailingsOfTheRest()
        {
            UIApplication application = Export.NewApplication("Misc");
            Categories categories = application.ActiveUIDocument.Document.Settings.Categories;
            // The stair and stair railing take their categories from the document's settings; the
            // railing's category is built by hand as "Railings", which gives the Description
            // "Railings - Railing".
            Element[] exported =
            {
                Export.Add(application, new Element { Geometry = SampleDocument.Box(0, 0, 0, 1) }, "Stair", categories[BuiltInCategory.OST_Stairs]),
                Export.Add(application, new Element { Geometry = SampleDocument.Box(0, 0, 0, 1) }, "Stair Railing", categories[BuiltInCategory.OST_StairsRailing]),
                Export.Add(application, new Element { Geometry = SampleDocument.Box(0, 0, 0, 1) }, "Railing", new Category { Id = new ElementId(-2000175), Name = "Railings" })
            };
            // These four are all left out: the lighting fixture has geometry but its category is
            // not taken, the stair below has no geometry, the void instance has only a symbol, and
            // the wall has no geometry or grid.
            Export.Add(application, new Element { Geometry = SampleDocument.Box(0, 0, 0, 1) }, "Light", new Category { Id = new ElementId(-2001120), Name = "Lighting Fixtures" });
            Export.Add(application, new Element(), "Empty Stair", categories[BuiltInCategory.OST_Stairs]);
            Export.Add(application, new FamilyInstance { Symbol = SampleDocument.Symbol(application.ActiveUIDocument.Document, "Void", "Void") }, "Void");
            Export.Add(application, new Wall(), "Unbuilt Wall");

            StruWalkerModel model = Export.Run(application);

            // Comparing the UniqueElementID sequences checks that only the three elements are
            // exported and that they come out in the order they were added.
            Assert.Equal(exported.Select(element => element.UniqueId), model.Entities.Select(entity => Export.Attribute<string>(entity, "UniqueElementID")));
            Assert.Equal("Railings - Railing", Export.Attribute<string>(Export.EntityOf(model, exported[2]), "Description"));
        }
        #endregion //Tests
    }
}
