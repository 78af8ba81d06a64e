namespace TALLENEX.DSTV
{
    using TALLENEX.StruCam;

    /// <summary>
    /// Enclose a vertex (X Y then radius. Used in webs, anging edges etc.
    /// </summary>
    public class DstvVertex
    {
        /// <summary>
        /// Backing properties for this shim, i.e. X, etc.
        /// </summary>
        private double mX;
        /// <summary>
        /// Backing properties for this shim, i.e. X, etc.
        /// </summary>
        private double mY;
        /// <summary>
        /// Backing properties for this shim, i.e. X, etc.
        /// </summary>
        private double mRadius;

        /// <summary>
        /// Initializes a new instance of the Vertex class.
        /// </summary>
        public DstvVertex()
        {
        }

        /// <summary>
        /// Initializes a new instance of the Vertex class - Constructor taking X, Y  arguments.
        /// </summary>
        /// <param name="xvalue">X value of vertex.</param>
        /// <param name="yvalue">Y value of vertex.</param>
        /// <param name="radius">Vertex Radius.</param>
        public DstvVertex(double xvalue, double yvalue, double radius)
        {
            // No validation is done; any values, including negative radii, are stored as given.
            X = xvalue;
            Y = yvalue;
            Radius = radius;
        }

        /// <summary>
        /// Gets or sets the radius.
        /// </summary>        
        public double Radius
        {
            get
            {
                return mRadius;
            }

            set
            {
                mRadius = value;
            }
        }

        /// <summary>
        /// Gets or sets the y value of a vertex.
        /// </summary>
        public double Y
        {
            get
            {
                return mY;
            }

            set
            {
                mY = value;
            }
        }

        /// <summary>
        /// Gets or sets the x value of a vertex.
        /// </summary>
        public double X
        {
            get
            {
                return mX;
            }

            set
            {
                mX = value;
            }
        }
    }
}
