using System;
using System.Collections.Generic;
using System.Linq;
using TALLENEX.StruCam;

namespace TALLENEX.DSTV
{
    /// <summary>
    ///  This class is used to compare 2 contours to see if the same
    /// </summary>
    public class ContourComparer : IEqualityComparer<DstvContour>
    {
        /// <summary>
        /// The constructor
        /// </summary>
        public ContourComparer()
        {
        }

        /// <summary>
        /// Returns if the 2 contours are the same
        /// </summary>
        /// <param name="x">The first contour</param>
        /// <param name="y">The second contour</param>
        /// <returns>Whether the contours are equal</returns>
        public bool Equals(DstvContour x, DstvContour y)
        {
            // Same instance, including both null, counts as equal before any field is read.
            if (ReferenceEquals(x, y))
            {
                return true;
            }
            // Only one side is null here, so the two can never match.
            if (x == null || y == null)
            {
                return false;
            }
            if (x.TypeOfContour != y.TypeOfContour)
            {
                return false;
            }
            if (x.Face != y.Face)
            {
                return false;
            }
            // Points are compared pairwise by index, so the same outline listed from a different
            // start point or in reverse order is not equal.
            if (x.ContourPoints.Count != y.ContourPoints.Count)
            {
                return false;
            }
            for (int i = 0; i < x.ContourPoints.Count; ++i)
            {
                DstvContourPoint conPoint = x.ContourPoints[i];
                DstvContourPoint conPoint1 = y.ContourPoints[i];

                // Coordinates, radius and weld prep values match within 0.001; a difference of
                // exactly 0.001 still counts as equal.
                if (Math.Abs(conPoint.X - conPoint1.X) > 0.001)
                {
                    return false;
                }
                if (Math.Abs(conPoint.Y - conPoint1.Y) > 0.001)
                {
                    return false;
                }
                if (Math.Abs(conPoint.Radius - conPoint1.Radius) > 0.001)
                {
                    return false;
                }
                // The notch is an exact match with no tolerance.
                if (conPoint.Notch != conPoint1.Notch)
                {
                    return false;
                }
                if (Math.Abs(conPoint.WeldPrepAngle1 - conPoint1.WeldPrepAngle1) > 0.001)
                {
                    return false;
                }
                if (Math.Abs(conPoint.WeldPrepAngle2 - conPoint1.WeldPrepAngle2) > 0.001)
                {
                    return false;
                }
                if (Math.Abs(conPoint.WeldPrepHeight1 - conPoint1.WeldPrepHeight1) > 0.001)
                {
                    return false;
                }
                if (Math.Abs(conPoint.WeldPrepHeight2 - conPoint1.WeldPrepHeight2) > 0.001)
                {
                    return false;
                }
            }
            // Type, face and every point agreed, so the contours are treated as duplicates.
            return true;
        }

        /// <summary>
        /// Gets the Hash Code for the Contour
        /// </summary>
        /// <param name="contour">The Contour</param>
        /// <returns>The hash code</returns>
        public int GetHashCode(DstvContour contour)
        {
            //Check whether the object is null
            if (ReferenceEquals(contour, null)) return 0;

            //Some dummy hash code
            return 1;
        }
    }
}
