// Stand-in for Dest.Math.Circle3 (Dest Math library): a circle in 3D space, by centre, plane normal and radius.
using UnityEngine;

namespace Dest.Math
{
    public struct Circle3
    {
        public Vector3 Center;
        public Vector3 Normal;
        public float Radius;

        public Circle3(Vector3 center, Vector3 normal, float radius)
        {
            Center = center;
            Normal = normal;
            Radius = radius;
        }
    }
}
