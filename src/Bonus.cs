/// <summary>
/// A picked up bonus: active in BonusHandler from StartEffect until its game-time duration ends.
/// </summary>
public abstract class Bonus {
	private float _duration;

	public BonusHandler.BONUS_TYPE Type { get; private set; }
	public bool AllowFire { get; private set; }
	public EventTimer DurationTimer { get; private set; }

	protected Bonus(float p_duration, BonusHandler.BONUS_TYPE p_type, bool p_allow_fire) {
		_duration = p_duration;
		Type = p_type;
		AllowFire = p_allow_fire;
	}

	public virtual void StartEffect() {
		BonusHandler.Instance.AddBonus(this);
		DurationTimer = EventTimer.CreateTimer(_duration, 0f, true, false, EndEffect, false, true);
	}

	protected virtual void EndEffect() {
		BonusHandler.Instance.RemoveBonus(this);
	}
}
