namespace AC.Shared.Utility
{
    using System;

    /// <summary>
    /// An area in square millimetres.
    /// </summary>
    [Serializable]
    public struct Area
    {
        #region Variables
        private readonly double mSquareMillimeters;
        #endregion //Variables

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Area"/> struct.
        /// </summary>
        /// <param name="squareMillimeters">The value in square millimetres.</param>
        private Area(double squareMillimeters)
        {
            mSquareMillimeters = squareMillimeters;
        }
        #endregion //Constructors

        #region Functions
        /// <summary>
        /// An area from a value in square millimetres.
        /// </summary>
        /// <param name="squareMillimeters">The value in square millimetres.</param>
        public static explicit operator Area(double squareMillimeters)
        {
            return new Area(squareMillimeters);
        }
        #endregion //Functions
    }
}
