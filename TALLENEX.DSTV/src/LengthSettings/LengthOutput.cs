namespace TALLENEX.DSTV.LengthSettings
{
    /// <summary>
    /// Determines what length of the profile is included in the DSTV file output.
    /// Whether the normal length is included, the Extended Length is included, or both.
    /// </summary>
    public enum LengthOutput
    {
        /// <summary>
        /// The actual length.
        /// </summary>
        ACTUALLENGTH,

        /// <summary>
        /// Both the actual and the extended length are included.
        /// </summary>
        BOTHLENGTHS,

        /// <summary>
        /// The extended length.
        /// </summary>
        EXTENDEDLENGTH
    }
}
