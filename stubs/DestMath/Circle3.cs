// Stand-in for Dest.Math.Circle3 (Dest Math library): a circle in 3D space; src only holds it in Sphere3Sphere3Intr, so it has no members.
namespace Dest.Math
{
    public struct Circle3
    {
    }
}
