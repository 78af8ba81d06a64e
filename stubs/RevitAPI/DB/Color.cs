// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// A colour of red, green and blue.
    /// </summary>
    public class Color
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Color"/> class.
        /// </summary>
        /// <param name="red">The red value.</param>
        /// <param name="green">The green value.</param>
        /// <param name="blue">The blue value.</param>
        public Color(byte red, byte green, byte blue)
        {
            Red = red;
            Green = green;
            Blue = blue;
        }

        #endregion

        #region Properties

        /// <summary>Gets the red value.</summary>
        public byte Red { get; private set; }

        /// <summary>Gets the green value.</summary>
        public byte Green { get; private set; }

        /// <summary>Gets the blue value.</summary>
        public byte Blue { get; private set; }

        #endregion
    }
}
