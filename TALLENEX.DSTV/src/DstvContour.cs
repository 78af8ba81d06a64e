/*
 * Holds one DSTV contour block, an internal or external outline kept as an ordered list of points
 * on one face, and prints it, moves it, cuts it to an X band and recognises simple hole shapes in
 * it. Write emits a header line from the type's Description and then one line per point. Trim
 * deep-copies the contour via Clone, inserts band-edge points whose Y comes from GetY, then drops
 * duplicate and out-of-band points and re-closes the outline. RotateAboutAPoint and Translate
 * change the point objects in place, so anything sharing them sees the change. The circular and
 * elongated extractors read point positions and radii to build Cell circles.
 */
using TALLENEX.StruCam;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.ComponentModel;
using System.Text;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.DSTV
{
    /// <summary>
    /// Serializable is needed because Clone copies the object graph through BinaryFormatter, which
    /// requires every object reachable from the contour to be serializable.
    /// </summary>
    [Serializable()]
    public class DstvContour : System.ICloneable
    {
        /// <summary>
        /// The Description text is what Write prints as the block header: IK for Internal, AK for
        /// External.
        /// </summary>
        public enum ContourType
        {
            [Description("IK")]
            Internal,
            [Description("AK")]
            External
        }
        private List<DstvContourPoint> mContourPoints;
        private Face mContourFace;
        private ContourType mContourType;
        /// <summary>
        /// Tolerance for comparing coordinates and radii in Trim and the cell extractors. As an
        /// instance field rather than a constant it is also carried through serialization and
        /// Clone.
        /// </summary>
        private Double TOLD3 = 0.001;

        /// <summary>
        /// Starts with an empty point list; Face and TypeOfContour keep their default values until
        /// set.
        /// </summary>
        public DstvContour()
        {
            mContourPoints = new List<DstvContourPoint>();
        }

        /// <summary>
        /// The setter replaces the list reference itself, so a caller holding the old list no
        /// longer sees changes made here, and null would make Write, Trim and the queries throw.
        /// </summary>
        public List<DstvContourPoint> ContourPoints
        {
            get
            {
                return this.mContourPoints;
            }
            set
            {
                this.mContourPoints = value;
            }
        }

        /// <summary>
        /// Trim stamps this face on every point it inserts, while Write prints the first point's
        /// own Face.
        /// </summary>
        public Face Face
        {
            get
            {
                return this.mContourFace;
            }
            set
            {
                this.mContourFace = value;
            }
        }

        public ContourType TypeOfContour
        {
            get
            {
                return this.mContourType;
            }
            set
            {
                this.mContourType = value;
            }
        }

        /// <summary>
        /// Each point line is two spaces, the face and dimension-reference text, X and Y at the
        /// shared coordinate width, the notch text and a 9-wide radius.
        /// </summary>
        public void Write(StreamWriter streamOutputFile, Boolean metricOutput)
        {
            String desc;
            bool rc = EnumUtility.GetEnumDescription(TypeOfContour, out desc);
            streamOutputFile.WriteLine(desc);

            for (int j = 0; j < ContourPoints.Count; j++)
            {
                DstvContourPoint point = ContourPoints[j];
                String dirVal, dimVal;
                // Only the first point carries its face and dimension reference; later lines put a
                // single space in each slot so the columns stay aligned.
                if (j == 0) //First point
                {
                    rc = EnumUtility.GetEnumDescription(point.Face, out dirVal);
                    rc = EnumUtility.GetEnumDescription(point.DimensionReference, out dimVal);
                }
                else
                {
                    dimVal = " ";
                    dirVal = " ";
                }
                StringBuilder sb = new StringBuilder("  " + dirVal + Format.DblToString(point.X, DstvConstants.WIDTHOFCOORDINATEOUTPUT, ' ', DstvConstants.NUMBEROFDECIMALPLACES) + dimVal + Format.DblToString(point.Y, DstvConstants.WIDTHOFCOORDINATEOUTPUT, ' ', DstvConstants.NUMBEROFDECIMALPLACES));
                String notch;
                rc = EnumUtility.GetEnumDescription(point.Notch, out notch);

                sb.Append(notch);
                // The last point's radius is always written as 0, whatever is stored, so the
                // closing point never carries an arc.
                if (j < ContourPoints.Count - 1)
                    sb.Append(Format.DblToString(point.Radius, 9, ' ', DstvConstants.NUMBEROFDECIMALPLACES));
                else
                    sb.Append(Format.DblToString(0.0, 9, ' ', DstvConstants.NUMBEROFDECIMALPLACES));

                // The four weld-prep values are appended only when an angle exceeds SAMEANGLE;
                // heights alone, which still count for HasBevelData, do not trigger them.
                if (point.HasWeldPrep())
                {
                    sb.Append(" ");
                    sb.Append(Format.DblToString(point.WeldPrepAngle1, 9, ' ', DstvConstants.NUMBEROFDECIMALPLACES));
                    sb.Append(" ");
                    sb.Append(Format.DblToString(point.WeldPrepHeight1, 9, ' ', DstvConstants.NUMBEROFDECIMALPLACES));
                    sb.Append(" ");
                    sb.Append(Format.DblToString(point.WeldPrepAngle2, 9, ' ', DstvConstants.NUMBEROFDECIMALPLACES));
                    sb.Append(" ");
                    sb.Append(Format.DblToString(point.WeldPrepHeight2, 9, ' ', DstvConstants.NUMBEROFDECIMALPLACES));
                }

                streamOutputFile.WriteLine(sb);
            }
        }

        /// <summary>
        /// Deep copy by serializing to memory and reading back, so the result has its own point
        /// list and point objects; Trim relies on this so inserting and removing points never
        /// touches this contour.
        /// </summary>
        public object Clone()
        {
            MemoryStream ms = new MemoryStream();
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            formatter.Serialize(ms, this);
            ms.Position = 0;
            object obj = formatter.Deserialize(ms);
            ms.Close();
            return obj;
        }
        /// <summary>
        /// Given the origin to rotate about, rotate all the points of the contour
        /// </summary>
        /// <param name="xorigin">X coordinate of the origin</param>
        /// <param name="yorigin">Y coordinate of the origin</param>
        /// <param name="theta">Theta - Angle in radians</param>
        public void RotateAboutAPoint(double xorigin, double yorigin, double theta)
        {
            // xr and yr are both computed before either coordinate is overwritten, so the Y
            // formula still uses the original X. Example: (1,0) about (0,0) with theta π/2 gives
            // (0,1), a counter-clockwise turn. Radii are not changed.
            Double xr, yr;
            foreach (DstvContourPoint point in ContourPoints)
            {
                xr = (point.X - xorigin) * Math.Cos(theta) - Math.Sin(theta) * (point.Y - yorigin) + xorigin;
                yr = (point.X - xorigin) * Math.Sin(theta) + Math.Cos(theta) * (point.Y - yorigin) + yorigin;
                point.X = xr;
                point.Y = yr;
            }
        }
        /// <summary>
        /// True when any point has a notch type other than None, which is wider than HasNotch, or a
        /// weld-prep angle above tolerance.
        /// </summary>
        public Boolean HasProfileFeaturesCheckBevels(Double dstvWebStartMitre, Double dstvWebEndMitre, Double dstvFlangeStartMitre, Double dstvFlangeEndMitre)
        {
            if (ContourPoints.Where(point => point.Notch != DstvUtility.NotchType.None).FirstOrDefault() != null)
                return true;

            if (ContourPoints.Where(point => point.HasWeldPrep()).FirstOrDefault() != null)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns a new contour restricted to the band xMin ≤ X ≤ xMax and leaves this one
        /// unchanged. An empty contour comes back for fewer than three points, any bevel data, or
        /// no overlap with the band.
        /// </summary>
        public DstvContour Trim(Double xMin, Double xMax)
        {
            DstvContour trimmedContour = new DstvContour();
            if (this.ContourPoints.Count < 3) return trimmedContour;
            if (this.HasBevelData) return trimmedContour; //Ignore this contour for bevels
            Double minX, maxX;
            // Starting at the extremes makes the first point replace both bounds.
            minX = Double.MaxValue;
            maxX = Double.MinValue;
            DstvContourPoint currentPoint = this.ContourPoints[0];
            if(currentPoint .X < minX)
                minX = currentPoint .X;
            if(currentPoint .X > maxX)
                maxX = currentPoint .X;
            
            for (int i = 1; i < this.ContourPoints.Count; i++)
            {
                DstvContourPoint tmpPoint = this.ContourPoints[i];
                if (tmpPoint.X < minX) minX = tmpPoint.X;
                if (tmpPoint.X > maxX) maxX = tmpPoint.X;
                currentPoint = tmpPoint;
            }
            // A contour lying at or beyond either edge, including one that only touches it, has
            // nothing inside the band.
            if (minX >= xMax)
            {
                return trimmedContour; //out of scope
            }
            else if (maxX <= xMin)
            {
                return trimmedContour; //out of scope
            }

            trimmedContour = (DstvContour)this.Clone();
            // Every inserted point takes the contour's Face and the first original point's
            // dimension reference; its radius comes from the segment it splits.
            Face currentFace = Face;
            DimensionReference dimRef = this.ContourPoints[0].DimensionReference;
            Double currentRadius = 0.0;
            // Number of segments; the walk below raises it for each point it inserts so the loop
            // still reaches the original last segment.
            var contourPointCount = trimmedContour.ContourPoints.Count - 1;
            // A point that ends a segment exactly on the edge it moves toward (xMax going right,
            // xMin going left) loses its radius, so no arc starts from an edge point reached from
            // inside.
            for (int j = 0; j < trimmedContour.ContourPoints.Count - 1; j++)
            {

                currentPoint = trimmedContour.ContourPoints[j];
                DstvContourPoint nextPoint = trimmedContour.ContourPoints[j + 1];
                Int32 isLeftToRight = Math.Sign(nextPoint.X - currentPoint.X);
                if (isLeftToRight == 1 && nextPoint.X == xMax)
                {
                    nextPoint.Radius = 0;
                }
                else if (isLeftToRight == -1 && nextPoint.X == xMin)
                {
                    nextPoint.Radius = 0;
                }
            }
            // Walks segments; i skips past the points just inserted (by 2 or 3) so an inserted
            // point is never taken as a segment start. Example: square
            // (0,0),(10,0),(10,5),(0,5),(0,0) with band 2..6: the bottom edge gains (2,0),(6,0),
            // the top edge (6,5),(2,5), and the later steps leave (2,0),(6,0),(6,5),(2,5),(2,0).
            for (int i = 0; i < contourPointCount; )
            {
                currentPoint = trimmedContour.ContourPoints[i];
                DstvContourPoint nextPoint = trimmedContour.ContourPoints[i + 1];
                Double lowestX = Math.Min(currentPoint.X, nextPoint.X);
                Double highestX = Math.Max(currentPoint.X, nextPoint.X);
                Int32 isLeftToRight = Math.Sign(nextPoint.X - currentPoint.X);
                // The cases are tested in order, so a segment ending exactly on xMin or xMax falls
                // into a single-crossing branch rather than the two-crossing one.
                if (highestX < xMin)
                {
                    //Nothing to do
                    i += 1;
                }
                else if (lowestX > xMax)
                {
                    //Contour is not relevant to this cell
                    i += 1;
                }
                else if (lowestX < xMin && highestX <= xMax) //Contour intersects xmin
                {
                    // A segment that ends exactly at xMin gets no new point, since its end point
                    // already lies on the edge.
                    if (xMin < highestX)
                    {
                        // Going right, the new xMin point starts the part inside the band and
                        // keeps the arc radius; going left it ends that part and gets 0.
                        if (isLeftToRight == -1)
                            currentRadius = 0.0;
                        else
                            currentRadius = currentPoint.Radius;

                        Double yValue = GetY(xMin, currentPoint, nextPoint);
                        DstvContourPoint insertContourPoint = new DstvContourPoint(currentFace, xMin, yValue, currentRadius, dimRef); //Create a new point for xMin
                        trimmedContour.ContourPoints.Insert(i + 1, insertContourPoint);
                        i += 2;
                        contourPointCount += 1;
                    }
                    else
                    {
                        //Contour is not relevent to this cell
                        i += 1;
                    }
                }

                else if (lowestX < xMin && highestX > xMax) //Contour intersects xmin and xmax
                {
                    // The segment spans the whole band: two points go in, in travel order, and the
                    // one where the segment leaves the band gets radius 0 while the entry point
                    // keeps the arc.
                    Double yValueATXMin, yValueATXMax;
                    yValueATXMin = GetY(xMin, currentPoint, nextPoint);
                    yValueATXMax = GetY(xMax, currentPoint, nextPoint);
                    if (isLeftToRight == 1)
                    {
                        DstvContourPoint insertContourPoint = new DstvContourPoint(currentFace, xMin, yValueATXMin, currentPoint.Radius, dimRef); //Create a new point for xMin
                        trimmedContour.ContourPoints.Insert(i + 1, insertContourPoint);

                        insertContourPoint = new DstvContourPoint(currentFace, xMax, yValueATXMax, currentPoint.Radius, dimRef); //Create a new point for imax
                        insertContourPoint.Radius = 0.0;
                        trimmedContour.ContourPoints.Insert(i + 2, insertContourPoint);
                        i += 3;
                        contourPointCount += 2;
                    }
                    else //Right to Left
                    {
                        DstvContourPoint insertContourPoint = new DstvContourPoint(currentFace, xMax, yValueATXMax, currentPoint.Radius, dimRef); //Create a new point for xMax
                        trimmedContour.ContourPoints.Insert(i + 1, insertContourPoint);
                        insertContourPoint = new DstvContourPoint(currentFace, xMin, yValueATXMin, currentPoint.Radius, dimRef); //Create a new point for xmin
                        trimmedContour.ContourPoints.Insert(i + 2, insertContourPoint);
                        insertContourPoint.Radius = 0.0;
                        i += 3;
                        contourPointCount += 2;
                    }
                }
                else if (lowestX > xMin && highestX < xMax)
                {
                    // The segment lies strictly inside the band and is kept as it is.
                    i += 1;
                }
                else if (lowestX >= xMin && highestX > xMax) //Contour intersects  xmax
                {
                    // Mirror of the xMin case: the new xMax point keeps the radius only when
                    // travelling left, where it starts the part inside the band.
                    if (xMax > lowestX)
                    {
                        Double yValue = GetY(xMax, currentPoint, nextPoint);
                        currentRadius = 0.0;
                        if (isLeftToRight == -1)
                            currentRadius = currentPoint.Radius;
                        //Create a new point for xMax
                        DstvContourPoint insertContourPoint = new DstvContourPoint(currentFace, xMax, yValue, currentRadius, dimRef);
                        trimmedContour.ContourPoints.Insert(i + 1, insertContourPoint);
                        i += 2;
                        contourPointCount += 1;
                    }
                    else
                    {
                        //Contour is not relevent to this cell
                        i += 1;
                    }
                }
                else
                {
                    //Contour is not relevent to this cell
                    i += 1;
                }
            }

            // Collapse consecutive points within SAMEPOINT of each other, such as an inserted edge
            // point on top of an original one. Scanning from the end means RemoveAt only shifts
            // points already visited.
            int counter = trimmedContour.ContourPoints.Count - 1;
            while (counter > 0)
            {
                if (Math.Abs(trimmedContour.ContourPoints[counter].X - trimmedContour.ContourPoints[counter - 1].X) < DstvConstants.SAMEPOINT && Math.Abs(trimmedContour.ContourPoints[counter].Y - trimmedContour.ContourPoints[counter - 1].Y) < DstvConstants.SAMEPOINT)
                {
                    trimmedContour.ContourPoints.RemoveAt(counter);
                    counter--;
                }
                else
                    counter--;
            }
            // Drop every point outside the band; the edge points inserted above take their place
            // on the outline.
            counter = trimmedContour.ContourPoints.Count - 1;
            while (counter >= 0)
            {
                if (trimmedContour.ContourPoints[counter].X > xMax || trimmedContour.ContourPoints[counter].X < xMin)
                {
                    trimmedContour.ContourPoints.RemoveAt(counter);
                }
                counter--;
            }

            // Re-close the outline by repeating the first point with radius 0 when the last point
            // is more than TOLD3 away from it; two or fewer points are returned as they are.
            if (trimmedContour.ContourPoints.Count > 2)
            {
                int lastPoint = trimmedContour.ContourPoints.Count - 1;
                if (Math.Abs(trimmedContour.ContourPoints[lastPoint].X - trimmedContour.ContourPoints[0].X) > TOLD3 || Math.Abs(trimmedContour.ContourPoints[lastPoint].Y - trimmedContour.ContourPoints[0].Y) > TOLD3)
                {
                    DstvContourPoint closurePoint = new DstvContourPoint(currentFace, trimmedContour.ContourPoints[0].X, trimmedContour.ContourPoints[0].Y, 0.0, dimRef);
                    trimmedContour.ContourPoints.Add(closurePoint);
                }
            }
            return trimmedContour;
        }

        /// <summary>
        /// Y at xValue on the segment from currentPoint to nextPoint. With a radius beyond
        /// SAMERADIUS it is an arc whose centre comes from
        /// Geometry.FindCentreFromRadiusAndTwoPoints; otherwise linear interpolation, e.g. (0,0) to
        /// (10,4) at x = 5 gives ratio 0.5 and y = 2.
        /// </summary>
        private Double GetY(Double xValue, DstvContourPoint currentPoint, DstvContourPoint nextPoint)
        {
            Double yValue = 0.0;
            if (Math.Abs(currentPoint.Radius) > DstvConstants.SAMERADIUS)
            {
                Double xc, yc, r = currentPoint.Radius;
                Boolean isCenterFound = Geometry.FindCentreFromRadiusAndTwoPoints(currentPoint.X, currentPoint.Y, nextPoint.X, nextPoint.Y, r, out xc, out yc);
                if (isCenterFound == true)
                {
                    Int32 isLeftToRight = Math.Sign(nextPoint.X - currentPoint.X);
                    // For an arc, the side of the centre is picked by the direction of travel and
                    // the sign of the radius. The square root is NaN when xValue lies more than r
                    // from xc. When no centre is found, y stays 0.
                    yValue = yc + Math.Sign(r) * isLeftToRight * Math.Sqrt(r * r - (xValue - xc) * (xValue - xc));
                }
            }
            else
            {
                // Trim only calls this for segments whose ends differ in X, so the divisor is not
                // zero there.
                Double ratio = (xValue - currentPoint.X) / (nextPoint.X - currentPoint.X);
                yValue = currentPoint.Y + (nextPoint.Y - currentPoint.Y) * ratio;
            }
            return yValue;
        }

        /// <summary>
        /// True if any point has bevel data; List.Find returns null when nothing matches. Trim uses
        /// this to return an empty contour for bevelled outlines.
        /// </summary>
        public bool HasBevelData
        {
            get
            {
                Predicate<DstvContourPoint> hasBevelData = (x => x.HasBevelData);
                if (mContourPoints.Find(hasBevelData) != null)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Counts only Tangential and WNotch points, as DstvContourPoint.HasNotch does.
        /// </summary>
        public bool HasNotch
        {
            get
            {
                Predicate<DstvContourPoint> hasNotch = (x => x.HasNotch);
                if (mContourPoints.Find(hasNotch) != null)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Translate the contours with the new origin
        /// </summary>
        /// <param name="xincrement">X coordinate Increment</param>
        /// <param name="yincrement">Y coordinate increment</param>
        public void Translate(Double xincrement, Double yincrement)
        {
            foreach (DstvContourPoint point in ContourPoints)
            {
                point.X += xincrement;
                point.Y += yincrement;
            }
        }

        /// <summary>
        /// Recognises a circle drawn as two half-arcs: points 0 and 2 coincide, points 0 and 1
        /// share a non-zero radius, and they lie a diameter apart. Example: (0,0) r 5, (10,0) r 5,
        /// (0,0) gives centre (5,0), radius 5. Returns null if a check fails; fewer than three
        /// points makes the List indexer throw.
        /// </summary>
        public Cell ExtractCellForCircularCell()
        {
            DstvContourPoint point1 = ContourPoints[0];
            DstvContourPoint point2 = ContourPoints[1];
            DstvContourPoint point3 = ContourPoints[2];
            //A circular cell should have a radius defined for first two points and the third point should be start point
            if (Math.Abs(point1.X - point3.X) > TOLD3 || Math.Abs(point1.Y - point3.Y) > TOLD3)
                return null;
            if (Math.Abs(point1.Radius - point2.Radius) > TOLD3 || Math.Abs(point1.Radius) < TOLD3)
                return null;

            Double dx = point2.X - point1.X;
            Double dy = point2.Y - point1.Y;
            Vector2 diameter = new Vector2(dx, dy);
            // Half the chord length must match the radius magnitude, so the two points are
            // opposite ends of a diameter.
            Double calculatedRadius = 0.5 * diameter.Length();
            Double specifiedRadius = Math.Abs(point1.Radius);
            if (Math.Abs(calculatedRadius - specifiedRadius) > TOLD3)
                return null;

            //Circle Equation (X - xc)^2 + (Y -yc)^2 = r^2
            Double xc = point1.X + 0.5 * (point2.X - point1.X);
            Double yc = point1.Y + 0.5 * (point2.Y - point1.Y);
            Vector2 centre = new Vector2(xc, yc);
            Cell cell = new Cell(centre, specifiedRadius);
            return cell;
        }

        /// <summary>
        /// Only a contour with exactly three radii below -TOLD3 is treated as an elongated hole;
        /// the left cell is always added and the right one only when found, otherwise the list
        /// stays empty.
        /// </summary>
        public List<Cell> ExtractElonglatedCells()
        {
            List<Cell> cells = new List<Cell>();
            int negativeRadiusCount = this.ContourPoints.Count(x=>x.Radius < -TOLD3);
            if (negativeRadiusCount == 3) //Could be an elongated shape
            {
                int indexOfLeft = 0;
                Cell leftCell = CreateCellFromElonglatedLeftEnd(this, indexOfLeft);
                cells.Add(leftCell);
                Cell rightCell = CreateCellFromElonglatedRightEnd(this, 2);
                if (rightCell != null)
                    cells.Add(rightCell);
            }
            return cells;
        }

        /// <summary>
        /// The centre is the point shifted right by the radius magnitude at the same Y. Example:
        /// (0,3) with radius -3 gives centre (3,3), radius 3.
        /// </summary>
        private Cell CreateCellFromElonglatedLeftEnd(DstvContour currentInnerContour, Int32 index)
        {
            DstvContourPoint tmpPoint = currentInnerContour.ContourPoints[index];
            Double specifiedRadius = Math.Abs(tmpPoint.Radius);
            Vector2 centre = new Vector2(tmpPoint.X + specifiedRadius, tmpPoint.Y);
            Cell cell = new Cell(centre, specifiedRadius);
            return cell;

        }

        /// <summary>
        /// Pairs the point at index with whichever of the next two has the same X within TOLD3; the
        /// centre is halfway between them in Y. Example: (20,0) radius -5 and (20,10) give centre
        /// (20,5), radius 5. Returns null when neither matches; the contour needs at least index +
        /// 3 points.
        /// </summary>
        private Cell CreateCellFromElonglatedRightEnd(DstvContour currentInnerContour, Int32 index)
        {
            DstvContourPoint point0 = currentInnerContour.ContourPoints[index];
            DstvContourPoint point1 = currentInnerContour.ContourPoints[index + 1];
            DstvContourPoint point2 = currentInnerContour.ContourPoints[index + 2];
            DstvContourPoint point3 = new DstvContourPoint();
            if (Math.Abs(point0.X - point1.X) < TOLD3)
                point3 = point1;
            else if (Math.Abs(point0.X - point2.X) < TOLD3)
            {
                point3 = point2;
            }
            else
            { return null; }

            Double specifiedRadius = Math.Abs(point0.Radius);
            Vector2 centre = new Vector2(point0.X, 0.5 * (point0.Y + point3.Y));
            Cell cell = new Cell(centre, specifiedRadius);
            return cell;
        }
    }

    /// <summary>
    /// A circle given by centre and radius, as returned by the cell extractors.
    /// </summary>
    public class Cell
    {
        public Cell(Vector2 centre, Double radius)
        {
            Centre = centre;
            Radius = radius;
        }

        public Vector2 Centre { get; set; }
        public Double Radius { get; set; }
    }
}
