/*
 * Checks that menu buttons and plugin callbacks end in the expected platform calls, read back as
 * printed lines. Also checks how ads, billing, price parsing and the Google sign-in panel react.
 * Back sends the "back" command through Program.Command to leave screens between clicks.
 */
using System.IO;
using AndroidPlugin;
using UnityEngine;
using Xunit;

public class ServicesTest : GameTest
{
	/// <summary>
	/// Sends the "back" command with no argument. It is used below to leave a screen or, from the
	/// main menu, to reach the quit prompt.
	/// </summary>
	static void Back() { Program.Command("back", null); }

	[Fact]
	public void LinksAndServicesReachTheirStandInsAndAreTracked()
	{
		Start();
		// Output so far is read and dropped, so the later read is checked only for lines these
		// clicks should add.
		Printed();
		Click("Button_More_Games");
		Click("Button_News");
		Click("Button_Facebook");
		Click("Button_Share");
		Click("Button_Settings");
		Click("Button_Newsletter");
		Click("Button_Privacy_Policy");
		// The first Back leaves settings and the second reaches the quit prompt, where the
		// other-games button sits.
		Back();
		Back();
		Click("Button_Other_Games");
		string printed = Printed();
		// Some buttons add a tracking line and an achievement unlock besides their own call.
		foreach (string line in new[] { "Mmusia.showMoreGames", "trackAndDispatch moregames", "Achievements.unlock achievement_moregames",
			"Mmusia.showNews", "OpenURL http://www.facebook.com/ExampleStudio", "trackAndDispatch menu/facebook",
			"Core.share Marble Shooter | Marble Shooter | Play Marble Shooter: http://goo.gl/kJoO8V", "Achievements.unlock achievement_share",
			"OpenURL http://m.renrivan.com/redir.aspx?quid=nl", "OpenURL http://www.renrivan.com/privacypolicy/", "Mmusia.showOtherGames", "trackAndDispatch quit/othergames" })
			Assert.Contains(line, printed);
	}

	[Fact]
	public void RemoveAdsAndRestorePurchasesReachTheBilling()
	{
		Start();
		MainMenuUIEventHandler menu = MainMenuUIEventHandler.Instance;
		Printed();
		menu.ClickGameobject(menu.remove_ads);
		menu.ClickGameobject(menu.restore_purchases);
		string printed = Printed();
		// The purchase line names the item and a label, while restoring only asks for purchase
		// details.
		Assert.Contains("Inapp.purchaseItem remove_ads Purchase remove_ads (not bought)", printed);
		Assert.Contains("Inapp.loadPurchaseDetails", printed);
	}

	[Fact]
	public void InAppIdsAndPricesAreParsed()
	{
		Start();
		PluginScript plugin = PluginScript.Instance;
		string bought = null, priced = null;
		// This is called before any handler is attached, with text that has no slash. The test
		// only needs it not to throw.
		plugin.transactionOk("bad");
		plugin.InAppTransaction += (buy, type, id) => bought = buy + " " + type + " " + id;
		plugin.InAppPrice += (id, price) => priced = id + " " + price;
		// Callbacks take "digit/id". This pair expects remove_ads as a successful non-consumable
		// purchase and coins as a failed consumable one.
		plugin.transactionOk("1/remove_ads");
		Assert.Equal("True NON_CONSUMABLE remove_ads", bought);
		plugin.transactionNok("0/coins");
		Assert.Equal("False CONSUMABLE coins", bought);
		// A price for an id the plugin does not know raises no event and is not stored.
		plugin.retrievePrice("other/2.99");
		Assert.Null(priced);
		Assert.Null(plugin.getPrice("other"));
		plugin.retrievePrice("remove_ads/1.99");
		Assert.Equal("remove_ads 1.99", priced);
		Assert.Equal("1.99", plugin.getPrice("remove_ads"));
	}

	[Fact]
	public void AdsAreSetUpPerDeviceTypeAndShownPerScreen()
	{
		Memory.Instance.LevelWon(0, 3);
		// A dpi of 100 picks the tablet banner, where StartTest's default gives banner-phone.
		// Showing holds an index into Slots, with -1 for none.
		Screen.dpi = 100;
		Start();
		Assert.Equal(new[] { "banner-tablet", "interstitial" }, Adskit.Slots);
		Assert.Equal(-1, Adskit.Showing);
		Click("Button_Play");
		Assert.Equal("banner-tablet", Adskit.Slots[Adskit.Showing]);
		Back();
		Assert.Equal(-1, Adskit.Showing);
		// From the main menu, Back opens the quit prompt, which shows the interstitial. Answering
		// no hides it again.
		Back();
		Assert.Equal("interstitial", Adskit.Slots[Adskit.Showing]);
		Click("Button_Quit_No");
		Assert.Equal(-1, Adskit.Showing);
		// With level select as the default screen, Start opens it straight away with the banner
		// shown.
		Memory.Instance.MenuDefaultScreen = Memory.MENU_START_SCREEN.LEVEL_SELECT;
		Start();
		Assert.Equal("banner-tablet", Adskit.Slots[Adskit.Showing]);
		Click("Button_Level_Start");
		Assert.Equal(-1, Adskit.Showing);
		// Starting a level hides ads, and pausing shows the interstitial.
		Click("Button_Pause");
		Assert.Equal("interstitial", Adskit.Slots[Adskit.Showing]);
	}

	[Fact]
	public void GooglePanelSignsInAndOutAndLoadsTheSnapshotAfterSignIn()
	{
		Start();
		MainMenuUIEventHandler menu = MainMenuUIEventHandler.Instance;
		Click("Button_GameCenter");
		// The panel opens already signed in, so its label offers sign out.
		Assert.Equal("Sign out", menu.label_google_connection.text);
		Printed();
		Click("Button_Google_Achievements");
		Click("Button_Google_Leaderboards");
		PluginScript.Instance.submitScore(0, 1234);
		string printed = Printed();
		Assert.Contains("Achievements.show", printed);
		Assert.Contains("Leaderboards.showAll", printed);
		Assert.Contains("Leaderboards.submitScore leaderboard_highscore 1234", printed);
		Click("Button_Google_Connection");
		Assert.Equal("Sign in", menu.label_google_connection.text);
		Assert.False(menu.buttons_google_actions[0].isEnabled);
		Assert.Equal("icn_googleplay_off", menu.gamecenter_button_sprite.spriteName);
		// The snapshot file is written while signed out so that signing in loads it. After Restart
		// its progress remains: level 4 unlocked and two stars on level 3.
		File.WriteAllText(Path.Combine(Folder, "SNAPSHOT"), "4 0 3 3 3 2");
		Click("Button_Google_Connection");
		Assert.Equal("Sign out", menu.label_google_connection.text);
		Assert.True(menu.buttons_google_actions[1].isEnabled);
		Assert.Equal("icn_googleplay_on", menu.gamecenter_button_sprite.spriteName);
		Click("Button_Google_Close");
		Assert.False(Shown("Container_Google"));
		Restart();
		Assert.Equal(4, Memory.Instance.LastLevelUnlocked);
		Assert.Equal(2, Memory.Instance.GetStars(3));
	}

	[Fact]
	public void PluginCallbacksShowTheAppOfTheDayAndUpdateTheGooglePanel()
	{
		Start();
		// The callbacks are called directly on a new handler instead of coming from the plugin.
		var handler = new MyEventHandler();
		UIButton gotd = GameObject.Find("NGUIButtonAppOfTheDayAndroid").GetComponent<UIButton>();
		Assert.False(gotd.isEnabled);
		handler.Mmusia_AppOfTheDayReady("app");
		Assert.True(gotd.isEnabled);
		// Once the app of the day is ready, its button is enabled and fully opaque.
		Assert.Equal(1f, gotd.GetComponent<UISprite>().alpha);
		UISprite icon = MainMenuUIEventHandler.Instance.gamecenter_button_sprite;
		// Sign-in failure and cancel turn the Google icon off, and success turns it on.
		handler.GameServices_onSignInFailed();
		Assert.Equal("icn_googleplay_off", icon.spriteName);
		handler.GameServices_onSignInSucceeded();
		Assert.Equal("icn_googleplay_on", icon.spriteName);
		handler.GameServices_onSignInCanceled();
		Assert.Equal("icn_googleplay_off", icon.spriteName);
	}
}
