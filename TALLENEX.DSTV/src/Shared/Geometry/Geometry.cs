namespace TALLENEX.Shared.Geometry
{
    using System;

    /// <summary>
    /// Plane geometry functions.
    /// </summary>
    public static class Geometry
    {
        #region Public Methods

        /// <summary>
        /// Finds the centre of the circle of radius |r| through two points, on the short arc. The
        /// centre lies to the right of the direction from the first point to the second for a
        /// positive radius, and to the left for a negative radius.
        /// </summary>
        /// <param name="x1">X of the first point.</param>
        /// <param name="y1">Y of the first point.</param>
        /// <param name="x2">X of the second point.</param>
        /// <param name="y2">Y of the second point.</param>
        /// <param name="r">The signed radius.</param>
        /// <param name="xc">X of the centre, 0 when none is found.</param>
        /// <param name="yc">Y of the centre, 0 when none is found.</param>
        /// <returns>False when the points coincide or lie more than 2|r| apart.</returns>
        public static bool FindCentreFromRadiusAndTwoPoints(double x1, double y1, double x2, double y2, double r, out double xc, out double yc)
        {
            xc = 0;
            yc = 0;
            double dx = x2 - x1;
            double dy = y2 - y1;
            double distance = Math.Sqrt((dx * dx) + (dy * dy));
            double halfChord = 0.5 * distance;
            if (distance == 0 || halfChord > Math.Abs(r))
            {
                return false;
            }

            // Distance from the chord's midpoint to the centre, along the right hand normal
            // (dy, -dx) of the direction of travel.
            double offset = Math.Sign(r) * Math.Sqrt((r * r) - (halfChord * halfChord)) / distance;
            xc = x1 + (0.5 * dx) + (offset * dy);
            yc = y1 + (0.5 * dy) - (offset * dx);
            return true;
        }

        #endregion
    }
}
