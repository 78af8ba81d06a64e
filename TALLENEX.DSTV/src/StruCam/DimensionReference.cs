namespace TALLENEX.StruCam
{
    using System.ComponentModel;

    /// <summary>
    /// Where a dimension is measured from, with the DSTV code written for it.
    /// </summary>
    public enum DimensionReference
    {
        /// <summary>
        /// From the start: blank.
        /// </summary>
        [Description(" ")]
        Start,

        /// <summary>
        /// From the axis: o.
        /// </summary>
        [Description("o")]
        Axis,

        /// <summary>
        /// From the end: s.
        /// </summary>
        [Description("s")]
        End,

        /// <summary>
        /// From the axis, square: u.
        /// </summary>
        [Description("u")]
        AxisSquare
    }
}
