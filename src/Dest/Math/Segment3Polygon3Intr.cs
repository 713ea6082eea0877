/*
 * Result holder for a segment–polygon test: the intersection kind plus one point.
 */
using UnityEngine;

namespace Dest.Math
{
	public struct Segment3Polygon3Intr
	{
		public IntersectionTypes IntersectionType;
		public Vector3 Point;
	}
}
