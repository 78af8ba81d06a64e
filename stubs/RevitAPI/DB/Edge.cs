// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// An edge of a face, with the curve it was given.
    /// </summary>
    public class Edge
    {
        #region Variables
        private readonly Curve mCurve;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Edge"/> class.
        /// </summary>
        /// <param name="curve">The curve of the edge, in the direction of its loop.</param>
        public Edge(Curve curve)
        {
            mCurve = curve;
        }

        #endregion

        #region Functions

        /// <summary>The curve of the edge, in the direction of the face's loop.</summary>
        /// <param name="face">The face.</param>
        /// <returns>The curve.</returns>
        public Curve AsCurveFollowingFace(Face face)
        {
            return mCurve;
        }

        #endregion
    }
}
