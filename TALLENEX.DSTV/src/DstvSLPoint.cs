using TALLENEX.StruCam;

namespace TALLENEX.DSTV
{
    /// <summary>
    /// This class contains the information regarding any note in the section SL
    /// </summary>
    public class DstvSLPoint : Location
    {
        /// <summary>
        /// The constructor
        /// </summary>
        public DstvSLPoint()
        {
        }

        /// <summary>
        /// Gets and sets the radius of arc
        /// </summary>
        public double Radius
        {
            // Written after the power code as a fixed 9-wide field with 2 decimals.
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the power Code
        /// </summary>
        public DstvUtility.SLPowerCode Power
        {
            // Full writes no character and Reduced writes "z".
            get;
            set;
        }
    }
}
