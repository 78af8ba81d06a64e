/// <summary>
/// Class to provide functionality to the KO contour data.
/// </summary>
namespace TALLENEX.DSTV
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    using TALLENEX.StruCam;

    /// <summary>
    /// A scribe contour (Either pu or ko).
    /// </summary>
    [Serializable]
    public class DstvScribeContour : ICloneable
    {
        #region Constructors and Destructors

        /// <summary>
        /// Attributes backing the properties of DstvScribeContour class.
        /// </summary>
        private List<DstvScribePoint> mMarkPoint;
        private Face mContourFace;
        private MarkType mMarkType;

        /// <summary>
        /// Initializes a new instance of the DstvScribeContour class.
        /// </summary>
        /// <param name="markType">The type of Mark this contour is.</param>
        public DstvScribeContour(MarkType markType)
        {
            mMarkType = markType;
            mMarkPoint = new List<DstvScribePoint>();
        }

        /// <summary>
        /// Indicates the type of the mark.
        /// </summary>
        public enum MarkType
        {
            /// <summary>
            /// Punch Mark.
            /// </summary>
            Punch,

            /// <summary>
            /// Powder Mark.
            /// </summary>
            Powder
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the type of the mark.
        /// </summary>
        public MarkType TypeOfMark
        {
            get
            {
                return mMarkType;
            }

            set
            {
                mMarkType = value;
            }
        }

        /// <summary>
        /// Gets or sets the mark points.
        /// </summary>
        public List<DstvScribePoint> MarkPoint
        {
            get
            {
                return mMarkPoint;
            }

            set
            {
                mMarkPoint = value;
            }
        }

        /// <summary>
        /// Gets or sets the Face of the contour.
        /// </summary>
        public Face Face
        {
            get
            {
                return mContourFace;
            }

            set
            {
                mContourFace = value;
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Calculate the bounds of this contour.
        /// </summary>
        /// <param name="minX">Output Minimum X.</param>
        /// <param name="minY">Output Minimum Y.</param>
        /// <param name="maxX">Output Maximum X.</param>
        /// <param name="maxY">Output Maximum Y.</param>
        /// <returns>True if there are any ContourPoints to fully Summarize, false otherwise.</returns>
        public bool CalculateBounds(out double minX, out double minY, out double maxX, out double maxY)
        {
            bool hasValues = false;

            // The bounds start inverted, so any point replaces them. When the list is empty they
            // stay at MaxValue and MinValue and the method returns false.
            minY = minX = double.MaxValue;
            maxY = maxX = double.MinValue;
            
            if (mMarkPoint.Count > 0)
            {
                foreach (DstvScribePoint point in mMarkPoint)
                {
                    minX = Math.Min(minX, point.X);
                    minY = Math.Min(minY, point.Y);
                    maxX = Math.Max(maxX, point.X);
                    maxY = Math.Max(maxY, point.Y);
                }

                hasValues = true;
            }

            return hasValues;
        }

        /// <summary>
        /// Writes this contour out to file.
        /// </summary>
        /// <param name="streamOutputFile">Reference to the file to be written to.</param>
        /// <param name="metricOutput">Indicates whether the output is to be written in metric (true) or Imperial (false).</param>
        public void Write(StreamWriter streamOutputFile, bool metricOutput)
        {
            // Punch writes KO and Powder writes PU. This mapping decides the block name in the
            // file.
            string typeOfMark = (TypeOfMark == MarkType.Punch) ? "KO" : "PU";
            streamOutputFile.WriteLine(typeOfMark);
            foreach (DstvScribePoint point in MarkPoint)
            {
                string faceDescription;
                string xyDimRef;
                // The first success result is overwritten and the second is discarded, so a
                // missing description is not reported here.
                bool success = EnumUtility.GetEnumDescription(point.Face, out faceDescription);
                success = EnumUtility.GetEnumDescription(point.DimensionReference, out xyDimRef);
                StringBuilder dataToOutput = new StringBuilder("  " + faceDescription + Format.DblToString(point.X, DstvConstants.WIDTHOFCOORDINATEOUTPUT, ' ', DstvConstants.NUMBEROFDECIMALPLACES) + xyDimRef + Format.DblToString(point.Y, DstvConstants.WIDTHOFCOORDINATEOUTPUT, ' ', DstvConstants.NUMBEROFDECIMALPLACES));

                dataToOutput.Append(Format.DblToString(point.Radius, 9, ' ', DstvConstants.NUMBEROFDECIMALPLACES));                    

                streamOutputFile.WriteLine(dataToOutput);
            }
        }

        /// <summary>
        /// Check if this ko is equal to the other ko.
        /// </summary>
        /// <param name="obj">Ko to compare this ko to.</param>
        /// <returns>True if the KOs are deemed to be the same, false otherwise.</returns>
        public override bool Equals(object obj)
        {
            // Check for null values and compare run-time types.
            if ((obj == null) || (GetType() != obj.GetType()))
            {
                return false;
            }
            else
            {
                var ko = (DstvScribeContour)obj;
                // Points are compared in order, so the same points in a different order make the
                // contours unequal.
                if (Face != ko.Face)
                    return false;
                if (TypeOfMark != ko.TypeOfMark)
                    return false;
                if (MarkPoint.Count != ko.MarkPoint.Count)
                    return false;
                for (int i = 0; i < MarkPoint.Count; i++)
                {
                    // Uses DstvScribePoint.Equals, which compares X, Y and Radius within 0.001 but
                    // ignores DimensionReference.
                    if (!object.Equals(MarkPoint[i], ko.MarkPoint[i]))
                        return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Deep clone the object.
        /// </summary>
        /// <returns>a deep clone of the object</returns>
        public object Clone()
        {
            // The list is rebuilt and each point cloned, so editing the clone's points leaves the
            // original untouched. Null entries are kept as null.
            var clone = (DstvScribeContour)MemberwiseClone();
            if (mMarkPoint != null)
            {
                clone.mMarkPoint = new List<DstvScribePoint>();
                foreach (DstvScribePoint point in mMarkPoint)
                {
                    clone.mMarkPoint.Add(point == null ? null : (DstvScribePoint)point.Clone());
                }
            }

            return clone;
        }

        #endregion
    }
}
