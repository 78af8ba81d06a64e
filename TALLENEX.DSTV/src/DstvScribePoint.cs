/// <summary>
/// Class to handle the functionality of the KO and Closed Contour (CL/PU) marks on a Steel member.
/// </summary>
namespace TALLENEX.DSTV
{
    using System;

    using TALLENEX.StruCam;

    /// <summary>
    /// KO contour mark on a steel member.
    /// </summary>
    [Serializable]
    public class DstvScribePoint : Location, ICloneable
    {
        #region Constructors and Destructors

        /// <summary>
        /// Backing attribute for the Radius Property of the class.
        /// </summary>
        private double mRadius;

        /// <summary>
        /// Initializes a new instance of the DstvScribePoint class.
        /// </summary>
        public DstvScribePoint()
        {
        }

        /// <summary>
        /// Initializes a new instance of the DstvScribePoint class.
        /// </summary>
        /// <param name="face">Face of the profile.</param>
        /// <param name="x">X coordinate of the point.</param>
        /// <param name="y">Y coordinate of the point.</param>
        public DstvScribePoint(Face face, double x, double y)
        {
            Face = face;
            X = x;
            Y = y;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the radius of the point.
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

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Check if obj is equal to this scribe point.
        /// </summary>
        /// <param name="obj">Scribe point to compare to this one.</param>
        /// <returns>True if object is the same as this object, false otherwise.</returns>
        public override bool Equals(object obj)
        {
            // Check for null values and compare run-time types.
            if ((obj == null) || (GetType() != obj.GetType()))
            {
                return false;
            }

            var scribePoint = (DstvScribePoint)obj;
            // DimensionReference is not compared, so two points that differ only in reference are
            // equal.
            if (Face != scribePoint.Face)
                return false;
            const double TOLERANCE = 0.001;
            if (Math.Abs(X - scribePoint.X) > TOLERANCE)
                return false;
            if (Math.Abs(Y - scribePoint.Y) > TOLERANCE)
                return false;
            if (Math.Abs(Radius - scribePoint.Radius) > TOLERANCE)
                return false;

            return true;
        }

        /// <summary>
        /// Hashcode method.
        /// </summary>
        /// <returns>Hash code for this ScribePoint.</returns> 
        public override int GetHashCode()
        {
            // Every point hashes to the same value, so points that are equal within tolerance
            // always land together.
            const int MAGIC_NUMBER = 13;
            return MAGIC_NUMBER;
        }

        /// <summary>
        /// Deep clone the object.
        /// </summary>
        /// <returns>a deep clone of the object</returns>
        public object Clone()
        {
            // A shallow copy is enough here, since every field is a value type or an enum.
            return MemberwiseClone();
        }

        #endregion
    }
}
