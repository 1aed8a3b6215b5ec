using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Chapter level: the arcade layout with a fixed ball speed and colour count, and a set number of
/// balls whose colours follow the targets still standing.
/// </summary>
public class ClassicLevel : ArcadeLevel {
	[JsonPrimitive]
	public float BallSpeed;
	[JsonPrimitive]
	public int NbColors;
	[JsonPrimitive]
	public int NbBalls;

	private int _nb_balls_remaining;
	private List<int> _remaining_colors = new List<int>();

	public override void Init() {
		_nb_balls_remaining = NbBalls;
		UpdateRemainingColors();
	}

	public override int? PickColor() {
		if (_nb_balls_remaining == 0) return null;
		_nb_balls_remaining--;
		return _remaining_colors[Random.Range(0, _remaining_colors.Count)];
	}

	public override bool IsFinished() { return _nb_balls_remaining == 0; }

	public override List<int> GetRemainingColors() { return _remaining_colors; }

	/// <summary>
	/// A target whose collider is off has started to explode and no longer counts.
	/// </summary>
	public override void UpdateRemainingColors() {
		_remaining_colors.Clear();
		foreach (FixedElement element in FixedBase.Instance.FixedElements) {
			if (element.GetComponent<Collider2D>().enabled && !_remaining_colors.Contains(element.GetColor())) {
				_remaining_colors.Add(element.GetColor());
			}
		}
		if (_remaining_colors.Count == 0) {
			for (int i = 0; i < NbColors; i++) _remaining_colors.Add(i);
		}
	}

	public override float GetCurrentElementSpeed() { return BallSpeed; }
	public override float GetScoreFactor() { return 1; }
	public override int GetNbColors() { return NbColors; }
}
