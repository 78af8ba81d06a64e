namespace AC.Shared.Geometry
{
    using System;
    using System.Globalization;

    /// <summary>
    /// A point or direction in three dimensions.
    /// </summary>
    [Serializable]
    public struct Vector3
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Vector3"/> struct.
        /// </summary>
        /// <param name="x">The X component.</param>
        /// <param name="y">The Y component.</param>
        /// <param name="z">The Z component.</param>
        public Vector3(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
        #endregion //Constructors

        #region Properties
        /// <summary>
        /// Gets the vector (1, 1, 1).
        /// </summary>
        public static Vector3 One
        {
            get
            {
                return new Vector3(1, 1, 1);
            }
        }

        /// <summary>
        /// Gets the X component.
        /// </summary>
        public double X { get; private set; }

        /// <summary>
        /// Gets the Y component.
        /// </summary>
        public double Y { get; private set; }

        /// <summary>
        /// Gets the Z component.
        /// </summary>
        public double Z { get; private set; }
        #endregion //Properties

        #region Functions
        /// <summary>
        /// Scales a vector.
        /// </summary>
        /// <param name="scale">The scale.</param>
        /// <param name="vector">The vector.</param>
        /// <returns>The scaled vector.</returns>
        public static Vector3 operator *(double scale, Vector3 vector)
        {
            return new Vector3(scale * vector.X, scale * vector.Y, scale * vector.Z);
        }

        /// <summary>
        /// Reverses a vector.
        /// </summary>
        /// <param name="vector">The vector.</param>
        /// <returns>The reversed vector.</returns>
        public static Vector3 operator -(Vector3 vector)
        {
            return new Vector3(-vector.X, -vector.Y, -vector.Z);
        }

        /// <summary>
        /// The three components, each written so that it reads back exactly.
        /// </summary>
        /// <returns>The text.</returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:R}, {1:R}, {2:R})", X, Y, Z);
        }
        #endregion //Functions
    }
}
