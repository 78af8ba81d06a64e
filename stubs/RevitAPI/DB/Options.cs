// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Options for reading the geometry of an element.
    /// </summary>
    public class Options
    {
        #region Properties

        /// <summary>Gets or sets a value indicating whether references are computed.</summary>
        public bool ComputeReferences { get; set; }

        /// <summary>Gets or sets the detail level.</summary>
        public ViewDetailLevel DetailLevel { get; set; }

        #endregion
    }
}
