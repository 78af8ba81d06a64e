namespace AC.Shared.Geometry.SolidModel
{
    using System;

    /// <summary>
    /// A connected piece of a solid, bounded by shells.
    /// </summary>
    [Serializable]
    public class Lump
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Lump"/> class.
        /// </summary>
        /// <param name="shells">The shells that bound the lump.</param>
        public Lump(Shell[] shells)
        {
            Shells = shells;
        }
        #endregion //Constructors

        #region Properties
        /// <summary>
        /// Gets the shells that bound the lump.
        /// </summary>
        public Shell[] Shells { get; private set; }
        #endregion //Properties
    }
}
