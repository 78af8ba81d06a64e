// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    using System.Collections.Generic;

    /// <summary>
    /// The categories of a document: one for each built-in category.
    /// </summary>
    public class Categories
    {
        #region Variables
        private readonly Dictionary<BuiltInCategory, Category> mCategories = new Dictionary<BuiltInCategory, Category>();
        #endregion

        #region Properties

        /// <summary>
        /// Gets the document's category for a built-in category, whose id is the built-in value.
        /// </summary>
        /// <param name="category">The built-in category.</param>
        /// <returns>The category, never null.</returns>
        public Category this[BuiltInCategory category]
        {
            get
            {
                Category result;
                if (!mCategories.TryGetValue(category, out result))
                {
                    result = new Category { Id = new ElementId((int)category) };
                    mCategories.Add(category, result);
                }

                return result;
            }
        }

        #endregion
    }
}
