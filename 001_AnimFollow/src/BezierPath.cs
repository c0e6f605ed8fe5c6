using UnityEngine;

/// <summary>
/// Cubic Bezier curve through four control points: starts at p0, ends at p3, pulled toward p1 and p2.
/// </summary>
public class BezierPath
{
	private Vector3 p0;
	private Vector3 p1;
	private Vector3 p2;
	private Vector3 p3;

	public BezierPath(Vector3 _p0, Vector3 _p1, Vector3 _p2, Vector3 _p3)
	{
		p0 = _p0;
		p1 = _p1;
		p2 = _p2;
		p3 = _p3;
	}

	/// <summary>
	/// Point on the curve for t in 0..1.
	/// </summary>
	public Vector3 GetPointAtTime(float t)
	{
		float u = 1f - t;
		return (u * u * u) * p0 + (3f * u * u * t) * p1 + (3f * u * t * t) * p2 + (t * t * t) * p3;
	}
}
