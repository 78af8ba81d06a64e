// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    using System.Collections.Generic;

    /// <summary>
    /// An element of a document. Everything it hands back is what was set on it.
    /// </summary>
    public class Element
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Element"/> class.
        /// </summary>
        public Element()
        {
            Parameters = new ParameterSet();
            BuiltInParameters = new Dictionary<BuiltInParameter, Parameter>();
            MaterialIds = new List<ElementId>();
        }

        #endregion

        #region Properties

        /// <summary>Gets or sets the id.</summary>
        public ElementId Id { get; set; }

        /// <summary>Gets or sets the unique id.</summary>
        public string UniqueId { get; set; }

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the category, or null.</summary>
        public Category Category { get; set; }

        /// <summary>Gets or sets the id of the level.</summary>
        public ElementId LevelId { get; set; }

        /// <summary>Gets or sets the id of the phase the element was created in.</summary>
        public ElementId CreatedPhaseId { get; set; }

        /// <summary>Gets or sets the id of the phase the element was demolished in.</summary>
        public ElementId DemolishedPhaseId { get; set; }

        /// <summary>Gets or sets the id of the element's type.</summary>
        public ElementId TypeId { get; set; }

        /// <summary>Gets or sets a value indicating whether the element belongs to one view.</summary>
        public bool ViewSpecific { get; set; }

        /// <summary>Gets or sets the parameters.</summary>
        public ParameterSet Parameters { get; set; }

        /// <summary>Gets the parameters stored under a built-in parameter.</summary>
        public Dictionary<BuiltInParameter, Parameter> BuiltInParameters { get; private set; }

        /// <summary>Gets or sets the geometry handed back by get_Geometry, or null.</summary>
        public GeometryElement Geometry { get; set; }

        /// <summary>Gets the material ids handed back by GetMaterialIds.</summary>
        public List<ElementId> MaterialIds { get; private set; }

        /// <summary>Gets or sets the location, or null.</summary>
        public Location Location { get; set; }

        /// <summary>Gets or sets the analytical model, or null.</summary>
        public Structure.AnalyticalModel AnalyticalModel { get; set; }

        #endregion

        #region Functions

        /// <summary>
        /// The parameter stored under a built-in parameter.
        /// </summary>
        /// <param name="parameterId">The built-in parameter.</param>
        /// <returns>The parameter, or null.</returns>
        public Parameter get_Parameter(BuiltInParameter parameterId)
        {
            Parameter parameter;
            return BuiltInParameters.TryGetValue(parameterId, out parameter) ? parameter : null;
        }

        /// <summary>
        /// The geometry of the element.
        /// </summary>
        /// <param name="options">The geometry options.</param>
        /// <returns>The geometry that was set, or null.</returns>
        public GeometryElement get_Geometry(Options options)
        {
            return Geometry;
        }

        /// <summary>
        /// The ids of the element's materials.
        /// </summary>
        /// <param name="returnPaintMaterials">Whether paint materials are wanted.</param>
        /// <returns>The material ids.</returns>
        public ICollection<ElementId> GetMaterialIds(bool returnPaintMaterials)
        {
            return MaterialIds;
        }

        /// <summary>
        /// The id of the element's type.
        /// </summary>
        /// <returns>The type id, or null.</returns>
        public ElementId GetTypeId()
        {
            return TypeId;
        }

        /// <summary>
        /// The analytical model of the element.
        /// </summary>
        /// <returns>The analytical model, or null.</returns>
        public Structure.AnalyticalModel GetAnalyticalModel()
        {
            return AnalyticalModel;
        }

        #endregion
    }
}
