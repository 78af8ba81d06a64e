// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.ApplicationServices
{
    /// <summary>
    /// The host application.
    /// </summary>
    public class Application
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Application"/> class.
        /// </summary>
        public Application()
        {
            Create = new Creation.Application();
        }

        #endregion

        #region Properties

        /// <summary>Gets the creator of new objects.</summary>
        public Creation.Application Create { get; private set; }

        #endregion
    }
}
