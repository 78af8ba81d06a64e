// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    using System.Collections.Generic;

    /// <summary>
    /// A curve, held as the points of its tessellation.
    /// </summary>
    public class Curve
    {
        #region Variables
        private readonly List<XYZ> mPoints;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Curve"/> class.
        /// </summary>
        /// <param name="points">The points along the curve.</param>
        public Curve(params XYZ[] points)
        {
            mPoints = new List<XYZ>(points);
        }

        #endregion

        #region Functions

        /// <summary>The points along the curve.</summary>
        /// <returns>The points.</returns>
        public IList<XYZ> Tessellate()
        {
            return mPoints;
        }

        #endregion
    }
}
