/*
 * Checks that audio settings and level progress are stored and read back after Restart. Also
 * checks that cloud snapshot data does not lower the progress already stored.
 */
using System.Text;
using UnityEngine;
using Xunit;

public class ProgressTest : GameTest
{
	[Fact]
	public void SettingsChangeWhatPlaysAndComeBackAtTheNextStart()
	{
		Start();
		AudioSource music = SoundManager.Instance.audioSourcesLoop[0];
		Click("Button_Settings");
		Click("Toggle_Music");
		Assert.False(music.isPlaying);
		Click("Toggle_Sfx");
		// Restart followed by Start is expected to bring both toggles back in the off state.
		Restart();
		Start();
		MainMenuUIEventHandler menu = MainMenuUIEventHandler.Instance;
		Assert.False(menu.toggle_music.value);
		Assert.False(menu.toggle_sfx.value);
		Click("Button_Settings");
		Assert.DoesNotContain(SoundManager.Instance.GetComponentsInChildren<AudioSource>(), s => s.isPlaying);
		Click("Toggle_Music");
		// The first loop source is read again after music is turned back on, and that source is
		// the one checked.
		music = SoundManager.Instance.audioSourcesLoop[0];
		Assert.True(music.isPlaying);
		Assert.Equal("loop_music_2", music.clip.name);
	}

	[Fact]
	public void ProgressKeepsTheBestStarsUnlocksTheNextAndSurvivesARestart()
	{
		Memory.Instance.HighScore = 900;
		Memory.Instance.LevelWon(0, 2);
		// A worse result for level 0 keeps its earlier two stars.
		Memory.Instance.LevelWon(0, 1);
		Memory.Instance.LevelWon(5, 3);
		// Winning level 1 after level 5 leaves the unlock at 6, so level 6 is open and level 7
		// stays locked.
		Memory.Instance.LevelWon(1, 3);
		Restart();
		Memory memory = Memory.Instance;
		Assert.Equal(2, memory.GetStars(0));
		Assert.Equal(3, memory.GetStars(5));
		Assert.Equal(6, memory.LastLevelUnlocked);
		Assert.False(memory.IsLocked(6));
		Assert.True(memory.IsLocked(7));
		Assert.Equal(900, memory.HighScore);
	}

	[Fact]
	public void ASnapshotNotFurtherOnOrEmptyChangesNothing()
	{
		Memory.Instance.LevelWon(2, 3);
		// The win above already unlocks level 3. This snapshot and the empty one are expected to
		// leave the stars and high score unchanged.
		CloudManager.Instance.snapshotLoaded(Encoding.UTF8.GetBytes("3 10 1 1 1"));
		CloudManager.Instance.snapshotLoaded(new byte[0]);
		Assert.Equal(3, Memory.Instance.GetStars(2));
		Assert.Equal(0, Memory.Instance.HighScore);
	}
}
