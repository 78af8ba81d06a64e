using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using TALLENEX.StruCam;

namespace TALLENEX.DSTV
{
    /// <summary>
    /// Defines the comment blocks for each DSTV file
    /// </summary>
    public class DstvCommentBlock : Location
    {
        /// <summary>
        /// Invalid is 0, so a new block is invalid until a begin line is parsed or the type is set.
        /// </summary>
        public enum BlockType
        {
            Invalid = 0,
            WeldMarking,
            LayoutMarking,
            HorizontalHoleGroup,
            VerticalHoleGroup
        };
        private BlockType mBlockType = BlockType.Invalid;

        public enum Boundary
        {
            Invalid = 0,
            Begin,
            End
        }

        /// <summary>
        /// Each GUID line in a marking block starts with one of these tokens.
        /// </summary>
        private enum GuidTokenType
        { 
            Invalid = 0,
            Weld,
            MainAssembly,
            SecondaryAssembly
        }

        private object mBlockData = null;

        private List<object> mItemsInBlock = new List<object>();

        /// <summary>
        /// Written after every begin boundary token as " V1 ".
        /// </summary>
        private const int VERSION = 1;

        // Comment prefix
        private const string COMMENT = "**";

        // Blank space.
        private const string SPACE = " ";

        /// <summary>
        /// Stays 0 unless a version number is read from a begin line, so 0 means no version was
        /// found.
        /// </summary>
        private int mVersionNumber = 0;

        /// <summary>
        /// Boundary tokens.  The first element of the tuple is the
        /// begin token; the second is always the end token.
        /// </summary>
        private static Dictionary<BlockType, Tuple<string, string>> BoundaryTokens = new Dictionary<BlockType, Tuple<string, string>>()
        {
            { BlockType.WeldMarking, new Tuple<string, string>("STRUMIS_BEGIN_WELD_MARKING", "STRUMIS_END_WELD_MARKING")},
            { BlockType.LayoutMarking, new Tuple<string, string>("STRUMIS_BEGIN_LAYOUT_MARKING", "STRUMIS_END_LAYOUT_MARKING")},
            { BlockType.HorizontalHoleGroup, new Tuple<string, string>("STRUMIS_BEGIN_HOLE_GROUP_HORIZONTAL", "STRUMIS_END_HOLE_GROUP_HORIZONTAL")},
            { BlockType.VerticalHoleGroup, new Tuple<string, string>("STRUMIS_BEGIN_HOLE_GROUP_VERTICAL", "STRUMIS_END_HOLE_GROUP_VERTICAL")}
        };

        /// <summary>
        /// Tokens are matched at the start of a line after the "** " prefix.
        /// </summary>
        private static Dictionary<GuidTokenType, string> GuidTokens = new Dictionary<GuidTokenType, string>()
        {
            { GuidTokenType.Weld, "WELD_GUID"},
            { GuidTokenType.MainAssembly, "PRIMARY_GUID"},
            { GuidTokenType.SecondaryAssembly, "SECONDARY_GUID"}
        };

        /// <summary>
        /// Parses an input line for a defined set of boundary tokens.  If found,
        /// then out parameters indicate what token was found.
        /// </summary>
        /// <param name="line">Input line for parsing</param>
        /// <param name="blockType">Output indicating the block type determine from the line.</param>
        /// <param name="boundary">Output indicating whether the line indicates a begin boundary or end boundary</param>
        /// <returns>True if a token is found and blockType and boundary contain the read values.  False otherwise and both output parameters are invalid.</returns>
        public static bool ParseLineForBoundaryTokens(string line, out BlockType blockType, out Boundary boundary)
        {
            // Both outputs stay Invalid when no token matches, which makes the method return
            // false.
            boundary = Boundary.Invalid;
            blockType = BlockType.Invalid;

            foreach (KeyValuePair<BlockType, Tuple<string, string>> kvp in BoundaryTokens)
            {
                Tuple<string, string> tuple = kvp.Value;
                // Begin is checked before end for each block type, and the first match in
                // dictionary order wins.
                if (line.StartsWith(COMMENT + SPACE + tuple.Item1))
                {
                    boundary = Boundary.Begin;
                    blockType = kvp.Key;
                    break;
                }
                else if (line.StartsWith(COMMENT + SPACE + tuple.Item2))
                {
                    boundary = Boundary.End;
                    blockType = kvp.Key;
                    break;
                }
            }

            // A found token always sets a valid block type, so this check is the same as asking
            // whether anything matched.
            return (blockType != BlockType.Invalid);
        }

        /// <summary>
        /// This function parses the first line of the commentLines collection for the beginning of a
        /// comment block, followed by any extra block data.  If successful it returns true and the block
        /// type and block data will be defined; otherwise it will return false.
        /// </summary>
        /// <param name="commentLines">Bundle of comment lines</param>
        /// <returns>True if a comment block begin boundary is parsed; false otherwise.</returns>
        public bool ParseBeginBlock(List<string> commentLines)
        {
            // A null or empty list skips parsing and returns false.
            bool success = false;

            if (commentLines != null && commentLines.Count > 0)
            {
                bool parsedExtraData = true;
                Boundary boundary = Boundary.Invalid;
                // This writes straight into mBlockType, so an end line or an unknown line still
                // changes the block type even when the method returns false.
                if (ParseLineForBoundaryTokens(commentLines[0], out this.mBlockType, out boundary) && boundary == Boundary.Begin)
                {
                    // The return value is ignored; only mVersionNumber may change.
                    ParseBeginLineForVersionNumber(commentLines[0]);

                    // Now check for extra block data based upon the type of block parsed
                    switch(this.mBlockType)
                    {
                        case BlockType.WeldMarking:
                            parsedExtraData = ParseWeldMarkingBeginData(commentLines);
                            break;
                        case BlockType.LayoutMarking:
                            parsedExtraData = ParseLayoutMarkingBeginData(commentLines);
                            break;
                        case BlockType.HorizontalHoleGroup:
                        case BlockType.VerticalHoleGroup:
                            // Hole group blocks carry no extra data, so only the begin line is
                            // needed.
                            parsedExtraData = true;
                            break;
                    }

                    // If we were unable to parse the extra data and mBlockType is a valid type, fall back and set to invalid
                    if (!parsedExtraData)
                        mBlockType = BlockType.Invalid;
                }
                // Only a begin line whose extra data parsed counts as success.
                success = parsedExtraData && boundary == Boundary.Begin;
            }

            return success;
        }

        /// <summary>
        /// Parses lines of the commentLines list for weld marking specific comment data.
        /// </summary>
        /// <param name="commentLines">List of comment lines</param>
        /// <returns>True if able to successfully parse the data; false otherwise.</returns>
        private bool ParseWeldMarkingBeginData(List<string> commentLines)
        {
            this.mBlockData = null;
            // The list must be exactly the begin line plus three GUID lines; any other count
            // fails.
            if (commentLines.Count == 4)
            {
                Guid guid;
                GuidTokenType guidType;
                Dictionary<GuidTokenType, Guid> idPair = new Dictionary<GuidTokenType, Guid>();
                // The GUID lines may come in any order. A repeated token throws from
                // Dictionary.Add.
                if (ParseLineAsGuid(commentLines[1], out guidType, out guid)) idPair.Add(guidType, guid);
                if (ParseLineAsGuid(commentLines[2], out guidType, out guid)) idPair.Add(guidType, guid);
                if (ParseLineAsGuid(commentLines[3], out guidType, out guid)) idPair.Add(guidType, guid);

                // All three GUIDs must be present; a missing or badly formed one leaves mBlockData
                // null.
                if (idPair.ContainsKey(GuidTokenType.Weld) && 
                    idPair.ContainsKey(GuidTokenType.MainAssembly) &&
                    idPair.ContainsKey(GuidTokenType.SecondaryAssembly))
                {
                    this.mBlockData = new DstvCommentWeldMarkingData(
                        idPair[GuidTokenType.Weld],
                        idPair[GuidTokenType.MainAssembly],
                        idPair[GuidTokenType.SecondaryAssembly]);
                }
            }
            return (mBlockData != null);
        }

        /// <summary>
        /// Parses lines of the commentLines list for layout marking specific comment data.
        /// </summary>
        /// <param name="commentLines">List of comment lines</param>
        /// <returns>True if able to successfully parse the data; false otherwise.</returns>
        private bool ParseLayoutMarkingBeginData(List<string> commentLines)
        {
            this.mBlockData = null;
            // The list must be exactly the begin line plus two GUID lines.
            if (commentLines.Count == 3)
            {
                Guid guid;
                GuidTokenType guidType;
                Dictionary<GuidTokenType, Guid> idPair = new Dictionary<GuidTokenType, Guid>();
                // The order of the two lines is free, but the same token twice throws from
                // Dictionary.Add.
                if (ParseLineAsGuid(commentLines[1], out guidType, out guid)) idPair.Add(guidType, guid);
                if (ParseLineAsGuid(commentLines[2], out guidType, out guid)) idPair.Add(guidType, guid);

                // A WELD_GUID line here gets through parsing but is not used.
                if (idPair.ContainsKey(GuidTokenType.MainAssembly) &&
                    idPair.ContainsKey(GuidTokenType.SecondaryAssembly))
                {
                    this.mBlockData = new DstvCommentLayoutMarkingData(
                        idPair[GuidTokenType.MainAssembly],
                        idPair[GuidTokenType.SecondaryAssembly]);
                }
            }
            return (mBlockData != null);
        }

        /// <summary>
        /// Parses a GUID token type and a GUID value from the given line.
        /// </summary>
        /// <param name="line">A comment line</param>
        /// <param name="guidType">GUID token type found in the input line</param>
        /// <param name="guid">GUID value parsed from the input line.</param>
        /// <returns>True if a valid GUID was found; false otherwise.</returns>
        private bool ParseLineAsGuid(string line, out GuidTokenType guidType, out Guid guid)
        {
            bool success = false;
            guid = Guid.Empty;
            // A line with no known token fails without splitting.
            guidType = ParseLineForGuidToken(line);
            if (guidType != GuidTokenType.Invalid)
            {
                // The line must have exactly one '=' sign; more or fewer fails.
                string[] words = line.Split(new char[] { '=' });
                if (words != null & words.Length == 2)
                {
                    // Only spaces are trimmed, so a tab or a line ending left on the value makes
                    // Guid.TryParse fail.
                    string guidString = words[1].Trim(new char[] { ' ' });
                    success = Guid.TryParse(guidString, out guid);
                    if (!success)
                    {
                        guid = Guid.Empty;
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Parses the input line for a DSTV GUID token.
        /// </summary>
        /// <param name="line">Comment line to parse</param>
        /// <returns>The defined GuidTokenType value or GuidTokenType.Invalid</returns>
        private GuidTokenType ParseLineForGuidToken(string line)
        {
            GuidTokenType tokenType = GuidTokenType.Invalid;
            foreach (KeyValuePair<GuidTokenType, string> kvp in GuidTokens)
            {
                string token = COMMENT + SPACE + kvp.Value;
                if(line.StartsWith(token))
                {
                    tokenType = kvp.Key;
                    break;
                }
            }
            return tokenType;
        }

        /// <summary>
        /// This method writes the boundary strings to the outputStream given.  The outputStream is left
        /// open.  The end boundary is followed by a line break so that it is separated from the
        /// following comment blocks with a blank line.
        /// </summary>
        /// <param name="outputStream">The output stream to output the block string to.</param>
        /// <param name="boundary">Whether the begin or end boundary is written.</param>
        /// <returns>True if the block was succesfully written.</returns>
        public bool WriteBlockBounds(StreamWriter outputStream, Boundary boundary)
        {
            if (outputStream == null)
            {
                throw new ArgumentNullException("outputStream");
            }

            StringBuilder outputBuffer;
            // Nothing is written when building the text fails, for example for a marking block
            // with no data or an Invalid type.
            bool success = OutputBlockBounds(out outputBuffer, boundary);
            if (success)
                outputStream.WriteLine(outputBuffer);

            return success;
        }

        /// <summary>
        /// Builds the begin or end lines for the current block type and data without writing them.
        /// </summary>
        private bool OutputBlockBounds( out StringBuilder commentOutput, Boundary boundary)
        {
            bool success = false;
            commentOutput = new StringBuilder(string.Empty);
            switch (mBlockType)
            {
                case BlockType.WeldMarking:
                    {
                        DstvCommentWeldMarkingData data = this.mBlockData as DstvCommentWeldMarkingData;
                        if (data != null)
                        {
                            if (boundary == Boundary.Begin)
                            {
                                string boundaryLine = COMMENT + SPACE + BoundaryTokens[mBlockType].Item1;
                                AppendVersionNumber(ref boundaryLine);
                                // The begin line carries the version, then '*' padding up to 80
                                // characters.
                                commentOutput.Append(boundaryLine + AppendBoundaryLinePadding(boundaryLine) + Environment.NewLine);

                                string guidLine = COMMENT + SPACE + GuidTokens[GuidTokenType.Weld];
                                commentOutput.Append(guidLine + " = " + data.WeldGuid.ToString() + Environment.NewLine);

                                guidLine = COMMENT + SPACE + GuidTokens[GuidTokenType.MainAssembly];
                                commentOutput.Append(guidLine + " = " + data.PrimaryGuid.ToString() + Environment.NewLine);

                                guidLine = COMMENT + SPACE + GuidTokens[GuidTokenType.SecondaryAssembly];
                                // No newline follows the last GUID, because WriteLine in
                                // WriteBlockBounds ends that line.
                                commentOutput.Append(guidLine + " = " + data.SecondaryGuid.ToString());

                                success = true;
                            }
                            else if (boundary == Boundary.End)
                            {
                                string boundaryLine = COMMENT + SPACE + BoundaryTokens[mBlockType].Item2;
                                // The extra newline plus WriteLine gives the blank line that
                                // follows an end boundary.
                                commentOutput.Append(boundaryLine + AppendBoundaryLinePadding(boundaryLine) + Environment.NewLine);
                                success = true;
                            }
                        }
                    }
                    break;
                case BlockType.LayoutMarking:
                    {
                        DstvCommentLayoutMarkingData data = this.mBlockData as DstvCommentLayoutMarkingData;
                        if (data != null)
                        {
                            if (boundary == Boundary.Begin)
                            {
                                string boundaryLine = COMMENT + SPACE + BoundaryTokens[mBlockType].Item1;
                                AppendVersionNumber(ref boundaryLine);
                                commentOutput.Append(boundaryLine + AppendBoundaryLinePadding(boundaryLine) + Environment.NewLine);

                                string guidLine = COMMENT + SPACE + GuidTokens[GuidTokenType.MainAssembly];
                                commentOutput.Append(guidLine + " = " + data.PrimaryGuid.ToString() + Environment.NewLine);

                                guidLine = COMMENT + SPACE + GuidTokens[GuidTokenType.SecondaryAssembly];
                                commentOutput.Append(guidLine + " = " + data.SecondaryGuid.ToString());

                                success = true;
                            }
                            else if (boundary == Boundary.End)
                            {
                                string boundaryLine = COMMENT + SPACE + BoundaryTokens[mBlockType].Item2;
                                commentOutput.Append(boundaryLine + AppendBoundaryLinePadding(boundaryLine) + Environment.NewLine);
                                success = true;
                            }
                        }
                    }
                    break;
                case BlockType.HorizontalHoleGroup:
                case BlockType.VerticalHoleGroup:
                    {
                        // A hole group begin has no data lines and does not need BlockData.
                        if (boundary == Boundary.Begin)
                        {
                            string boundaryLine = COMMENT + SPACE + BoundaryTokens[mBlockType].Item1;
                            AppendVersionNumber(ref boundaryLine);
                            // There is no trailing newline here, so the begin line is followed
                            // directly by the next line with no blank line.
                            commentOutput.Append(boundaryLine + AppendBoundaryLinePadding(boundaryLine));
                            success = true;
                        }
                        else if (boundary == Boundary.End)
                        {
                            string boundaryLine = COMMENT + SPACE + BoundaryTokens[mBlockType].Item2;
                            commentOutput.Append(boundaryLine + AppendBoundaryLinePadding(boundaryLine) + Environment.NewLine);
                            success = true;
                        }
                    }
                    break;
            }

            return success;
        }

        /// <summary>
        /// This routine will append the version number to the begin block string type.
        /// </summary>
        /// <param name="toString">The string to append the version number to.  Passed by ref.  Modified on exit.</param>
        private void AppendVersionNumber(ref string toString)
        {
            // Example: "** STRUMIS_BEGIN_WELD_MARKING" becomes "** STRUMIS_BEGIN_WELD_MARKING V1
            // ", and the trailing space ends the version for the parser.
            toString = toString + " V" + VERSION.ToString() + " ";
        }

        /// <summary>
        /// This routine parses the given line for a version number.  The assumption is that the version number
        /// will be prefixed with " V" and followed by a space.  If found, the version number is stored
        /// in the block's version number.
        /// 
        /// The methodology will assume all trailing characters following the "V" shall be attempted to be parsed
        /// as numeric values.  Should the text be coded incorrectly with extra non-numeric characters between
        /// the "V" and the following space, an unknown number may be parsed should the sequence of characters
        /// until the space be a valid number.  Garbage in, garbage out.
        /// </summary>
        /// <param name="line">Comment line that will be probed for a version number.</param>
        /// <returns>Always false.</returns>
        private bool ParseBeginLineForVersionNumber(string line)
        {
            bool success = false;

            BlockType ingressType = BlockType.Invalid;
            Boundary boundary = Boundary.Invalid;
            // The line is checked again so that a non-begin line leaves the version unchanged.
            if (DstvCommentBlock.ParseLineForBoundaryTokens(line, out ingressType, out boundary) && boundary == Boundary.Begin)
            {
                // Find the location of the token within the line given.
                int ingressTokenIndex = line.IndexOf(DstvCommentBlock.BoundaryTokens[ingressType].Item1);

                // Begin searching for the version token right after the boundary token.
                int commentIndex = ingressTokenIndex + DstvCommentBlock.BoundaryTokens[ingressType].Item1.Length;

                // Get the remaining portion of the comment line.  At this point, the version string, if defined
                // would define the first two tokens
                string versionStr = line.Substring(commentIndex);

                const string VERSIONTOKEN = "V";
                // This finds the first 'V' after the token, whether or not a space comes before
                // it.
                int offsetToVersionNumString = versionStr.IndexOf(VERSIONTOKEN);

                // No version found leaves the version number unchanged
                if (offsetToVersionNumString >= 0 && offsetToVersionNumString + 1 < versionStr.Length)
                {
                    // Offset the begin point of the substring to remove the text up to and including the version token.
                    versionStr = versionStr.Substring(offsetToVersionNumString + 1);

                    // Find the significant portion of the version number string.
                    int begin = 0;
                    int length = 1;
                    int lastValidVersionNumber = -1;
                    int version = -1;

                    // Grows the prefix one character at a time while it still parses. Example: "1
                    // ***" parses "1", then "1 " also parses because int.TryParse allows
                    // surrounding spaces, and it stops at "1 *". The result is 1.
                    while (begin + length <= versionStr.Length && int.TryParse(versionStr.Substring(begin, length), out version))
                    {
                        lastValidVersionNumber = version;
                        ++length;
                    }

                    // If the last version number is valid, let's assume it is what it is!
                    if (lastValidVersionNumber != -1)
                    {
                        this.mVersionNumber = lastValidVersionNumber;
                    }
                } 
            }

            return success;
        }

        /// <summary>
        /// Returns the '*' padding suitable for a boundary comment line that has
        /// two boundary tokens to define a begin and end comment block
        /// </summary>
        /// <param name="line">the line to be padded</param>
        private string AppendBoundaryLinePadding(string line)
        {
            string newLine = "";
            // Pads to 80 characters in total. Example: a 37-character line gets 43 asterisks. A
            // line of 80 or more gets none.
            for (int sizer = line.Length; sizer < 80; ++sizer)
            {
                newLine += "*";
            }
            return newLine;
        }

        public BlockType TypeOfBlock
        {
            get { return this.mBlockType; }
            set { this.mBlockType = value; }
        }

        public object BlockData
        {
            get { return this.mBlockData; }
            set { this.mBlockData = value; }
        }

        public List<Object> ItemsInBlock
        {
            get { return this.mItemsInBlock; }
            set { this.mItemsInBlock = value; }
        }
    }
}
