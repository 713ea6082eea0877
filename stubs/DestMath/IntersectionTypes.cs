// Stand-in for Dest.Math.IntersectionTypes (Dest Math library): the kind of set two shapes meet in.
namespace Dest.Math
{
    public enum IntersectionTypes
    {
        Empty,
        Point,
        Segment,
        Ray,
        Line,
        Polygon,
        Plane,
        Polyhedron,
        Other
    }
}
