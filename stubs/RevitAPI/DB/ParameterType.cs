// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// The type of a parameter's value.
    /// </summary>
    public enum ParameterType
    {
        /// <summary>No type.</summary>
        Invalid,

        /// <summary>Yes or no.</summary>
        YesNo,

        /// <summary>A length.</summary>
        Length,

        /// <summary>An area.</summary>
        Area,

        /// <summary>A volume.</summary>
        Volume,

        /// <summary>Text.</summary>
        Text,

        /// <summary>An address.</summary>
        URL,

        /// <summary>An integer.</summary>
        Integer,

        /// <summary>A number.</summary>
        Number,

        /// <summary>An angle.</summary>
        Angle,

        /// <summary>A stress.</summary>
        Stress,

        /// <summary>A slope.</summary>
        Slope,

        /// <summary>A force.</summary>
        Force,

        /// <summary>A force per length.</summary>
        LinearForce,

        /// <summary>A force per area.</summary>
        AreaForce
    }
}
