namespace TALLENEX.DSTV
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Encapsulates the ko comparison algorithm.
    /// </summary>
    public class KoComparer : IEqualityComparer<DstvScribeContour>
    {
        #region Public Methods and Operators

        /// <summary>
        /// Compares two kos to see if they are the same.
        /// </summary>
        /// <param name="x">Input KO x.</param>
        /// <param name="y">Input KO y.</param>
        /// <returns>True if the two kos are deemed to be the same, false otherwise.</returns>
        public bool Equals(DstvScribeContour x, DstvScribeContour y)
        {
            if (ReferenceEquals(x, y))
                return true;

            if ((x == null) || (y == null))
                return false;

            // Unlike DstvScribeContour.Equals, neither the contour face nor the mark type is
            // compared, so a punch contour and a powder contour with matching points are equal.
            if (x.MarkPoint.Count != y.MarkPoint.Count)
                return false;

            for (int i = 0; i < x.MarkPoint.Count; i++)
            {
                var p1 = x.MarkPoint[i];
                var p2 = y.MarkPoint[i];

                // Comparison is point by point in order, with a tolerance of 0.01.
                // DimensionReference is checked here, although DstvScribePoint.Equals ignores it.
                const double TOLERANCE = 0.01;
                if (Math.Abs(p1.X - p2.X) > TOLERANCE)
                    return false;
                if (Math.Abs(p1.Y - p2.Y) > TOLERANCE)
                    return false;
                if (Math.Abs(p1.Radius - p2.Radius) > TOLERANCE)
                    return false;
                if (p1.Face != p2.Face)
                    return false;
                if (p1.DimensionReference != p2.DimensionReference)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the hashcode of a DstvScribeContour object.
        /// </summary>
        /// <param name="contour">KO to retrieve the hashcode for.</param>
        /// <returns>Hashcode of a ko.</returns>
        public int GetHashCode(DstvScribeContour contour)
        {
            if (contour == null)
                return 0;

            // Every non-null contour hashes to the same value so that contours which are equal
            // within tolerance always land together.
            return 1;
        }

        #endregion
    }
}
