namespace AC.Shared.Geometry.SolidModel
{
    using System;

    /// <summary>
    /// A plane surface.
    /// </summary>
    [Serializable]
    public class Plane : Surface
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Plane"/> class.
        /// </summary>
        /// <param name="point">A point on the plane.</param>
        /// <param name="normal">The normal of the plane.</param>
        public Plane(Vector3 point, Vector3 normal)
        {
            Point = point;
            Normal = normal;
        }
        #endregion //Constructors

        #region Properties
        /// <summary>
        /// Gets a point on the plane.
        /// </summary>
        public Vector3 Point { get; private set; }

        /// <summary>
        /// Gets the normal of the plane.
        /// </summary>
        public Vector3 Normal { get; private set; }
        #endregion //Properties
    }
}
