namespace AC.Shared.Utility
{
    using System;

    /// <summary>
    /// A volume in cubic millimetres.
    /// </summary>
    [Serializable]
    public struct Volume
    {
        #region Variables
        private readonly double mCubicMillimeters;
        #endregion //Variables

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Volume"/> struct.
        /// </summary>
        /// <param name="cubicMillimeters">The value in cubic millimetres.</param>
        private Volume(double cubicMillimeters)
        {
            mCubicMillimeters = cubicMillimeters;
        }
        #endregion //Constructors

        #region Functions
        /// <summary>
        /// A volume from a value in cubic millimetres.
        /// </summary>
        /// <param name="cubicMillimeters">The value in cubic millimetres.</param>
        public static explicit operator Volume(double cubicMillimeters)
        {
            return new Volume(cubicMillimeters);
        }
        #endregion //Functions
    }
}
