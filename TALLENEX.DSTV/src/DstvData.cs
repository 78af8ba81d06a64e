namespace TALLENEX.DSTV
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using StruCam;

    using TALLENEX.Shared.Geometry;

    /// <summary>
    /// The dstv sgy file.
    /// </summary>
    public class DstvData
    {
        #region Fields

        /// <summary>
        ///     The m header.
        /// </summary>
        private DstvHeader mHeader;

        /// <summary>
        /// Anything after ST
        /// </summary>
        private List<string> mHeaderComments;

        /// <summary>
        /// AK block
        /// </summary>
        private List<DstvContour> mExternalContours;

        /// <summary>
        ///     The m bo contours.
        /// </summary>
        private List<DstvHole> mHoles;

        /// <summary>
        /// IK Block
        /// </summary>
        private List<DstvContour> mInternalContours;

        /// <summary>
        ///     The m ko contours.
        /// </summary>
        private List<DstvScribeContour> mMarkContours;

        /// <summary>
        /// SI block
        /// </summary>
        private List<DstvStamp> mStampLists;

        /// <summary>
        /// SC contour
        /// </summary>
        private List<DstvSLPolyLine> mSlotLines;

        /// <summary>
        /// KA Block
        /// </summary>
        private List<DstvBend> mBends;

        /// <summary>
        /// Comment blocks have been extended in part data
        /// </summary>
        private List<DstvCommentBlock> mCommentBlocks;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="DstvData" /> class.
        /// </summary>
        public DstvData()
        {
            this.mHeaderComments = new List<string>();
            this.mHeader = new DstvHeader();
            this.mHoles = new List<DstvHole>();
            this.mStampLists = new List<DstvStamp>();
            this.mExternalContours = new List<DstvContour>();
            this.mMarkContours = new List<DstvScribeContour>();
            this.mInternalContours = new List<DstvContour>();
            this.mSlotLines = new List<DstvSLPolyLine>();
            this.mBends = new List<DstvBend>();
            this.mCommentBlocks = new List<DstvCommentBlock>();
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///     Gets or sets Header.
        /// </summary>
        public DstvHeader Header
        {
            get
            {
                return this.mHeader;
            }

            set
            {
                this.mHeader = value;
            }
        }

        /// <summary>
        /// Gets or sets ExternalContour.
        /// </summary>
        public IList<DstvContour> ExternalContours
        {
            get
            {
                return this.mExternalContours;
            }

            set
            {
                // A List<DstvContour> is kept as it is; any other IList implementation is copied
                // into a new list.
                this.mExternalContours = value as List<DstvContour> ?? value?.ToList();
            }
        }

        /// <summary>
        ///     Gets or sets Holes.
        /// </summary>
        public IList<DstvHole> Holes
        {
            get
            {
                return this.mHoles;
            }

            set
            {
                // A List<DstvHole> is kept as it is; any other IList implementation is copied into
                // a new list.
                this.mHoles = value as List<DstvHole> ?? value?.ToList();
            }
        }

        /// <summary>
        /// Gets or sets InternalContours.
        /// </summary>
        public IList<DstvContour> InternalContours
        {
            get
            {
                return this.mInternalContours;
            }

            set
            {
                // A List<DstvContour> is kept as it is; any other IList implementation is copied
                // into a new list.
                this.mInternalContours = value as List<DstvContour> ?? value?.ToList();
            }
        }
        
        /// <summary>
        ///     Gets or sets Scribes.
        /// </summary>
        public IList<DstvScribeContour> MarkContours
        {
            get
            {
                return this.mMarkContours;
            }

            set
            {
                // A List<DstvScribeContour> is kept as it is; any other IList implementation is
                // copied into a new list.
                this.mMarkContours = value as List<DstvScribeContour> ?? value?.ToList();
            }
        }

        /// <summary>
        /// Gets or sets SlotPolyLines.
        /// </summary>
        public IList<DstvSLPolyLine> SlotLines
        {
            get
            {
                return this.mSlotLines;
            }

            set
            {
                // A List<DstvSLPolyLine> is kept as it is; any other IList implementation is
                // copied into a new list.
                this.mSlotLines = value as List<DstvSLPolyLine> ?? value?.ToList();
            }
        }

        /// <summary>
        ///     Gets or sets Stamps.
        /// </summary>
        public IList<DstvStamp> StampLists
        {
            get
            {
                return this.mStampLists;
            }

            set
            {
                // A List<DstvStamp> is kept as it is; any other IList implementation is copied
                // into a new list.
                this.mStampLists = value as List<DstvStamp> ?? value?.ToList();
            }
        }

        /// <summary>
        /// Gets or sets TextLists.
        /// </summary>
        public List<string> HeaderComments
        {
            get
            {
                return this.mHeaderComments;
            }

            set
            {
                this.mHeaderComments = value;
            }
        }

        /// <summary>
        /// Gets or sets the bend lines.
        /// </summary>
        public List<DstvBend> BendLines
        {
            get
            {
                return this.mBends;
            }

            set
            {
                this.mBends = value;
            }
        }

        /// <summary>
        /// Gets or sets the comment blocks.
        /// </summary>
        public List<DstvCommentBlock> CommentBlocks
        {
            get
            {
                return this.mCommentBlocks;
            }

            set
            {
                this.mCommentBlocks = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the file has bend lines or not.
        /// </summary>
        public bool HasBendLines
        {
            get
            {
                // This is false for an empty list. BendLines must not be null.
                return this.BendLines.Count > 0;
            }
        }

        /// <summary>
        /// True if there is a notch in the ExitnalContours
        /// </summary>
        public bool HasNotches
        {
            get
            {
                // This is false when there are no external contours.
                return this.ExternalContours.Any(contour => contour.HasNotch);
            }
        }
        #endregion

        #region Public Methods

        public bool Validate()
        {
            return false;
        }

        /// <summary>
        /// Compares the contents of the Dstv Header to another dstv header
        /// </summary>
        /// <param name="otherDstvData">Another dstv data set</param>
        /// <returns>True if they are the same</returns>
        public bool CompareHeaders(DstvData otherDstvData)
        {
            // The result depends entirely on DstvHeader.Equals. CompareHeaderBlocks is the method
            // that checks field by field and reports each difference.
            return this.Header.Equals(otherDstvData.Header);
        }

        /// <summary>
        /// Writes the file to disk.
        /// </summary>
        /// <param name="outputFileName">
        /// Output file name.
        /// </param>
        /// <param name="metricOutput">
        /// The metric Output.
        /// </param>
        /// <param name="outputComments">
        /// True to write comments.
        /// </param>
        /// <param name="lengthOption">
        /// The length output option.
        /// </param>
        /// <param name="angleRound">
        /// The angle rount.
        /// </param>
        /// <param name="version">
        /// Version string.
        /// </param>
        public void Write(string outputFileName, bool metricOutput, bool outputComments, LengthSettings.LengthOutput lengthOption, int angleRound, string version)
        {
            StreamWriter streamOutputFile = null;

            try
            {
                string directory = Path.GetDirectoryName(outputFileName);

                if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                // StreamWriter replaces any existing file at this path.
                streamOutputFile = new StreamWriter(outputFileName);
                streamOutputFile.WriteLine("ST");

                if (outputComments)
                {
                    streamOutputFile.WriteLine("** LorviVia DSTV Post Processor " + version);
                    var dt = DateTime.Now;

                    streamOutputFile.WriteLine("** " + dt.ToString());
                }

                // Header comment lines are written verbatim after ST and before the header block,
                // so any comment prefix they need must already be part of the string.
                foreach (var item in this.HeaderComments)
                {
                    streamOutputFile.WriteLine(item);
                }

                // The block order here is ST, header, holes, outer contours, inner contours, marks
                // and stamps, bends, slot lines, EN. Moving a call changes the block order in the
                // file.
                this.Header.Write(streamOutputFile, metricOutput, lengthOption, angleRound);
                
                this.ProcessHoles(streamOutputFile, metricOutput);      

                foreach (var item in this.ExternalContours)
                {
                    item.Write(streamOutputFile, metricOutput);
                }

                foreach (var contour in this.InternalContours)
                {
                    contour.Write(streamOutputFile, metricOutput);
                }

                this.ProcessScribesAndMarks(streamOutputFile, metricOutput);

                this.ProcessBends(streamOutputFile, metricOutput);

                foreach (var item in this.SlotLines)
                {
                    item.Write(streamOutputFile, metricOutput);
                }

                streamOutputFile.WriteLine("EN");
            }
            catch (Exception)
            {
                // The caller is told that the file was not written whole.
                throw;
            }
            finally
            {
                // Closing in finally flushes whatever was written, so if an exception occurs
                // partway through, the file on disk can be left without its EN line.
                if (streamOutputFile != null)
                {
                    streamOutputFile.Close();
                }
            }
        }

        /// <summary>
        /// Checks whether the holes are actually in a comment block and processes accordingly.
        /// </summary>
        /// <param name="streamOutputFile">Output File</param>
        /// <param name="metricOutput">Whether the output file should be in metres or mm</param>
        private void ProcessHoles(StreamWriter streamOutputFile, bool metricOutput)
        {
            // create a new list and add all the holes to it.
            var holeList = new List<DstvHole>();
            // Work on a copy, so removing the holes claimed by blocks never changes this.Holes
            // itself.
            holeList.AddRange(this.Holes);

            // check the comments for any hole blocks and remove any holes from the holeList that are in blocks.
            foreach (var commentBlock in this.mCommentBlocks)
            {
                // if it is a hole block
                if (commentBlock.TypeOfBlock == DstvCommentBlock.BlockType.HorizontalHoleGroup || commentBlock.TypeOfBlock == DstvCommentBlock.BlockType.VerticalHoleGroup)
                {
                    if (commentBlock.ItemsInBlock.Count > 0)
                    {
                        // print out the beginning of the block if writing is finished

                        if (commentBlock.WriteBlockBounds(streamOutputFile, DstvCommentBlock.Boundary.Begin))
                        {
                            var blockHoleList = new List<DstvHole>();

                            // remove all holes that are in the block from the holeList.
                            foreach (var dstvObject in commentBlock.ItemsInBlock)
                            {
                                if (dstvObject is DstvHole)
                                {
                                    var currentHole = dstvObject as DstvHole;
                                    blockHoleList.Add(currentHole);
                                    // A hole claimed by a written block is dropped from the
                                    // general list, so it is not written a second time after the
                                    // blocks.
                                    holeList.Remove(currentHole);
                                }
                            }

                            // print out holes
                            if (blockHoleList.Count > 0)
                            {
                                this.ProcessHoleList(blockHoleList, streamOutputFile, metricOutput);
                            }

                            // print out the end of the block
                            commentBlock.WriteBlockBounds(streamOutputFile, DstvCommentBlock.Boundary.End);
                        }
                    }
                }
            }
                
            // Holes that belong to no written hole block are written last, still grouped by face
            // and pop side.
            if (holeList.Count > 0)
            {
                this.ProcessHoleList(holeList, streamOutputFile, metricOutput);    
            }
        }

        /// <summary>
        /// Writes a list of holes to disk.
        /// </summary>
        /// <param name="holeList"/>
        /// <param name="streamOutputFile">Output File</param>
        /// <param name="metricOutput">Whether the output file should be in metres or mm</param>
        private void ProcessHoleList(IEnumerable<DstvHole> holeList, StreamWriter streamOutputFile, bool metricOutput)
        {
            // Holes are grouped by face in the enum's declared order, and within each face plain
            // holes come before pop marks. Each non-empty group gets its own BO line. For example,
            // face A with one hole and one pop mark plus face B with one hole gives three BO
            // lines.
            foreach (StruCam.Face face in Enum.GetValues(typeof(StruCam.Face)))
            {
                for (int i = 0; i < 2; i++)
                {
                    // This stays true until the BO line for the current face and pop-mark group
                    // has been written. It is reset for every group, so an empty group writes no
                    // BO line at all.
                    bool written = true;
                    bool onPopSide;

                    if (i == 0)
                    {
                        onPopSide = false;
                    }
                    else
                    {
                        onPopSide = true;
                    }

                    // The whole list is scanned once per face and per pop side, so the cost is
                    // faces times two times holes. The relative order of holes inside a group
                    // matches the input list.
                    foreach (var hole in holeList)
                    {
                        if (face == hole.Face && hole.IsAPopMark() == onPopSide)
                        {
                            if (written)
                            {
                                streamOutputFile.WriteLine("BO");
                                written = false;
                            }

                            hole.Write(streamOutputFile, metricOutput);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the bends to disk.
        /// </summary>
        /// <param name="streamOutputFile">Output File</param>
        /// <param name="metricOutput">Whether the output file should be in metres or mm</param>
        private void ProcessBends(StreamWriter streamOutputFile, bool metricOutput)
        {
            // write out bends
            if (this.BendLines.Count > 0)
            {
                streamOutputFile.WriteLine("KA");

                foreach (var bend in this.BendLines)
                {
                    bend.Write(streamOutputFile, metricOutput);
                }
            }
        }

        /// <summary>
        /// Checks whether the marks and stamps are actually in a comment block and processes accordingly.
        /// </summary>
        /// <param name="streamOutputFile">Output File</param>
        /// <param name="metricOutput">Whether the output file should be in metres or mm</param>
        private void ProcessScribesAndMarks(StreamWriter streamOutputFile, bool metricOutput)
        {
            // Work on copies of the stamps and scribes, so items written inside a block can be
            // removed without touching StampLists or MarkContours.
            var stampList = new List<DstvStamp>();
            var scribeList = new List<DstvScribeContour>();

            // add all stamps from file to stampList
            stampList.AddRange(this.StampLists);

            // add all contours from file to scribeList
            scribeList.AddRange(this.MarkContours);

            // check the comments for any layout marking or weld marking blocks and remove any stamps from the stampList that are in blocks.
            foreach (var commentBlock in this.mCommentBlocks)
            {
                // if it is a mark or weld block
                if (commentBlock.TypeOfBlock == DstvCommentBlock.BlockType.LayoutMarking || commentBlock.TypeOfBlock == DstvCommentBlock.BlockType.WeldMarking)
                {
                    if (commentBlock.ItemsInBlock.Count > 0)
                    {
                        // print out the beginning of the block if writing is finished
                        if (commentBlock.WriteBlockBounds(streamOutputFile, DstvCommentBlock.Boundary.Begin))
                        {
                            var blockScribeList = new List<DstvScribeContour>();
                            var blockStampList = new List<DstvStamp>();

                            // sort the items in the block into scribes and stamps.
                            foreach (var dstvObject in commentBlock.ItemsInBlock)
                            {
                                if (dstvObject is DstvScribeContour)
                                    blockScribeList.Add(dstvObject as DstvScribeContour);
                                else if (dstvObject is DstvStamp)
                                    blockStampList.Add(dstvObject as DstvStamp);
                            }

                            // The stamps inside a block get their own SI line, and no SI line is
                            // written when the block holds only scribes.
                            if (blockStampList.Count > 0)
                            {
                                streamOutputFile.WriteLine("SI");
                                foreach (var stamp in blockStampList)
                                {
                                    // Remove before writing, so the stamp is not repeated in the
                                    // trailing SI group.
                                    stampList.Remove(stamp);
                                    stamp.Write(streamOutputFile, metricOutput);
                                }
                            }

                            // Scribes are written with no block header line of their own in this
                            // method.
                            foreach (var scribe in blockScribeList)
                            {
                                scribeList.Remove(scribe);
                                scribe.Write(streamOutputFile, metricOutput);
                            }

                            // print out the end of the block
                            commentBlock.WriteBlockBounds(streamOutputFile, DstvCommentBlock.Boundary.End);
                        }
                    }
                }
            }

            // write stamps not covered by the comment blocks
            if (stampList.Count > 0)
            {
                streamOutputFile.WriteLine("SI");

                foreach (var stamp in stampList)
                {
                    stamp.Write(streamOutputFile, metricOutput);
                }
            }

            // write scribes not covered by the comment blocks
            foreach (var scribe in scribeList)
            {
                scribe.Write(streamOutputFile, metricOutput);   
            }
        }

        /// <summary>
        /// Method to Compare the holes in two Dstv data sets
        /// </summary>
        /// <param name="objOtherDstv"> The other Dstv data sets</param>
        /// <returns> True if they are the same else it returns False</returns>
        public bool CompareHoles(DstvData objOtherDstv, string fileName1, string fileName2)
        {
            bool result = true;
            // A count mismatch reports only the counts and skips the item-by-item comparison.
            if (this.Holes.Count != objOtherDstv.Holes.Count)
            {
                Console.WriteLine("Number of Holes are different");
                Console.WriteLine("Number of Holes in File {0} is  {1:D}", fileName1, this.Holes.Count);
                Console.WriteLine("Number of Holes in File {0} is  {1:D}", fileName2, objOtherDstv.Holes.Count);
                result = false;
            }
            else
            {
                // check first collection against the second collection

                var firstHoleQuery = this.Holes.Except(objOtherDstv.Holes, new HoleComparer());

                // Count() runs the Except query once, and the foreach below runs it again.
                if (firstHoleQuery.Count() > 0)
                {
                    result = false;
                    Console.WriteLine("The following items exist in {0} but dont exist in {1}", fileName1, fileName2);
                    foreach (var item in firstHoleQuery)
                    {
                        Console.WriteLine("X Value " + item.X + "  Y Value  " + item.Y + "  Diameter " + item.Diameter);
                    }
                }

                // Both directions are checked, so the items missing from either file are listed.
                var secondHoleQuery = objOtherDstv.Holes.Except(this.Holes, new HoleComparer());

                if (secondHoleQuery.Count() > 0)
                {
                    result = false;
                    Console.WriteLine("The following items exist in {0} but dont exist in {1}", fileName2, fileName1);
                    foreach (var item in secondHoleQuery)
                    {
                        Console.WriteLine("X Value " + item.X + "  Y Value  " + item.Y + "  Diameter " + item.Diameter);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Method to Compare the stamps in two Dstv data sets
        /// </summary>
        /// <param name="otherDstv"> The other Dstv data sets</param>
        /// <returns> True if they are the same else it returns False</returns>
        public bool CompareStamps(DstvData otherDstv, string fileName1, string fileName2)
        {
            bool result = true; 

            // A count mismatch reports only the counts and skips the item-by-item comparison.
            if (this.StampLists.Count != otherDstv.StampLists.Count)
            {
                Console.WriteLine("Number of Stamps are different");
                Console.WriteLine("Number of Stamps in File {0} are {1} ", fileName1, this.StampLists.Count);
                Console.WriteLine("Number of Stamps in File {0} are {1} ", fileName2, otherDstv.StampLists.Count);
                result = false;
            }
            else
            {
                // check first collection against the second collection

                var firstStampQuery = this.StampLists.Except(otherDstv.StampLists, new SiBlockComparer());

                if (firstStampQuery.Count() > 0)
                {
                    result = false;
                    Console.WriteLine("The following items exist in {0} but dont exist in {1}", fileName1, fileName2);
                    foreach (var item in firstStampQuery)
                    {
                        Console.WriteLine(item.X + "  " + item.Y + " " + item.Text);
                    }
                }

                var secondStampQuery = otherDstv.StampLists.Except(this.StampLists, new SiBlockComparer());

                if (secondStampQuery.Count() > 0)
                {
                    result = false;
                    Console.WriteLine("The following items exist in {0} but dont exist in {1}", fileName2, fileName1);
                    foreach (var item in secondStampQuery)
                    {
                        Console.WriteLine(item.X + "  " + item.Y + " " + item.Text);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Compares the AK and IK blocks of otherDstv with the current ones 
        /// </summary>
        /// <param name="otherDstv">The other DstvData to compare the current with.</param>
        /// <param name="fileName1">The name of output Dstv for the first data set</param>
        /// <param name="fileName2">The name of output Dstv for the second data set</param>
        /// <returns>If they are equal returns True else False</returns>
        public bool CompareAKBlocks(DstvData otherDstv, string fileName1, string fileName2)
        {
            bool result = true;
            // The internal contours are still compared below even when the external counts differ,
            // so every difference gets reported.
            if (this.ExternalContours.Count != otherDstv.ExternalContours.Count)
            {
                Console.WriteLine("Number of External Contours are different");
                Console.WriteLine("Number of External Contours in File {0} are  {1} ", fileName1, this.ExternalContours.Count);
                Console.WriteLine("Number of External Contours File {0} are  {1}", fileName2, otherDstv.ExternalContours.Count);
                result = false;
            }
            else
            {
                // Contours are matched by ContourComparer with set semantics, so duplicate
                // contours collapse.
                var firstItemQuery = this.ExternalContours.Except(otherDstv.ExternalContours, new ContourComparer());
                if (firstItemQuery.Count() > 0)
                {
                    Console.WriteLine("External Contours are different");
                    Console.WriteLine("The following items exist in {0} but dont exist in {1}", fileName1, fileName2);
                    result = false;
                    foreach (var item in firstItemQuery)
                    {
                        Console.WriteLine("TODO Change here");
                    }
                }

                var secondItemQuery = otherDstv.ExternalContours.Except(this.ExternalContours, new ContourComparer());
                if (secondItemQuery.Count() > 0)
                {
                    Console.WriteLine("External Contours are different");
                    Console.WriteLine("The following items exist in {0} but dont exist in {1}", fileName2, fileName1);
                    result = false;
                    foreach (var item in secondItemQuery)
                    {
                        Console.WriteLine("TODO Change here");
                    }
                } 
            }

            // This check is independent of the external contour result and can only clear result,
            // never set it back to true.
            if (this.InternalContours.Count != otherDstv.InternalContours.Count)
            {
                Console.WriteLine("Number of Internal Contours are different");
                Console.WriteLine("Number of Internal Contours in File {0} are  {1} ", fileName1, this.InternalContours.Count);
                Console.WriteLine("Number of Internal Contours File {0} are  {1}", fileName2, otherDstv.InternalContours.Count);
                result = false;
            }
            else
            {
                var firstItemQuery = this.InternalContours.Except(otherDstv.InternalContours, new ContourComparer());
                if (firstItemQuery.Count() > 0)
                {
                    Console.WriteLine("Internal Contours are different");
                    Console.WriteLine("The following items exist in {0} but dont exist in {1}", fileName1, fileName2);
                    result = false;
                    foreach (var item in firstItemQuery)
                    {
                        Console.WriteLine("TODO Add comment");
                    }
                }

                var secondItemQuery = otherDstv.InternalContours.Except(this.InternalContours, new ContourComparer());
                if (secondItemQuery.Count() > 0)
                {
                    Console.WriteLine("Internal Contours are different");
                    Console.WriteLine("The following items exist in {0} but dont exist in {1}", fileName2, fileName1);
                    result = false;
                    foreach (var item in secondItemQuery)
                    {
                        Console.WriteLine("TODO Add comment");
                    }
                }
            }
            return result;
        }

        
        /// <summary>
        /// Compares otherDstvKOBlock with the current DstvKOBlock 
        /// </summary>
        /// <param name="otherDstv">The other DstvData to compare the current with.</param>
        /// <param name="fileName1">The name of output Dstv for the first data set</param>
        /// <param name="fileName2">The name of output Dstv for the second data set</param>
        /// <returns>If they are equal returns True else False</returns>
        public bool CompareKOBlocks(DstvData otherDstv, string fileName1, string fileName2)
        {
            bool result = true;
            // A count mismatch reports only the counts and skips the KoComparer comparison.
            if (this.MarkContours.Count != otherDstv.MarkContours.Count)
            {
                Console.WriteLine("Number of Mark Contours are different");
                Console.WriteLine("Number of Mark Contours in File {0} are  {1} ", fileName1, this.MarkContours.Count);
                Console.WriteLine("Number of Mark Contours File {0} are  {1}", fileName2, otherDstv.MarkContours.Count);
                result = false;
            }
            else
            {
                // Mark contours are matched by KoComparer with set semantics, so duplicates
                // collapse.
                var firstItemQuery = this.MarkContours.Except(otherDstv.MarkContours, new KoComparer());
                if (firstItemQuery.Count() > 0)
                {
                    Console.WriteLine("Mark Contours are different");
                    Console.WriteLine("The following items exist in {0} but dont exist in {1}", fileName1, fileName2);
                    result = false;
                    foreach (var items in firstItemQuery)
                    {
                        Console.WriteLine("The following lines are in names1.txt but not names2.txt");
                    }
                }

                var secondItemQuery = otherDstv.MarkContours.Except(this.MarkContours, new KoComparer());
                if (secondItemQuery.Count() > 0)
                {
                    Console.WriteLine("Mark Contours are different");
                    Console.WriteLine("The following items exist in {0} but dont exist in {1}", fileName2, fileName1);
                    result = false;
                    foreach (var items in secondItemQuery)
                    {
                        Console.WriteLine("The following lines are in names1.txt but not names2.txt");
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Return the Face which is opposite the input face
        /// </summary>
        /// <param name="face">Input Face</param>
        /// <returns></returns>
        private StruCam.Face GetOppositeFace(StruCam.Face face)
        {
            StruCam.Face oppFace;
            switch (face)
            {
                case Face.Fabout:
                    oppFace = Face.Fcaboutleft;
                    break;
                case Face.Fcaboutup:
                    oppFace = Face.Fcaboutdown;
                    break;
                case Face.Fcaboutleft:
                    oppFace = Face.Fabout;
                    break;
                case Face.Fcaboutdown:
                    oppFace = Face.Fcaboutup;
                    break;
                default:
                    oppFace = default(StruCam.Face);
                    break;
            }

            return oppFace;
        }

        /// <summary>
        /// Method to compare the header information of current file with another file.
        /// Present use is for Dstv Headers
        /// </summary>
        /// <param name="otherDstvData">The other Dstv Data to compare with.</param>
        /// <returns>If they are equal it returns True else False</returns>
        public bool CompareHeaderBlocks(DstvData otherDstvData, string fileName1, string fileName2)
        {
            // Every field is checked without an early return, so all differences are printed in
            // one pass.
            bool result = true;

            // String fields are compared ordinally, so the comparison is case-sensitive and
            // ignores culture. Two null values count as equal.
            if (String.Compare(this.Header.OrderIdentification, otherDstvData.Header.OrderIdentification, StringComparison.Ordinal) != 0)
            {
                result = false;
                Console.WriteLine("OrderIdentification is different {0} {1} ", this.Header.OrderIdentification, otherDstvData.Header.OrderIdentification);
            }

            if (String.Compare(this.Header.DrawingIdentification, otherDstvData.Header.DrawingIdentification, StringComparison.Ordinal) != 0)
            {
                result = false;
                Console.WriteLine("DrawingIdentification is different {0} {1} ", this.Header.DrawingIdentification, otherDstvData.Header.DrawingIdentification);
            }

            if (String.Compare(this.Header.PhaseIdentification, otherDstvData.Header.PhaseIdentification, StringComparison.Ordinal) != 0)
            {
                Console.WriteLine("PhaseIdentification is different {0} {1} ", this.Header.PhaseIdentification, otherDstvData.Header.PhaseIdentification);
                result = false;
            }

            if (String.Compare(this.Header.PieceIdentification, otherDstvData.Header.PieceIdentification, StringComparison.Ordinal) != 0)
            {
                Console.WriteLine("PieceIdentification is different {0} {1} ", this.Header.PieceIdentification, otherDstvData.Header.PieceIdentification);
                result = false;
            }

            if (String.Compare(this.Header.SteelQuality, otherDstvData.Header.SteelQuality, StringComparison.Ordinal) != 0)
            {
                Console.WriteLine("SteelQuality is different {0} {1} ", this.Header.SteelQuality, otherDstvData.Header.SteelQuality);
                result = false;
            }

            // Quantity must match exactly, while the numeric fields below use an absolute
            // tolerance.
            if (this.Header.Quantity != otherDstvData.Header.Quantity)
            {
                Console.WriteLine("Quantity is different {0} {1} ", this.Header.Quantity, otherDstvData.Header.Quantity);
                result = false;
            }

            if (String.Compare(this.Header.ProfileName, otherDstvData.Header.ProfileName, StringComparison.Ordinal) != 0)
            {
                Console.WriteLine("ProfileName is different {0} {1} ", this.Header.ProfileName, otherDstvData.Header.ProfileName);
                result = false;
            }

            if (this.Header.Shape != otherDstvData.Header.Shape)
            {
                Console.WriteLine("Shape is different {0} {1} ", this.Header.Shape, otherDstvData.Header.Shape);
                result = false;
            }

            // The tolerance is an absolute 0.01 in the header's own units. For example, 100.004
            // and 100.012 differ by 0.008 and are treated as equal.
            if (Math.Abs(this.Header.Length - otherDstvData.Header.Length) > DstvConstants.TOLD2)
            {
                Console.WriteLine("Length is different {0} {1} ", this.Header.Length, otherDstvData.Header.Length);
                result = false;
            }

            if (Math.Abs(this.Header.SawLength - otherDstvData.Header.SawLength) > DstvConstants.TOLD2)
            {
                Console.WriteLine("SawLength is different {0} {1} ", this.Header.SawLength, otherDstvData.Header.SawLength);
                result = false;
            }

            if (Math.Abs(this.Header.ProfileHeight - otherDstvData.Header.ProfileHeight) > DstvConstants.TOLD2)
            {
                Console.WriteLine("ProfileHeight is different {0} {1} ", this.Header.ProfileHeight, otherDstvData.Header.ProfileHeight);
                result = false;
            }

            if (Math.Abs(this.Header.FlangeWidth - otherDstvData.Header.FlangeWidth) > DstvConstants.TOLD2)
            {
                result = false;
                Console.WriteLine("FlangeWidth is different {0} {1} ", this.Header.FlangeWidth, otherDstvData.Header.FlangeWidth);
            }

            if (Math.Abs(this.Header.FlangeThickness - otherDstvData.Header.FlangeThickness) > DstvConstants.TOLD2)
            {
                result = false;
                Console.WriteLine("FlangeThickness is different {0} {1} ", this.Header.FlangeThickness, otherDstvData.Header.FlangeThickness);
            }

            if (Math.Abs(this.Header.WebThickness - otherDstvData.Header.WebThickness) > DstvConstants.TOLD2)
            {
                Console.WriteLine("WebThickness is different {0} {1} ", this.Header.WebThickness, otherDstvData.Header.WebThickness);
                result = false;
            }

            if (Math.Abs(this.Header.RootRadius - otherDstvData.Header.RootRadius) > DstvConstants.SAMERADIUS)
            {
                Console.WriteLine("RootRadius is different {0} {1} ", this.Header.RootRadius, otherDstvData.Header.RootRadius);
                result = false;
            }

            if (Math.Abs(this.Header.WeightPerMetre - otherDstvData.Header.WeightPerMetre) > DstvConstants.TOLD2)
            {
                Console.WriteLine("WeightPerMetre is different {0} {1} ", this.Header.WeightPerMetre, otherDstvData.Header.WeightPerMetre);
                result = false;
            }

            if (Math.Abs(this.Header.PaintingSurface - otherDstvData.Header.PaintingSurface) > DstvConstants.TOLD2)
            {
                Console.WriteLine("PaintingSurface is different {0} {1} ", this.Header.PaintingSurface, otherDstvData.Header.PaintingSurface);
                result = false;
            }

            if (Math.Abs(this.Header.WebStartMitre - otherDstvData.Header.WebStartMitre) > DstvConstants.SAMEANGLE)
            {
                Console.WriteLine("WebStartMitre is different {0} {1} ", this.Header.WebStartMitre, otherDstvData.Header.WebStartMitre);
                result = false;
            }

            if (Math.Abs(this.Header.WebEndMitre - otherDstvData.Header.WebEndMitre) > DstvConstants.SAMEANGLE)
            {
                Console.WriteLine("WebEndMitre is different {0} {1} ", this.Header.WebEndMitre, otherDstvData.Header.WebEndMitre);
                result = false;
            }

            if (Math.Abs(this.Header.FlangeStartMitre - otherDstvData.Header.FlangeStartMitre) > DstvConstants.SAMEANGLE)
            {
                Console.WriteLine("FlangeStartMitre is different {0} {1} ", this.Header.FlangeStartMitre, otherDstvData.Header.FlangeStartMitre);
                result = false;
            }

            if (Math.Abs(this.Header.FlangeEndMitre - otherDstvData.Header.FlangeEndMitre) > DstvConstants.SAMEANGLE)
            {
                Console.WriteLine("FlangeEndMitre is different {0} {1} ", this.Header.FlangeEndMitre, otherDstvData.Header.FlangeEndMitre);
                result = false;
            }

            // The loop runs over this header's TextInformation length and indexes the other
            // header's array with the same index. The other array must therefore be at least as
            // long, and any extra entries in it are not compared.
            for (int i = 0; i < this.Header.TextInformation.Length; i++)
            {
                if (String.Compare(this.Header.TextInformation[i], otherDstvData.Header.TextInformation[i], StringComparison.Ordinal) != 0)
                {
                    Console.WriteLine("TextInformation[{0}]  is different {1} {2} ", i, this.Header.TextInformation[i], otherDstvData.Header.TextInformation[i]);
                    result = false;
                }
            }

            return result;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Methods to create contours corresponding to header information
        /// </summary>
        public void CreateContours()
        {
            // Default contours are added to ExternalContours without clearing it, so calling this
            // twice adds duplicate faces.
            DstvContour internalContour, webContour, flangeContour, flangeOppContour;
            switch (this.Header.Shape)
            {
                case DstvUtility.Shape.I:
                case DstvUtility.Shape.M:
                    internalContour = this.CreateFace(Face.Fcaboutleft, this.Header.ProfileHeight, this.Header.Length);
                    this.ExternalContours.Add(internalContour);
                    webContour = this.CreateFace(Face.Fabout, this.Header.ProfileHeight, this.Header.Length);
                    this.ExternalContours.Add(webContour);
                    flangeContour = this.CreateFace(Face.Fcaboutup, this.Header.FlangeWidth, this.Header.Length);
                    this.ExternalContours.Add(flangeContour);
                    flangeOppContour = this.CreateFace(Face.Fcaboutdown, this.Header.FlangeWidth, this.Header.Length);
                    this.ExternalContours.Add(flangeOppContour);
                    break;
                // U profiles get the Fabout face plus the two flange faces, with no Fcaboutleft
                // face.
                case DstvUtility.Shape.U:
                    webContour = this.CreateFace(Face.Fabout, this.Header.ProfileHeight, this.Header.Length);
                    this.ExternalContours.Add(webContour);
                    flangeContour = this.CreateFace(Face.Fcaboutup, this.Header.FlangeWidth, this.Header.Length);
                    this.ExternalContours.Add(flangeContour);
                    flangeOppContour = this.CreateFace(Face.Fcaboutdown, this.Header.FlangeWidth, this.Header.Length);
                    this.ExternalContours.Add(flangeOppContour);
                    break;
                // L and T profiles get the Fabout face at ProfileHeight and only the Fcaboutdown
                // flange at FlangeWidth.
                case DstvUtility.Shape.L:
                case DstvUtility.Shape.T:
                    webContour = this.CreateFace(Face.Fabout, this.Header.ProfileHeight, this.Header.Length);
                    this.ExternalContours.Add(webContour);
                    flangeContour = this.CreateFace(Face.Fcaboutdown, this.Header.FlangeWidth, this.Header.Length);
                    this.ExternalContours.Add(flangeContour);
                    break;
                // RO, RU, C and SO get no default contours, and any shape not listed also falls
                // through with nothing added.
                case DstvUtility.Shape.RO:
                case DstvUtility.Shape.RU:
                    break;
                // B profiles get a single Fcaboutleft face at ProfileHeight.
                case DstvUtility.Shape.B:
                    internalContour = this.CreateFace(Face.Fcaboutleft, this.Header.ProfileHeight, this.Header.Length);
                    this.ExternalContours.Add(internalContour);
                    break;
                case DstvUtility.Shape.C:
                    break;
                case DstvUtility.Shape.SO:
                    break;
            }
        }

        private DstvContour CreateFace(Face face, double height, double length)
        {
            // This builds a closed rectangle starting at the origin. With length 6000 and height
            // 300 the points are (0,0), (0,300), (6000,300), (6000,0), (0,0).
            var newFace = new DstvContour();          

            newFace.Face = face;
            // Every generated face is marked External, even when the local variable is named
            // internalContour.
            newFace.TypeOfContour = DstvContour.ContourType.External;

            var point1 = new DstvContourPoint { X = 0, Y = 0, Face = face };
            newFace.ContourPoints.Add(point1);

            var point2 = new DstvContourPoint { X = 0, Y = height, Face = face };
            newFace.ContourPoints.Add(point2);

            var point3 = new DstvContourPoint { X = length, Y = height, Face = face };
            newFace.ContourPoints.Add(point3);

            var point4 = new DstvContourPoint { X = length, Y = 0, Face = face };
            newFace.ContourPoints.Add(point4);

            // The first point is added again to close the outline, giving five points. It is the
            // same object as the first point, so changing one changes both.
            newFace.ContourPoints.Add(point1);

            return newFace;
        }

        #endregion
    }
}
