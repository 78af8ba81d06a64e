// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    using System.Collections.Generic;

    /// <summary>
    /// A group of elements.
    /// </summary>
    public class Group : Element
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Group"/> class.
        /// </summary>
        public Group()
        {
            MemberIds = new List<ElementId>();
        }

        #endregion

        #region Properties

        /// <summary>Gets the ids of the members.</summary>
        public List<ElementId> MemberIds { get; private set; }

        #endregion

        #region Functions

        /// <summary>The ids of the members.</summary>
        /// <returns>The ids.</returns>
        public IList<ElementId> GetMemberIds()
        {
            return MemberIds;
        }

        #endregion
    }
}
