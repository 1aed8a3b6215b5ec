using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the level data: the rules each mode gives, and the lives, which drive the health bar
/// and the stars.
/// </summary>
public abstract class Level {
	public int Lives { get; private set; }

	public abstract float GetCurrentElementSpeed();
	public abstract List<int> GetRemainingColors();
	public abstract bool IsFinished();
	public abstract void UpdateRemainingColors();
	public abstract int? PickColor();
	public abstract int GetNbColors();
	public abstract SerializedSpline GetLevelSpline();
	public abstract float GetCannonCooldown();
	public abstract float GetBulletSpeed();
	public abstract float GetScoreFactor();
	public abstract List<Vector3> GetFixedElementsPositions();
	public abstract List<int> GetFixedElementsColors();
	public abstract List<Decoration> GetDecorations();
	public abstract void Init();
	public abstract int GetMaximumLives();

	public void StartLives() {
		SetLives(GetMaximumLives());
	}

	public void DepleteLife() {
		SetLives(Mathf.Max(0, Lives - 1));
	}

	// 3 stars at full lives down to 0 at none, e.g. 2 of 5 lives left gives 2.
	public int GetNbStars() {
		return Mathf.CeilToInt(3f * Lives / GetMaximumLives());
	}

	private void SetLives(int p_lives) {
		Lives = p_lives;
		InGameUIEventHandler.Instance.HealthBarMaskTargetWidthRatio = (float)Lives / GetMaximumLives();
	}
}
