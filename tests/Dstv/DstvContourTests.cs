namespace Tests.Dstv
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using TALLENEX.DSTV;
    using TALLENEX.StruCam;

    using Xunit;

    /// <summary>
    /// Default contours and the contour operations.
    /// </summary>
    public class DstvContourTests
    {
        #region Tests

        /// <summary>
        /// CreateContours gives each profile shape its default outer faces, as closed rectangles.
        /// </summary>
        /// <param name="shape">The profile shape.</param>
        /// <param name="faces">The expected faces, in order.</param>
        [Theory]
        [InlineData(DstvUtility.Shape.I, new[] { Face.Fcaboutleft, Face.Fabout, Face.Fcaboutup, Face.Fcaboutdown })]
        [InlineData(DstvUtility.Shape.U, new[] { Face.Fabout, Face.Fcaboutup, Face.Fcaboutdown })]
        [InlineData(DstvUtility.Shape.L, new[] { Face.Fabout, Face.Fcaboutdown })]
        [InlineData(DstvUtility.Shape.B, new[] { Face.Fcaboutleft })]
        [InlineData(DstvUtility.Shape.RO, new Face[0])]
        public void CreateContoursGivesTheDefaultFaces(DstvUtility.Shape shape, Face[] faces)
        {
            DstvData data = DstvWriteTests.CreatePart(6000, 6000);
            data.Header.Shape = shape;
            data.CreateContours();

            Assert.Equal(faces, data.ExternalContours.Select(contour => contour.Face).ToArray());
            Assert.All(data.ExternalContours, contour => Assert.Equal(DstvContour.ContourType.External, contour.TypeOfContour));
            if (faces.Length > 0)
            {
                DstvContour web = data.ExternalContours.First(contour => contour.Face == Face.Fabout || shape == DstvUtility.Shape.B);
                Assert.Equal(new[] { 0.0, 0.0, 6000, 6000, 0.0 }, web.ContourPoints.Select(point => point.X).ToArray());
                Assert.Equal(new[] { 0.0, 200, 200, 0.0, 0.0 }, web.ContourPoints.Select(point => point.Y).ToArray());
            }
        }

        /// <summary>
        /// Trimming a rectangle to an X range cuts both long edges and closes the outline, leaving
        /// the original as it was.
        /// </summary>
        [Fact]
        public void TrimCutsStraightEdges()
        {
            DstvContour rectangle = CreateContour(Tuple.Create(0.0, 0.0, 0.0), Tuple.Create(0.0, 300.0, 0.0), Tuple.Create(6000.0, 300.0, 0.0), Tuple.Create(6000.0, 0.0, 0.0), Tuple.Create(0.0, 0.0, 0.0));

            DstvContour trimmed = rectangle.Trim(1000, 2000);

            Assert.Equal(new[] { "1000,300,0", "2000,300,0", "2000,0,0", "1000,0,0", "1000,300,0" }, Points(trimmed));
            Assert.Equal(5, rectangle.ContourPoints.Count);
            Assert.Empty(rectangle.Trim(6000, 7000).ContourPoints);
        }

        /// <summary>
        /// Trimming an arc keeps its radius on the cut piece, with the cut points on the arc, on
        /// the side that the sign of the radius gives.
        /// </summary>
        [Fact]
        public void TrimKeepsArcs()
        {
            DstvContour halfDisc = CreateContour(Tuple.Create(0.0, 0.0, 5.0), Tuple.Create(10.0, 0.0, 0.0), Tuple.Create(0.0, 0.0, 0.0));
            DstvContour lowerHalfDisc = CreateContour(Tuple.Create(0.0, 0.0, -5.0), Tuple.Create(10.0, 0.0, 0.0), Tuple.Create(0.0, 0.0, 0.0));

            DstvContour trimmed = halfDisc.Trim(2, 8);

            Assert.Equal(new[] { "2,4,5", "8,4,0", "8,0,0", "2,0,0", "2,4,0" }, Points(trimmed));
            Assert.Equal(new[] { "2,-4,-5", "8,-4,0", "8,0,0", "2,0,0", "2,-4,0" }, Points(lowerHalfDisc.Trim(2, 8)));
        }

        /// <summary>
        /// A contour with bevel data or too few points is not trimmed.
        /// </summary>
        [Fact]
        public void TrimIgnoresBevelledAndShortContours()
        {
            DstvContour bevelled = CreateContour(Tuple.Create(0.0, 0.0, 0.0), Tuple.Create(10.0, 0.0, 0.0), Tuple.Create(0.0, 5.0, 0.0));
            bevelled.ContourPoints[1].WeldPrepHeight1 = 2;
            DstvContour line = CreateContour(Tuple.Create(0.0, 0.0, 0.0), Tuple.Create(10.0, 0.0, 0.0));

            Assert.Empty(bevelled.Trim(1, 5).ContourPoints);
            Assert.Empty(line.Trim(1, 5).ContourPoints);
        }

        /// <summary>
        /// Rotation turns +X toward +Y about the given point, and translation moves every point.
        /// </summary>
        [Fact]
        public void RotateAndTranslateMoveEveryPoint()
        {
            DstvContour contour = CreateContour(Tuple.Create(20.0, 10.0, 0.0), Tuple.Create(10.0, 10.0, 0.0));

            contour.RotateAboutAPoint(10, 10, Math.PI / 2);
            contour.Translate(5, -5);

            Assert.Equal(new[] { "15,15,0", "15,5,0" }, Points(contour));
        }

        /// <summary>
        /// A round hole written as two half arcs gives one cell; a slotted hole gives a cell at
        /// each rounded end; other contours give none.
        /// </summary>
        [Fact]
        public void CellsAreExtractedFromHoleContours()
        {
            DstvContour circle = CreateContour(Tuple.Create(0.0, 0.0, 5.0), Tuple.Create(10.0, 0.0, 5.0), Tuple.Create(0.0, 0.0, 0.0));
            Cell cell = circle.ExtractCellForCircularCell();
            Assert.Equal(new[] { 5.0, 0.0, 5.0 }, new[] { cell.Centre.X, cell.Centre.Y, cell.Radius });

            DstvContour wrongRadius = CreateContour(Tuple.Create(0.0, 0.0, 4.0), Tuple.Create(10.0, 0.0, 4.0), Tuple.Create(0.0, 0.0, 0.0));
            Assert.Null(wrongRadius.ExtractCellForCircularCell());

            DstvContour slot = CreateContour(Tuple.Create(0.0, 0.0, -5.0), Tuple.Create(5.0, -5.0, 0.0), Tuple.Create(15.0, -5.0, -5.0), Tuple.Create(15.0, 5.0, -5.0), Tuple.Create(5.0, 5.0, 0.0));
            List<Cell> cells = slot.ExtractElonglatedCells();
            Assert.Equal(new[] { "5,0,5", "15,0,5" }, cells.Select(c => string.Format("{0},{1},{2}", c.Centre.X, c.Centre.Y, c.Radius)).ToArray());
            Assert.Empty(circle.ExtractElonglatedCells());
        }

        /// <summary>
        /// A notch or a weld prep angle is a profile feature; a plain outline has none.
        /// </summary>
        [Fact]
        public void ProfileFeaturesAreNotchesAndWeldPreps()
        {
            DstvContour plain = CreateContour(Tuple.Create(0.0, 0.0, 0.0), Tuple.Create(10.0, 0.0, 0.0));
            DstvContour notched = CreateContour(Tuple.Create(0.0, 0.0, 0.0), Tuple.Create(10.0, 0.0, 0.0));
            notched.ContourPoints[1].Notch = DstvUtility.NotchType.WNotch;
            DstvContour prepared = CreateContour(Tuple.Create(0.0, 0.0, 0.0), Tuple.Create(10.0, 0.0, 0.0));
            prepared.ContourPoints[0].WeldPrepAngle2 = 30;

            Assert.False(plain.HasProfileFeaturesCheckBevels(1, 2, 3, 4));
            Assert.True(notched.HasProfileFeaturesCheckBevels(0, 0, 0, 0));
            Assert.True(prepared.HasProfileFeaturesCheckBevels(0, 0, 0, 0));
        }

        /// <summary>
        /// A clone is a deep copy.
        /// </summary>
        [Fact]
        public void CloneIsDeep()
        {
            DstvContour contour = CreateContour(Tuple.Create(1.0, 2.0, 3.0));
            contour.Face = Face.Fcaboutup;

            var clone = (DstvContour)contour.Clone();
            clone.ContourPoints[0].X = 9;

            Assert.Equal(Face.Fcaboutup, clone.Face);
            Assert.Equal(new[] { "1,2,3" }, Points(contour));
        }

        #endregion

        #region Helpers

        /// <summary>
        /// A contour on the front face through the given points.
        /// </summary>
        /// <param name="points">X, Y and radius of each point.</param>
        /// <returns>The contour.</returns>
        private static DstvContour CreateContour(params Tuple<double, double, double>[] points)
        {
            var contour = new DstvContour { Face = Face.Fabout };
            foreach (Tuple<double, double, double> point in points)
            {
                contour.ContourPoints.Add(new DstvContourPoint { Face = Face.Fabout, X = point.Item1, Y = point.Item2, Radius = point.Item3 });
            }

            return contour;
        }

        /// <summary>
        /// The points of a contour as "X,Y,radius", rounded to 6 decimals.
        /// </summary>
        /// <param name="contour">The contour.</param>
        /// <returns>The points.</returns>
        private static string[] Points(DstvContour contour)
        {
            return contour.ContourPoints.Select(point => string.Format("{0},{1},{2}", Math.Round(point.X, 6) + 0.0, Math.Round(point.Y, 6) + 0.0, point.Radius)).ToArray();
        }

        #endregion
    }
}
