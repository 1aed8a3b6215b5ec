// Stand-in for the RageSpline asset: a path of cubic Bezier curves through its points; no mesh is drawn.
using System;
using UnityEngine;

[Serializable]
public class RageSplinePoint {
	public Vector3 point, inCtrl, outCtrl;

	public RageSplinePoint() {}

	/// <summary>The handles are relative to the point.</summary>
	public RageSplinePoint(Vector3 p_point, Vector3 p_in_ctrl, Vector3 p_out_ctrl) {
		point = p_point;
		inCtrl = p_in_ctrl;
		outCtrl = p_out_ctrl;
	}
}

[Serializable]
public class RageSplineCurve {
	public RageSplinePoint[] points = new RageSplinePoint[0];
}

public class RageSpline : MonoBehaviour {
	private const int STEPS = 100;

	public RageSplineCurve spline = new RageSplineCurve();
	private RageSplinePoint[] _measured;
	private Vector3[] _samples;
	private float[] _lengths;

	/// <summary>Draws nothing; measures the curve again.</summary>
	public void RefreshMesh(bool p_fill, bool p_outline, bool p_physics) { Measure(); }

	/// <summary>The curve's length, the sum of STEPS chords per segment.</summary>
	public float GetLength() {
		if (_measured != spline.points) Measure();
		return _lengths[_lengths.Length - 1];
	}

	/// <summary>The world point at share p_t (0 to 1) of the length.</summary>
	public Vector3 GetPosition(float p_t) {
		float goal = Mathf.Clamp01(p_t) * GetLength();
		int i = Array.BinarySearch(_lengths, goal);
		if (i >= 0) return transform.position + _samples[i];
		i = ~i;
		float f = (goal - _lengths[i - 1]) / (_lengths[i] - _lengths[i - 1]);
		return transform.position + Vector3.Lerp(_samples[i - 1], _samples[i], f);
	}

	private void Measure() {
		RageSplinePoint[] p = spline.points;
		int n = Math.Max(p.Length - 1, 0) * STEPS + 1;
		_samples = new Vector3[n];
		_lengths = new float[n];
		_samples[0] = p[0].point;
		for (int i = 1; i < n; i++) {
			RageSplinePoint a = p[(i - 1) / STEPS], b = p[(i - 1) / STEPS + 1];
			float t = ((i - 1) % STEPS + 1) / (float)STEPS, u = 1 - t;
			_samples[i] = a.point * (u * u * u) + (a.point + a.outCtrl) * (3 * u * u * t) + (b.point + b.inCtrl) * (3 * u * t * t) + b.point * (t * t * t);
			_lengths[i] = _lengths[i - 1] + Vector3.Distance(_samples[i - 1], _samples[i]);
		}
		_measured = p;
	}
}
