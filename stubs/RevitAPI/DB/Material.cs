// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// A material.
    /// </summary>
    public class Material : Element
    {
        #region Properties

        /// <summary>Gets or sets the colour.</summary>
        public Color Color { get; set; }

        #endregion
    }
}
