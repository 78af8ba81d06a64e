// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// A type of a family.
    /// </summary>
    public class FamilySymbol : ElementType
    {
        #region Properties

        /// <summary>Gets or sets the family.</summary>
        public Family Family { get; set; }

        #endregion
    }
}
