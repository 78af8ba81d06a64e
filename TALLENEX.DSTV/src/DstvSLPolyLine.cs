using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using TALLENEX.StruCam;

namespace TALLENEX.DSTV
{
    /// <summary>
    /// This class contains the information regarding any PolyLine
    /// </summary>
    public class DstvSLPolyLine
    {
        #region Data Members

        /// <summary>
        /// The list of cut points
        /// </summary>
        private List<DstvSLPoint> mCutPoint;

        /// <summary>
        /// The Face of the polyline
        /// </summary>
        private Face mContourFace;

        #endregion Data Members

        #region Properties

        /// <summary>
        /// Gets and sets the cut points
        /// </summary>
        public List<DstvSLPoint> CutPoint
        {
            get { return mCutPoint; }
            set { mCutPoint = value; }
        }

        /// <summary>
        /// Gets and sets the face
        /// </summary>
        public Face Face
        {
            get { return mContourFace; }
            set { mContourFace = value; }
        }

        #endregion Properties

        /// <summary>
        /// Constructor
        /// </summary>
        public DstvSLPolyLine()
        {
            // The list starts empty, so a new polyline writes only the "SL" header line.
            mCutPoint = new List<DstvSLPoint>();
        }

        #region Member Functions
        /// <summary>
        /// writes the polyline to the output file
        /// </summary>
        /// <param name="streamOutputFile">The file to write the polyline to</param>
        /// <param name="metricOutput">determine if output is in metric</param>
        public void Write(StreamWriter streamOutputFile, bool metricOutput)
        {
            // The header is written once, followed by one line for each cut point.
            streamOutputFile.WriteLine("SL");

            string faceCode;
            string dimRefCode;
            string powerCode;
            //Write all the cutting points
            foreach (DstvSLPoint sl in CutPoint)
            {


                // The conversion results are not checked. A value with no description leaves its
                // code in whatever state GetEnumDescription gives it.
                bool success = EnumUtility.GetEnumDescription(sl.Face, out faceCode);
                success = EnumUtility.GetEnumDescription(sl.DimensionReference, out dimRefCode);
                success = EnumUtility.GetEnumDescription(sl.Power, out powerCode);
                StringBuilder sbSectionWriter = new StringBuilder("  "
                    + faceCode
                    + Format.DblToString(sl.X, DstvConstants.WIDTHOFCOORDINATEOUTPUT, ' ', DstvConstants.NUMBEROFDECIMALPLACES)
                    + dimRefCode
                    + Format.DblToString(sl.Y, DstvConstants.WIDTHOFCOORDINATEOUTPUT, ' ', DstvConstants.NUMBEROFDECIMALPLACES));
                // A space always follows the power code, so the radius column begins at the same
                // place whether the code is "" or "z".
                sbSectionWriter.Append(powerCode + " ");
                sbSectionWriter.Append(Format.DblToString(sl.Radius, 9, ' ', DstvConstants.NUMBEROFDECIMALPLACES));

                streamOutputFile.WriteLine(sbSectionWriter);

            }
        }
        #endregion Member Functions

    }
}
