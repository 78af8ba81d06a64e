/*
 * Builds DSTV parts in memory and checks, line by line, the text that DstvData.Write puts on disk.
 * CreatePart fills an I-profile header that these tests and the part tests start from. Each test
 * adds items, writes to a temporary path, reads the lines back and deletes the file before
 * asserting. The tests cover the full block order with comment blocks, the length line under each
 * length option, a path that cannot be made, and a single hole written to an in-memory stream.
 */
namespace Tests.Dstv
{
    using System;
    using System.IO;

    using TALLENEX.DSTV;
    using TALLENEX.DSTV.LengthSettings;
    using TALLENEX.StruCam;

    using Xunit;

    /// <summary>
    /// Writing a DSTV file with DstvData.Write.
    /// </summary>
    public class DstvWriteTests
    {
        #region Tests

        /// <summary>
        /// Every block of a part is written in its place, in the fixed block order.
        /// </summary>
        [Fact]
        public void WriteGivesEveryBlockInOrder()
        {
            DstvData data = CreatePart(1000, 1000);
            // Header comments are written after the opening comment lines and ahead of the header
            // values, as "** PART B1" opens the expected list.
            data.HeaderComments.Add("** PART B1");

            // Faces come out as letters: Fcaboutup as 'o', Fabout as 'v' and Fcaboutdown as 'u'.
            // The expected lines list the ungrouped holes in the reverse of the order they are
            // added here.
            data.Holes.Add(new DstvHole { Face = Face.Fcaboutup, X = 10, Y = 20, Diameter = 18 });
            data.Holes.Add(new DstvHole { Face = Face.Fabout, X = 30, Y = 40, Diameter = 0 });
            data.Holes.Add(new DstvHole { Face = Face.Fabout, X = 50, Y = 60, Diameter = 22 });
            // This hole is also an item of the vertical hole group, so it is written once, between
            // the block's begin and end comment lines, and not again among the plain holes.
            var groupedHole = new DstvHole { Face = Face.Fabout, X = 70, Y = 80, Diameter = 22 };
            data.Holes.Add(groupedHole);
            var holeGroup = new DstvCommentBlock { TypeOfBlock = DstvCommentBlock.BlockType.VerticalHoleGroup };
            holeGroup.ItemsInBlock.Add(groupedHole);
            data.CommentBlocks.Add(holeGroup);

            var outer = new DstvContour { Face = Face.Fabout, TypeOfContour = DstvContour.ContourType.External };
            outer.ContourPoints.Add(new DstvContourPoint { Face = Face.Fabout, X = 0, Y = 0 });
            // The weld preparation angle and height of this point appear as the extra columns
            // 45.00 and 5.00 on its contour line.
            outer.ContourPoints.Add(new DstvContourPoint { Face = Face.Fabout, X = 1000, Y = 0, WeldPrepAngle1 = 45, WeldPrepHeight1 = 5 });
            outer.ContourPoints.Add(new DstvContourPoint { Face = Face.Fabout, X = 0, Y = 0, Radius = 3 });
            data.ExternalContours.Add(outer);
            var inner = new DstvContour { Face = Face.Fabout, TypeOfContour = DstvContour.ContourType.Internal };
            // The Tangential notch is written as a 't' directly after the Y value of the first
            // inner point.
            inner.ContourPoints.Add(new DstvContourPoint { Face = Face.Fabout, X = 100, Y = 50, Radius = 10, Notch = DstvUtility.NotchType.Tangential });
            inner.ContourPoints.Add(new DstvContourPoint { Face = Face.Fabout, X = 120, Y = 50, Radius = 10 });
            inner.ContourPoints.Add(new DstvContourPoint { Face = Face.Fabout, X = 100, Y = 50 });
            data.InternalContours.Add(inner);

            var punch = new DstvScribeContour(DstvScribeContour.MarkType.Punch);
            punch.MarkPoint.Add(new DstvScribePoint(Face.Fabout, 200, 20));
            punch.MarkPoint.Add(new DstvScribePoint(Face.Fabout, 300, 20));
            data.MarkContours.Add(punch);
            var powder = new DstvScribeContour(DstvScribeContour.MarkType.Powder);
            powder.MarkPoint.Add(new DstvScribePoint(Face.Fcaboutup, 400, 30) { Radius = 2 });
            data.MarkContours.Add(powder);

            // The expected line shows this text height of 10.7 written as 10.
            data.StampLists.Add(new DstvStamp { Face = Face.Fabout, X = 500, Y = 100, TextHeight = 10.7, Text = "B1" });
            // This stamp and the powder mark are items of the weld block, so both are written only
            // inside it, before the plain stamp B1, with the block's three ids on comment lines
            // after the begin line.
            var weldStamp = new DstvStamp { Face = Face.Fcaboutdown, X = 600, Y = 10, TextAngle = 90, TextHeight = 5, Text = "W1" };
            data.StampLists.Add(weldStamp);
            var weldBlock = new DstvCommentBlock
            {
                TypeOfBlock = DstvCommentBlock.BlockType.WeldMarking,
                BlockData = new DstvCommentWeldMarkingData(new Guid("11111111-1111-1111-1111-111111111111"), new Guid("22222222-2222-2222-2222-222222222222"), new Guid("33333333-3333-3333-3333-333333333333"))
            };
            weldBlock.ItemsInBlock.Add(weldStamp);
            weldBlock.ItemsInBlock.Add(powder);
            data.CommentBlocks.Add(weldBlock);

            data.BendLines.Add(new DstvBend { XBendAxisEnd = 1000, YBendAxisEnd = 200, BendAngle = 90, BendRadius = 10 });
            var slotLine = new DstvSLPolyLine();
            slotLine.CutPoint.Add(new DstvSLPoint { Face = Face.Fabout, X = 10, Y = 10 });
            // Reduced power is written as 'z' after the point's Y value and before its radius.
            slotLine.CutPoint.Add(new DstvSLPoint { Face = Face.Fabout, X = 90, Y = 10, Power = DstvUtility.SLPowerCode.Reduced, Radius = 4 });
            data.SlotLines.Add(slotLine);

            // The target folder sits two levels below the temporary path and does not exist yet,
            // so Write has to create it; deleting the parent of "nc" later removes both levels.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "nc");
            string fileName = Path.Combine(folder, "B1.nc1");
            data.Write(fileName, true, true, LengthOutput.BOTHLENGTHS, 2, "1.0");

            string[] lines = File.ReadAllLines(fileName);
            // All lines are held in memory before the folder is deleted, so the asserts run on
            // that copy.
            Directory.Delete(Path.GetDirectoryName(folder), true);
            // With comments on, the file opens with "ST" and two comment lines, the second
            // carrying the "1.0" passed last to Write, so the part's own lines start at index 3.
            Assert.Equal("ST", lines[0]);
            Assert.Equal("** LorviVia DSTV Post Processor 1.0", lines[1]);
            Assert.StartsWith("** ", lines[2]);
            string[] expected =
            {
                "** PART B1",
                "  O1", "  D1", "  P1", "  B1", "  S355", "       1", "  UB203", "  I", "    1000.00",
                "     200.00", "     100.00", "       8.00", "       5.00", "       7.60", "      20.00", "       0.80",
                "       0.00", "       0.00", "       0.00", "       0.00", "  ", "  ", "  ", "  ",
                "** STRUMIS_BEGIN_HOLE_GROUP_VERTICAL V1 ****************************************",
                "BO",
                "  v    70.00     80.00  22.00",
                "** STRUMIS_END_HOLE_GROUP_VERTICAL**********************************************",
                string.Empty,
                "BO",
                "  v    50.00     60.00  22.00",
                "BO",
                "  v    30.00     40.00   0.00",
                "BO",
                "  o    10.00     20.00  18.00",
                "AK",
                "  v     0.00      0.00      0.00",
                "     1000.00      0.00      0.00     45.00      5.00      0.00      0.00",
                "        0.00      0.00      0.00",
                "IK",
                "  v   100.00     50.00t    10.00",
                "      120.00     50.00     10.00",
                "      100.00     50.00      0.00",
                "** STRUMIS_BEGIN_WELD_MARKING V1 ***********************************************",
                "** WELD_GUID = 11111111-1111-1111-1111-111111111111",
                "** PRIMARY_GUID = 22222222-2222-2222-2222-222222222222",
                "** SECONDARY_GUID = 33333333-3333-3333-3333-333333333333",
                "SI",
                "  u   600.00s   10.00   90.00   5 W1",
                "PU",
                "  o   400.00     30.00     2.00",
                "** STRUMIS_END_WELD_MARKING*****************************************************",
                string.Empty,
                "SI",
                "  v   500.00s  100.00    0.00  10 B1",
                "KO",
                "  v   200.00     20.00     0.00",
                "  v   300.00     20.00     0.00",
                "KA",
                "       0.00     0.00  1000.00   200.00    90.00    10.00",
                "SL",
                "  v    10.00     10.00      0.00",
                "  v    90.00     10.00z      4.00",
                "EN"
            };
            // The slice takes everything after the three opening lines, so the comparison also
            // proves that nothing follows EN.
            Assert.Equal(expected, lines[3..]);
        }

        /// <summary>
        /// The length line follows the length option given to Write, and no comment lines are
        /// written when comments are off.
        /// </summary>
        /// <param name="option">The length option.</param>
        /// <param name="sawLength">The saw length of the part, or null for none.</param>
        /// <param name="expected">The expected length line.</param>
        [Theory]
        [InlineData(LengthOutput.ACTUALLENGTH, 6010.0, "    6000.00")]
        [InlineData(LengthOutput.EXTENDEDLENGTH, 6010.0, "    6010.00")]
        [InlineData(LengthOutput.BOTHLENGTHS, 6010.0, "    6000.00,  6010.00")]
        [InlineData(LengthOutput.BOTHLENGTHS, 6000.5, "    6000.00")]
        [InlineData(LengthOutput.BOTHLENGTHS, null, "    6000.00")]
        public void WriteFollowsTheLengthOption(LengthOutput option, double? sawLength, string expected)
        {
            // With comments off, the file opens "ST" and then the order, drawing, phase, piece,
            // steel, quantity and profile name at indexes 1 to 7, which puts the shape at index 8
            // and the length line at 9.
            DstvData data = CreatePart(6000, sawLength);
            string fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".nc1");
            data.Write(fileName, true, false, option, 2, "1.0");

            string[] lines = File.ReadAllLines(fileName);
            File.Delete(fileName);
            Assert.Equal("ST", lines[0]);
            Assert.Equal("  I", lines[8]);
            // ACTUALLENGTH prints 6000.00 and EXTENDEDLENGTH prints 6010.00. Under BOTHLENGTHS a
            // saw length of 6010 adds the second value, while a saw length of 6000.5, or none at
            // all, leaves 6000.00 on its own.
            Assert.Equal(expected, lines[9]);
            Assert.Equal("EN", lines[lines.Length - 1]);
        }

        /// <summary>
        /// A file that cannot be made is reported by an exception.
        /// </summary>
        [Fact]
        public void WriteThrowsWhenTheFileCannotBeMade()
        {
            // GetTempFileName creates an empty file, so a path that uses it as a folder has a file
            // for its parent. Making that folder fails, and any IOException subtype satisfies
            // ThrowsAny.
            string notAFolder = Path.GetTempFileName();
            Assert.ThrowsAny<IOException>(() => CreatePart(6000, 6000).Write(Path.Combine(notAFolder, "B1.nc1"), true, false, LengthOutput.ACTUALLENGTH, 2, "1.0"));
            File.Delete(notAFolder);
        }

        /// <summary>
        /// A hole on a face that has no DSTV letter fails the description lookup and gives an
        /// empty line.
        /// </summary>
        [Fact]
        public void HoleOnASourceModelFaceWritesAnEmptyLine()
        {
            var hole = new DstvHole { Face = Face.Web, X = 1, Y = 2, Diameter = 3 };
            using (var memory = new MemoryStream())
            {
                // The writer is flushed before the stream is read, because text still in its
                // buffer would not yet be in the MemoryStream. StreamWriter's default UTF-8 writes
                // no byte order mark, so the bytes decode to exactly Environment.NewLine.
                var writer = new StreamWriter(memory);
                Assert.False(hole.Write(writer, true));
                writer.Flush();
                Assert.Equal(Environment.NewLine, System.Text.Encoding.UTF8.GetString(memory.ToArray()));
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// A part with a filled header for an I profile.
        /// </summary>
        /// <param name="length">The length.</param>
        /// <param name="sawLength">The saw length, or null to leave it unset.</param>
        /// <returns>The part.</returns>
        internal static DstvData CreatePart(double length, double? sawLength)
        {
            // These values produce the expected header block of the first write test: length 1000,
            // height 200, flange width 100, flange thickness 8, web thickness 5, root radius 7.6,
            // weight 20 and painting surface 0.8, each printed with two decimals. ProfileWidth is
            // left unset.
            var data = new DstvData();
            data.Header.OrderIdentification = "O1";
            data.Header.DrawingIdentification = "D1";
            data.Header.PhaseIdentification = "P1";
            data.Header.PieceIdentification = "B1";
            data.Header.SteelQuality = "S355";
            data.Header.Quantity = 1;
            data.Header.ProfileName = "UB203";
            data.Header.Shape = DstvUtility.Shape.I;
            data.Header.Length = length;
            // A saw length is assigned only when one is given, so the null case of the length test
            // writes a header whose saw length was never set.
            if (sawLength.HasValue)
            {
                data.Header.SawLength = sawLength.Value;
            }

            data.Header.ProfileHeight = 200;
            data.Header.FlangeWidth = 100;
            data.Header.FlangeThickness = 8;
            data.Header.WebThickness = 5;
            data.Header.RootRadius = 7.6;
            data.Header.WeightPerMetre = 20;
            data.Header.PaintingSurface = 0.8;
            return data;
        }

        #endregion
    }
}
