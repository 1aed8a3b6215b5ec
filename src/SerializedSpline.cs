/*
 * Turns a RageSpline's points into three parallel lists that JsonNestedSerializer fills from level
 * data, and turns those lists back into RageSplinePoint arrays.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A track's points with their in and out handles, as level data holds them.
/// </summary>
public class SerializedSpline {
	[JsonPrimitive]
	public List<Vector3> Points;
	[JsonPrimitive]
	public List<Vector3> InHandles;
	[JsonPrimitive]
	public List<Vector3> OutHandles;

	/// <summary>
	/// JsonNestedSerializer needs this parameterless constructor for Activator.CreateInstance.
	/// </summary>
	public SerializedSpline() { }

	public SerializedSpline(RageSpline p_spline) {
		Points = new List<Vector3>();
		InHandles = new List<Vector3>();
		OutHandles = new List<Vector3>();
		foreach (RageSplinePoint point in p_spline.spline.points) {
			Points.Add(point.point);
			InHandles.Add(point.inCtrl);
			OutHandles.Add(point.outCtrl);
		}
	}

	public RageSplinePoint[] GetRagePoints() {
		RageSplinePoint[] points = new RageSplinePoint[Points.Count];
		// Index i of each list belongs to the same point, so all three lists must be equally long.
		for (int i = 0; i < Points.Count; i++) {
			points[i] = new RageSplinePoint(Points[i], InHandles[i], OutHandles[i]);
		}
		return points;
	}
}
