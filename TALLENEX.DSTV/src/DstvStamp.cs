/// <summary>
/// A class encapsulating SI steel block stamping.
/// </summary>
namespace TALLENEX.DSTV
{
    using System;
    using System.IO;
    using System.Text;

    using TALLENEX.StruCam;
    
    /// <summary>
    /// Steel block SI class. Represents a Stamp on the steel member.
    /// </summary>
    [Serializable]
    public class DstvStamp : Location, ICloneable
    {
        /// <summary>
        /// Initializes a new instance of the DstvStamp class.
        /// </summary>
        public DstvStamp()
        {
            Code = DstvUtility.StampCode.None;
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the height of the text.
        /// </summary>
        public double TextHeight { get; set; }
        
        /// <summary>
        /// Gets or sets the angle of the text.
        /// </summary>
        public double TextAngle { get; set; }

        /// <summary>
        /// Indicates whether the profile stamp is the A-Code stamp, or just plain text.
        /// </summary>
        public DstvUtility.StampCode Code { get; set; }

        /// <summary>
        /// Writes this stamp out to a file.
        /// </summary>
        /// <param name="outputStream">Stream to be written to.</param>
        /// <param name="metricOutput">Indicates whether the output to be in Metric format.</param>
        /// <returns>True if write successful, false if failed.</returns>
        /// <exception cref="ArgumentNullException">Thrown if outputStream is null.</exception>
        public bool Write(StreamWriter outputStream, bool metricOutput)
        {
            if (outputStream == null)
            {
                throw new ArgumentNullException("outputStream");
            }

            bool success = false;
            string faceDescription;
            string xyDimRef;
            // DimensionReference is looked up but never written, because the origin is always the
            // literal "s". Only the face lookup result is returned.
            success = EnumUtility.GetEnumDescription(DimensionReference, out xyDimRef);
            success = EnumUtility.GetEnumDescription(Face, out faceDescription);
            // The height is truncated toward zero, not rounded, e.g. 9.9 becomes 9. The record
            // needs an integer height padded to 3 characters.
            int textheight = (int)TextHeight;

            // 15.0.1.6 - Text height was being written as a double instead of an int so was choking in backplotter.
            StringBuilder stampOutput = new StringBuilder("  " + faceDescription + " " + Format.DblToString(X, DstvConstants.WIDTHOFPOSITIONINSIBLOCK, ' ', DstvConstants.NUMBEROFDECIMALPLACES) + "s" + Format.DblToString(Y, DstvConstants.WIDTHOFPOSITIONINSIBLOCK, ' ', DstvConstants.NUMBEROFDECIMALPLACES) + " " + Format.DblToString(TextAngle, DstvConstants.WIDTHOFANGLEINSIBLOCK, ' ', DstvConstants.NUMBEROFDECIMALPLACES) + " " + Format.IntToString(textheight, DstvConstants.WIDTHFOFTEXTHEIGHT, ' ') + " " + Text);
            outputStream.WriteLine(stampOutput);
            return success;
        }

        /// <summary>
        /// Deep clone the object.
        /// </summary>
        /// <returns>a deep clone of the object</returns>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
