// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    using System.Collections.Generic;

    /// <summary>
    /// The grid of mullions and panels of a curtain wall.
    /// </summary>
    public class CurtainGrid
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CurtainGrid"/> class.
        /// </summary>
        public CurtainGrid()
        {
            MullionIds = new List<ElementId>();
            PanelIds = new List<ElementId>();
        }

        #endregion

        #region Properties

        /// <summary>Gets the ids of the mullions.</summary>
        public List<ElementId> MullionIds { get; private set; }

        /// <summary>Gets the ids of the panels.</summary>
        public List<ElementId> PanelIds { get; private set; }

        #endregion

        #region Functions

        /// <summary>The ids of the mullions.</summary>
        /// <returns>The ids.</returns>
        public ICollection<ElementId> GetMullionIds()
        {
            return MullionIds;
        }

        /// <summary>The ids of the panels.</summary>
        /// <returns>The ids.</returns>
        public ICollection<ElementId> GetPanelIds()
        {
            return PanelIds;
        }

        #endregion
    }
}
