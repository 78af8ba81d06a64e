// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    using System.Collections.Generic;

    /// <summary>
    /// The parameters of an element.
    /// </summary>
    public class ParameterSet : List<Parameter>
    {
    }
}
