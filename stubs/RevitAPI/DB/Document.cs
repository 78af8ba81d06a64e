// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A model document holding its elements.
    /// </summary>
    public class Document
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Document"/> class.
        /// </summary>
        public Document()
        {
            Elements = new List<Element>();
            Settings = new Settings();
        }

        #endregion

        #region Properties

        /// <summary>Gets or sets the title.</summary>
        public string Title { get; set; }

        /// <summary>Gets or sets the path of the model file.</summary>
        public string PathName { get; set; }

        /// <summary>Gets the elements of the document, types included.</summary>
        public List<Element> Elements { get; private set; }

        /// <summary>Gets the settings.</summary>
        public Settings Settings { get; private set; }

        #endregion

        #region Functions

        /// <summary>
        /// The element with an id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>The element, or null when the document holds none with that id.</returns>
        public Element GetElement(ElementId id)
        {
            return id == null ? null : Elements.FirstOrDefault(element => id.Equals(element.Id));
        }

        #endregion
    }
}
