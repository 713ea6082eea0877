/*
 * Result holder for a segment–rectangle test: the intersection kind plus one point.
 */
using UnityEngine;

namespace Dest.Math
{
	public struct Segment3Rectangle3Intr
	{
		public IntersectionTypes IntersectionType;
		public Vector3 Point;
	}
}
