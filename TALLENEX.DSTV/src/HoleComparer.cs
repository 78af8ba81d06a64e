namespace TALLENEX.DSTV
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Encapsulates the hole comparison algorithm.
    /// </summary>
    public class HoleComparer : IEqualityComparer<DstvHole>
    {
        #region Public Methods and Operators

        /// <summary>
        /// Compares two holes to see if they are the same.
        /// </summary>
        /// <param name="x">Input hole x.</param>
        /// <param name="y">Input hole y.</param>
        /// <returns>True if the two holes are deemed to be the same, false otherwise.</returns>
        public bool Equals(DstvHole x, DstvHole y)
        {
            if (ReferenceEquals(x, y))
                return true;

            if ((x == null) || (y == null))
                return false;

            if (x.Face != y.Face)
                return false;

            // The tolerance is 0.01 here, looser than the 0.001 used elsewhere for holes.
            const double TOLERANCE = 0.01;
            if (Math.Abs(x.X - y.X) > TOLERANCE)
                return false;
            if (Math.Abs(x.Y - y.Y) > TOLERANCE)
                return false;
            if (Math.Abs(x.Diameter - y.Diameter) > TOLERANCE)
                return false;
            if (x.DimensionReference != y.DimensionReference)
                return false;
            if (Math.Abs(x.Depth - y.Depth) > TOLERANCE)
                return false;
            if (x.TypeOfHole != y.TypeOfHole)
                return false;
            if (x.IsASlot != y.IsASlot)
            {
                return false;
            }
            // Slot dimensions count only when both holes are slots. For countersunk holes, width,
            // height and CounterSunkAngle are never compared.
            if (x.IsASlot)
            {
                if (Math.Abs(x.SlotWidth - y.SlotWidth) > TOLERANCE)
                    return false;

                if (Math.Abs(x.SlotHeight - y.SlotHeight) > TOLERANCE)
                    return false;

                if (Math.Abs(x.Angle - y.Angle) > TOLERANCE)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the hashcode of a DstvHole object.
        /// </summary>
        /// <param name="obj">Hole to retrieve the hashcode for.</param>
        /// <returns>Hashcode of a hole.</returns>
        public int GetHashCode(DstvHole obj)
        {
            if (obj == null)
                return 0;

            // Every non-null hole hashes to the same value, so hashed collections fall back to
            // Equals for each item. This keeps tolerance-based equality consistent, at linear
            // cost.
            return 1;
        }

        #endregion
    }
}
