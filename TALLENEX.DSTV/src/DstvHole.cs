namespace TALLENEX.DSTV
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Text;

    using TALLENEX.StruCam;
    using TALLENEX.DSTV.DstvHoleSettings;

    /// <summary>
    /// Represents a hole in a member.
    /// </summary>
    [Serializable]
    public class DstvHole : Location, ICloneable
    {
        #region Constants and Fields

        /// <summary>
        /// The toleration used when comparing holes. if they are within this toleration of each other they are considered to be the same.
        /// </summary>
        private const double TOLD3 = 0.001;

        /// <summary>
        /// The backing object pointed to by the heaedDiameter property.
        /// </summary>
        private double mHeadDiameter;

        /// <summary>
        /// The backing object for the CountersunkAngle property.
        /// </summary>
        private double mCounterSunkAngle;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the DstvHole class.
        /// </summary>
        public DstvHole()
        {
            // The Normal and BlindHole types both map to a blank description, so they write the
            // same type character.
            TypeOfHole = HoleType.Normal;         
        }

        /// <summary>
        /// Indicates the type of hole.
        /// </summary>
        public enum HoleType
        {
            /// <summary>
            /// Normal (blank).
            /// </summary>
            [Description(" ")]
            Normal = 0,

            /// <summary>
            /// Right Threaded Hole: g
            /// </summary>
            [Description("g")]
            RightThreaded = 0x01,

            /// <summary>
            /// Left Threaded Hole: l
            /// </summary>
            [Description("l")]
            LeftThreaded = 0x02,

            /// <summary>
            /// A punch mark: m
            /// </summary>
            [Description("m")]
            Mark = 0x03,

            /// <summary>
            /// Countersunk: s
            /// </summary>
            [Description("s")]
            Countersunk = 0x04,

            /// <summary>
            /// Blind Hole:  
            /// </summary>
            [Description(" ")]
            BlindHole = 0x05
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the type of the hole.
        /// </summary>
        public HoleType TypeOfHole { get; set; }

        /// <summary>
        /// Gets or sets the Diameter of the hole.
        /// </summary>
        public double Diameter { get; set; }

        /// <summary>
        /// Gets or sets the depth of the hole.
        /// </summary>
        public double Depth { get; set; }

        /// <summary>
        /// Gets or sets the slot height.
        /// </summary>
        public double SlotHeight { get; set; }

        /// <summary>
        /// Gets or sets the angle of orientation of the hole.
        /// </summary>
        public double Angle { get; set; }

        /// <summary>
        /// Gets or sets the slot width.
        /// </summary>
        public double SlotWidth { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this hole IsASlot
        /// </summary>
        public bool IsASlot { get; set; }
         
        /// <summary>
        /// Gets or sets the diameter of the head of a countersunk hole.
        /// </summary>
        public double HeadDiameter
        {
            get
            {
                return mHeadDiameter;
            }

            set
            {
                mHeadDiameter = value;
            }
        }

        /// <summary>
        /// Gets or sets the angle of the countersink.
        /// </summary>
        public double CounterSunkAngle
        {
            get
            {
                return mCounterSunkAngle;
            }

            set
            {
                mCounterSunkAngle = value;
            }
        }

        /// <summary>
        /// Orientation of the origin of the dimensions of a square hole. 
        /// Options are either at the bottom left hand corner, or the centre.
        /// </summary>
        public static SquareHoleOrigin SquareOrigin = SquareHoleOrigin.Bottom;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Writes the information for this hole out to a stream.
        /// </summary>
        /// <param name="outputStream">Stream that will receive the data.</param>
        /// <param name="metricOutput">Indicates whether to output the data in metric or imperial.</param>
        /// <returns>True if the write was successful, false otherwise.</returns>
        /// <exception cref="ArgumentNullException">Thrown if outputStream is null.</exception>
        public bool Write(StreamWriter outputStream, bool metricOutput)
        {
            if (outputStream == null)
            {
                throw new ArgumentNullException("outputStream");
            }

            StringBuilder holeDescription;

            // The line is written even when Output fails. In that case it is empty, because Output
            // returns before appending anything.
            bool success = Output(out holeDescription);

            outputStream.WriteLine(holeDescription);

            return success;
        }

        /// <summary>
        /// Returns true if this is a pop mark (i.e. a sharp point on the steel that is due to the way popmarks are generated in STACAD.
        /// </summary>
        /// <returns>True if this is a pop mark, false otherwise.</returns>
        public bool IsAPopMark()
        {
            // A mark is either an explicit Mark type or a Normal hole whose diameter is under
            // 0.001 in absolute value. A zero-diameter BlindHole does not count as one.
            if (TypeOfHole == HoleType.Mark || ((TypeOfHole == HoleType.Normal) && (Math.Abs(Diameter) < TOLD3)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Deep clone the object.
        /// </summary>
        /// <returns>a deep clone of the object</returns>
        public object Clone()
        {
            // A shallow copy is enough here, since every field is a value type or an enum.
            return MemberwiseClone();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Set the data for this hole to a string for output to file.
        /// </summary>
        /// <param name="holeOutput">An output buffer passed out from the caller of this method.</param>
        /// <returns>True if the parameters of the output member were sufficient to build an output message, false otherwise.</returns>
        private bool Output(out System.Text.StringBuilder holeOutput)
        {
            bool success = false;
            holeOutput = new StringBuilder(string.Empty);
            string faceDescription;
            // Each enum must carry a description. The first lookup that fails makes the method
            // return false with an empty buffer.
            success = EnumUtility.GetEnumDescription(Face, out faceDescription);

            if (!success)
                return false;

            string xyOrigin;
            success = EnumUtility.GetEnumDescription(DimensionReference, out xyOrigin);

            if (!success)
                return false;

            string description;
            success = EnumUtility.GetEnumDescription(TypeOfHole, out description);

            if (!success)
                return false;

            // Fixed-width record made of face, X in 9 characters, origin, Y in 9 characters, type
            // character, and diameter in 6 characters, each with 2 decimals.
            holeOutput.Append("  " + faceDescription + Format.DblToString(X, DstvConstants.WIDTHOFCOORDINATEOUTPUT, ' ', DstvConstants.NUMBEROFDECIMALPLACES) + xyOrigin + Format.DblToString(Y, DstvConstants.WIDTHOFCOORDINATEOUTPUT, ' ', DstvConstants.NUMBEROFDECIMALPLACES) + description + Format.DblToString(Diameter, DstvConstants.WIDTHOFNONCOORDINATEOUTPUT, ' ', DstvConstants.NUMBEROFDECIMALPLACES));

            // The slot check comes before the type checks, so a countersunk slot is written as a
            // slot and its countersink angle is dropped.
            if (IsASlot)
            {
                holeOutput.Append(Format.DblToString(Depth, DstvConstants.WIDTHOFNONCOORDINATEOUTPUT, ' ', DstvConstants.NUMBEROFDECIMALPLACES));

                // The slot record adds depth, an "l" marker, then width, height and angle, each in
                // 7 characters.
                string holeDescription = "l" + Format.DblToString(SlotWidth, DstvConstants.WIDTHOFSLOTDATA, ' ', DstvConstants.NUMBEROFDECIMALPLACES) + Format.DblToString(SlotHeight, DstvConstants.WIDTHOFSLOTDATA, ' ', DstvConstants.NUMBEROFDECIMALPLACES) + Format.DblToString(Angle, DstvConstants.WIDTHOFSLOTDATA, ' ', DstvConstants.NUMBEROFDECIMALPLACES);
                
                holeOutput.Append(holeDescription);
            }
            else if (TypeOfHole == HoleType.Countersunk)
            {
                holeOutput.Append(Format.DblToString(Depth, DstvConstants.WIDTHOFNONCOORDINATEOUTPUT, ' ', DstvConstants.NUMBEROFDECIMALPLACES));

                // The countersunk record uses a blank marker and the same width and height fields
                // as a slot, with the countersink angle in place of the slot angle.
                string holeDescription = " " + Format.DblToString(SlotWidth, DstvConstants.WIDTHOFSLOTDATA, ' ', DstvConstants.NUMBEROFDECIMALPLACES) + Format.DblToString(SlotHeight, DstvConstants.WIDTHOFSLOTDATA, ' ', DstvConstants.NUMBEROFDECIMALPLACES) + Format.DblToString(CounterSunkAngle, DstvConstants.WIDTHOFSLOTDATA, ' ', DstvConstants.NUMBEROFDECIMALPLACES);

                holeOutput.Append(holeDescription);
            }
            else if (TypeOfHole == HoleType.BlindHole)
            {
                holeOutput.Append(Format.DblToString(Depth, DstvConstants.WIDTHOFNONCOORDINATEOUTPUT, ' ', DstvConstants.NUMBEROFDECIMALPLACES));
            }

            return true;
        }

        #endregion
    }
}
