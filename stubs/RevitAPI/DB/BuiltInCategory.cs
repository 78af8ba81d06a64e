// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// The built-in categories the add-in names, with the category ids of the host.
    /// </summary>
    public enum BuiltInCategory
    {
        /// <summary>Masses.</summary>
        OST_Mass = -2003400,

        /// <summary>Stairs.</summary>
        OST_Stairs = -2000120,

        /// <summary>Stair railings.</summary>
        OST_StairsRailing = -2000126,

        /// <summary>Structural columns.</summary>
        OST_StructuralColumns = -2001330
    }
}
