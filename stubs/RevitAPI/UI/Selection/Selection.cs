// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.UI.Selection
{
    using System.Collections.Generic;

    using Autodesk.Revit.DB;

    /// <summary>
    /// The elements the user selected.
    /// </summary>
    public class Selection
    {
        #region Variables
        private List<ElementId> mElementIds = new List<ElementId>();
        #endregion

        #region Functions

        /// <summary>The ids of the selected elements.</summary>
        /// <returns>The ids.</returns>
        public ICollection<ElementId> GetElementIds()
        {
            return new List<ElementId>(mElementIds);
        }

        /// <summary>Selects elements.</summary>
        /// <param name="elementIds">The ids of the elements.</param>
        public void SetElementIds(ICollection<ElementId> elementIds)
        {
            mElementIds = new List<ElementId>(elementIds);
        }

        #endregion
    }
}
