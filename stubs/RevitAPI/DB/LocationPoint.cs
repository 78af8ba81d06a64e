// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// A location given by one point.
    /// </summary>
    public class LocationPoint : Location
    {
        #region Properties

        /// <summary>Gets or sets the point.</summary>
        public XYZ Point { get; set; }

        #endregion
    }
}
