namespace SolneDex.Bubble
{
    /// <summary>
    /// A cell of the hex grid in axial coordinates: rows are horizontal (pointy-top hexes), X runs
    /// to the east along a row and Y grows toward the roof, a row up lying half a cell to the east
    /// (the north-east neighbour is (0,1)). The third cube axis is -X-Y, so a neighbour's offset is
    /// the same from every cell.
    /// </summary>
    public struct HexPoint
    {
        public int X;
        public int Y;

        public static readonly HexPoint Zero = new HexPoint(0, 0);
        public static readonly HexPoint East = new HexPoint(1, 0);
        public static readonly HexPoint West = new HexPoint(-1, 0);
        public static readonly HexPoint NorthEast = new HexPoint(0, 1);
        public static readonly HexPoint NorthWest = new HexPoint(-1, 1);
        public static readonly HexPoint SouthEast = new HexPoint(1, -1);
        public static readonly HexPoint SouthWest = new HexPoint(0, -1);

        /// <summary>
        /// East first, then round the cell counter-clockwise.
        /// </summary>
        public static readonly HexPoint[] Directions = { East, NorthEast, NorthWest, West, SouthWest, SouthEast };

        public HexPoint(int x, int y)
        {
            X = x;
            Y = y;
        }

        public static HexPoint operator +(HexPoint a, HexPoint b)
        {
            return new HexPoint(a.X + b.X, a.Y + b.Y);
        }

        public static bool operator ==(HexPoint a, HexPoint b)
        {
            return a.X == b.X && a.Y == b.Y;
        }

        public static bool operator !=(HexPoint a, HexPoint b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is HexPoint && (HexPoint)obj == this;
        }

        public override int GetHashCode()
        {
            return X * 7919 + Y;
        }

        public override string ToString()
        {
            return "(" + X + "," + Y + ")";
        }
    }
}
