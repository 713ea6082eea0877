/*
 * Enums choosing a spline's coordinate plane and whether it is open or closed.
 */
namespace Dest.Math
{
	public enum SplinePlaneTypes
	{
		XZ,
		XY,
		YZ
	}
	
	public enum SplineTypes
	{
		Open,
		Closed
	}
}
