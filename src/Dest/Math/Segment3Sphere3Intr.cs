/*
 * Result of a segment–sphere test, with up to two points, their segment parameters, a count and
 * the intersection kind.
 */
using UnityEngine;

namespace Dest.Math
{
	public struct Segment3Sphere3Intr
	{
		public IntersectionTypes IntersectionType;
		public int Quantity;
		public Vector3 Point0;
		public Vector3 Point1;
		public float SegmentParameter0;
		public float SegmentParameter1;
	}
}
