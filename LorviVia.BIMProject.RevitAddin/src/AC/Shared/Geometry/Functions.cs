namespace AC.Shared.Geometry
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Geometry functions.
    /// </summary>
    public static class Functions
    {
        #region Functions
        /// <summary>
        /// The unit normal of the polygon through the points, by Newell's method, so that the
        /// points run anticlockwise about it.
        /// </summary>
        /// <param name="points">The corners of the polygon, in order.</param>
        /// <returns>The unit normal, or the zero vector for a polygon without area.</returns>
        public static Vector3 CalculateNormal(List<Vector3> points)
        {
            double x = 0;
            double y = 0;
            double z = 0;
            for (int i = 0; i < points.Count; i++)
            {
                Vector3 current = points[i];
                Vector3 next = points[(i + 1) % points.Count];
                x += (current.Y - next.Y) * (current.Z + next.Z);
                y += (current.Z - next.Z) * (current.X + next.X);
                z += (current.X - next.X) * (current.Y + next.Y);
            }

            double length = Math.Sqrt((x * x) + (y * y) + (z * z));
            return length == 0 ? new Vector3(0, 0, 0) : (1 / length) * new Vector3(x, y, z);
        }
        #endregion //Functions
    }
}
