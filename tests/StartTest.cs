/*
 * Checks the first menu screen: the phone banner slot at default dpi, fifteen entries in the level
 * grid, music on with loop_music_2, the play button shown and level select hidden.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTest : GameTest
{
	[Fact]
	public void TheMenuOpensWithItsButtonsSettingsAndMusic()
	{
		Start();
		MainMenuUIEventHandler menu = MainMenuUIEventHandler.Instance;
		Assert.Equal(new[] { "banner-phone", "interstitial" }, AndroidPlugin.Adskit.Slots);
		Assert.Equal(15, menu.level_pick_grid.transform.childCount);
		Assert.True(menu.toggle_music.value);
		Assert.Equal("loop_music_2", SoundManager.Instance.audioSourcesLoop[0].clip.name);
		Assert.True(Shown("Button_Play"));
		Assert.False(Shown("Panel_00LevelSelect"));
	}
}
