namespace TALLENEX.DSTV
{
    using System;
    using System.IO;
    using System.Text;

    using TALLENEX.StruCam;

    /// <summary>
    /// The DSTV header.
    /// </summary>
    [Serializable]
    public class DstvHeader : ICloneable
    {
        /// <summary>
        /// The CS tolerance. Used for comparing two headers.
        /// </summary>
        private const double CSTolerance = 0.001;

        /// <summary>
        /// Attributes backing the properties.
        /// </summary>
        private int mQuantity;
        private double mLength;
        private double? mSawLength;
        private double mProfileHeight;
        private double mProfileWidth;
        private double mFlangeWidth;
        private double mFlangeThickness;
        private double mWebThickness;

        /// <summary>
        /// Initializes a new instance of the <see cref="DstvHeader"/> class. 
        /// </summary>
       public DstvHeader()
        {
            // Always four entries, each starting as an empty string.
            TextInformation = new string[DstvConstants.NUMBEROFCOMMENTLINES];
            for (int i = 0; i < DstvConstants.NUMBEROFCOMMENTLINES; i++)
            {
                TextInformation[i] = string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the order identification.
        /// </summary>
        public string OrderIdentification { get; set; }

        /// <summary>
        /// Gets or sets the drawing identification.
        /// </summary>
        public string DrawingIdentification { get; set; }

        /// <summary>
        /// Gets or sets the phase identification.
        /// </summary>
        public string PhaseIdentification { get; set; }

        /// <summary>
        /// Gets or sets the piece identification.
        /// </summary>
        public string PieceIdentification { get; set; }

        /// <summary>
        /// Gets or sets the steel quality.
        /// </summary>
        public string SteelQuality { get; set; }

        /// <summary>
        /// Gets or sets the quantity.
        /// </summary>
        /// <exception cref="ArgumentException">Thrown if quantity is less than or equal to zero.</exception>
        public int Quantity
        {
            get
            {
                return mQuantity;
            }

            set
            {
                // Zero is rejected too, so a new header reports a quantity of zero until one is
                // set, even though zero can never be assigned.
                if (value <= 0)
                {
                    throw new ArgumentException("Quantity is Invalid");
                }

                mQuantity = value;
            }
        }

        /// <summary>
        /// Gets or sets the shape of the profile.
        /// </summary>
        public DstvUtility.Shape Shape { get; set; }

        /// <summary>
        /// Gets or sets the actual length.
        /// </summary>
        /// <exception cref="ArgumentException">Thrown if Length is negative.</exception>
        public double Length
        {
            get
            {
                return mLength;
            }

            set
            {
                // Zero is accepted here; only negative lengths throw.
                if (value < 0)
                    throw new ArgumentException("Length must be Positive");

                mLength = value;
            }
        }

        /// <summary>
        /// Gets or sets the extended length.
        /// </summary>
        /// <exception cref="ArgumentException">Thrown if value is less than zero.</exception>
        public double SawLength
        {
            get
            {
                // An unset saw length reads as 0; BOTHLENGTHS output then writes Length alone.
                if (mSawLength.HasValue)
                {
                    return mSawLength.Value;
                }

                return 0;
            }

            set
            {
                if (value < 0)
                    throw new ArgumentException("Saw Length must be Positive");

                // Once set, the saw length stays set; no member shown clears it back to unset.
                mSawLength = value;
            }
        }

        /// <summary>
        /// Gets or sets the height of the profile.
        /// </summary>
        /// <exception cref="ArgumentException">Thrown if height less than zero.</exception>
        public double ProfileHeight
        {
            get
            {
                return mProfileHeight;
            }

            set
            {
                if (value < 0)
                    throw new ArgumentException("Profile Height must be Positive");

                mProfileHeight = value;
            }
        }

        /// <summary>
        /// Gets or sets the width of the profile.
        /// </summary>
        /// <exception cref="ArgumentException">Thrown if less than zero.</exception>
        public double ProfileWidth
        {
            get
            {
                return mProfileWidth;
            }

            set
            {
                if (value < 0)
                    throw new ArgumentException("Profile Width must be Positive");

                mProfileWidth = value;
            }
        }

        /// <summary>
        /// Gets or sets the width of the flange.
        /// </summary>
        /// <exception cref="ArgumentException">Thrown if less than zero.</exception>
        public double FlangeWidth
        {
            get
            {
                return mFlangeWidth;
            }

            set
            {
                if (value < 0)
                    throw new ArgumentException("Flange Width must be Positive");

                mFlangeWidth = value;
            }
        }

        /// <summary>
        /// Gets or sets the flange thickness.
        /// </summary>
        /// <exception cref="ArgumentException">Thrown if less than zero.</exception>
        public double FlangeThickness
        {
            get
            {
                return mFlangeThickness;
            }

            set
            {
                if (value < 0)
                {
                    throw new ArgumentException("Flange Thickness must be Positive");
                }

                mFlangeThickness = value;
            }
        }

        /// <summary>
        /// Gets or sets the web thickness.
        /// </summary>
        /// <exception cref="ArgumentException">Thrown if less than zero.</exception>
        public double WebThickness
        {
            get
            {
                return mWebThickness;
            }

            set
            {
                if (value < 0)
                    throw new ArgumentException("Web Thickness must be Positive");

                mWebThickness = value;
            }
        }

        /// <summary>
        /// Gets or sets the weight in kg per metre.
        /// </summary>
        public double WeightPerMetre { get; set; }

        /// <summary>
        /// Gets or sets the mitre angle at the start of the web.
        /// </summary>
        public double WebStartMitre { get; set; }

        /// <summary>
        /// Gets or sets the mitre angle at the end of the web.
        /// </summary>
        public double WebEndMitre { get; set; }

        /// <summary>
        /// Gets or sets the mitre angle at the start of the flange.
        /// </summary>
        public double FlangeStartMitre { get; set; }

        /// <summary>
        /// Gets or sets the mitre angle at the end of the flange.
        /// </summary>
        public double FlangeEndMitre { get; set; }

        /// <summary>
        /// Gets or sets an array of strings.
        /// </summary>
        public string[] TextInformation { get; set; }

        /// <summary>
        /// Gets or sets the name of the profile
        /// </summary>
        public string ProfileName { get; set; }

        /// <summary>
        /// Gets or sets the root radius.
        /// </summary>
        public double RootRadius { get; set; }

        /// <summary>
        /// Gets or sets the painting surface.
        /// </summary>
        public double PaintingSurface { get; set; }
        
        /// <summary>
        /// Compare two header objects.
        /// </summary>
        /// <param name="obj">
        /// The DSTV header object to compare with this DSTV header.
        /// </param>
        /// <returns>
        /// True if the same, false otherwise.
        /// </returns>
        public override bool Equals(object obj)
        {
            // An exact run-time type match is required, so a subclass instance never equals a base
            // header.
            if (obj == null || GetType() != obj.GetType())
                return false;

            var otherObject = (DstvHeader)obj;
            // Every field is checked even after a mismatch; the result only flips to false and
            // never returns early.
            bool same = true;

            // Ordinal comparison is case sensitive, and two null identifiers compare as equal.
            if (string.Compare(OrderIdentification, otherObject.OrderIdentification, StringComparison.Ordinal) != 0)
            {
                same = false;
            }

            if (string.Compare(DrawingIdentification, otherObject.DrawingIdentification, StringComparison.Ordinal) != 0)
            {
                same = false;
            }

            if (string.Compare(PhaseIdentification, otherObject.PhaseIdentification, StringComparison.Ordinal) != 0)
            {
                same = false;
            }

            if (string.Compare(PieceIdentification, otherObject.PieceIdentification, StringComparison.Ordinal) != 0)
            {
                same = false;
            }

            if (string.Compare(SteelQuality, otherObject.SteelQuality, StringComparison.Ordinal) != 0)
            {
                same = false;
            }

            if (Quantity != otherObject.Quantity)
            {
                same = false;
            }

            if (string.Compare(ProfileName, otherObject.ProfileName, StringComparison.Ordinal) != 0)
            {
                same = false;
            }

            if (Shape != otherObject.Shape)
            {
                same = false;
            }

            // Measurements are equal within 0.001, e.g. lengths 6000.0004 and 6000.0009 match, but
            // 6000.000 and 6000.002 do not.
            if (Math.Abs(Length - otherObject.Length) > CSTolerance)
            {
                same = false;
            }

            // SawLength reads 0 when unset, so an unset saw length equals one explicitly set to 0.
            if (Math.Abs(SawLength - otherObject.SawLength) > CSTolerance)
            {
                same = false;
            }

            // ProfileWidth is not compared, so headers differing only in profile width are equal.
            if (Math.Abs(ProfileHeight - otherObject.ProfileHeight) > CSTolerance)
            {
                same = false;
            }

            if (Math.Abs(FlangeWidth - otherObject.FlangeWidth) > CSTolerance)
            {
                same = false;
            }

            if (Math.Abs(FlangeThickness - otherObject.FlangeThickness) > CSTolerance)
            {
                same = false;
            }

            if (Math.Abs(WebThickness - otherObject.WebThickness) > CSTolerance)
            {
                same = false;
            }

            if (Math.Abs(RootRadius - otherObject.RootRadius) > CSTolerance)
            {
                same = false;
            }

            if (Math.Abs(WeightPerMetre - otherObject.WeightPerMetre) > CSTolerance)
            {
                same = false;
            }

            if (Math.Abs(PaintingSurface - otherObject.PaintingSurface) > CSTolerance)
            {
                same = false;
            }

            if (Math.Abs(WebStartMitre - otherObject.WebStartMitre) > CSTolerance)
            {
                same = false;
            }

            if (Math.Abs(WebEndMitre - otherObject.WebEndMitre) > CSTolerance)
            {
                same = false;
            }

            if (Math.Abs(FlangeStartMitre - otherObject.FlangeStartMitre) > CSTolerance)
            {
                same = false;
            }

            if (Math.Abs(FlangeEndMitre - otherObject.FlangeEndMitre) > CSTolerance)
            {
                same = false;
            }

            // Headers with a different number of text entries differ.
            if (TextInformation.Length != otherObject.TextInformation.Length)
            {
                same = false;
            }

            for (int i = 0; same && i < TextInformation.Length; i++)
            {
                if (string.Compare(TextInformation[i], otherObject.TextInformation[i], StringComparison.Ordinal) != 0)
                {
                    same = false;
                }
            }

            return same;
        }

        /// <summary>
        /// Deep clone the object.
        /// </summary>
        /// <returns>a deep clone of the object</returns>
        public object Clone()
        {
            // MemberwiseClone copies the strings by reference, which is fine because strings are
            // immutable. The array is the only mutable member, so it is copied separately.
            var clone = (DstvHeader)MemberwiseClone();
            if (TextInformation != null)
            {
                clone.TextInformation = (string[])TextInformation.Clone();
            }

            return clone;
        }

        /// <summary>
        /// Writes this profile out to a streamwriter.
        /// </summary>
        /// <param name="outputStream">Stream to be written to</param>
        /// <param name="metricOutput">Indicates whether the output is metric (true) or Imperial (false)</param>
        /// <param name="lengthOption">
        /// The length Option.
        /// </param>
        /// <param name="angleRound">The angle Round.</param>
        /// <returns>
        /// True if successful, false otherwise.
        /// </returns>
        public bool Write(StreamWriter outputStream, bool metricOutput, LengthSettings.LengthOutput lengthOption, int angleRound)
        {
            if (outputStream == null)
            {
                throw new ArgumentNullException("outputStream");
            }

            outputStream.WriteLine("  " + OrderIdentification);
            outputStream.WriteLine("  " + DrawingIdentification);
            outputStream.WriteLine("  " + PhaseIdentification);
            outputStream.WriteLine("  " + PieceIdentification);
            outputStream.WriteLine("  " + SteelQuality);

            // Quantity is written as an integer padded to 6 characters.
            outputStream.WriteLine("  " + Format.IntToString(Quantity, DstvConstants.WIDTHOFNONCOORDINATEOUTPUT, ' '));
            outputStream.WriteLine("  " + ProfileName);
            // The enum member name is written as is, so renaming a Shape member changes the file
            // output.
            string shapeDescription = Shape.ToString();

            outputStream.WriteLine("  " + shapeDescription);

            StringBuilder lengthDescription = new StringBuilder();
            // Branches on the lengthOption parameter; callers may pass the static LengthOption.
            if (lengthOption == LengthSettings.LengthOutput.ACTUALLENGTH)
            {
                lengthDescription.Append("  " + Format.DblToString(Length, 9, ' ', DstvConstants.NUMBEROFDECIMALPLACES));
            }
            else if (lengthOption == LengthSettings.LengthOutput.EXTENDEDLENGTH)
            {
                lengthDescription.Append("  " + Format.DblToString(SawLength, 9, ' ', DstvConstants.NUMBEROFDECIMALPLACES));
            }
            else if (lengthOption == LengthSettings.LengthOutput.BOTHLENGTHS)
            {
                lengthDescription.Append("  " + Format.DblToString(Length, 9, ' ', DstvConstants.NUMBEROFDECIMALPLACES));
                // The saw length is appended after a comma only when it was set and differs by
                // more than 1 unit, e.g. 6000 and 6000.5 give one value, while 6000 and 6010 give
                // "6000.00,6010.00".
                if (mSawLength.HasValue && Math.Abs(Length - SawLength) > 1.0)
                {
                    lengthDescription.Append("," + Format.DblToString(SawLength, 9, ' ', DstvConstants.NUMBEROFDECIMALPLACES));
                }
            }

            outputStream.WriteLine(lengthDescription);

            outputStream.WriteLine("  " + Format.DblToString(ProfileHeight, 9, ' ', DstvConstants.NUMBEROFDECIMALPLACES));
            outputStream.WriteLine("  " + Format.DblToString(FlangeWidth, 9, ' ', DstvConstants.NUMBEROFDECIMALPLACES));
            outputStream.WriteLine("  " + Format.DblToString(FlangeThickness, 9, ' ', DstvConstants.NUMBEROFDECIMALPLACES));
            outputStream.WriteLine("  " + Format.DblToString(WebThickness, 9, ' ', DstvConstants.NUMBEROFDECIMALPLACES));
            outputStream.WriteLine("  " + Format.DblToString(RootRadius, 9, ' ', DstvConstants.NUMBEROFDECIMALPLACES));
            outputStream.WriteLine("  " + Format.DblToString(WeightPerMetre, 9, ' ', DstvConstants.NUMBEROFDECIMALPLACES));
            outputStream.WriteLine("  " + Format.DblToString(PaintingSurface, 9, ' ', DstvConstants.NUMBEROFDECIMALPLACES));
            // Mitre angles use the caller's angleRound decimal places; all other measures are
            // fixed at 2.
            outputStream.WriteLine("  " + Format.DblToString(WebStartMitre, 9, ' ', angleRound));
            outputStream.WriteLine("  " + Format.DblToString(WebEndMitre, 9, ' ', angleRound));
            outputStream.WriteLine("  " + Format.DblToString(FlangeStartMitre, 9, ' ', angleRound));
            outputStream.WriteLine("  " + Format.DblToString(FlangeEndMitre, 9, ' ', angleRound));
            
            // Writes one line per entry, so the header's line count depends on the array length.
            // The constructor creates four.
            foreach (string s in TextInformation)
            {
                outputStream.WriteLine("  " + s);
            }

            return true;
        }

        /// <summary>
        /// The default length to be included in the output file, for a caller to pass to Write. Options are Normal Length, ExtendedLength or Both.
        /// </summary>
        public static LengthSettings.LengthOutput LengthOption = LengthSettings.LengthOutput.BOTHLENGTHS;
    }
}
