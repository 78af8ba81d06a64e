// A stand-in for the Revit API: a plain data holder that lets the add-in run without Revit.
namespace Autodesk.Revit.DB
{
    using System.Collections.Generic;

    using Autodesk.Revit.DB.Architecture;
    using Autodesk.Revit.DB.Mechanical;

    /// <summary>
    /// An instance of a family type.
    /// </summary>
    public class FamilyInstance : Instance
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FamilyInstance"/> class.
        /// </summary>
        public FamilyInstance()
        {
            SubComponentIds = new List<ElementId>();
            ToRooms = new Dictionary<ElementId, Room>();
            Rooms = new Dictionary<ElementId, Room>();
            Spaces = new Dictionary<ElementId, Space>();
        }

        #endregion

        #region Properties

        /// <summary>Gets or sets the family type.</summary>
        public FamilySymbol Symbol { get; set; }

        /// <summary>Gets or sets the MEP model, or null.</summary>
        public MEPModel MEPModel { get; set; }

        /// <summary>Gets the ids of the nested sub-components.</summary>
        public List<ElementId> SubComponentIds { get; private set; }

        /// <summary>Gets the room the instance leads into, by phase id.</summary>
        public Dictionary<ElementId, Room> ToRooms { get; private set; }

        /// <summary>Gets the room the instance is in, by phase id.</summary>
        public Dictionary<ElementId, Room> Rooms { get; private set; }

        /// <summary>Gets the space the instance is in, by phase id.</summary>
        public Dictionary<ElementId, Space> Spaces { get; private set; }

        #endregion

        #region Functions

        /// <summary>The ids of the nested sub-components.</summary>
        /// <returns>The ids.</returns>
        public ICollection<ElementId> GetSubComponentIds()
        {
            return SubComponentIds;
        }

        /// <summary>The room the instance leads into in a phase.</summary>
        /// <param name="phase">The phase.</param>
        /// <returns>The room, or null.</returns>
        public Room get_ToRoom(Phase phase)
        {
            Room room;
            return ToRooms.TryGetValue(phase.Id, out room) ? room : null;
        }

        /// <summary>The room the instance is in in a phase.</summary>
        /// <param name="phase">The phase.</param>
        /// <returns>The room, or null.</returns>
        public Room get_Room(Phase phase)
        {
            Room room;
            return Rooms.TryGetValue(phase.Id, out room) ? room : null;
        }

        /// <summary>The space the instance is in in a phase.</summary>
        /// <param name="phase">The phase.</param>
        /// <returns>The space, or null.</returns>
        public Space get_Space(Phase phase)
        {
            Space space;
            return Spaces.TryGetValue(phase.Id, out space) ? space : null;
        }

        #endregion
    }
}
