/*
 * Runs the in-game interface: sliding panels for play, pause, victory, game over and four
 * tutorials, plus the health bar, heartbeat, level stars and back and click actions. Start labels
 * the level and shows the play panel. Update refreshes the health bar, heartbeat speed and stars
 * every fifth frame. Each panel change goes through the base class's BringSlidingPanelFromGroup
 * and is paired with TimeHelper pausing or resuming and calls on PluginScript. PauseAllowed and
 * the tutorial flag decide what Back and application pause may do while a tutorial is open.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class InGameUIEventHandler : UIEventHandler {
	public TransitionWidget			panel_game_buttons;
	public TransitionWidget			panel_pause_buttons;
	public TransitionWidget			panel_goodjob_buttons;
	public TransitionWidget			panel_normal_gameover_buttons;
	public TransitionWidget			panel_arcade_gameover_buttons;
	public TransitionWidget			panel_tutorial_a;
	public TransitionWidget			panel_tutorial_b;
	public TransitionWidget			panel_tutorial_c;
	public TransitionWidget			panel_tutorial_d;
	public TransitionWidget			container_tutorial_common;
	public UITweener				container_tutorial_scale;
	public UILabel					score_goodjob_label;
	public UILabel					score_gameover_label;
	public UILabel					highscore_gameover_label;
	public UILabel					current_level_label;
	public UILabel					level_indicator_label;
	public UILabel					lives_label;
	public List<GameObject>			ig_stars;
	public List<GameObject>			gj_stars;
	public TextMesh					lives_text_mesh;
	public UITexture				health_bar_mask;
	public TweenScale				tween_heartbeat;
	public GameObject				ufo;
	public Rotation					sign_rotation;
	public DialogBoxDemoControlScript ask4rate;

	/// <summary>
	/// Star count last displayed. Update compares it with the level's current count so the loss
	/// tween plays only on a change.
	/// </summary>
	int								_nb_stars_current;
	bool							_tutorial_on;
	/// <summary>
	/// Restarted by BringTutorial; CloseTutorial refuses to act until it has ended.
	/// </summary>
	EventTimer						_timer_tutorial_cooldown;

	const float						_health_bar_mask_smoothing		= 0.05f;
	/// <summary>
	/// Full width of the mask in widget units at a ratio of 1.
	/// </summary>
	const float						_health_bar_mask_width			= 194;
	float							_health_bar_mask_current_width;

	/// <summary>
	/// Set in Awake, so Instance is null until this component wakes and then points to the last one
	/// that woke.
	/// </summary>
	private static InGameUIEventHandler	_instance						= null;
	public static InGameUIEventHandler Instance {
		get {
			return _instance;
		}
	}
	public void Awake() { _instance = this; }

	/// <summary>
	/// Expected in 0..1; it drives both the mask width and the heartbeat duration.
	/// </summary>
	public float HealthBarMaskTargetWidthRatio { get; set; }

	public bool PauseAllowed { get; set; }

	public override void Start() {
		base.Start();

		PluginScript.Instance.hidePub ();
		// Places the lives text at a fixed world-space offset from the UFO.
		lives_text_mesh.transform.position = ufo.transform.position + new Vector3(0.4f, 2f, -1.25f);

		if (Memory.Instance.GameMode == Memory.GAME_MODE.CLASSIC) {
			PluginScript.Instance.track("Challenge/"+Memory.Instance.CurrentChapterId+"/"+Memory.Instance.CurrentLevelId);
			// Shows chapter and level one-based: chapter id 1 with level 4 within its chapter
			// gives 2-5.
			current_level_label.text += " " + (Memory.Instance.CurrentChapterId + 1) + "-" + (Memory.Instance.CurrentLevelId % Memory.NB_LEVELS_PER_CHAPTER + 1);
			
			_nb_stars_current = LevelLoad.Instance.CurrentLevel.GetNbStars();
		}
		else {
			// Arcade levels are shown as letters: 64 + id + 1 turns id 0 into A and id 1 into B.
			PluginScript.Instance.track("Arcade/"+((char)(64+(Memory.Instance.CurrentArcadeLevelId + 1))));
			current_level_label.text += " " + ((char)(64 + (Memory.Instance.CurrentArcadeLevelId + 1)));
			
			// Arcade mode shows no stars, and Update's star check runs only in classic mode.
			for(int i = 0; i < ig_stars.Count; ++i) {
				ig_stars[i].SetActive(false);
			}
		}
		
		level_indicator_label.text = current_level_label.text;

		BringSlidingPanelFromGroup(panel_game_buttons);
		TimeHelper.Instance.Pause(false);

		PauseAllowed = true;
		
		// Created before CloseTutorial below, which reads it.
		_timer_tutorial_cooldown = EventTimer.CreateTimer(1.0f);

		CloseTutorial ();
	}

	public override void Update() {
		base.Update ();

		// Everything here runs only every fifth frame, so the smoothing advances once per fifth
		// frame rather than per unit of time.
		if (Time.frameCount % 5 == 0) {
			// A ratio of about zero hides the mask outright instead of shrinking it.
			if (Mathf.Approximately (HealthBarMaskTargetWidthRatio, 0)) {
				health_bar_mask.enabled = false;
			} else {
				health_bar_mask.enabled = true;
				// Closes 5% of the gap on each run. Moving from 0 toward ratio 0.5 (target 97),
				// the first run gives 4.85, which becomes a width of 5 after the +1.
				_health_bar_mask_current_width =
					Mathf.Lerp (_health_bar_mask_current_width,
				           HealthBarMaskTargetWidthRatio * _health_bar_mask_width,
				           _health_bar_mask_smoothing);

				health_bar_mask.width = (int)_health_bar_mask_current_width + 1;
			}
			
			// Mathf.Lerp clamps its factor, so ratio 0 gives a 4 s beat, 1 gives 0.4 s and 0.5
			// gives 2.2 s.
			tween_heartbeat.duration = Mathf.Lerp (4.00f, 0.40f, HealthBarMaskTargetWidthRatio);
		
            if ((Memory.Instance.GameMode == Memory.GAME_MODE.CLASSIC) && (_nb_stars_current != LevelLoad.Instance.CurrentLevel.GetNbStars())) {
				_nb_stars_current = LevelLoad.Instance.CurrentLevel.GetNbStars();
				
				// Every star at or above the new count, from the last one down, plays its colour
				// tween and stops rotating. A drop from 3 to 2 affects only index 2, but stars
				// lost earlier are played again as well.
				for(int i = ig_stars.Count - 1; i >= _nb_stars_current; i--) {
					ig_stars[i].GetComponent<TweenColor>().PlayForward();
					ig_stars[i].GetComponent<TweenRotation>().enabled = false;
				}
			}
		}

	}

	public void OnApplicationPause() {
		// Shows the pause panel without sound, but only when the pause panel is in a group and
		// pausing is allowed.
		if (FindGroup (panel_pause_buttons) != null && PauseAllowed) {
			Pause(false);
		}
	}

	protected override void Click(CLICK_TYPE p_type, int p_id = -1) {
		// No case assigns this, so each case plays its own sound and the call after the switch
		// receives NONE.
		SOUND_TYPE sfx_type = SOUND_TYPE.NONE;
		switch(p_type) {
		case CLICK_TYPE.PAUSE:
			Back();
			break;
			
		case CLICK_TYPE.RESUME:
			BringSlidingPanelFromGroup(panel_game_buttons);
			TimeHelper.Instance.Pause(false);
			// Restores the loop volume that Pause lowered to 0.25.
			SoundManager.Instance.audioSourcesLoop[0].volume = 0.5f;
			PlaySFX(SOUND_TYPE.CLICK);			
			PluginScript.Instance.hidePub();
			break;
			
		case CLICK_TYPE.RESTART:
			LevelLoad.RestartLevel();
			PluginScript.Instance.hidePub();
			break;
			
		case CLICK_TYPE.NEXT_LEVEL:
			LevelLoad.NextLevel();
			PluginScript.Instance.hidePub();
			break;
			
		case CLICK_TYPE.HOME_LEVEL_SELECT:
			LevelLoad.LoadMenu(Memory.MENU_START_SCREEN.LEVEL_SELECT);
			PluginScript.Instance.hidePub();
			break;
			
		case CLICK_TYPE.HOME_MAIN_MENU:
			LevelLoad.LoadMenu(Memory.MENU_START_SCREEN.MAIN);
			PluginScript.Instance.hidePub();
			break;
			
		case CLICK_TYPE.NEXT_TUT:
			// The click plays only when the cooldown has ended and the tutorial actually closed.
			if(CloseTutorial())
				PlaySFX(SOUND_TYPE.CLICK);
			break;
		}
		
		PlaySFX(sfx_type);
	}

	/// <summary>
	/// Overridden empty, so toggling a game object through this handler does nothing in game.
	/// </summary>
	public override void ToggleGameobject (GameObject p_object) {}

	protected override void Back() {
		// Checks run in priority order, an open tutorial first and then whichever panel is active,
		// so one press triggers one action.
		if(_tutorial_on) {
			if(CloseTutorial())
				PlaySFX(SOUND_TYPE.CLICK);
		}
		else if(panel_game_buttons.gameObject.activeInHierarchy) {
			// Pausing is refused while the level is ending or while a tutorial has disabled it.
			if(!LevelLoad.Instance.IsEnding && PauseAllowed) {
				Pause(true);
			}
		}
		else if(panel_pause_buttons.gameObject.activeInHierarchy) {//Back to the game
			BringSlidingPanelFromGroup(panel_game_buttons);
			TimeHelper.Instance.Pause(false);
			SoundManager.Instance.audioSourcesLoop[0].volume = 0.5f;
			PlaySFX(SOUND_TYPE.CLICK);			
			PluginScript.Instance.hidePub();
		}
		else if(panel_goodjob_buttons.gameObject.activeInHierarchy) {
			LevelLoad.LoadMenu(Memory.MENU_START_SCREEN.MAIN);
			PluginScript.Instance.hidePub();
		}
		else if(panel_normal_gameover_buttons.gameObject.activeInHierarchy ||
		        panel_arcade_gameover_buttons.gameObject.activeInHierarchy) {
			LevelLoad.LoadMenu(Memory.MENU_START_SCREEN.MAIN);
			PluginScript.Instance.hidePub();
		}
	}
	
	public void SpawnGoodJobPanel() {
		// Called before TotalScore is read for the label.
		Score.Instance.TimeUpChain();
		
		score_goodjob_label.text = Score.Instance.TotalScore.ToString("N0");
		
		BringSlidingPanelFromGroup(panel_goodjob_buttons);
		
		for(int i = 0; i < gj_stars.Count; ++i) {
			// Shows as many victory stars as the level currently has.
			gj_stars[i].SetActive(i < LevelLoad.Instance.CurrentLevel.GetNbStars());
		}
		
		SoundManager.Instance.PlaySound("sfx_jingle_victory");		

		// The fade coroutine runs on SoundManager rather than on this handler.
		SoundManager.Instance.StartCoroutine(SoundManager.Instance.fadeOutSound(SoundManager.Instance.audioSourcesLoop[0], 0.1f));

			
		TimeHelper.Instance.Pause(true);
		
		PluginScript.Instance.changeDefaultPub(1);
		PluginScript.Instance.showPub();

	}
	
	public void SpawnGameOverPanel() {
		Score.Instance.TimeUpChain();
		
		// Only arcade mode fills the score and high-score labels; classic mode shows its own panel
		// without them.
		if(Memory.Instance.GameMode == Memory.GAME_MODE.ARCADE) {
			score_gameover_label.text = Score.Instance.TotalScore.ToString("N0");
			highscore_gameover_label.text = Memory.Instance.HighScore.ToString("N0");
			
			BringSlidingPanelFromGroup(panel_arcade_gameover_buttons);
		}
		else {
			BringSlidingPanelFromGroup(panel_normal_gameover_buttons);
		}
		
		SoundManager.Instance.PlaySound("sfx_jingle_defeat");		
	
		SoundManager.Instance.StartCoroutine(SoundManager.Instance.fadeOutSound(SoundManager.Instance.audioSourcesLoop[0], 0.1f));
		
		TimeHelper.Instance.Pause(true);
		
		PluginScript.Instance.changeDefaultPub(1);

		PluginScript.Instance.showPub();

	}
	
	public void BringTutorial(int p_id) {
		// Ids outside 0..3 bring no specific panel, but the common container is still shown and
		// the game is still paused.
		switch(p_id) {
		case 0:
			BringSlidingPanelFromGroup(panel_tutorial_a);
			break;
		case 1:
			BringSlidingPanelFromGroup(panel_tutorial_b);
			break;
		case 2:
			BringSlidingPanelFromGroup(panel_tutorial_c);
			break;
		case 3:
			BringSlidingPanelFromGroup(panel_tutorial_d);
			break;
		}

		container_tutorial_scale.ResetToBeginning ();
		container_tutorial_scale.PlayForward ();

		BringSlidingPanel(container_tutorial_common, true);
		
		TimeHelper.Instance.Pause(true);
				
		PlaySFX(SOUND_TYPE.PAUSE);
		
		// Stops Back and application pause from opening the pause panel until CloseTutorial runs.
		PauseAllowed = false;

		_tutorial_on = true;
		
		// Starts the cooldown, so Back or the next button cannot close the tutorial right away.
		_timer_tutorial_cooldown.Start ();
	}

	public void BringTutorialA() { BringTutorial (0); }
	public void BringTutorialB() { BringTutorial (1); }
	public void BringTutorialC() { BringTutorial (2); }
	public void BringTutorialD() { BringTutorial (3); }
	
	public bool CloseTutorial() {
		// Before the cooldown ends nothing changes and false is returned; callers use this to skip
		// the click sound.
		if (_timer_tutorial_cooldown.HasEnded) {
			// Hides every panel in the tutorial group at once, whichever one was shown.
			BringAllSlidingPanelOfGroup(panel_tutorial_a, false);
			BringSlidingPanel(container_tutorial_common, false);	

			TimeHelper.Instance.Pause(false);

			PauseAllowed = true;

			_tutorial_on = false;
			
			return true;
		}
		
		return false;
	}
	
	private void Pause(bool p_sfx) {
		BringSlidingPanelFromGroup(panel_pause_buttons);	

		TimeHelper.Instance.Pause(true);
		
		// Lowers the loop volume from the 0.5 used in play; resuming restores it.
		SoundManager.Instance.audioSourcesLoop[0].volume = 0.25f;
		
		PluginScript.Instance.changeDefaultPub(1);
		PluginScript.Instance.showPub();

		if (p_sfx) {
			PlaySFX (SOUND_TYPE.PAUSE);
		}
	}
}
