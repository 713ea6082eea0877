using UnityEngine;

namespace Dest.Math
{
	public struct Segment3Triangle3Intr
	{
		// the information the caller wants to compute
		public IntersectionTypes IntersectionType;
		public Vector3 Point;
		public float SegmentParameter;
		/// <summary>
		/// Barycentric coordinates of Point on the triangle; for any point on the triangle's plane
		/// they sum to one.
		/// </summary>
		public float TriBary0;
		public float TriBary1;
		public float TriBary2;
	}
}
