namespace LorviVia.BIMProject.RevitAddin
{
    using System;
    using System.Collections.Generic;

    using Autodesk.Revit.DB;

    /// <summary>
    /// Compares Revit points by their coordinates rounded to a small tolerance, so coincident
    /// vertices of different meshes weld into one.
    /// </summary>
    internal sealed class RevitXYZEqualityComparer : IEqualityComparer<XYZ>
    {
        #region Constants
        /// <summary>
        /// The tolerance in feet.
        /// </summary>
        private const double Tolerance = 1e-6;
        #endregion //Constants

        #region Functions
        /// <summary>
        /// Two points are equal when their rounded coordinates are.
        /// </summary>
        /// <param name="x">The first point.</param>
        /// <param name="y">The second point.</param>
        /// <returns>True if equal.</returns>
        public bool Equals(XYZ x, XYZ y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            return Round(x.X) == Round(y.X) && Round(x.Y) == Round(y.Y) && Round(x.Z) == Round(y.Z);
        }

        /// <summary>
        /// The hash of the rounded coordinates.
        /// </summary>
        /// <param name="obj">The point.</param>
        /// <returns>The hash code.</returns>
        public int GetHashCode(XYZ obj)
        {
            return HashCode.Combine(Round(obj.X), Round(obj.Y), Round(obj.Z));
        }

        /// <summary>
        /// A coordinate rounded to the tolerance.
        /// </summary>
        /// <param name="coordinate">The coordinate.</param>
        /// <returns>The number of tolerance steps.</returns>
        private static double Round(double coordinate)
        {
            return Math.Round(coordinate / Tolerance);
        }
        #endregion //Functions
    }
}
