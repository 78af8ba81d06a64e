namespace TALLENEX.DSTV
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Encapsulates the IBlock comparison algorithm.
    /// </summary>
    public class SiBlockComparer : IEqualityComparer<DstvStamp>
    {
        #region Constants and Fields

        /// <summary>
        /// Constant indicating the toleranceallowed in difference between variables.
        /// </summary>
        private const double TOLD3 = 0.001;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Compare one SiBlock to another to see if they are the same.
        /// </summary>
        /// <param name="x">SiBlock object 1.</param>
        /// <param name="y">SiBlock object 2.</param>
        /// <returns>True if siblocks are deem to be equal, false otherwise.</returns>
        public bool Equals(DstvStamp x, DstvStamp y)
        {
            if (ReferenceEquals(x, y))
                return true;

            if ((x == null) || (y == null))
                return false;

            if (x.Face != y.Face)
                return false;
            if (x.DimensionReference != y.DimensionReference)
                return false;
            // Text is compared with culture rules, not ordinally. Two null texts are equal.
            if (!string.Equals(x.Text, y.Text, StringComparison.InvariantCulture))
                return false;
            if (Math.Abs(x.X - y.X) > TOLD3)
                return false;
            if (Math.Abs(x.Y - y.Y) > TOLD3)
                return false;
            if (Math.Abs(x.TextAngle - y.TextAngle) > TOLD3)
                return false;
            // Heights are compared as doubles, although Write truncates them, so 9.2 and 9.8 are
            // unequal here yet both write as 9.
            if (Math.Abs(x.TextHeight - y.TextHeight) > TOLD3)
                return false;
            if (x.Code != y.Code)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Get hashcode of block object.
        /// </summary>
        /// <param name="stamp">Stamp to get the hash code for.</param>
        /// <returns>Hash code.</returns>
        public int GetHashCode(DstvStamp stamp)
        {
            if (stamp == null)
                return 0;

            // Every non-null stamp hashes to the same value so that stamps which are equal within
            // tolerance always land together.
            return 1;
        }

        #endregion
    }
}
