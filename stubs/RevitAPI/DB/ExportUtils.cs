// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    using System;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// Ids for exported elements.
    /// </summary>
    public static class ExportUtils
    {
        #region Functions

        /// <summary>
        /// The export id of an element: a Guid derived from its unique id, so it is stable and
        /// distinct for each element.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="id">The element id.</param>
        /// <returns>The export id, or an empty Guid when the document holds no such element.</returns>
        public static Guid GetExportId(Document document, ElementId id)
        {
            Element element = document.GetElement(id);
            if (element == null || element.UniqueId == null)
            {
                return Guid.Empty;
            }

            return new Guid(MD5.HashData(Encoding.UTF8.GetBytes(element.UniqueId)));
        }

        #endregion
    }
}
