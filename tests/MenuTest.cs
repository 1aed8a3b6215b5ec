/*
 * Tests the main menu: navigation and the back key, what Play does on first launch and later,
 * level select with chapters and locks, how button names become click types and ids, panel groups
 * sliding out, and the ask-for-rate dialog. Tests save progress with Memory before Start when the
 * menu depends on it, and restart so that only saved state carries over. Recorder stands in for a
 * menu handler, so the name parsing can be checked without acting on any click.
 */
using UnityEngine;
using Xunit;

public class MenuTest : GameTest
{
	/// <summary>
	/// Records each parsed click as "TYPE id" instead of acting on it. Back and toggling do
	/// nothing.
	/// </summary>
	class Recorder : UIEventHandler
	{
		public string Last;
		protected override void Click(CLICK_TYPE p_type, int p_id) { Last = p_type + " " + p_id; }
		protected override void Back() {}
		public override void ToggleGameobject(GameObject p_object) {}
	}

	static void Back() { Program.Command("back", null); }

	static LevelPickerStatus Pick(int p_level)
	{
		// Level buttons carry a three-digit id, so level 7 is found as "Button_Level_Pick#007".
		return GameObject.Find("Button_Level_Pick#" + p_level.ToString("D3")).GetComponent<LevelPickerStatus>();
	}

	[Fact]
	public void MainMenuNavigatesAndTheBackKeyClosesTheTopmostFirst()
	{
		// A won level makes Play open the mode choice instead of starting level 0.
		Memory.Instance.LevelWon(0, 3);
		Start();
		Click("Button_Play");
		Assert.True(Shown("Button_Play_Arcade"));
		Assert.False(Shown("Button_Settings"));
		Back();
		Assert.True(Shown("Button_Settings"));
		Assert.False(Shown("Button_Play_Normal"));
		// GameCenter, Settings and About open in turn. The back key then closes the topmost first:
		// Settings, then the Google container.
		Click("Button_GameCenter");
		Click("Button_Settings");
		Click("Button_About");
		Assert.Contains("First release", GameObject.Find("Label_About").GetComponent<UILabel>().text);
		Click("Button_Close_About");
		Assert.False(Shown("Container_About"));
		Back();
		Assert.False(Shown("Panel_00Settings"));
		Assert.True(Shown("Container_Google"));
		Back();
		Assert.False(Shown("Container_Google"));
		Assert.True(Shown("Button_Play"));
		// A back key on the main buttons asks to quit, and No brings the buttons back.
		Back();
		Assert.True(Shown("Panel_00Quit"));
		Assert.False(Shown("Button_Play"));
		Click("Button_Quit_No");
		Assert.False(Shown("Panel_00Quit"));
		Assert.True(Shown("Button_Play"));
		// back again while the main buttons are still sliding out
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Frame();
		EngineHost.PressKey(KeyCode.Escape);
		// The two presses, one frame apart, leave no quit panel after a second.
		EngineHost.Run(1);
		Assert.False(Shown("Panel_00Quit"));
		Back();
		Click("Button_Quit_Yes");
		// Yes quits, which the host sees through isQuitting.
		Assert.True(Application.isQuitting);
	}

	[Fact]
	public void PlayStartsLevelZeroOnFirstLaunchAndOffersTheModesLater()
	{
		Start();
		Click("Button_Play");
		Assert.True(Shown("Button_Pause"));
		// On first launch Play goes straight into level 0.
		Assert.Equal(0, Memory.Instance.CurrentLevelId);
		Memory.Instance.LevelWon(0, 3);
		Restart();
		Start();
		Click("Button_Play");
		Click("Button_Play_Arcade");
		Assert.True(Shown("Button_Pause"));
		Assert.Equal(Memory.GAME_MODE.ARCADE, Memory.Instance.GameMode);
		// After a win and a restart, Play offers the modes, and arcade starts at arcade level 0.
		Assert.Equal(0, Memory.Instance.CurrentArcadeLevelId);
	}

	[Fact]
	public void LevelSelectShowsProgressByChapterLocksAndStartsTheSelectedLevel()
	{
		Memory.Instance.LevelWon(0, 3);
		Memory.Instance.LevelWon(15, 1);
		Restart();
		Start();
		Click("Button_Play");
		Click("Button_Play_Normal");
		ChapterPage page = MainMenuUIEventHandler.Instance.chapter_page;
		// Level 0 shows its third star and is selected.
		Assert.True(Pick(0).stars[2].activeSelf && Pick(0).selection.activeSelf);
		Assert.True(Pick(1).pyramid_unlocked.activeSelf);
		// A drag of −60 moves to the next chapter, which is id 1.
		Program.Command("drag", "-60");
		Assert.Equal(1, page.CurrentChapterId);
		Assert.True(Pick(15).stars[0].activeSelf);
		// Level 16, the one after the last won level, shows the ufo and is selected. Level 17
		// beyond it is locked.
		Assert.True(Pick(16).ufo.activeSelf && Pick(16).selection.activeSelf);
		Assert.True(Pick(17).pyramid_locked.activeSelf);
		Click("Button_Previous_Chapter");
		Assert.Equal("Chapter 01", page.chapter_label.text);
		Click("Button_Next_Chapter");
		Assert.Equal("Chapter 02", page.chapter_label.text);

		// The locked button gets OnClick directly. The locked label shows for about a second and
		// then hides, and the selection stays on level 16.
		GameObject.Find("Button_Level_Pick#017").SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		EngineHost.Run(0.9f);
		Assert.True(Shown("Label_Locked"));
		EngineHost.Run(0.5f);
		Assert.False(Shown("Label_Locked"));
		Assert.True(Pick(16).selection.activeSelf);

		Click("Button_Level_Pick#015");
		// Picking level 15 moves the selection off level 16, and Start plays level 15.
		Assert.False(Pick(16).selection.activeSelf);
		Click("Button_Level_Start");
		Assert.True(Shown("Button_Pause"));
		Assert.Equal(15, Memory.Instance.CurrentLevelId);
	}

	[Fact]
	public void NoChapterBeforeTheFirstNorAfterTheLast()
	{
		Memory.Instance.LevelWon(0, 3);
		Start();
		Click("Button_Play");
		Click("Button_Play_Normal");
		ChapterPage page = MainMenuUIEventHandler.Instance.chapter_page;
		Assert.False(Shown("Button_Previous_Chapter"));
		page.Previous();
		Program.Command("drag", "60");
		// On the first chapter the previous button is hidden, and both Previous and a drag of +60
		// leave the chapter at 0.
		Assert.Equal(0, page.CurrentChapterId);
		Click("Button_Next_Chapter");
		Assert.False(Shown("Button_Next_Chapter"));
		page.Next();
		Program.Command("drag", "-60");
		// The chapter one Next reaches is the last: its Next button is hidden, and neither Next
		// nor a drag of −60 moves past it.
		Assert.Equal(1, page.CurrentChapterId);
	}

	[Fact]
	public void ButtonNamesGiveTheClickTypeAndId()
	{
		var recorder = new GameObject("Recorder").AddComponent<Recorder>();
		recorder.ClickGameobject(new GameObject("Button_Level_Pick#007"));
		// The text after '#' is the id: "007" gives 7.
		Assert.Equal("LEVEL_PICK 7", recorder.Last);
		recorder.ClickGameobject(new GameObject("Button_Quit_no"));
		// The type is matched regardless of case, and a name without '#' gives the id −1.
		Assert.Equal("QUIT_NO -1", recorder.Last);
		recorder.ClickGameobject(new GameObject("Button_Unknown"));
		// An unknown type gives NONE.
		Assert.Equal("NONE -1", recorder.Last);
		recorder.ClickGameobject(new GameObject("Button_Play#x"));
		// An id that is not a number gives 0.
		Assert.Equal("PLAY 0", recorder.Last);
	}

	[Fact]
	public void APanelComingInSendsOnlyItsOwnGroupOut()
	{
		Memory.Instance.LevelWon(0, 3);
		Start();
		Click("Button_Play");
		Click("Button_Play_Normal");
		// Opening level select sends the main menu panel out.
		Assert.False(Shown("Panel_00MainMenu"));
		Back();
		Assert.True(Shown("Button_Play_Arcade"));
		Assert.False(Shown("Panel_00LevelSelect"));
		// Back brings back the play buttons but not the settings group, and level select goes out.
		Assert.False(Shown("Button_Settings"));
	}

	[Fact]
	public void AskForRateOpensWithItsAnimationAnswersAndEnds()
	{
		Start();
		// The game is paused before the dialog opens, so the test can check below that answering
		// sets the time scale back to 1.
		TimeHelper.Instance.Pause(true);
		MainMenuUIEventHandler.Instance.OpenDialogBox();
		DialogBox box = MainMenuUIEventHandler.Instance.ask4rate.dialogBox;
		EngineHost.Run(0.2f);
		// The box grows over about 0.7 s: after 0.2 s its height is between 301 and 343, and by
		// 0.7 s it has reached 344.
		Assert.InRange(box.sprite.height, 301, 343);
		EngineHost.Run(0.5f);
		Assert.Equal(344, box.sprite.height);
		Assert.Equal("Enjoying Marble Shooter?", box.titleText);
		Assert.True(Shown("Button_Dialog_Yes") && Shown("Button_Dialog_Never") && Shown("Dialog_Stars"));
		Assert.False(Shown("Button_Dialog_Close"));
		Click("Button_Dialog_Yes");
		// Yes opens the store page (seen in the printed output), closes the box and sets the time
		// scale back to 1.
		Assert.Contains("Core.showGooglePlayGamePage", Printed());
		Assert.False(Shown("DialogBox"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void AskForRateAsksAgainAfterNoButNotAfterNever()
	{
		Start();
		MainMenuUIEventHandler menu = MainMenuUIEventHandler.Instance;
		menu.OpenDialogBox();
		EngineHost.Run(1f);
		// After No the dialog can be opened again.
		Click("Button_Dialog_No");
		menu.OpenDialogBox();
		EngineHost.Run(1f);
		Click("Button_Dialog_Never");
		TimeHelper.Instance.Pause(true);
		menu.OpenDialogBox();
		// After Never, opening it shows no box, and the time scale stays at 1 even though the game
		// was paused just before.
		Assert.Equal(1f, Time.timeScale);
		EngineHost.Run(1f);
		Assert.False(Shown("DialogBox"));
	}
}
