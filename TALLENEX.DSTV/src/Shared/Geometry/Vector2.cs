namespace TALLENEX.Shared.Geometry
{
    using System;

    /// <summary>
    /// A two dimensional vector.
    /// </summary>
    public class Vector2
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Vector2"/> class.
        /// </summary>
        /// <param name="x">The X component.</param>
        /// <param name="y">The Y component.</param>
        public Vector2(double x, double y)
        {
            X = x;
            Y = y;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the X component.
        /// </summary>
        public double X { get; private set; }

        /// <summary>
        /// Gets the Y component.
        /// </summary>
        public double Y { get; private set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// The length of the vector.
        /// </summary>
        /// <returns>The Euclidean length.</returns>
        public double Length()
        {
            return Math.Sqrt((X * X) + (Y * Y));
        }

        #endregion
    }
}
