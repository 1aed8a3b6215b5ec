/*
 * Drives the main menu. Button and toggle events relayed by the UIEventHandler base are turned
 * into panel transitions, level selection, sound settings, PluginScript ad and tracking calls, and
 * game-services sign-in. Start depends on base.Start having grouped the fields whose names begin
 * with panel_, because BringSlidingPanelFromGroup slides one panel of a group in and its siblings
 * out; the container_ fields are not grouped and are moved with BringSlidingPanel alone. Click
 * picks its action from the CLICK_TYPE decoded from the button name and plays one sound
 * afterwards. Back walks the visible panels in a fixed priority order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AndroidPlugin;

/// <summary>
/// UI event handler for main menu.
/// </summary>
public class MainMenuUIEventHandler : UIEventHandler {

	/// <summary>
	/// Fields named panel_ are found by reflection in InitGroupPanels and grouped by the two-digit
	/// number after "Panel_" in their object names, so renaming the object moves it to another
	/// group.
	/// </summary>
	public TransitionWidget panel_main_menu;
		public TransitionWidget panel_level_select;
		public TransitionWidget panel_settings;
		public TransitionWidget panel_quit;
	
	public TransitionWidget panel_gamebuttons;
	public TransitionWidget panel_generalbuttons;

    /// <summary>
    /// Containers belong to no group; each is slid in or out by itself over whichever grouped panel
    /// is showing.
    /// </summary>
    public TransitionWidget container_about;
    public TransitionWidget container_lock;

    public TransitionWidget container_google;
    public GameObject remove_ads;
    public GameObject restore_purchases;

    public UILabel label_google_connection;
	public List<UIButton> buttons_google_actions;
	public UISprite gamecenter_button_sprite;
	public UITweener level_select_feedback;
	public UITweener chapter_label_alpha;
	public ChapterPage chapter_page;

	/// <summary>
	/// Slid in or out one element at a time with a per-element delay; Start may drop entries from
	/// these lists.
	/// </summary>
	public List<TransitionWidget> side_panel_buttons;
	public List<TransitionWidget> right_side_panel_buttons;

    public UIGrid level_pick_grid;
    public GameObject model_level_pick_button;

	public UIToggle toggle_music;
	public UIToggle toggle_sfx;

    /// <summary>
    /// Deactivated in Start when AndroidPlugin.Core.IsAmazon() returns true.
    /// </summary>
    public List<GameObject> amazon_disabled_objects;
		
	public DialogBoxDemoControlScript ask4rate;

    public UILabel labelAbout;

    /// <summary>
    /// Level index inside the current chapter; LEVEL_START builds the absolute level from it and
    /// the chapter id.
    /// </summary>
    private int _selected_level;
    /// <summary>
    /// Gets or sets the selected level.
    /// </summary>
    /// <value>The selected level from 0 to NB_LEVELS_PER_CHAPTER</value>
    public int SelectedLevel {
        get {return _selected_level;}
        // Unmarks the previous picker before marking the new one, so only one grid child shows as
        // selected. The modulo turns the value into a grid child index, which relies on Start
        // adding the pick buttons in level order.
        set {
            _selected_level = value;
            if(_selected_level_status != null) _selected_level_status.SetSelected(false);
            _selected_level_status = level_pick_grid.GetChild(_selected_level % Memory.NB_LEVELS_PER_CHAPTER).GetComponent<LevelPickerStatus>();
            _selected_level_status.SetSelected(true);
        }
    }

    /// <summary>
    /// Kept so the next selection can clear it; null until the first selection.
    /// </summary>
    private LevelPickerStatus _selected_level_status;
    /// <summary>
    /// Signed-in state last passed to SetGoogleConnection; every control changed by
    /// UpdateGoogleConnectionGUI follows it.
    /// </summary>
    private bool _google_connection;

    public static MainMenuUIEventHandler Instance { get { return _instance; } }
    private static MainMenuUIEventHandler _instance = null;
    /// <summary>
    /// Set in Awake so other scripts can reach the menu through Instance before Start runs; a later
    /// instance replaces the reference.
    /// </summary>
    public void Awake() {
        _instance = this;
    }

    private static Dictionary<string, int>    di;


    /// <summary>
    /// Start this instance.
    /// </summary>
    public override void Start () {
        // Must come first because it builds the panel groups that every BringSlidingPanelFromGroup
        // call below looks up; without them those calls only log that no group was found.
        base.Start();

        Debug.LogWarning("ATTENTION SUR ANDROID IL FAUT PASSER LE STRIPPING LEVEL EN USE MICRO MSCORLIB");

        // Each hidden object is also removed from both side button lists, so later
        // BringSlidingPanels calls do not animate a deactivated widget.
        if (AndroidPlugin.Core.IsAmazon()){
            for (int cpt = 0; cpt < amazon_disabled_objects.Count; ++cpt) {
                amazon_disabled_objects[cpt].SetActive(false);
                for (int idict = 0; idict < side_panel_buttons.Count; ++idict) {
                    if(side_panel_buttons[idict].gameObject == amazon_disabled_objects[cpt]) {
                        side_panel_buttons.RemoveAt(idict);
                    }
                }
                for (int idict = 0; idict < right_side_panel_buttons.Count; ++idict) {
                    if(right_side_panel_buttons[idict].gameObject == amazon_disabled_objects[cpt]) {
                        right_side_panel_buttons.RemoveAt(idict);
                    }
                }
            }
        }

        // The about container starts in its out state.
        BringSlidingPanel(container_about, false);

        List<LevelPickerStatus> buttons = new List<LevelPickerStatus>();
        // One pick button per level of a chapter is cloned from the model; the grid child index is
        // later used as the level index within a chapter.
        for (int cpt = 0; cpt < Memory.NB_LEVELS_PER_CHAPTER; ++cpt) {
            GameObject inst = GameObject.Instantiate(model_level_pick_button);
            level_pick_grid.AddChild(inst.transform);
            inst.SetActive(true);
            inst.gameObject.name = inst.gameObject.name.Replace("(Clone)", string.Empty);
            // For example, cpt 7 gives "Button_Level_Pick#007"; ClickGameobject strips "Button_",
            // uppercases the rest to LEVEL_PICK and parses 7 after '#' as the click id.
            inst.gameObject.name = "Button_Level_Pick#" + cpt.ToString("D3");
            buttons.Add(inst.GetComponent<LevelPickerStatus>());
        }
        // The model is destroyed only after every clone has been instantiated from it.
        GameObject.Destroy(model_level_pick_button);

        // Init the toggles
        toggle_music.value = Memory.Instance.MusicEnabled;
        // ToggleGameobject acts only when a toggle differs from Memory, so an event fired by these
        // assignments changes nothing.
        toggle_sfx.value = Memory.Instance.SfxEnabled;

        BringSlidingPanel(container_lock, false);
        // Put music here in order to disable it in game sound manager
        if(toggle_music) SoundManager.Instance.PlaySound("loop_music_2");

        // Hands the cloned pickers to the chapter page, which ChangePanel, Next and Previous then
        // act on.
        chapter_page.SetButtons(buttons);

		// MenuDefaultScreen chooses the first screen: either the main menu with its side buttons,
		// or the level select on chapter 0 with the banner ad shown.
		switch (Memory.Instance.MenuDefaultScreen) {
		case Memory.MENU_START_SCREEN.MAIN:
			BringSlidingPanelFromGroup(panel_main_menu);
            BringSlidingPanelFromGroup(panel_generalbuttons);
            // With the 0.075 s per-element delay and a 0.5 s global delay, three left buttons
            // arrive at 0.5, 0.575 and 0.65 s; the right column uses no per-element delay, so all
            // its buttons arrive at 0.5 s.
            BringSlidingPanels(side_panel_buttons, true, _delay_between_elements_slide, 0.5f, true);
            BringSlidingPanels(right_side_panel_buttons, true, 0f, 0.5f, true);
            PluginScript.Instance.hidePub();
			break;
		case Memory.MENU_START_SCREEN.LEVEL_SELECT:
			BringSlidingPanelFromGroup(panel_level_select);
            PluginScript.Instance.changeDefaultPub(0);
            PluginScript.Instance.showPub();
            chapter_page.ChangePanel(0);
			break;
		}
		
		PluginScript.Instance.track("Home");
        LOM.Progress.SavePlayerPrefs();

        PluginScript.Instance.showPromo();

        // The firstSignIn pref defaults to 0, so only the first launch triggers an automatic
        // sign-in attempt; later launches just read the current state below.
        if(PlayerPrefs.GetInt("firstSignIn", 0) == 0) {
            PlayerPrefs.SetInt("firstSignIn", 1);
            PluginScript.Instance.GPGSLogin();
        }

        SetGoogleConnection(GameServices.isSignedIn());

        // Remove-ads and restore-purchases start hidden, with their transition widgets disabled as
        // well.
        SetUIObjectEnabled(remove_ads, false);
        SetUIObjectEnabled(restore_purchases, false);
	}

    public void OpenDialogBox() {
        ask4rate.OpenDialogBox(new DialogBoxDemoControlScript.EndDelegate(Ask4RateEnd));
    }

    /// <summary>
    /// sound_type starts at NONE and is played once after the switch, so cases that never set it,
    /// such as QUIT_YES or NEWSLETTER, stay silent.
    /// </summary>
    protected override void Click(CLICK_TYPE p_type, int p_id = -1) {
        SOUND_TYPE sound_type = SOUND_TYPE.NONE;
        switch (p_type) {
            case CLICK_TYPE.BACK:
                Back();
                sound_type = SOUND_TYPE.NONE;
                break;
            #region main_panel
            case CLICK_TYPE.PLAY:

                // When LastLevelUnlocked is 0, PLAY skips the game-mode panel and loads level 0
                // directly.
                if (Memory.Instance.LastLevelUnlocked == 0) {
                    Memory.Instance.SetLevel(0);
                    PluginScript.Instance.hidePub();
                    LevelLoad.LoadGame();
                    sound_type = SOUND_TYPE.NONE;
                } else {
                    // Otherwise the game buttons replace the main panel in its group and both side
                    // columns slide out.
                    BringSlidingPanelFromGroup(panel_gamebuttons);
                    BringSlidingPanels(side_panel_buttons, false, _delay_between_elements_slide, 0f, true);
                    BringSlidingPanels(right_side_panel_buttons, false, 0f, 0f, true);

                    PluginScript.Instance.changeDefaultPub(0);
                    PluginScript.Instance.showPub();
                    sound_type = SOUND_TYPE.NEXT_PAGE;
                }
                break;
            case CLICK_TYPE.MORE_GAMES:
                
                PluginScript.Instance.track("moregames");
                AchievementHandler.Instance.PushEvent("MoreGames", 100);
                sound_type = SOUND_TYPE.CLICK;
                PluginScript.Instance.showMoreGames();
                break;
            #endregion
            #region game_panels
                
            case CLICK_TYPE.PLAY_ARCADE:
                Memory.Instance.NextArcadeLevel();
                PluginScript.Instance.hidePub();
                LevelLoad.LoadGame();
                sound_type = SOUND_TYPE.NONE;
                break;
            case CLICK_TYPE.PLAY_NORMAL:
                
                // The level select replaces the main panel, the game buttons leave, and the
                // chapter page is reset to chapter 0.
                BringSlidingPanelFromGroup(panel_level_select);
                BringAllSlidingPanelOfGroup(panel_gamebuttons, false);
                chapter_page.ChangePanel(0);
                sound_type = SOUND_TYPE.NEXT_PAGE;
                break;

            #endregion
            #region general_buttons
            case CLICK_TYPE.SETTINGS:

                // Settings clears both button groups and both side columns before it slides in.
                BringAllSlidingPanelOfGroup(panel_gamebuttons, false);
                BringAllSlidingPanelOfGroup(panel_generalbuttons, false);
                BringSlidingPanelFromGroup(panel_settings);
                BringSlidingPanels(side_panel_buttons, false, _delay_between_elements_slide, 0f, true);
                BringSlidingPanels(right_side_panel_buttons, false, 0f, 0f, true);
                PluginScript.Instance.track("menu/settings");
                PluginScript.Instance.changeDefaultPub(0);
                PluginScript.Instance.showPub();
                sound_type = SOUND_TYPE.NEXT_PAGE;
                break;
            case CLICK_TYPE.GOTD:
                sound_type = SOUND_TYPE.CLICK;
                break;
            case CLICK_TYPE.GAMECENTER:
                Debug.Log("GAME CENTER ANDROID");
                // Refreshes the container's controls from the cached connection flag, not from a
                // fresh sign-in query.
                BringSlidingPanel(container_google);
                UpdateGoogleConnectionGUI();
                PluginScript.Instance.track("menu/gamecenter");
                sound_type = SOUND_TYPE.CLICK;
                break;
            #endregion
            #region google_panel
            case CLICK_TYPE.GOOGLE_CLOSE:
                BringSlidingPanel(container_google, false);
                sound_type = SOUND_TYPE.CLICK;
                break;
            case CLICK_TYPE.GOOGLE_ACHIEVEMENTS:
                PluginScript.Instance.track("menu/achievements");
                GameServices.Achievements.show();
                sound_type = SOUND_TYPE.CLICK;
                break;
            case CLICK_TYPE.GOOGLE_CONNECTION:
                Debug.Log("GOOGLE CONNECTION");
                // Only the sign-out branch updates the GUI here; after signIn, SetGoogleConnection
                // must be called before the label and buttons change.
                if(GameServices.isSignedIn()) {
                    GameServices.signOut();
                    SetGoogleConnection(false);
                } else {
                    GameServices.signIn();
                }
                
                PluginScript.Instance.track("menu/gpgs");
                sound_type = SOUND_TYPE.CLICK;
                break;
            case CLICK_TYPE.GOOGLE_LEADERBOARDS:
                PluginScript.Instance.track("menu/leaderboards");
                GameServices.Leaderboards.showAll();
                sound_type = SOUND_TYPE.CLICK;
                break;
            case CLICK_TYPE.FACEBOOK:
                PluginScript.Instance.track("menu/facebook");
                PluginScript.Instance.showFacebook("YOUR_FACEBOOK_PAGE_ID");
                AchievementHandler.Instance.PushEvent("Social", 100);
                sound_type = SOUND_TYPE.CLICK;
                break;
            case CLICK_TYPE.SHARE:
                // In the share text resource, %1s is replaced by the app name and %2s by a fixed
                // link.
                PluginScript.Instance.share(TextManager.GetText("res_share").Replace("%1s", TextManager.GetText("app_name")).Replace("%2s", "http://goo.gl/kJoO8V"), TextManager.GetText("app_name"), TextManager.GetText("app_name"));
                PluginScript.Instance.track("menu/share");
                AchievementHandler.Instance.PushEvent("Share", 100);
                sound_type = SOUND_TYPE.CLICK;
                break;
            #endregion
            #region level_select
            case CLICK_TYPE.LEVEL_PICK:
                
                // p_id is the number parsed after '#' in the button name. A locked level plays no
                // sound and shows the lock container, which a one-second timer slides out again
                // through LockPanelOut.
                if (!Memory.Instance.IsLocked(p_id)) {
                    SelectedLevel = p_id % Memory.NB_LEVELS_PER_CHAPTER;
                    // The feedback tween restarts only when it is not already running, so repeated
                    // taps do not reset it mid-play.
                    if (!level_select_feedback.enabled) {
                        level_select_feedback.ResetToBeginning();
                        level_select_feedback.PlayForward();
                    }
                    
                    sound_type = SOUND_TYPE.LEVEL;
                }
                else {
                    
                    BringSlidingPanel(container_lock);
                    EventTimer.CreateTimer(1f, 0f, true, false, LockPanelOut);
                }
                
                break;
            case CLICK_TYPE.NEXT_CHAPTER:
                chapter_page.Next();
                sound_type = SOUND_TYPE.NONE;
                break;
            case CLICK_TYPE.PREVIOUS_CHAPTER:
                chapter_page.Previous();
                sound_type = SOUND_TYPE.NONE;
                break;
            case CLICK_TYPE.LEVEL_START:
                // If NB_LEVELS_PER_CHAPTER were 20, chapter 2 with level 5 selected gives 45.
                // Mathf.Min lowers that to LastLevelUnlocked when it is smaller, so a stale
                // selection cannot load a level beyond the last one unlocked.
                Memory.Instance.SetLevel(Mathf.Min(Memory.Instance.LastLevelUnlocked, SelectedLevel + chapter_page.CurrentChapterId * Memory.NB_LEVELS_PER_CHAPTER));
                PluginScript.Instance.hidePub();
                LevelLoad.LoadGame();
                sound_type = SOUND_TYPE.NONE;
                break;
            #endregion
            #region settings_panel
            case CLICK_TYPE.ABOUT:
                BringSlidingPanel(container_about);
                // Fills the %1s placeholder of the about text with the release note.
                labelAbout.text = labelAbout.text.Replace("%1s", "- First release");
                sound_type = SOUND_TYPE.CLICK;
                PluginScript.Instance.track("settings/about");
                break;
            case CLICK_TYPE.CLOSE_ABOUT:
                BringSlidingPanel(container_about, false);
                sound_type = SOUND_TYPE.CLICK;
                break;
            case CLICK_TYPE.REMOVE_ADS:
                
                // The first entry of listInApp supplies both the purchase request identifier and
                // its description.
                string idproduct = "Purchase " + PluginScript.Instance.listInApp[0].identifier;
                PluginScript.Instance.showBuyFeature(PluginScript.Instance.listInApp[0].identifier, TextManager.GetText("res_removeads"), TextManager.GetText("res_removeads"), idproduct);
                PluginScript.Instance.track("inapp/removeads/try");
                
                sound_type = SOUND_TYPE.CLICK;
                break;
            case CLICK_TYPE.RESTORE_PURCHASES:
                
                PluginScript.Instance.restorePurchases();
                PluginScript.Instance.track("settings/restorepurchases");
                
                sound_type = SOUND_TYPE.CLICK;
                break;
            case CLICK_TYPE.NEWS:
                
                PluginScript.Instance.showNews();
                PluginScript.Instance.track("settings/news");
                
                sound_type = SOUND_TYPE.CLICK;
                break;
            #endregion
            #region quit_panel
            case CLICK_TYPE.QUIT_YES:
                PluginScript.Instance.track("quit/yes");
                Application.Quit();
                break;
            case CLICK_TYPE.QUIT_NO:
                PluginScript.Instance.track("quit/no");
                Back();
                break;
            case CLICK_TYPE.NEWSLETTER:

                PluginScript.Instance.track("menu/newsletter");
                Application.OpenURL("http://m.renrivan.com/redir.aspx?quid=nl&os=Android&source=BubbleBlastMarbles");

                break;
            case CLICK_TYPE.PRIVACY_POLICY:

                PluginScript.Instance.track("privacypolicy");
                Application.OpenURL("http://www.renrivan.com/privacypolicy/");

                break;
            case CLICK_TYPE.OTHER_GAMES:
                
                PluginScript.Instance.showOtherGames();
                PluginScript.Instance.track("quit/othergames");
                
                break;
            #endregion
        }
        PlaySFX(sound_type);
    }

    private void Ask4RateEnd() {
        // Callback given to the rating dialog; when the dialog ends, TimeHelper is unpaused.
        TimeHelper.Instance.Pause(false);
    }

    /// <summary>
    /// Disables / Enables a gameobject toggling it.
    /// </summary>
    public override void ToggleGameobject (GameObject p_object) {
        // The object name minus "Toggle_", uppercased, selects the setting; for example,
        // "Toggle_Music" becomes MUSIC.
        string name = p_object.name.Replace(_toggle_base_name, string.Empty).ToUpper();
        UIToggle toggle = p_object.GetComponent<UIToggle>();

        switch (name) {
            case "MUSIC":
                // Music acts only when the stored state and the toggle differ, so a redundant
                // event neither restarts or stops the loop nor saves prefs.
                if (!Memory.Instance.MusicEnabled && toggle.value) {
                    Memory.Instance.MusicEnabled = toggle.value;
                    SoundManager.Instance.PlaySound("loop_music_2");
                    PlaySFX(SOUND_TYPE.CLICK);
                    LOM.Progress.SavePlayerPrefs();
                } else if (Memory.Instance.MusicEnabled && !toggle.value) {
                    Memory.Instance.MusicEnabled = toggle.value;
                    SoundManager.Instance.StopSound("loop_music_2");
                    PlaySFX(SOUND_TYPE.CLICK);
                    LOM.Progress.SavePlayerPrefs();
                }
                break;
            case "SFX":
                // Effects follow the same rule: the click sound and the save happen only on a real
                // change.
                if (Memory.Instance.SfxEnabled != toggle.value) {
                    Memory.Instance.SfxEnabled = toggle.value;
                    PlaySFX(SOUND_TYPE.CLICK);
                    LOM.Progress.SavePlayerPrefs();
                }
                break;
        }
    }

    /// <summary>
    /// Back to previous page.
    /// </summary>
    protected override void Back () {
        // The first active panel in this sequence decides what Back does, so reordering the checks
        // changes which screen a press returns to.
        if(panel_settings.gameObject.activeInHierarchy) {
			BringSlidingPanelFromGroup(panel_main_menu);
            BringSlidingPanelFromGroup(panel_generalbuttons);
            BringSlidingPanels(side_panel_buttons, true, _delay_between_elements_slide, 0f, true);
            BringSlidingPanels(right_side_panel_buttons, true, 0f, 0f, true);
            BringSlidingPanel(container_about, false);
            PluginScript.Instance.hidePub();

            PlaySFX(SOUND_TYPE.BACK);
		}  else if (container_google.gameObject.activeInHierarchy) {
            BringSlidingPanel(container_google, false);
            PlaySFX(SOUND_TYPE.BACK);
        }
        else if (panel_quit.gameObject.activeInHierarchy)
        {
            // Checked before the main buttons, which the quit panel does not send out.
            BringSlidingPanelFromGroup(panel_main_menu);
            PluginScript.Instance.hidePub();
            PlaySFX(SOUND_TYPE.BACK);
        }else if (panel_generalbuttons.gameObject.activeInHierarchy)
        {
            // From the main buttons, Back opens the quit confirmation with banner variant 1
            // instead of leaving the screen.
            BringSlidingPanelFromGroup(panel_quit);
            PluginScript.Instance.changeDefaultPub(1);
            PluginScript.Instance.showPub();
            PlaySFX(SOUND_TYPE.BACK);
        }
	    else if (panel_gamebuttons.gameObject.activeInHierarchy) {
			BringSlidingPanelFromGroup(panel_generalbuttons);
            BringSlidingPanels(side_panel_buttons, true, _delay_between_elements_slide, 0f, true);
            BringSlidingPanels(right_side_panel_buttons, true, 0f, 0f, true);
            PluginScript.Instance.hidePub();
            PlaySFX(SOUND_TYPE.BACK);
		} else if (panel_level_select.gameObject.activeInHierarchy) {
			// From the level select, Back restores the main panel and game buttons, the state PLAY
			// produced before PLAY_NORMAL.
			BringSlidingPanelFromGroup(panel_main_menu);
			BringSlidingPanelFromGroup(panel_gamebuttons);
            PluginScript.Instance.changeDefaultPub(0);
            PluginScript.Instance.showPub();
            PlaySFX(SOUND_TYPE.BACK);
		}
	}

    public void OnDrag(DragGesture p_gesture) {
        // Only drags that began on a selected object page the chapters, and only the horizontal
        // movement is used.
        if ((p_gesture.StartSelection != null)) {
            chapter_page.Drag(p_gesture.DeltaMove.x);
        }
    }

    /// <summary>
    /// Sets the google connection on android.
    /// </summary>
    public void SetGoogleConnection (bool p_on) {
        // Stores the flag first because UpdateGoogleConnectionGUI reads it.
        _google_connection = p_on;
        UpdateGoogleConnectionGUI();
    }

    public void SetUIObjectEnabled(GameObject p_gameobject, bool p_enabled)
    {
        // Activates or deactivates the object and, when it has a TransitionWidget, sets that
        // widget's enabled state to match.
        p_gameobject.SetActive(p_enabled);
        TransitionWidget transition_widget;
        if ((transition_widget = p_gameobject.GetComponent<TransitionWidget>())) transition_widget.SetEnabled(p_enabled);
    }

    private void UpdateGoogleConnectionGUI() {
        // The label first receives a resource key; UILabelTranslation is then asked to localize
        // it.
        label_google_connection.text = _google_connection ? "res_google_disconnect" : "res_google_connect";
        label_google_connection.GetComponent<UILabelTranslation>().Translate();
        for (int i = 0; i < buttons_google_actions.Count; ++i) {
            // Action buttons are enabled and drawn in the normal state only while connected.
            buttons_google_actions[i].isEnabled = _google_connection;
            buttons_google_actions[i].SetState(_google_connection ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled, true);
        }
        // The services button icon switches between its on and off sprite with the same flag.
        gamecenter_button_sprite.spriteName = _google_connection ? "icn_googleplay_on" : "icn_googleplay_off";
    }

    private void LockPanelOut() {
        // Timer target that hides the lock container one second after a locked level is picked.
        BringSlidingPanel(container_lock, false);
    }
}
