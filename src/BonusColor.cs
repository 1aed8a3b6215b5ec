/*
 * Defines the color bonus, a 0.1 duration bonus whose start loads a color shot into the cannon.
 */
using UnityEngine;

public class BonusColor : Bonus
{
	public static int occurrences = 1;

	public static int MagnetStrength = 3;

	public BonusColor() : base(0.1f, BonusHandler.BONUS_TYPE.COLOR, false)
	{}

	public override void StartEffect()
	{
		base.StartEffect();
		Cannon.Instance.LoadBonus(BonusHandler.BONUS_TYPE.COLOR);
	}

	protected override void EndEffect()
	{
		base.EndEffect();}
}
