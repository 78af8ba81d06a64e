namespace AC.Shared.Geometry.SolidModel
{
    using System;

    /// <summary>
    /// A closed loop of coedges bounding a face.
    /// </summary>
    [Serializable]
    public class Loop
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Loop"/> class.
        /// </summary>
        /// <param name="coedgeList">The coedges of the loop, in order.</param>
        public Loop(Coedge[] coedgeList)
        {
            CoedgeList = coedgeList;
        }
        #endregion //Constructors

        #region Properties
        /// <summary>
        /// Gets the coedges of the loop, in order.
        /// </summary>
        public Coedge[] CoedgeList { get; private set; }
        #endregion //Properties
    }
}
