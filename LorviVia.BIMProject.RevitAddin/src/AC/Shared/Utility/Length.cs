namespace AC.Shared.Utility
{
    using System;

    /// <summary>
    /// A length in millimetres.
    /// </summary>
    [Serializable]
    public struct Length
    {
        #region Variables
        private readonly double mMillimeters;
        #endregion //Variables

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Length"/> struct.
        /// </summary>
        /// <param name="millimeters">The value in millimetres.</param>
        private Length(double millimeters)
        {
            mMillimeters = millimeters;
        }
        #endregion //Constructors

        #region Properties
        /// <summary>
        /// Gets the length in millimetres.
        /// </summary>
        public double Millimeters
        {
            get
            {
                return mMillimeters;
            }
        }
        #endregion //Properties

        #region Functions
        /// <summary>
        /// A length from a value in millimetres.
        /// </summary>
        /// <param name="millimeters">The value in millimetres.</param>
        public static explicit operator Length(double millimeters)
        {
            return new Length(millimeters);
        }
        #endregion //Functions
    }
}
