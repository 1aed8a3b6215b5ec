/*
 * Tests the bonus system and the scoring around it. Each test starts a level through the base
 * class, then drives the game by running frames with EngineHost and reads the console output
 * through Printed. The bonus tests cover pickups, the effects they load or start, the shuffled bag
 * of random draws and a time stop stacking on a time stop. The rest cover fixed targets exploding
 * into an effect and points, and points chaining into the total and the saved high score.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Type = BonusHandler.BONUS_TYPE;

public class BonusTest : GameTest
{
	/// <summary>
	/// Returns how far the last element in the spline's list moves along the spline during
	/// p_seconds. The time stop check below compares two such distances rather than reading a
	/// speed.
	/// </summary>
	static float LeadMove(float p_seconds)
	{
		float position = Spline.Instance.SplineElements.Last.Value.SplinePosition;
		EngineHost.Run(p_seconds);
		return Spline.Instance.SplineElements.Last.Value.SplinePosition - position;
	}

	[Fact]
	public void APickupStartsItsEffectAndTheFirstAndFifthUnlockAchievements()
	{
		PlayLevel(0);
		BonusHandler bonuses = BonusHandler.Instance;
		AudioSource music = SoundManager.Instance.audioSourcesLoop[0];
		bonuses.SpawnBonusPickup(Type.LASER);
		Assert.Equal("bonus_laser", Object.FindObjectsOfType<BonusPickup>().Single().GetComponent<SpriteRenderer>().sprite.name);
		// Clears what was printed so far, so the achievement check after the pickup sees only that
		// pickup's output.
		Printed();
		bonuses.PickUpBonus(Type.LASER);
		Assert.Equal(Type.LASER, Cannon.Instance.LoadedBonus);
		Assert.Equal("bonus_laser", Cannon.Instance.bonus_renderer.sprite.name);
		// Firing is refused right after a laser is loaded and allowed again within 0.2 s.
		Assert.False(bonuses.CanFire());
		Assert.Contains("Achievements.unlock achievement_bonus_1", Printed());
		EngineHost.Run(0.2f);
		Assert.True(bonuses.CanFire());
		EngineHost.Run(1f);
		// This is the baseline distance over half a second at normal speed. Under the time stop
		// TimeRatio is 2, so the same half second should cover about half as far, which is why 181
		// accepts a ratio of 0.45 to 0.55.
		float move = LeadMove(0.5f);
		bonuses.PickUpBonus(Type.TIME_STOP);
		// One frame passes so the time stop is in force before TimeRatio and the pitch are read.
		EngineHost.Frame();
		Assert.Equal(2f, bonuses.TimeRatio);
		Assert.InRange(LeadMove(0.5f) / move, 0.45f, 0.55f);
		Assert.Equal(0.8f, music.pitch);
		Assert.True(bonuses.timestop_particles.isPlaying);
		Assert.True(bonuses.CanFire());
		bonuses.PickUpBonus(Type.COLOR);
		bonuses.PickUpBonus(Type.BOMB);
		// Pickups so far are laser, time stop, colour and bomb, which makes four, so the second
		// achievement is not yet unlocked. The next bomb is the fifth pickup and unlocks it.
		Assert.DoesNotContain("achievement_bonus_2", Printed());
		bonuses.PickUpBonus(Type.BOMB);
		Assert.Contains("Achievements.unlock achievement_bonus_2", Printed());
		// The time stop was picked up at 178. One frame, 0.5 s and 7.3 s have run since, about 7.8
		// s in all, so it is still on. After 0.3 s more, about 8.1 s, it has ended, and the pitch
		// and particles are back to normal.
		EngineHost.Run(7.3f);
		Assert.True(bonuses.IsTimeSlowed);
		EngineHost.Run(0.3f);
		Assert.Equal(1f, bonuses.TimeRatio);
		Assert.Equal(1f, music.pitch);
		Assert.False(bonuses.timestop_particles.isPlaying);
	}

	[Fact]
	public void TheBagGivesNineDrawsInItsProportionsAndAGivenTypeSkipsIt()
	{
		PlayLevel(0);
		// A fixed seed makes the nine draws from the bag repeat exactly from run to run.
		Random.InitState(3);
		BonusHandler.Instance.SpawnBonusPickup(Type.COLOR);
		for (int i = 0; i < 9; i++) BonusHandler.Instance.SpawnBonusPickup();
		var counts = Object.FindObjectsOfType<BonusPickup>().GroupBy(p => p.Type).ToDictionary(g => g.Key, g => g.Count());
		Assert.Equal(3, counts[Type.LASER]);
		Assert.Equal(3, counts[Type.BOMB]);
		Assert.Equal(2, counts[Type.TIME_STOP]);
		// The pickup spawned with an explicit COLOR does not draw from the bag. The nine draws
		// give 3 lasers, 3 bombs, 2 time stops and 1 colour, and with the explicit pickup that
		// makes 2 colours.
		Assert.Equal(2, counts[Type.COLOR]);
	}

	[Fact]
	public void ASecondTimeStopLastsEightPlusWhatTheFirstHadLeftAndAnyBlockingBonusStopsFire()
	{
		PlayLevel(0);
		// The spline is switched off for this test, which only follows the bonus timers.
		Spline.Instance.enabled = false;
		BonusHandler bonuses = BonusHandler.Instance;
		bonuses.PickUpBonus(Type.TIME_STOP);
		EngineHost.Run(3f);
		bonuses.PickUpBonus(Type.TIME_STOP);
		// Worked case: the first time stop lasts 8 s, and 3 s have run, which leaves 5. The second
		// adds its 8 s, giving 13, compared to one decimal place.
		Assert.Equal(13f, bonuses.GetTimeRemainingForBonus(Type.TIME_STOP), 1);
		bonuses.PickUpBonus(Type.BOMB);
		Assert.False(bonuses.CanFire());
		// The bomb blocks firing, but by 12.8 s it no longer does. The time stop still has about
		// 0.2 s left at that point, so time is slowed until the 0.4 s run ends it.
		EngineHost.Run(12.8f);
		Assert.True(bonuses.CanFire());
		Assert.True(bonuses.IsTimeSlowed);
		Assert.Equal(0.8f, SoundManager.Instance.audioSourcesLoop[0].pitch);
		EngineHost.Run(0.4f);
		Assert.False(bonuses.IsTimeSlowed);
		Assert.Equal(1f, SoundManager.Instance.audioSourcesLoop[0].pitch);
	}

	[Fact]
	public void TargetsFollowTheLevelDataShowAimAndExplodeForPointsIntoAnEffect()
	{
		PlayLevel(0);
		var targets = FixedBase.Instance.FixedElements;
		Assert.Equal(new[] { new Vector3(-2.25f, 2.48f, 0), new Vector3(2.25f, 2.03f, 0) }, targets.Select(t => t.transform.position));
		// Positions and colours come from level 0's data, in that order: colour 1 for the left
		// target and colour 0 for the right one.
		Assert.Equal(new[] { 1, 0 }, targets.Select(t => t.GetColor()));
		FixedElement target = targets[0];
		// After five frames that each mark the target, its aim particles play. A single frame
		// without a mark stops them, so the aim has to be renewed every frame.
		for (int i = 0; i < 5; i++) { target.Mark(); EngineHost.Frame(); }
		Assert.True(target.target_system.isPlaying);
		EngineHost.Frame();
		Assert.False(target.target_system.isPlaying);
		SplineElement lead = Spline.Instance.SplineElements.Last.Value;
		float position = lead.SplinePosition;
		target.StartExplosion(false);
		EngineHost.Run(0.15f);
		// Within 0.15 s of the explosion the lead ball has moved back along the spline, and the
		// target's ball has shrunk to about half its size.
		Assert.True(lead.SplinePosition < position);
		Assert.InRange(target.transform.Find("Ball").localScale.x, 0.4f, 0.6f);
		EngineHost.Run(0.2f);
		// A destroyed Unity object compares false, so this checks that the target is gone about
		// 0.35 s after the explosion started.
		Assert.False(target);
		Assert.Single(FixedBase.Instance.FixedElements);
		// The effect comes from the pool. It takes the colour of the exploded target (colour 1)
		// and its position, with z set to -1.
		ParticleSystem effect = Object.FindObjectsOfType<PoolGameObject>().Select(p => p.GetComponent<ParticleSystem>()).Single(p => p != null);
		Assert.Equal(TextureLoader.Instance.colors[1], effect.startColor);
		Assert.Equal(new Vector3(-2.25f, 2.48f, -1), effect.transform.position);
		// The points are not yet in the total right after the explosion. They reach it, 200 of
		// them, once the chain has run out 1.5 s later.
		Assert.Equal(0, Score.Instance.TotalScore);
		EngineHost.Run(1.5f);
		Assert.Equal(200, Score.Instance.TotalScore);
		// in edit mode a random target stays random
		FixedBase.Instance.InitBase(new List<Vector3> { Vector3.zero }, new List<int> { -1 }, true);
		Assert.Equal(-1, FixedBase.Instance.FixedElements.Single().GetColor());
	}

	/// <summary>
	/// Worked case: at a level time of 120 the score factor is 3. The push at 272 is kept open by
	/// the push one second later at 274, so the total is still 0 at 2 s. At 2.6 s the chain closes:
	/// (100 + 50) × 3 = 450. That is below the high score of 500, which stays. The last 50 × 3 =
	/// 150 is closed at once by TimeUpChain, giving 600, and the restart shows 600 saved as the new
	/// high score.
	/// </summary>
	[Fact]
	public void PointsTimesTheScoreFactorChainIntoTheTotalAndABetterTotalIsTheSavedHighScore()
	{
		LevelTest.PlayArcade();
		Memory.Instance.HighScore = 500;
		LevelTest.SetLevelTime(120f);
		Score score = Score.Instance;
		score.PushFlatScore(100, Vector3.zero, false);
		EngineHost.Run(1f);
		score.PushFlatScore(50, Vector3.zero, false);
		EngineHost.Run(1f);
		Assert.Equal(0, score.TotalScore);
		EngineHost.Run(0.6f);
		Assert.Equal(450, score.TotalScore);
		Assert.Equal(500, Memory.Instance.HighScore);
		score.PushFlatScore(50, Vector3.zero, false);
		score.TimeUpChain();
		Assert.Equal(600, score.TotalScore);
		Restart();
		Assert.Equal(600, Memory.Instance.HighScore);
	}
}
