namespace Tests.Dstv
{
    using System;

    using TALLENEX.DSTV;
    using TALLENEX.StruCam;

    using Xunit;

    /// <summary>
    /// The checks, comparisons and copies of the header, scribe contours and holes.
    /// </summary>
    public class DstvPartTests
    {
        #region Tests

        /// <summary>
        /// The header's checked properties refuse bad values and keep the old value.
        /// </summary>
        [Fact]
        public void HeaderRefusesBadValues()
        {
            var header = new DstvHeader();
            header.Length = 0;
            Assert.Throws<ArgumentException>(() => header.Quantity = 0);
            Assert.Throws<ArgumentException>(() => header.Length = -1);
            Assert.Throws<ArgumentException>(() => header.SawLength = -1);
            Assert.Throws<ArgumentException>(() => header.ProfileHeight = -1);
            Assert.Throws<ArgumentException>(() => header.ProfileWidth = -1);
            Assert.Throws<ArgumentException>(() => header.FlangeWidth = -1);
            Assert.Throws<ArgumentException>(() => header.FlangeThickness = -1);
            Assert.Throws<ArgumentException>(() => header.WebThickness = -1);
            Assert.Equal(0, header.Quantity);
            Assert.Equal(0, header.Length);
        }

        /// <summary>
        /// Headers are equal within 0.001 and apart from the profile width; a clone is equal and
        /// has its own text lines.
        /// </summary>
        [Fact]
        public void HeaderEqualsAndClone()
        {
            DstvHeader header = DstvWriteTests.CreatePart(1000, 1000).Header;
            var clone = (DstvHeader)header.Clone();
            Assert.True(header.Equals(clone));

            clone.TextInformation[0] = "note";
            Assert.Equal(string.Empty, header.TextInformation[0]);
            Assert.False(header.Equals(clone));

            clone = (DstvHeader)header.Clone();
            clone.Length = 1000.0009;
            clone.ProfileWidth = 50;
            Assert.True(header.Equals(clone));
            clone.Length = 1000.002;
            Assert.False(header.Equals(clone));
            Assert.False(header.Equals(null));
        }

        /// <summary>
        /// A scribe contour's bounds span its points; contours are equal point by point in
        /// order; a clone has its own points.
        /// </summary>
        [Fact]
        public void ScribeContourBoundsEqualsAndClone()
        {
            var contour = new DstvScribeContour(DstvScribeContour.MarkType.Punch) { Face = Face.Fabout };
            double minX, minY, maxX, maxY;
            Assert.False(contour.CalculateBounds(out minX, out minY, out maxX, out maxY));

            contour.MarkPoint.Add(new DstvScribePoint(Face.Fabout, 10, -5));
            contour.MarkPoint.Add(new DstvScribePoint(Face.Fabout, -2, 7));
            Assert.True(contour.CalculateBounds(out minX, out minY, out maxX, out maxY));
            Assert.Equal(new[] { -2.0, -5, 10, 7 }, new[] { minX, minY, maxX, maxY });

            var clone = (DstvScribeContour)contour.Clone();
            Assert.True(contour.Equals(clone));
            clone.MarkPoint[0].X = 11;
            Assert.Equal(10, contour.MarkPoint[0].X);
            Assert.False(contour.Equals(clone));

            clone = (DstvScribeContour)contour.Clone();
            clone.MarkPoint.Reverse();
            Assert.False(contour.Equals(clone));
            clone = (DstvScribeContour)contour.Clone();
            clone.TypeOfMark = DstvScribeContour.MarkType.Powder;
            Assert.False(contour.Equals(clone));
        }

        /// <summary>
        /// A pop mark is a mark hole or a normal hole without diameter.
        /// </summary>
        [Fact]
        public void PopMarksAreMarksOrZeroDiameterHoles()
        {
            Assert.True(new DstvHole { TypeOfHole = DstvHole.HoleType.Mark, Diameter = 5 }.IsAPopMark());
            Assert.True(new DstvHole { Diameter = 0.0005 }.IsAPopMark());
            Assert.False(new DstvHole { Diameter = 5 }.IsAPopMark());
            Assert.False(new DstvHole { TypeOfHole = DstvHole.HoleType.BlindHole }.IsAPopMark());
        }

        #endregion
    }
}
