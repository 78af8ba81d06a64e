// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// A category of elements.
    /// </summary>
    public class Category
    {
        #region Properties

        /// <summary>Gets or sets the id.</summary>
        public ElementId Id { get; set; }

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        #endregion
    }
}
