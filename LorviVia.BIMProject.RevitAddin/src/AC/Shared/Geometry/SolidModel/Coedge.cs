namespace AC.Shared.Geometry.SolidModel
{
    using System;

    /// <summary>
    /// The use of an edge by a loop, in one direction.
    /// </summary>
    [Serializable]
    public class Coedge
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Coedge"/> class, and sets it as its
        /// edge's coedge for its direction.
        /// </summary>
        /// <param name="loop">The loop, or null.</param>
        /// <param name="edge">The edge.</param>
        /// <param name="direction">The direction the loop runs along the edge.</param>
        public Coedge(Loop loop, Edge edge, Direction direction)
        {
            Loop = loop;
            Edge = edge;
            EdgeDirection = direction;
            if (direction == Direction.Forward)
            {
                edge.ForwardCoedge = this;
            }
            else
            {
                edge.ReversedCoedge = this;
            }
        }
        #endregion //Constructors

        #region Enums
        /// <summary>
        /// The direction a loop runs along an edge.
        /// </summary>
        public enum Direction
        {
            /// <summary>
            /// From the edge's start to its end.
            /// </summary>
            Forward,

            /// <summary>
            /// From the edge's end to its start.
            /// </summary>
            Reverse
        }
        #endregion //Enums

        #region Properties
        /// <summary>
        /// Gets the loop, or null.
        /// </summary>
        public Loop Loop { get; private set; }

        /// <summary>
        /// Gets the edge.
        /// </summary>
        public Edge Edge { get; private set; }

        /// <summary>
        /// Gets the direction the loop runs along the edge.
        /// </summary>
        public Direction EdgeDirection { get; private set; }

        /// <summary>
        /// Gets the vertex the coedge starts at: the edge's start when forward, its end when
        /// reversed.
        /// </summary>
        public Vertex StartVertex
        {
            get
            {
                return EdgeDirection == Direction.Forward ? Edge.Start : Edge.End;
            }
        }
        #endregion //Properties
    }
}
