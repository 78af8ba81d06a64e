namespace AC.Shared.Geometry.SolidModel
{
    using System;

    /// <summary>
    /// An edge between two vertices, used by at most one coedge in each direction.
    /// </summary>
    [Serializable]
    public class Edge
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Edge"/> class.
        /// </summary>
        /// <param name="start">The start vertex.</param>
        /// <param name="end">The end vertex.</param>
        public Edge(Vertex start, Vertex end)
        {
            Start = start;
            End = end;
        }
        #endregion //Constructors

        #region Properties
        /// <summary>
        /// Gets the start vertex.
        /// </summary>
        public Vertex Start { get; private set; }

        /// <summary>
        /// Gets the end vertex.
        /// </summary>
        public Vertex End { get; private set; }

        /// <summary>
        /// Gets or sets the coedge that runs from the start to the end, or null.
        /// </summary>
        public Coedge ForwardCoedge { get; set; }

        /// <summary>
        /// Gets or sets the coedge that runs from the end to the start, or null.
        /// </summary>
        public Coedge ReversedCoedge { get; set; }
        #endregion //Properties
    }
}
