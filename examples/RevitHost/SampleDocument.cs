namespace RevitHost
{
    using System.Collections.Generic;

    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;

    /// <summary>
    /// Builds a small model in the Revit stand-in, as Revit would hold it.
    /// </summary>
    public static class SampleDocument
    {
        #region Functions
        /// <summary>
        /// A document with a wall, a structural column and a group of two chairs, open in an
        /// application, with nothing selected.
        /// </summary>
        /// <param name="pathName">The path of the model file.</param>
        /// <returns>The application.</returns>
        public static UIApplication Create(string pathName)
        {
            Document document = new Document { Title = "Sample", PathName = pathName };
            UIApplication application = new UIApplication();
            application.ActiveUIDocument = new UIDocument(application, document);

            Material concrete = Add(document, new Material { Color = new Color(128, 128, 128) }, "Concrete", null);
            Wall wall = Add(document, new Wall { Geometry = Box(0, 0, 0, 1), Location = new LocationPoint { Point = new XYZ(10, 0, 0) } }, "Basic Wall", new Category { Id = new ElementId(-2000011), Name = "Walls" });
            wall.MaterialIds.Add(concrete.Id);
            wall.Parameters.Add(new Parameter("Length", ParameterType.Length) { DoubleValue = 20 });

            Category columns = document.Settings.Categories[BuiltInCategory.OST_StructuralColumns];
            columns.Name = "Structural Columns";
            FamilyInstance column = Add(document, new FamilyInstance { Geometry = Box(5, 5, 0, 1), Symbol = Symbol(document, "Concrete Column", "300x300") }, "300x300", columns);
            column.AnalyticalModel = new Autodesk.Revit.DB.Structure.AnalyticalModel();
            column.AnalyticalModel.BuiltInParameters.Add(BuiltInParameter.GENERIC_LENGTH, new Parameter("Length", ParameterType.Length) { DoubleValue = 10 });

            Category furniture = new Category { Id = new ElementId(-2000080), Name = "Furniture" };
            FamilySymbol chair = Symbol(document, "Chair", "Standard");
            Group group = Add(document, new Group { TypeId = Add(document, new ElementType(), "Seating", null).Id }, "Seating", null);
            for (int i = 0; i < 2; i++)
            {
                group.MemberIds.Add(Add(document, new FamilyInstance { Geometry = Box(i * 2, 10, 0, 0.5), Symbol = chair }, "Standard", furniture).Id);
            }

            return application;
        }

        /// <summary>
        /// Adds an element with the next id to a document.
        /// </summary>
        /// <typeparam name="T">The type of element.</typeparam>
        /// <param name="document">The document.</param>
        /// <param name="element">The element.</param>
        /// <param name="name">Its name.</param>
        /// <param name="category">Its category, or null.</param>
        /// <returns>The element.</returns>
        public static T Add<T>(Document document, T element, string name, Category category) where T : Element
        {
            int id = document.Elements.Count + 1;
            element.Id = new ElementId(id);
            element.UniqueId = "element-" + id;
            element.Name = name;
            element.Category = category;
            document.Elements.Add(element);
            return element;
        }

        /// <summary>
        /// Adds a family and one of its types to a document.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="familyName">The name of the family.</param>
        /// <param name="typeName">The name of the type.</param>
        /// <returns>The type.</returns>
        public static FamilySymbol Symbol(Document document, string familyName, string typeName)
        {
            Family family = Add(document, new Family(), familyName, null);
            return Add(document, new FamilySymbol { Family = family }, typeName, null);
        }

        /// <summary>
        /// The geometry of a cube: a solid whose six faces are each triangulated on their own,
        /// so the corners they share are separate points.
        /// </summary>
        /// <param name="x">The lowest X.</param>
        /// <param name="y">The lowest Y.</param>
        /// <param name="z">The lowest Z.</param>
        /// <param name="size">The edge length in feet.</param>
        /// <returns>The geometry.</returns>
        public static GeometryElement Box(double x, double y, double z, double size)
        {
            int[][] faces =
            {
                new[] { 0, 2, 3, 1 }, new[] { 4, 5, 7, 6 }, new[] { 0, 1, 5, 4 },
                new[] { 2, 6, 7, 3 }, new[] { 0, 4, 6, 2 }, new[] { 1, 3, 7, 5 }
            };
            Solid solid = new Solid();
            foreach (int[] corners in faces)
            {
                List<XYZ> points = new List<XYZ>();
                foreach (int corner in corners)
                {
                    points.Add(new XYZ(x + (size * (corner & 1)), y + (size * ((corner >> 1) & 1)), z + (size * ((corner >> 2) & 1))));
                }

                Mesh mesh = new Mesh(points, new[] { new MeshTriangle(0, 1, 2), new MeshTriangle(0, 2, 3) });
                solid.Faces.Add(new Face { Triangulation = mesh });
            }

            return new GeometryElement(solid);
        }
        #endregion //Functions
    }
}
