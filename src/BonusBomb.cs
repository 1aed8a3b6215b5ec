/*
 * Defines the bomb bonus: a 0.1 duration bonus that loads a bomb shot into the cannon when
 * started, with public static tuning values.
 */
using UnityEngine;

public class BonusBomb : Bonus
{
	public static int occurrences = 1;

	public static int spline_range = 2;
	public static int magnet_strength = 6;
	public static float meter_range = 1.5f;

	public static float angle = 30;

	public BonusBomb() : base(0.1f, BonusHandler.BONUS_TYPE.BOMB, false)
	{}

	public override void StartEffect()
	{
		base.StartEffect();
		Cannon.Instance.LoadBonus(BonusHandler.BONUS_TYPE.BOMB);
	}

	protected override void EndEffect()
	{
		base.EndEffect();}
}
