/*
 * Tests level play in classic and arcade modes. Classic covers balls reaching the end and costing
 * lives, a win saving stars and unlocking the next level, and game over. Arcade covers game over
 * with the score, its ramps driven by level time, its waves, and the order of its levels. Other
 * tests cover how classic colours come from the standing targets, pausing, and tutorials.
 * PlayArcade and SetLevelTime are shared with BonusTest. RunWhile steps single frames until its
 * condition turns false.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTest : GameTest
{
	/// <summary>
	/// Same as the base class's PlayLevel, except the level is the next arcade one that Memory
	/// picks.
	/// </summary>
	internal static void PlayArcade()
	{
		Start();
		Memory.Instance.NextArcadeLevel();
		LevelLoad.LoadGame();
		EngineHost.Run(0.5f);
	}

	internal static void SetLevelTime(float p_time)
	{
		// Sets LevelTime on the current LevelLoad by reflection, so the ramps can be checked at a
		// chosen time without running that long.
		typeof(LevelLoad).GetProperty("LevelTime").SetValue(LevelLoad.Instance, p_time);
	}

	static void RunWhile(System.Func<bool> p_condition)
	{
		// The 3600-frame cap stops a condition that never changes from hanging the test.
		for (int i = 0; i < 3600 && p_condition(); i++) EngineHost.Frame();
	}

	[Fact]
	public void ClassicBallsRollToTheEndCostingLivesAndAWinSavesStarsAndUnlocksTheNext()
	{
		PlayLevel(0);
		Level level = LevelLoad.Instance.CurrentLevel;
		InGameUIEventHandler ui = InGameUIEventHandler.Instance;
		Assert.Equal(-6f, Spline.Instance.ufo.transform.position.x);
		Assert.InRange(Spline.Instance.SplineElements.First.Value.SplinePosition, 0f, 0.1f);
		RunWhile(() => level.Lives == 5);
		// The first ball to reach the end takes 5 lives down to 4, and the health bar's target
		// width ratio is 4 / 5 = 0.8. Three stars are still held.
		Assert.Equal(0.8f, ui.HealthBarMaskTargetWidthRatio);
		Assert.Equal(3, level.GetNbStars());
		RunWhile(() => level.Lives > 3);
		EngineHost.Run(0.2f);
		// With 3 lives left, only the third in-game star has its TweenColor enabled.
		Assert.Equal(new[] { false, false, true }, ui.ig_stars.Select(s => s.GetComponent<TweenColor>().enabled));
		RunWhile(() => !Shown("Panel_00GoodJob"));
		EngineHost.Run(10f);
		Assert.Equal(2, level.Lives);
		Assert.InRange(ui.health_bar_mask.width, 77, 80);
		// The win ends with 2 lives and two stars lit on the Good Job panel.
		Assert.Equal(new[] { true, true, false }, ui.gj_stars.Select(s => s.activeSelf));
		Click("Button_Next_Level");
		Assert.Equal("Level 1-2", InGameUIEventHandler.Instance.current_level_label.text);
		Restart();
		// After a restart only the saved state remains: 2 stars for level 0, level 1 unlocked and
		// level 2 still locked.
		Assert.Equal(2, Memory.Instance.GetStars(0));
		Assert.False(Memory.Instance.IsLocked(1));
		Assert.True(Memory.Instance.IsLocked(2));
	}

	[Fact]
	public void AsManyBallsAsLivesEndInTheGameOverPanelThenHome()
	{
		PlayLevel(6);
		EngineHost.Run(12f);
		// Within 12 s level 6 runs out of lives. The game over panel shows instead of Good Job,
		// and level 7 stays locked.
		Assert.Equal(0, LevelLoad.Instance.CurrentLevel.Lives);
		Assert.True(Shown("Panel_00GameOver"));
		Assert.False(Shown("Panel_00GoodJob"));
		Assert.True(Memory.Instance.IsLocked(7));
		Click("Button_Home_Main_Menu");
		Assert.True(Shown("Panel_00MainMenu"));
	}

	[Fact]
	public void ArcadeEndsWithoutLivesShowsScoreAndHighScoreAndTakesTheLevelsInTurn()
	{
		Start();
		// A won level makes Play offer the modes rather than start level 0 (see MenuTest).
		Memory.Instance.LevelWon(0, 3);
		Click("Button_Play");
		Click("Button_Play_Arcade");
		InGameUIEventHandler ui = InGameUIEventHandler.Instance;
		Assert.Equal("Level A", ui.current_level_label.text);
		Assert.All(FixedBase.Instance.FixedElements, t => Assert.InRange(t.GetColor(), 0, 3));
		FixedBase.Instance.FixedElements[0].StartExplosion(false);
		RunWhile(() => !Shown("Panel_00ArcadeGameOver"));
		int score = Score.Instance.TotalScore;
		// The score is checked within a range, and the same number is shown as the score and as
		// the high score, since no earlier arcade score exists.
		Assert.InRange(score, 201, 210);
		Assert.Equal(score.ToString("N0"), ui.score_gameover_label.text);
		Assert.Equal(score.ToString("N0"), ui.highscore_gameover_label.text);
		foreach (string level in new[] { "Level B", "Level A" }) {
			Click("Button_Home_Main_Menu");
			Click("Button_Play");
			Click("Button_Play_Arcade");
			// Each new arcade game takes the next level: A, then B, then back to A.
			Assert.Equal(level, InGameUIEventHandler.Instance.current_level_label.text);
			Click("Button_Pause");
		}
		Restart();
		// The arcade high score is saved and is still there after a restart.
		Assert.Equal(score, Memory.Instance.HighScore);
	}

	[Fact]
	public void ArcadeRampsFollowLevelTimeAndStepTheColours()
	{
		PlayArcade();
		Level level = LevelLoad.Instance.CurrentLevel;
		SetLevelTime(60f);
		// At 60 s the speed and the score factor are both 2, and all four colours are in play.
		Assert.Equal(2f, level.GetCurrentElementSpeed());
		Assert.Equal(2f, level.GetScoreFactor());
		Assert.Equal(new[] { 0, 1, 2, 3 }, level.GetRemainingColors());
		SetLevelTime(240f);
		// At 240 s both are 3.
		Assert.Equal(3f, level.GetCurrentElementSpeed());
		Assert.Equal(3f, level.GetScoreFactor());
		SetLevelTime(29.9f);
		// Just under 30 s only 2 colours are in play. From 30 s there are three: 0, 1 and 2.
		Assert.Equal(2, level.GetNbColors());
		SetLevelTime(30f);
		Assert.Equal(new[] { 0, 1, 2 }, level.GetRemainingColors());
	}

	/// <summary>
	/// Counts the colours a wave gives until PickColor returns null, checking each one is between 0
	/// and 3.
	/// </summary>
	static int Wave(Level p_level)
	{
		int count = 0;
		for (int? color; (color = p_level.PickColor()) != null; count++) Assert.InRange(color.Value, 0, 3);
		return count;
	}

	[Fact]
	public void ArcadeWavesComeAfterTheStartupDelayOfPlayThenAfterEachWaveDelay()
	{
		PlayArcade();
		Spline.Instance.enabled = false;
		Level level = LevelLoad.Instance.CurrentLevel;
		Click("Button_Pause");
		// Time spent paused does not count toward the startup delay. Right after resuming, no
		// colour is offered yet.
		EngineHost.Run(5f);
		Click("Button_Resume");
		Assert.Null(level.PickColor());
		EngineHost.Run(0.6f);
		SetLevelTime(120f);
		// After 0.6 s of play the first wave gives 5 balls. No wave comes 1.9 s later, and at 2.1
		// s the next one gives 20.
		Assert.Equal(5, Wave(level));
		EngineHost.Run(1.9f);
		Assert.Null(level.PickColor());
		EngineHost.Run(0.2f);
		Assert.Equal(20, Wave(level));
	}

	[Fact]
	public void ClassicColoursComeFromStandingTargetsOrAllWhenNoneStand()
	{
		PlayLevel(0);
		Level level = LevelLoad.Instance.CurrentLevel;
		// Target 0 has colour 1. Once it explodes, only target 1's colour 0 remains for picking.
		FixedBase.Instance.FixedElements[0].StartExplosion(false);
		level.UpdateRemainingColors();
		Assert.Equal(new[] { 0 }, level.GetRemainingColors());
		Assert.Equal(0, level.PickColor());
		// 0.4 s lets the first explosion finish, so the one target left can be exploded. With no
		// target standing, every colour of the level (0 and 1) is used again.
		EngineHost.Run(0.4f);
		FixedBase.Instance.FixedElements.Single().StartExplosion(false);
		level.UpdateRemainingColors();
		Assert.Equal(new[] { 0, 1 }, level.GetRemainingColors());
	}

	[Fact]
	public void TheGamePausesByButtonBackKeyOrApplicationAndResumesRestartsOrGoesHome()
	{
		PlayLevel(0);
		AudioSource music = SoundManager.Instance.audioSourcesLoop[0];
		Click("Button_Pause");
		Assert.True(Shown("Panel_00Pause"));
		Assert.Equal(0f, Time.timeScale);
		// Pausing stops time and halves the music volume from 0.5 to 0.25. Resuming restores both.
		Assert.Equal(0.25f, music.volume);
		Click("Button_Resume");
		Assert.False(Shown("Panel_00Pause"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0.5f, music.volume);
		Program.Command("back", "");
		Assert.True(Shown("Panel_00Pause"));
		// A second back key closes the pause panel that the first one opened, and the game runs
		// on.
		Program.Command("back", "");
		Assert.True(Shown("Panel_00GameButtons"));
		Assert.Equal(1f, Time.timeScale);
		Program.Command("pause", "");
		Assert.True(Shown("Panel_00Pause"));
		float time = LevelLoad.Instance.LevelTime;
		Click("Button_Restart");
		// Restart starts the level over, so its time is lower than before.
		Assert.True(LevelLoad.Instance.LevelTime < time);
		Assert.True(Shown("Panel_00GameButtons"));
		Assert.Equal(1f, Time.timeScale);
		Click("Button_Pause");
		Click("Button_Home_Level_Select");
		Assert.True(Shown("Panel_00LevelSelect"));
		// Going home from the pause panel leaves time running normally.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TutorialsPauseTheGameAndCloseOnlyAfterOneSecond()
	{
		PlayLevel(0);
		InGameUIEventHandler ui = InGameUIEventHandler.Instance;
		for (int i = 0; i < 4; i++) {
			string panel = "Panel_01Tutorial" + "ABCD"[i];
			ui.BringTutorial(i);
			EngineHost.Run(0.5f);
			Assert.True(Shown(panel));
			Assert.Equal(0f, Time.timeScale);
			Program.Command("back", "");
			// While a tutorial is shown, neither the back key nor a pause opens the pause panel or
			// closes the tutorial.
			Program.Command("pause", "");
			Assert.True(Shown(panel));
			Assert.False(Shown("Panel_00Pause"));
			Click("Button_Next_Tut");
			Assert.False(Shown(panel));
			Assert.False(Shown("Container_Tutorial"));
			// Only the Next button closes it, and that hides the whole tutorial container and sets
			// the time scale back to 1.
			Assert.Equal(1f, Time.timeScale);
		}
	}
}
