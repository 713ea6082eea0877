/*
 * Result holder for a segment–circle test: the intersection kind plus one point.
 */
using UnityEngine;

namespace Dest.Math
{
	public struct Segment3Circle3Intr
	{
		public IntersectionTypes IntersectionType;
		public Vector3 Point;
	}
}
