namespace LorviVia.BIMProject.RevitAddin
{
    using AC.Shared.Geometry;

    using Autodesk.Revit.DB;

    /// <summary>
    /// Conversions from Revit types.
    /// </summary>
    internal static class RevitHelpers
    {
        #region Functions
        /// <summary>
        /// A Revit point as a vector, in the same units.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns>The vector.</returns>
        public static Vector3 ToVector3(XYZ point)
        {
            return new Vector3(point.X, point.Y, point.Z);
        }
        #endregion //Functions
    }
}
