// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// The built-in parameters the add-in reads.
    /// </summary>
    public enum BuiltInParameter
    {
        /// <summary>The cut length of a structural frame.</summary>
        STRUCTURAL_FRAME_CUT_LENGTH,

        /// <summary>The length of an instance.</summary>
        INSTANCE_LENGTH_PARAM,

        /// <summary>The length of a curve element.</summary>
        CURVE_ELEM_LENGTH,

        /// <summary>A generic length.</summary>
        GENERIC_LENGTH,

        /// <summary>The base offset of a wall.</summary>
        WALL_BASE_OFFSET,

        /// <summary>The height of a wall.</summary>
        WALL_USER_HEIGHT_PARAM
    }
}
