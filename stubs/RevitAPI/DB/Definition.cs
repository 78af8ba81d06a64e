// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// The definition of a parameter.
    /// </summary>
    public class Definition
    {
        #region Properties

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the type.</summary>
        public ParameterType ParameterType { get; set; }

        #endregion
    }
}
