// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// A parameter of an element, holding the values it was given.
    /// </summary>
    public class Parameter
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Parameter"/> class, with a value.
        /// </summary>
        /// <param name="name">The name of its definition.</param>
        /// <param name="parameterType">The type of its definition.</param>
        public Parameter(string name, ParameterType parameterType)
        {
            Definition = new Definition { Name = name, ParameterType = parameterType };
            HasValue = true;
        }

        #endregion

        #region Properties

        /// <summary>Gets or sets the definition.</summary>
        public Definition Definition { get; set; }

        /// <summary>Gets or sets a value indicating whether the parameter has a value.</summary>
        public bool HasValue { get; set; }

        /// <summary>Gets or sets the value in internal units, handed back by AsDouble.</summary>
        public double DoubleValue { get; set; }

        /// <summary>Gets or sets the integer value, handed back by AsInteger.</summary>
        public int IntegerValue { get; set; }

        /// <summary>Gets or sets the string value, handed back by AsString.</summary>
        public string StringValue { get; set; }

        /// <summary>Gets or sets the display text, handed back by AsValueString.</summary>
        public string ValueString { get; set; }

        #endregion

        #region Functions

        /// <summary>The value as displayed.</summary>
        /// <returns>The display text, or null.</returns>
        public string AsValueString()
        {
            return ValueString;
        }

        /// <summary>The integer value.</summary>
        /// <returns>The value.</returns>
        public int AsInteger()
        {
            return IntegerValue;
        }

        /// <summary>The value in internal units.</summary>
        /// <returns>The value.</returns>
        public double AsDouble()
        {
            return DoubleValue;
        }

        /// <summary>The string value.</summary>
        /// <returns>The value, or null.</returns>
        public string AsString()
        {
            return StringValue;
        }

        #endregion
    }
}
