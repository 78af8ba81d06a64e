// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Collects the elements of a document through filters.
    /// </summary>
    public class FilteredElementCollector
    {
        #region Variables
        private IEnumerable<Element> mElements;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FilteredElementCollector"/> class over
        /// every element of a document.
        /// </summary>
        /// <param name="document">The document.</param>
        public FilteredElementCollector(Document document)
        {
            mElements = document.Elements;
        }

        #endregion

        #region Functions

        /// <summary>Leaves out element types.</summary>
        /// <returns>This collector.</returns>
        public FilteredElementCollector WhereElementIsNotElementType()
        {
            mElements = mElements.Where(element => !(element is ElementType));
            return this;
        }

        /// <summary>Leaves out elements that belong to one view.</summary>
        /// <returns>This collector.</returns>
        public FilteredElementCollector WhereElementIsViewIndependent()
        {
            mElements = mElements.Where(element => !element.ViewSpecific);
            return this;
        }

        /// <summary>The ids of the collected elements.</summary>
        /// <returns>The ids.</returns>
        public ICollection<ElementId> ToElementIds()
        {
            return mElements.Select(element => element.Id).ToList();
        }

        #endregion
    }
}
