// Stand-in for Dest.Math.IntersectionTypes (Dest Math library): the kind of set two shapes meet in; src only
// declares fields of it, so only Empty, their default, is named.
namespace Dest.Math
{
    public enum IntersectionTypes
    {
        Empty
    }
}
