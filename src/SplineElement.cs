using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pooled ball rolling along the track, behind the ball ahead of it, from 0 (start) to 1 (end).
/// </summary>
public class SplineElement : PoolGameObject, ColoredElement {
	private const float _magnet_fade = 4f;          // Magnet strength lost per second

	public float base_speed_meters_per_second;

	public float SplinePosition { get; private set; }
	public bool HasReachedEnd { get; private set; }

	private Spline _spline;
	private LinkedListNode<SplineElement> _node;
	private int _color;
	private float _magnet_strength;

	public override void Initialize() {
		base.Initialize();
		HasReachedEnd = false;
		_magnet_strength = 0;
	}

	public void SetSpline(Spline p_spline, LinkedListNode<SplineElement> p_node, float p_position) {
		_spline = p_spline;
		_node = p_node;
		SplinePosition = p_position;
	}

	public int GetColor() { return _color; }

	public void SetColor(int p_color) {
		_color = p_color;
		GetComponentsInChildren<SpriteRenderer>(true)[0].color = TextureLoader.Instance.textures_colors[p_color];
	}

	public void SetMagnetStrength(float p_strength) {
		_magnet_strength = p_strength;
	}

	// One fixed step; the list runs from the newest ball at the start, so the ball ahead is the next node.
	public void Move() {
		float speed = Mathf.Max(base_speed_meters_per_second, _spline.GetMinimumSpeedForPlace(SplinePosition)) / BonusHandler.Instance.TimeRatio;
		float pull = _magnet_strength * _spline.GetMagnetSpeedFactorForPlace(SplinePosition);
		float position = SplinePosition + (speed - pull) * Time.deltaTime / _spline.SplineLength;
		_magnet_strength = Mathf.Max(0, _magnet_strength - _magnet_fade * Time.deltaTime);
		if (_node.Next != null) position = Mathf.Min(position, _node.Next.Value.SplinePosition - _spline.ElementGoalStep);
		SplinePosition = Mathf.Clamp01(position);
		HasReachedEnd = SplinePosition == 1;
		transform.position = _spline.CurrentRageSpline.GetPosition(SplinePosition);
	}
}
