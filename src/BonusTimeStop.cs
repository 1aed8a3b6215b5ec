/*
 * Slows time for 8 seconds, lowers the music pitch and plays particles, restoring them only when
 * no other time-stop remains.
 */
using UnityEngine;

public class BonusTimeStop : Bonus
{
	public static float time_stop_factor = 2;


    /// <summary>
    /// Adds the longest remaining time-stop duration, so picking one up with 3 s left gives 11 s.
    /// </summary>
    public BonusTimeStop() : base(8 + BonusHandler.Instance.GetTimeRemainingForBonus(BonusHandler.BONUS_TYPE.TIME_STOP), BonusHandler.BONUS_TYPE.TIME_STOP, true)
    { }

	public override void StartEffect()
	{
		base.StartEffect();
		SoundManager.Instance.setSoundPitch("loop_music_1", 0.8f);
		SoundManager.Instance.setSoundPitch("loop_music_2", 0.8f);
		BonusHandler.Instance.timestop_particles.Play();
	}

	protected override void EndEffect()
	{
		base.EndEffect();
		// Checked after base.EndEffect, so an overlapping time-stop keeps the pitch and particles
		// going.
		if (!BonusHandler.Instance.HasBonus(BonusHandler.BONUS_TYPE.TIME_STOP))
		{
			SoundManager.Instance.setSoundPitch("loop_music_1", 1f);
			SoundManager.Instance.setSoundPitch("loop_music_2", 1f);
			BonusHandler.Instance.timestop_particles.Stop();

		}
	}
}
