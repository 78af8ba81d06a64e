namespace Tests.Dstv
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using TALLENEX.DSTV;

    using Xunit;

    /// <summary>
    /// Parsing and writing comment blocks.
    /// </summary>
    public class DstvCommentBlockTests
    {
        #region Constants

        private const string WeldGuid = "** WELD_GUID = 11111111-1111-1111-1111-111111111111";
        private const string PrimaryGuid = "** PRIMARY_GUID = 22222222-2222-2222-2222-222222222222";
        private const string SecondaryGuid = "** SECONDARY_GUID = 33333333-3333-3333-3333-333333333333";

        #endregion

        #region Tests

        /// <summary>
        /// A line is read as the begin or end of its block type, or as no boundary.
        /// </summary>
        [Fact]
        public void BoundaryTokensAreRecognised()
        {
            DstvCommentBlock.BlockType type;
            DstvCommentBlock.Boundary boundary;

            Assert.True(DstvCommentBlock.ParseLineForBoundaryTokens("** STRUMIS_BEGIN_LAYOUT_MARKING V1 ****", out type, out boundary));
            Assert.Equal(DstvCommentBlock.BlockType.LayoutMarking, type);
            Assert.Equal(DstvCommentBlock.Boundary.Begin, boundary);

            Assert.True(DstvCommentBlock.ParseLineForBoundaryTokens("** STRUMIS_END_HOLE_GROUP_HORIZONTAL****", out type, out boundary));
            Assert.Equal(DstvCommentBlock.BlockType.HorizontalHoleGroup, type);
            Assert.Equal(DstvCommentBlock.Boundary.End, boundary);

            Assert.False(DstvCommentBlock.ParseLineForBoundaryTokens("**STRUMIS_BEGIN_WELD_MARKING", out type, out boundary));
            Assert.Equal(DstvCommentBlock.BlockType.Invalid, type);
            Assert.Equal(DstvCommentBlock.Boundary.Invalid, boundary);
        }

        /// <summary>
        /// A weld marking block reads its three GUIDs in any order, and writes them back after its
        /// begin line.
        /// </summary>
        [Fact]
        public void WeldMarkingBlockRoundTrips()
        {
            var block = new DstvCommentBlock();
            Assert.True(block.ParseBeginBlock(new List<string> { "** STRUMIS_BEGIN_WELD_MARKING V1 ***", SecondaryGuid, WeldGuid, PrimaryGuid }));
            Assert.Equal(DstvCommentBlock.BlockType.WeldMarking, block.TypeOfBlock);
            var data = (DstvCommentWeldMarkingData)block.BlockData;
            Assert.Equal(new Guid("11111111-1111-1111-1111-111111111111"), data.WeldGuid);
            Assert.Equal(new Guid("33333333-3333-3333-3333-333333333333"), data.SecondaryGuid);

            string[] lines = Write(block);
            Assert.Equal(new[] { "** STRUMIS_BEGIN_WELD_MARKING V1 " + new string('*', 47), WeldGuid, PrimaryGuid, SecondaryGuid, "** STRUMIS_END_WELD_MARKING" + new string('*', 53), string.Empty }, lines);
        }

        /// <summary>
        /// A layout marking block needs exactly its two GUID lines; a missing or badly formed GUID
        /// leaves the block invalid, and an invalid block writes nothing.
        /// </summary>
        [Fact]
        public void MarkingBlocksNeedAllTheirGuids()
        {
            var layout = new DstvCommentBlock();
            Assert.True(layout.ParseBeginBlock(new List<string> { "** STRUMIS_BEGIN_LAYOUT_MARKING V1 ", PrimaryGuid, SecondaryGuid }));
            Assert.Equal(new Guid("22222222-2222-2222-2222-222222222222"), ((DstvCommentLayoutMarkingData)layout.BlockData).PrimaryGuid);

            var missing = new DstvCommentBlock();
            Assert.False(missing.ParseBeginBlock(new List<string> { "** STRUMIS_BEGIN_WELD_MARKING V1 ", WeldGuid, PrimaryGuid, "** SECONDARY_GUID = not-a-guid" }));
            Assert.Equal(DstvCommentBlock.BlockType.Invalid, missing.TypeOfBlock);
            Assert.Empty(Write(missing));

            var extra = new DstvCommentBlock();
            Assert.False(extra.ParseBeginBlock(new List<string> { "** STRUMIS_BEGIN_LAYOUT_MARKING V1 ", PrimaryGuid, SecondaryGuid, WeldGuid }));

            var unparsedMarking = new DstvCommentBlock { TypeOfBlock = DstvCommentBlock.BlockType.LayoutMarking };
            Assert.Empty(Write(unparsedMarking));
        }

        /// <summary>
        /// A hole group block needs only its begin line; an end line or a plain comment is no
        /// block.
        /// </summary>
        [Fact]
        public void HoleGroupBlockNeedsNoData()
        {
            var block = new DstvCommentBlock();
            Assert.True(block.ParseBeginBlock(new List<string> { "** STRUMIS_BEGIN_HOLE_GROUP_VERTICAL V1 ***" }));
            Assert.Equal(DstvCommentBlock.BlockType.VerticalHoleGroup, block.TypeOfBlock);
            Assert.Null(block.BlockData);
            Assert.False(block.ParseBeginBlock(null));
            Assert.False(new DstvCommentBlock().ParseBeginBlock(new List<string> { "** STRUMIS_END_HOLE_GROUP_VERTICAL****" }));
            Assert.False(new DstvCommentBlock().ParseBeginBlock(new List<string> { "** PART B1" }));
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Writes the begin and end bounds of a block.
        /// </summary>
        /// <param name="block">The block.</param>
        /// <returns>The lines written.</returns>
        private static string[] Write(DstvCommentBlock block)
        {
            var text = new MemoryStream();
            var writer = new StreamWriter(text);
            block.WriteBlockBounds(writer, DstvCommentBlock.Boundary.Begin);
            block.WriteBlockBounds(writer, DstvCommentBlock.Boundary.End);
            writer.Flush();
            text.Position = 0;
            var lines = new List<string>();
            var reader = new StreamReader(text);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                lines.Add(line);
            }

            return lines.ToArray();
        }

        #endregion
    }
}
