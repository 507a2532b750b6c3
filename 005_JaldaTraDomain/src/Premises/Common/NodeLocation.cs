/*
 * Stores a position as integer X and Y coordinates and compares two locations by those
 * coordinates.
 */
using System;

namespace JaldaTra.Domain.Premises.Common
{
    public class NodeLocation : IEquatable<NodeLocation>
    {
        private int _x;
        private int _y;

        public NodeLocation() { }

        /// <summary>
        /// The casts truncate toward zero, so (2.9, -2.9) becomes (2, -2).
        /// </summary>
        public NodeLocation(double x, double y)
        {
            X = (int)x;
            Y = (int)y;
        }

        public NodeLocation(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X
        {
            get { return _x; }
            set { _x = value; }
        }

        public int Y
        {
            get { return _y; }
            set { _y = value; }
        }

        /// <summary>
        /// Two locations are equal when both coordinates match. A null argument gives false rather
        /// than throwing.
        /// </summary>
        public bool Equals(NodeLocation other)
        {
            if (ReferenceEquals(other, null))
                return false;

            return X == other.X && Y == other.Y;
        }
    }
}
