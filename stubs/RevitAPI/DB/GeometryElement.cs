// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// The geometry of an element: a sequence of geometry objects.
    /// </summary>
    public class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
    {
        #region Variables
        private readonly List<GeometryObject> mObjects;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeometryElement"/> class.
        /// </summary>
        /// <param name="objects">The geometry objects.</param>
        public GeometryElement(params GeometryObject[] objects)
        {
            mObjects = new List<GeometryObject>(objects);
        }

        #endregion

        #region Functions

        /// <summary>Enumerates the geometry objects.</summary>
        /// <returns>The enumerator.</returns>
        public IEnumerator<GeometryObject> GetEnumerator()
        {
            return mObjects.GetEnumerator();
        }

        /// <summary>Enumerates the geometry objects.</summary>
        /// <returns>The enumerator.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
