/*
 * Stores one contour point: position, face and dimension reference from the base Location, plus an
 * arc radius, a notch type and two weld-prep angle and height pairs. The flag properties turn
 * these values into yes or no tests against DstvConstants tolerances, which DstvContour uses to
 * decide what Write prints and whether Trim skips a contour.
 */
using System;
using TALLENEX.StruCam;

namespace TALLENEX.DSTV
{
    /// <summary>
    /// Serializable so DstvContour.Clone can copy points through BinaryFormatter.
    /// </summary>
    [Serializable()]
    public class DstvContourPoint : Location
    {
        private DstvUtility.NotchType mNotchType;
        private Double mRadius;
        private Double mWeldPrepAngle1;
        private Double mWeldPrepHeight1;
        private Double mWeldPrepAngle2;
        private Double mWeldPrepHeight2;

        /// <summary>
        /// Sets Notch to None explicitly; radius and weld-prep values stay 0, so a new point has no
        /// bevel data.
        /// </summary>
        public DstvContourPoint()
        {
            this.Notch = DstvUtility.NotchType.None;
        }
        /// <summary>
        /// This constructor does not set Notch, which keeps its enum default value; weld-prep
        /// values start at 0. Trim uses it for inserted edge and closing points.
        /// </summary>
        public DstvContourPoint(Face face, Double x, Double y, Double radius, DimensionReference dimRef)
        {
            Face = face;
            X = x;
            Y = y;
            Radius = radius;
            DimensionReference = dimRef;
        }
        public DstvUtility.NotchType Notch
        {
            get
            {
                return this.mNotchType;
            }
            set
            {
                this.mNotchType = value;
            }
        }
        /// <summary>
        /// Describes the segment from this point to the next: GetY reads the starting point's
        /// radius and its sign picks the side of the arc centre. A value within SAMERADIUS of zero
        /// means a straight segment.
        /// </summary>
        public Double Radius
        {
            get
            {
                return this.mRadius;
            }
            set
            {
                this.mRadius = value;
            }
        }
        public Double WeldPrepAngle1
        {
            get
            {
                return this.mWeldPrepAngle1;
            }
            set
            {
                this.mWeldPrepAngle1 = value;
            }
        }
        public Double WeldPrepHeight1
        {
            get
            {
                return this.mWeldPrepHeight1;
            }
            set
            {
                this.mWeldPrepHeight1 = value;
            }
        }

        public Double WeldPrepAngle2
        {
            get
            {
                return this.mWeldPrepAngle2;
            }
            set
            {
                this.mWeldPrepAngle2 = value;
            }
        }
        public Double WeldPrepHeight2
        {
            get
            {
                return this.mWeldPrepHeight2;
            }
            set
            {
                this.mWeldPrepHeight2 = value;
            }
        }
        /// <summary>
        /// True when any of the four weld-prep values exceeds its tolerance, angles against
        /// SAMEANGLE and heights against SAMEHEIGHT.
        /// </summary>
        public Boolean HasBevelData
        {
            get
            {
                if (Math.Abs(WeldPrepAngle1) > DstvConstants.SAMEANGLE || Math.Abs(WeldPrepAngle2) > DstvConstants.SAMEANGLE || Math.Abs(WeldPrepHeight1) > DstvConstants.SAMEHEIGHT || Math.Abs(WeldPrepHeight2) > DstvConstants.SAMEHEIGHT)
                {
                    return true;
                }
                return false;
            }
        }
        public Boolean HasNotch
        {
            get
            {
                // None and any other notch kind count as no notch here.
                if (Notch == DstvUtility.NotchType.Tangential || Notch == DstvUtility.NotchType.WNotch)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Checks the angles only, so a point with just heights set has bevel data but no weld
        /// prep, and Write then omits its weld-prep columns.
        /// </summary>
        public Boolean HasWeldPrep()
        {
            if (Math.Abs(WeldPrepAngle1) > DstvConstants.SAMEANGLE || Math.Abs(WeldPrepAngle2) > DstvConstants.SAMEANGLE)
            {
                return true;
            }
            return false;
        }
    }
}
