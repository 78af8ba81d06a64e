// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// A wall.
    /// </summary>
    public class Wall : HostObject
    {
        #region Properties

        /// <summary>Gets or sets the curtain grid of a curtain wall, or null.</summary>
        public CurtainGrid CurtainGrid { get; set; }

        #endregion
    }
}
