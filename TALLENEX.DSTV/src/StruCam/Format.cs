namespace TALLENEX.StruCam
{
    using System.Globalization;

    /// <summary>
    /// Formats numbers into the fixed width fields of a DSTV file.
    /// </summary>
    public static class Format
    {
        #region Public Methods

        /// <summary>
        /// Formats a double with a fixed number of decimals, left padded to a width.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="width">The least number of characters; a longer number is never cut.</param>
        /// <param name="pad">The padding character.</param>
        /// <param name="decimals">The number of decimals.</param>
        /// <returns>The formatted number.</returns>
        public static string DblToString(double value, int width, char pad, int decimals)
        {
            return value.ToString("F" + decimals.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture).PadLeft(width, pad);
        }

        /// <summary>
        /// Formats an integer, left padded to a width.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="width">The least number of characters; a longer number is never cut.</param>
        /// <param name="pad">The padding character.</param>
        /// <returns>The formatted number.</returns>
        public static string IntToString(int value, int width, char pad)
        {
            return value.ToString(CultureInfo.InvariantCulture).PadLeft(width, pad);
        }

        #endregion
    }
}
