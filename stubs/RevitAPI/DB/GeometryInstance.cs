// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// An instance of nested geometry, such as a family's geometry placed in the model.
    /// </summary>
    public class GeometryInstance : GeometryObject
    {
        #region Variables
        private readonly GeometryElement mInstanceGeometry;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeometryInstance"/> class.
        /// </summary>
        /// <param name="instanceGeometry">The geometry in model coordinates.</param>
        public GeometryInstance(GeometryElement instanceGeometry)
        {
            mInstanceGeometry = instanceGeometry;
        }

        #endregion

        #region Functions

        /// <summary>The geometry in model coordinates.</summary>
        /// <returns>The geometry.</returns>
        public GeometryElement GetInstanceGeometry()
        {
            return mInstanceGeometry;
        }

        #endregion
    }
}
