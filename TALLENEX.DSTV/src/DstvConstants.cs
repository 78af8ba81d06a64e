/// <summary>
/// Class to encapsulate all important constants that are used in the code.
/// </summary>
namespace TALLENEX.DSTV
{
    /// <summary>
    /// Important Constants for the Dstv code.
    /// </summary>
    public static class DstvConstants
    {
        #region Constants

        /// <summary>
        /// Constant indicating whether two positions are considered to be the same.
        /// </summary>
        public const double SAMEPOINT = 0.01;

        /// <summary>
        /// Constant indicating whether two angles are considered to be the same.
        /// </summary>
        public const double SAMEANGLE = 0.01;

        /// <summary>
        /// Constant indicating whether two heights are considered to be the same.
        /// </summary>
        public const double SAMEHEIGHT = 0.1;

        /// <summary>
        /// Constant indicating whether two radii are considered to be the same.
        /// </summary>
        public const double SAMERADIUS = 0.01;

        /// <summary>
        /// A commonly used tolerance of 10 microns.
        /// </summary>
        public const double TOLD2 = 0.01;

        /// <summary>
        /// The numberofcommentlines.
        /// </summary>
        public const int NUMBEROFCOMMENTLINES = 4;

        /// <summary>
        /// The number of decimal places to round to when outputting numbers to the output components.
        /// </summary>
        public const int NUMBEROFDECIMALPLACES = 2;
        
        /// <summary>
        /// The width of any number when outputting to the DSTV file where the number is a coordinate.
        /// </summary>
        public const int WIDTHOFCOORDINATEOUTPUT = 9;

        /// <summary>
        /// The width of any number when outputting to the DSTV file where it is a non-coordinate number.
        /// </summary>
        public const int WIDTHOFNONCOORDINATEOUTPUT = 6;

        /// <summary>
        /// The width of any number when outputting to the DSTV file where it is a slot.
        /// </summary>
        public const int WIDTHOFSLOTDATA = 7;

        /// <summary>
        /// The width of a position in a SI block.
        /// </summary>
        public const int WIDTHOFPOSITIONINSIBLOCK = 8;

        /// <summary>
        /// The width of an angle in a SI block.
        /// </summary>
        public const int WIDTHOFANGLEINSIBLOCK = 7;

        /// <summary>
        /// The width of the text height in a SI block.
        /// </summary>
        public const int WIDTHFOFTEXTHEIGHT = 3;

        /// <summary>
        /// The width of welds and prep on a profile.
        /// </summary>
        public const int WIDTHOFWELDPREPOUTPUT = 6;

        /// <summary>
        /// Dimensional Reference indicating from top left corner.
        /// </summary>
        public const string DIMENSIONALREFERENCEFORSTAMPING = "s";

        /// <summary>
        /// The name of the AK block in DSTV format.
        /// </summary>
        public const string AKBLOCKNAME = "AK";

        /// <summary>
        /// The name of the IK block in DSTV format.
        /// </summary>
        public const string IKBLOCKNAME = "IK";

        /// <summary>
        /// The name of the hole block in the DSTV format.
        /// </summary>
        public const string HOLEBLOCKNAME = "BO";

        /// <summary>
        /// The name of the KO block in the DSTV format.
        /// </summary>
        public const string KOBLOCKNAME = "KO";

        /// <summary>
        /// The name of the SI block in the DSTV format.
        /// </summary>
        public const string SIBLOCKNAME = "SI";

        /// <summary>
        /// The name of the SL block in the DSTV format.
        /// </summary>
        public const string SLBLOCKNAME = "SL";

        /// <summary>
        /// The name of the PU block in the DSTV format.
        /// </summary>
        public const string PUBLOCK = "PU";

        /// <summary>
        /// The name of the KA block in the DSTV format.
        /// </summary>
        public const string KABLOCK = "KA";

        #endregion
    }
}
