/*
 * Builds the data of one beam in memory, writes it with DstvData.Write to the path given as the
 * only argument, then reads the file back and prints it. Header fields are set first, then the
 * holes, a comment block grouping one of them, and a stamp. Main returns 1 for a wrong argument
 * count or for an I/O or access failure while writing; other exceptions are not caught.
 */
namespace DstvExample
{
    using System;
    using System.IO;

    using TALLENEX.DSTV;
    using TALLENEX.StruCam;

    /// <summary>
    /// Builds the DSTV data of one beam, writes it as a DSTV NC file and prints the file.
    /// </summary>
    public static class Program
    {
        #region Public Methods

        /// <summary>
        /// Entry point.
        /// </summary>
        /// <param name="args">The path of the file to write.</param>
        /// <returns>0 when the file was written, 1 otherwise.</returns>
        public static int Main(string[] args)
        {
            // Exactly one argument is accepted, so none or two both print the usage and return 1.
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: DstvExample <output file>");
                return 1;
            }

            var data = new DstvData();
            data.Header.OrderIdentification = "ORDER-1";
            data.Header.DrawingIdentification = "DWG-100";
            data.Header.PhaseIdentification = "1";
            data.Header.PieceIdentification = "B1";
            data.Header.SteelQuality = "S355";
            data.Header.Quantity = 2;
            data.Header.ProfileName = "UB305x165x40";
            DstvUtility.Shape shape;
            DstvUtility.ConvertShapeToDstvShape("UB", out shape);
            data.Header.Shape = shape;
            data.Header.Length = 6000;
            data.Header.SawLength = 6010;
            data.Header.ProfileHeight = 303.4;
            data.Header.FlangeWidth = 165;
            data.Header.FlangeThickness = 10.2;
            data.Header.WebThickness = 6;
            data.Header.RootRadius = 8.9;
            data.Header.WeightPerMetre = 40.3;
            data.Header.PaintingSurface = 1.22;
            data.CreateContours();

            // Fabout and Fcaboutup are DSTV faces, which carry the letters v and o in their
            // Description attributes; the source-model faces carry no letter.
            data.Holes.Add(new DstvHole { Face = Face.Fabout, X = 50, Y = 100, Diameter = 22 });
            data.Holes.Add(new DstvHole { Face = Face.Fabout, X = 50, Y = 200, Diameter = 22 });
            data.Holes.Add(new DstvHole { Face = Face.Fabout, X = 3000, Y = 150, Diameter = 0 });
            data.Holes.Add(new DstvHole { Face = Face.Fcaboutup, X = 5950, Y = 40, Diameter = 18 });

            // The same hole is added both to Holes and to the group's ItemsInBlock.
            var groupedHole = new DstvHole { Face = Face.Fcaboutup, X = 5950, Y = 125, Diameter = 18 };
            data.Holes.Add(groupedHole);
            var holeGroup = new DstvCommentBlock { TypeOfBlock = DstvCommentBlock.BlockType.HorizontalHoleGroup };
            holeGroup.ItemsInBlock.Add(groupedHole);
            data.CommentBlocks.Add(holeGroup);

            data.StampLists.Add(new DstvStamp { Face = Face.Fabout, X = 100, Y = 150, TextHeight = 10, Text = "B1" });

            string fileName = args[0];
            try
            {
                data.Write(fileName, true, true, DstvHeader.LengthOption, 2, "1.0");
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
            {
                // Only IOException and UnauthorizedAccessException are caught here; any other
                // exception from Write propagates out of Main.
                Console.Error.WriteLine("The file was not written: " + exception.Message);
                return 1;
            }

            // The file is read back from disk, so the printout shows what was written.
            Console.Write(File.ReadAllText(fileName));
            return 0;
        }

        #endregion
    }
}
