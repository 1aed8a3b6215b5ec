/*
 * Defines the laser bonus, a 0.1 duration bonus that loads a laser shot into the cannon on start;
 * static fields give width, cooldown, occurrences and lingering.
 */
using UnityEngine;

public class BonusLaser : Bonus
{


	public static float width = 0.25f;
	public static float cooldown = 0.75f;
	public static int occurrences = 3;
	public static float lingering = 0.15f;

	public BonusLaser() : base(0.1f, BonusHandler.BONUS_TYPE.LASER, false)
	{}

	public override void StartEffect()
	{
		base.StartEffect();
		Cannon.Instance.LoadBonus(BonusHandler.BONUS_TYPE.LASER);
	}

	protected override void EndEffect()
	{



		base.EndEffect();}
}
