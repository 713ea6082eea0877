using UnityEngine;

namespace Dest.Math
{
	public enum Sphere3Sphere3IntrTypes
	{
		Empty,              // sphere0 and sphere1 are disjoint
		Point,              // sphere0 and sphere1 are just touching, intersection is a point
		Circle,             // sphere0 and sphere1 are not congruent but intersect, intersection is a circle
		Sphere0,            // sphere0 completely contains sphere1, different center, sphere1 internally tangent to sphere0
		Sphere0Point,       // sphere0 contains sphere1, intersection is sphere1, same center, different radius
		Sphere1,            // sphere1 completely contains sphere0, different center, sphere0 internally tangent to sphere1
		Sphere1Point,       // sphere1 contains sphere0, intersection is sphere0, same center, different radius
		Same                // sphere0 equals sphere1, same center, same radius
	}

	/// <summary>
	/// Carries both a Circle and a ContactPoint, since two spheres can meet in a whole circle or
	/// touch at a single point.
	/// </summary>
	public struct Sphere3Sphere3Intr
	{
		public Sphere3Sphere3IntrTypes IntersectionType;
		public Circle3 Circle;
		/// <summary>
		/// Holds the touching point, for results where the spheres meet at one point.
		/// </summary>
		public Vector3 ContactPoint;
	}

}
