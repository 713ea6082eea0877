using UnityEngine;

namespace Dest.Math
{
	/// <summary>
	/// Unlike the other single-point segment results, this one also gives SegmentParameter, the
	/// position of Point along the segment.
	/// </summary>
	public struct Segment3Plane3Intr
	{
		public IntersectionTypes IntersectionType;
		
		/// <summary>
		/// The point of intersection.
		/// </summary>
		public Vector3 Point;
		
		public float SegmentParameter;
	}
}
