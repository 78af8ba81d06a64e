namespace TALLENEX.DSTV.DstvHoleSettings
{
    using System;

    
    /// <summary>
    /// Setting indicating whether square hole origin refers to top left hand corner (centre)of the square or the bottom left hand corner.
    /// </summary>
    [Serializable]
    public enum SquareHoleOrigin
    {
        /// <summary>
        /// The bottom.
        /// </summary>
        Bottom,

        /// <summary>
        /// The Centre.
        /// </summary>
        Centre
    }
}
