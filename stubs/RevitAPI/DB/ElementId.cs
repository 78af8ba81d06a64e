// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// The id of an element: compared, hashed and printed by its integer value.
    /// </summary>
    public class ElementId
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ElementId"/> class.
        /// </summary>
        /// <param name="id">The integer value.</param>
        public ElementId(int id)
        {
            IntegerValue = id;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the integer value.
        /// </summary>
        public int IntegerValue { get; private set; }

        #endregion

        #region Functions

        /// <summary>
        /// Two ids are equal when their integer values are.
        /// </summary>
        /// <param name="obj">The other id.</param>
        /// <returns>True if equal.</returns>
        public override bool Equals(object obj)
        {
            ElementId other = obj as ElementId;
            return other != null && other.IntegerValue == IntegerValue;
        }

        /// <summary>
        /// The hash of the integer value.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            return IntegerValue.GetHashCode();
        }

        /// <summary>
        /// The integer value as text.
        /// </summary>
        /// <returns>The text.</returns>
        public override string ToString()
        {
            return IntegerValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
