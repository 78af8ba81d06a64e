// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// A point or vector in feet.
    /// </summary>
    public class XYZ
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="XYZ"/> class.
        /// </summary>
        /// <param name="x">The X coordinate.</param>
        /// <param name="y">The Y coordinate.</param>
        /// <param name="z">The Z coordinate.</param>
        public XYZ(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        #endregion

        #region Properties

        /// <summary>Gets the X coordinate.</summary>
        public double X { get; private set; }

        /// <summary>Gets the Y coordinate.</summary>
        public double Y { get; private set; }

        /// <summary>Gets the Z coordinate.</summary>
        public double Z { get; private set; }

        #endregion
    }
}
