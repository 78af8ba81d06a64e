namespace Tests.Dstv
{
    using System;
    using System.IO;

    using TALLENEX.DSTV;
    using TALLENEX.StruCam;

    using Xunit;

    /// <summary>
    /// Comparing two data sets. The compare methods print what differs, so these tests capture the
    /// console and run one at a time within this class.
    /// </summary>
    public class DstvCompareTests
    {
        #region Tests

        /// <summary>
        /// Equal data sets compare as the same in every part and print nothing.
        /// </summary>
        [Fact]
        public void EqualDataSetsAreTheSame()
        {
            DstvData first = CreateFilledPart();
            DstvData second = CreateFilledPart();

            string output = Capture(() =>
            {
                Assert.True(first.CompareHeaders(second));
                Assert.True(first.CompareHeaderBlocks(second, "a.nc1", "b.nc1"));
                Assert.True(first.CompareHoles(second, "a.nc1", "b.nc1"));
                Assert.True(first.CompareStamps(second, "a.nc1", "b.nc1"));
                Assert.True(first.CompareAKBlocks(second, "a.nc1", "b.nc1"));
                Assert.True(first.CompareKOBlocks(second, "a.nc1", "b.nc1"));
            });
            Assert.Equal(string.Empty, output);
        }

        /// <summary>
        /// A header field that differs makes both header comparisons false, and the block
        /// comparison names the field; a difference within 0.01 is no difference there.
        /// </summary>
        [Fact]
        public void DifferentHeadersAreReported()
        {
            DstvData first = CreateFilledPart();
            DstvData second = CreateFilledPart();
            second.Header.SteelQuality = "S275";
            second.Header.WebThickness = 5.005;

            string output = Capture(() =>
            {
                Assert.False(first.CompareHeaders(second));
                Assert.False(first.CompareHeaderBlocks(second, "a.nc1", "b.nc1"));
            });
            Assert.Contains("SteelQuality is different S355 S275", output);
            Assert.DoesNotContain("WebThickness", output);
        }

        /// <summary>
        /// Items that differ are listed for each file they are missing from; a different count is
        /// reported as counts only.
        /// </summary>
        [Fact]
        public void DifferentItemsAreReported()
        {
            DstvData first = CreateFilledPart();
            DstvData second = CreateFilledPart();
            second.Holes[0].X = 11;
            second.StampLists[0].Text = "B2";
            second.ExternalContours[0].ContourPoints[1].Y = 5;
            second.MarkContours[0].MarkPoint[0].Y = 7;
            second.InternalContours.Add(new DstvContour());

            string output = Capture(() =>
            {
                Assert.False(first.CompareHoles(second, "a.nc1", "b.nc1"));
                Assert.False(first.CompareStamps(second, "a.nc1", "b.nc1"));
                Assert.False(first.CompareAKBlocks(second, "a.nc1", "b.nc1"));
                Assert.False(first.CompareKOBlocks(second, "a.nc1", "b.nc1"));
            });
            Assert.Contains("The following items exist in a.nc1 but dont exist in b.nc1", output);
            Assert.Contains("X Value 10  Y Value  20  Diameter 18", output);
            Assert.Contains("X Value 11  Y Value  20  Diameter 18", output);
            Assert.Contains("500  100 B2", output);
            Assert.Contains("External Contours are different", output);
            Assert.Contains("Number of Internal Contours in File a.nc1 are  0", output);
            Assert.Contains("Mark Contours are different", output);

            second.Holes.RemoveAt(0);
            output = Capture(() => Assert.False(first.CompareHoles(second, "a.nc1", "b.nc1")));
            Assert.Contains("Number of Holes in File b.nc1 is  0", output);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// A part with one hole, stamp, outer contour and mark contour.
        /// </summary>
        /// <returns>The part.</returns>
        private static DstvData CreateFilledPart()
        {
            DstvData data = DstvWriteTests.CreatePart(1000, 1000);
            data.Holes.Add(new DstvHole { Face = Face.Fabout, X = 10, Y = 20, Diameter = 18 });
            data.StampLists.Add(new DstvStamp { Face = Face.Fabout, X = 500, Y = 100, TextHeight = 10, Text = "B1" });
            var outer = new DstvContour { Face = Face.Fabout, TypeOfContour = DstvContour.ContourType.External };
            outer.ContourPoints.Add(new DstvContourPoint { Face = Face.Fabout, X = 0, Y = 0 });
            outer.ContourPoints.Add(new DstvContourPoint { Face = Face.Fabout, X = 1000, Y = 0 });
            data.ExternalContours.Add(outer);
            var punch = new DstvScribeContour(DstvScribeContour.MarkType.Punch);
            punch.MarkPoint.Add(new DstvScribePoint(Face.Fabout, 200, 20));
            data.MarkContours.Add(punch);
            return data;
        }

        /// <summary>
        /// Runs an action and returns what it printed.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <returns>The printed text.</returns>
        private static string Capture(Action action)
        {
            TextWriter original = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(original);
            }

            return writer.ToString();
        }

        #endregion
    }
}
