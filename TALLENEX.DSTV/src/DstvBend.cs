using System.Linq;
using System.Text;
using System.IO;
using TALLENEX.StruCam;

namespace TALLENEX.DSTV
{
    /// <summary>
    /// Defines bending details.  This block is mainly used
    /// for structures that are bent horizontally within their
    /// web planes.
    /// Pg.47 - Section 5.6
    /// </summary>
    public class DstvBend
    {

        /// <summary>
        /// All values start at zero and BendRadius starts unset, so an untouched bend writes four
        /// zero axis coordinates and a zero angle.
        /// </summary>
        public DstvBend()
        {
        }


        /// <summary>
        /// Gets and sets the x-coordinate of the bend axis start
        /// </summary>
        public double XBendAxisStart { get; set; }

        /// <summary>
        /// Gets and sets the y-coordinate of the bend axis start
        /// </summary>
        public double YBendAxisStart { get; set; }

        /// <summary>
        /// Gets and sets the x-coordinate of the bend axis end
        /// </summary>
        public double XBendAxisEnd { get; set; }

        /// <summary>
        /// Gets and sets the y-coordinate of the bend axis end
        /// </summary>
        public double YBendAxisEnd { get; set; }

        /// <summary>
        /// Gets and sets the bend angle.
        /// This value is positive for angles counter-clockwise from the outer web plane;
        /// else negative.
        ///
        /// The absolute value of the angle may vary (depending on the current geometry,
        /// without limitation of any kind, between 0 and 360 degrees.
        /// Pg.48, Section 5.6
        /// </summary>
        public double BendAngle { get; set; }

        /// <summary>
        /// Gets and sets the bend radius. Optional.
        /// Values must be positive.
        /// Pg. 48, Section 5.6
        ///
        /// </summary>
        public double? BendRadius { get; set; }

        /// <summary>
        /// Writes the selected DSTV contents to the output file
        /// </summary>
        /// <param name="streamOutputFile">The file to write the bend to</param>
        /// <param name="metricOutput">Determine if output is in metric</param>
        public void Write(StreamWriter streamOutputFile, bool metricOutput)
        {
            // Each value is padded to a fixed 9-character field with 2 decimals after a two-space
            // indent, so the columns line up in the output file.
            StringBuilder sbBending = new StringBuilder("  "
                + Format.DblToString(this.XBendAxisStart, DstvConstants.WIDTHOFCOORDINATEOUTPUT, ' ', DstvConstants.NUMBEROFDECIMALPLACES)
                + Format.DblToString(this.YBendAxisStart, DstvConstants.WIDTHOFCOORDINATEOUTPUT, ' ', DstvConstants.NUMBEROFDECIMALPLACES)
                + Format.DblToString(this.XBendAxisEnd, DstvConstants.WIDTHOFCOORDINATEOUTPUT, ' ', DstvConstants.NUMBEROFDECIMALPLACES)
                + Format.DblToString(this.YBendAxisEnd, DstvConstants.WIDTHOFCOORDINATEOUTPUT, ' ', DstvConstants.NUMBEROFDECIMALPLACES)
                + Format.DblToString(this.BendAngle, 9, ' ', DstvConstants.NUMBEROFDECIMALPLACES));

            // The radius column is written only when a radius is set, leaving five fields instead
            // of six.
            if (this.BendRadius.HasValue)
            {
                sbBending.Append(Format.DblToString(this.BendRadius.Value, 9, ' ', DstvConstants.NUMBEROFDECIMALPLACES));
            }

            // The metricOutput flag is not used here; values are written exactly as stored.
            streamOutputFile.WriteLine(sbBending);
        }
    }
}
