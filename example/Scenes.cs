// The scenes "Menu" and "Game" as the engine would load them from their scene files: the objects,
// their names and the fields set in the inspector. Art and sound are blank placeholders.
using System.Collections.Generic;
using PluginProps;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Each name becomes a blank AudioClip in SoundManager.clips, in this order.
	/// </summary>
	static readonly string[] CLIPS = {
		"loop_music_1", "loop_music_2", "sfx_menu_click", "sfx_menu_level", "sfx_ingame_pause", "sfx_menu_next_page",
		"sfx_menu_back", "sfx_ingame_bonus_apparition", "sfx_ingame_bonus_slow", "sfx_ingame_bonus_laser",
		"sfx_ingame_bonus_color2", "sfx_ingame_bonus_canon", "sfx_jingle_victory", "sfx_jingle_defeat", "sfx_ingame_score",
	};

	/// <summary>
	/// Must run before EngineHost.LoadScene; each builder is handed over as a delegate and runs
	/// when its scene loads.
	/// </summary>
	public static void Register()
	{
		EngineHost.RegisterScene("Menu", BuildMenu);
		EngineHost.RegisterScene("Game", BuildGame);
	}

	/// <summary>
	/// The position is set after parenting, so p_x and p_y are local to the parent rather than
	/// world coordinates.
	/// </summary>
	static GameObject Node(string p_name, GameObject p_parent = null, float p_x = 0, float p_y = 0)
	{
		var go = new GameObject(p_name);
		if (p_parent != null) go.transform.parent = p_parent.transform;
		go.transform.localPosition = new Vector3(p_x, p_y, 0);
		return go;
	}

	/// <summary>
	/// Each component gets a new object of its own named p_name, so names given here are the ones
	/// GameObject.Find and Show use.
	/// </summary>
	static T Add<T>(string p_name, GameObject p_parent = null) where T : Component
	{
		return Node(p_name, p_parent).AddComponent<T>();
	}

	/// <summary>A panel that slides in from the right and switches itself off once out.</summary>
	static TransitionWidget Panel(string p_name, GameObject p_parent = null)
	{
		// Starts 2000 units to the right, at the tween's from point, and the tween is disabled so
		// nothing moves until it is enabled.
		GameObject go = Node(p_name, p_parent, 2000);
		var tween = go.AddComponent<TweenPosition>();
		tween.from = new Vector3(2000, 0, 0);
		tween.duration = 0.3f;
		tween.enabled = false;
		var widget = go.AddComponent<TransitionWidget>();
		// CommitTransition is found by name on the widget when the slide finishes.
		tween.onFinished.Add(new EventDelegate(widget, "CommitTransition"));
		return widget;
	}

	static UIButton Button(string p_name, GameObject p_parent, UIEventHandler p_handler)
	{
		var button = Add<UIButton>(p_name, p_parent);
		button.gameObject.AddComponent<UISprite>();
		// Every button calls the handler's ClickGameobject with its own object as the parameter,
		// so one handler method can tell the buttons apart.
		button.onClick.Add(new EventDelegate(p_handler, "ClickGameobject") { parameter = button.gameObject });
		return button;
	}

	/// <summary>
	/// The text starts as the key; with p_translate false the label gets no UILabelTranslation and
	/// keeps the text as given, empty for labels that code fills later.
	/// </summary>
	static UILabel Label(string p_name, GameObject p_parent, string p_key, bool p_translate = true)
	{
		var label = Add<UILabel>(p_name, p_parent);
		label.text = p_key;
		if (p_translate) label.gameObject.AddComponent<UILabelTranslation>();
		return label;
	}

	static T Tween<T>(GameObject p_go) where T : UITweener
	{
		T tween = p_go.AddComponent<T>();
		// Disabled so the tween does not play when the scene loads.
		tween.enabled = false;
		return tween;
	}

	static List<GameObject> Stars(GameObject p_parent, string p_name)
	{
		var stars = new List<GameObject>();
		// Makes three children named p_name plus 1 to 3, e.g. "Star_1", "Star_2", "Star_3", in
		// that list order.
		for (int i = 1; i <= 3; i++) stars.Add(Node(p_name + i, p_parent));
		return stars;
	}

	static void BuildMenu()
	{
		var plugin = Add<PluginScript>("PluginScript");
		// The chained assignment sets all six flags to true.
		plugin.mmusiaEnable = plugin.inApp = plugin.tracker = plugin.gameCenter = plugin.pub = plugin.cloud = true;
		plugin.idApp = "com.example.marbles";
		plugin.idenTrackerAndroid = "UA-TRACKER";
		// One banner for phones and one for tablets, both centred at the bottom; the interstitial
		// below sets no device.
		plugin.listPubAndroid.Add(new PubAndroid { provider = AdProvider.ADMOBMEDIATION, type = AdType.BANNER, posX = AdPos.CENTER_X, posY = AdPos.BOTTOM, identifier = "banner-phone", device = PubChooser.DeviceType.PHONE });
		plugin.listPubAndroid.Add(new PubAndroid { provider = AdProvider.ADMOBMEDIATION, type = AdType.BANNER, posX = AdPos.CENTER_X, posY = AdPos.BOTTOM, identifier = "banner-tablet", device = PubChooser.DeviceType.TABLET });
		plugin.listPubAndroid.Add(new PubAndroid { provider = AdProvider.ADMOBMEDIATION, type = AdType.INTERSTITIAL, identifier = "interstitial" });
		plugin.listInApp.Add(new InApp { identifier = "remove_ads" });
		foreach (string id in new[] { "Bonus_1", "Bonus_2", "MoreGames", "Social", "Share" })
			plugin.listAchievements.Add(new Achievement { identifier = id, idAndroid = "achievement_" + id.ToLower() });
		plugin.listLeaderboards.Add(new Leaderboard { identifier = "HighScore", idAndroid = "leaderboard_highscore" });

		var sound = Add<SoundManager>("SoundManager");
		sound.clips = new List<AudioClip>();
		foreach (string clip in CLIPS) sound.clips.Add(new AudioClip { name = clip });
		Add<FontManager>("FontManager").SystemFont = new Font { name = "SystemFont", material = new Material() };
		Add<UICamera>("UICamera").eventType = UICamera.EventType.UI_2D;

		// The menu root is named "UI Root", the same name as the game scene's root.
		var menu = Add<MainMenuUIEventHandler>("UI Root");
		GameObject ui = menu.gameObject;
		menu.panel_main_menu = Panel("Panel_00MainMenu", ui);
		menu.panel_level_select = Panel("Panel_00LevelSelect", ui);
		menu.panel_settings = Panel("Panel_00Settings", ui);
		menu.panel_quit = Panel("Panel_00Quit", ui);
		// The mode and main buttons stand on the main menu: they leave with it.
		menu.panel_gamebuttons = Panel("Panel_01GameButtons", menu.panel_main_menu.gameObject);
		menu.panel_generalbuttons = Panel("Panel_01GeneralButtons", menu.panel_main_menu.gameObject);

		GameObject main = menu.panel_main_menu.gameObject;
		Label("Label_Title", main, "app_name");
		Button("Button_Play", main, menu);
		Label("Label_Tip", main, "res_tip_01").gameObject.AddComponent<Tips>();
		Add<UIStretch>("Stretch", main).gameObject.AddComponent<SquareSize>();
		// Made with Add rather than Button, so it gets no ClickGameobject delegate.
		var gotd = Add<UIButton>("NGUIButtonAppOfTheDayAndroid", main);
		gotd.gameObject.AddComponent<UISprite>();
		gotd.gameObject.AddComponent<AppOfTheDay>();

		GameObject modes = menu.panel_gamebuttons.gameObject;
		// Each mode label is a child of its button.
		Label("Label_Play_Normal", Button("Button_Play_Normal", modes, menu).gameObject, "res_play_normal");
		Label("Label_Play_Arcade", Button("Button_Play_Arcade", modes, menu).gameObject, "res_play_arcade");
		Button("Button_Settings", menu.panel_generalbuttons.gameObject, menu);

		menu.side_panel_buttons = new List<TransitionWidget>();
		foreach (string name in new[] { "Button_More_Games", "Button_Share", "Button_Facebook", "Button_News" })
		{
			// Each side button sits in its own panel named after it, so "Button_Share" goes into
			// "Side_Share".
			TransitionWidget side = Panel(name.Replace("Button_", "Side_"), ui);
			Button(name, side.gameObject, menu);
			// Side panels start inactive, so neither Find nor Show reaches their buttons at load.
			side.gameObject.SetActive(false);
			menu.side_panel_buttons.Add(side);
		}
		TransitionWidget gamecenter = Panel("Side_GameCenter", ui);
		menu.gamecenter_button_sprite = Button("Button_GameCenter", gamecenter.gameObject, menu).GetComponent<UISprite>();
		gamecenter.gameObject.SetActive(false);
		menu.right_side_panel_buttons = new List<TransitionWidget> { gamecenter };
		// The game centre panel is also listed as the object disabled under
		// amazon_disabled_objects.
		menu.amazon_disabled_objects = new List<GameObject> { gamecenter.gameObject };

		GameObject settings = menu.panel_settings.gameObject;
		Label("Label_Settings", settings, "res_settings");
		menu.toggle_music = Add<UIToggle>("Toggle_Music", settings);
		menu.toggle_sfx = Add<UIToggle>("Toggle_Sfx", settings);
		foreach (UIToggle toggle in new[] { menu.toggle_music, menu.toggle_sfx })
			toggle.onChange.Add(new EventDelegate(menu, "ToggleGameobject") { parameter = toggle.gameObject });
		// Button_Back is also built on the level select panel; "click Button_Back" reaches
		// whichever one GameObject.Find returns among the active ones.
		foreach (string name in new[] { "Button_About", "Button_Newsletter", "Button_Privacy_Policy", "Button_Back" })
			Button(name, settings, menu);
		menu.remove_ads = Button("Button_Remove_Ads", settings, menu).gameObject;
		menu.restore_purchases = Button("Button_Restore_Purchases", settings, menu).gameObject;

		GameObject quit = menu.panel_quit.gameObject;
		Label("Label_Quit", quit, "res_quit_question");
		foreach (string name in new[] { "Button_Quit_Yes", "Button_Quit_No", "Button_Other_Games" })
			Button(name, quit, menu);

		GameObject select = menu.panel_level_select.gameObject;
		var page = Add<ChapterPage>("ChapterPage", select);
		menu.chapter_page = page;
		// Boundaries at x -600, -200, 600 and 200 relative to the panel, listed out-left, in-left,
		// out-right, in-right.
		page.gameobject_boundaries = new List<GameObject> { Node("Boundary_Out_Left", select, -600), Node("Boundary_In_Left", select, -200), Node("Boundary_Out_Right", select, 600), Node("Boundary_In_Right", select, 200) };
		// The arrows are listed previous first, then next.
		page.gameobject_navigation_arrows = new List<GameObject> { Button("Button_Previous_Chapter", select, menu).gameObject, Button("Button_Next_Chapter", select, menu).gameObject };
		page.chapter_label = Label("Label_Chapter", select, string.Empty, false);
		menu.chapter_label_alpha = Tween<TweenColor>(page.chapter_label.gameObject);
		menu.level_pick_grid = Add<UIGrid>("Grid", page.gameObject);
		// The grid's scale feedback lasts 0.2 seconds and starts disabled.
		menu.level_select_feedback = Tween<TweenScale>(menu.level_pick_grid.gameObject);
		menu.level_select_feedback.duration = 0.2f;
		// The pick button is built with its status parts and then made inactive, so Show lists
		// only active objects carrying a LevelPickerStatus.
		UIButton model = Button("Button_Level_Pick", select, menu);
		var status = model.gameObject.AddComponent<LevelPickerStatus>();
		// Show reads these stars in order to count the active ones.
		status.stars = Stars(model.gameObject, "Star_");
		status.pyramid_unlocked = Node("Pyramid_Unlocked", model.gameObject);
		status.pyramid_locked = Node("Pyramid_Locked", model.gameObject);
		status.ufo = Node("Ufo", model.gameObject);
		status.selection = Node("Selection", model.gameObject);
		// The selection mark starts hidden, so a picker shows no ":selected" until it is switched
		// on.
		status.selection.SetActive(false);
		model.gameObject.SetActive(false);
		menu.model_level_pick_button = model.gameObject;
		Label("Label_Level_Start", Button("Button_Level_Start", select, menu).gameObject, "res_level_start");
		Button("Button_Back", select, menu);

		menu.container_about = Panel("Container_About", ui);
		menu.labelAbout = Label("Label_About", menu.container_about.gameObject, "res_about");
		Button("Button_Close_About", menu.container_about.gameObject, menu);
		menu.container_lock = Panel("Container_Lock", ui);
		Label("Label_Locked", menu.container_lock.gameObject, "res_locked");
		menu.container_google = Panel("Container_Google", ui);
		GameObject google = menu.container_google.gameObject;
		menu.label_google_connection = Label("Label_Google_Connection", Button("Button_Google_Connection", google, menu).gameObject, "res_google_connect");
		menu.buttons_google_actions = new List<UIButton> { Button("Button_Google_Achievements", google, menu), Button("Button_Google_Leaderboards", google, menu) };
		Button("Button_Google_Close", google, menu);
		// The Google container starts inactive, while the about and lock containers stay active.
		google.SetActive(false);

		menu.ask4rate = BuildDialog(ui);
	}

	/// <summary>The ask-for-rate dialog box, closed.</summary>
	static DialogBoxDemoControlScript BuildDialog(GameObject p_parent)
	{
		var control = Add<DialogBoxDemoControlScript>("Ask4Rate", p_parent);
		// The box is a child of the control's object, so switching the box off leaves the control
		// active.
		var box = Add<DialogBox>("DialogBox", control.gameObject);
		control.dialogBox = box;
		GameObject go = box.gameObject;
		box.panel = go.AddComponent<UIPanel>();
		box.view = go.AddComponent<UIScrollView>();
		box.title = Label("Dialog_Title", go, string.Empty, false);
		box.separator = Add<UISprite>("Dialog_Separator", go);
		box.label = Label("Dialog_Text", go, string.Empty, false);
		// The text label gets a 3D BoxCollider, and a separate child carries the 2D collider.
		box.label.gameObject.AddComponent<BoxCollider>();
		box.labelCollider2D = Node("Dialog_Text_Collider", go);
		box.labelCollider2D.AddComponent<BoxCollider2D>();
		box.sprite = Add<UISprite>("Dialog_Frame", go);
		box.backgroundTexture = Add<UITexture>("Dialog_Background", go);
		box.closeBtn = Add<UISprite>("Dialog_Close", go);
		box.promptBtn = Add<UISprite>("Dialog_Prompt", go);
		box.validBtn = Add<UISprite>("Dialog_Valid", go);
		box.askBtn = Add<UISprite>("Dialog_Ask", go);
		box.stars = Add<UISprite>("Dialog_Stars", go);
		box.newsBtn = Add<UISprite>("Dialog_News", go);
		// The three arrays are read together by index: Yes and No both sit on the prompt sprite,
		// Close and Valid also call OnNo, and index 4 puts "Button_Dialog_Never" on the ask sprite
		// calling OnNeverAsk.
		GameObject[] holders = { box.closeBtn.gameObject, box.promptBtn.gameObject, box.promptBtn.gameObject, box.validBtn.gameObject, box.askBtn.gameObject };
		string[] names = { "Button_Dialog_Close", "Button_Dialog_Yes", "Button_Dialog_No", "Button_Dialog_Valid", "Button_Dialog_Never" };
		string[] handlers = { "OnNo", "OnYes", "OnNo", "OnNo", "OnNeverAsk" };
		box.buttons = new DialogButton[5];
		for (int i = 0; i < 5; i++)
		{
			var button = Add<UIButton>(names[i], holders[i]);
			button.onClick.Add(new EventDelegate(control, handlers[i]));
			box.buttons[i] = button.gameObject.AddComponent<DialogButton>();
			// The label name swaps the prefix, so "Button_Dialog_Yes" gets "Label_Dialog_Yes".
			box.buttons[i].label = Label(names[i].Replace("Button_", "Label_"), button.gameObject, string.Empty, false);
		}
		// The box is switched off once built, so it starts closed and Find cannot reach its
		// buttons.
		go.SetActive(false);
		return control;
	}

	static T Prefab<T>(string p_name) where T : Component
	{
		var go = new GameObject(p_name);
		// Marked through EngineHost.MarkAsset instead of being left as a plain scene object; the
		// ball, pickup and explosion below are built this way.
		EngineHost.MarkAsset(go);
		return go.AddComponent<T>();
	}

	static List<Sprite> Sprites(params string[] p_names)
	{
		// One blank sprite for each name, in the order given.
		return new List<Sprite>(System.Array.ConvertAll(p_names, n => new Sprite { name = n }));
	}

	static void BuildGame()
	{
		var load = Add<LevelLoad>("LevelLoad");
		load.min_speed = 1f; load.max_speed = 3f; load.dur_speed = 120f;
		load.min_score = 1f; load.max_score = 3f; load.dur_score = 120f;
		load.min_wave_length = 5f; load.max_wave_length = 20f; load.dur_wave_length = 120f;
		// Each line sets a min, max and duration triple; for the wave delay the min, 4, is larger
		// than the max, 2.
		load.min_wave_delay = 4f; load.max_wave_delay = 2f; load.dur_wave_delay = 120f;
		load.steps_nb_colors = new List<float> { 0f, 30f, 60f };
		load.startup_delay = 2f;

		var textures = Add<TextureLoader>("TextureLoader");
		textures.base_sprite = new Sprite { name = "ball" };
		textures.textures_colors = new List<Color> { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1), new Color(1, 1, 0) };
		// colors starts as a separate list holding the same four colours, and nb_colors is 4.
		textures.colors = new List<Color>(textures.textures_colors);
		textures.nb_colors = textures.textures_colors.Count;
		// The labels list has five entries, one more than the colours, the last being "random".
		textures.labels = new List<string> { "red", "green", "blue", "yellow", "random" };
		textures.bonus_sprites = Sprites("bonus_time_stop", "bonus_laser", "bonus_color", "bonus_bomb");
		textures.decoration_sprites = Sprites("cactus", "rock");

		// The Spline component sits on the same object as the RageSpline.
		var spline = Add<RageSpline>("Spline").gameObject.AddComponent<Spline>();
		spline.ufo = Node("UFO");
		spline.pyramid = Node("Pyramid");
		spline.target_step_length = 0.6f;
		spline.element_minimum_distance = 0.5f;
		spline.element_push_distance = 0.6f;
		spline.element_echo_distance = 0.7f;
		spline.push_strength_margin = 0.2f;
		// Speed is 2 at place 0 and falls to 0 by place 0.1; the magnet curve stays at 1 from 0 to
		// 1.
		spline.SpeedCurvePerPlace = new AnimationCurve(new Keyframe(0, 2), new Keyframe(0.1f, 0));
		spline.MagnetCurvePerPlace = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));

		var element = Prefab<FixedElement>("FixedElement");
		element.gameObject.AddComponent<BoxCollider2D>();
		Add<SpriteRenderer>("Ball", element.gameObject);
		Add<SpriteRenderer>("Eyes", element.gameObject);
		element.target_system = Add<ParticleSystem>("Target", element.gameObject);
		// A dying element scales from 1 down to 0.
		element.death_scaling = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
		// The barrier is made with new GameObject rather than Prefab, so it is marked as an asset
		// by hand.
		element.prefab_barrier = new GameObject("Barrier");
		EngineHost.MarkAsset(element.prefab_barrier);
		Add<FixedBase>("FixedBase").PrefabFixedElement = element.gameObject;

		var ball = Prefab<SplineElement>("Ball");
		ball.gameObject.AddComponent<Rigidbody2D>();
		ball.gameObject.AddComponent<SpriteRenderer>();
		var pickup = Prefab<BonusPickup>("BonusPickup");
		pickup.gameObject.AddComponent<SpriteRenderer>();
		pickup.gameObject.AddComponent<MovingTarget>();
		var explosion = Prefab<PoolGameObject>("FX_Explosion");
		explosion.gameObject.AddComponent<ParticleSystem>();
		explosion.time_to_live = 1f;
		var pool = Add<Pool>("Pool");
		pool.BaseGameObjects = new List<PoolGameObject> { ball, pickup, explosion };
		// Read together with BaseGameObjects by index: 20 balls, 2 pickups and 4 explosions at
		// start, with IncreaseStep set to 5.
		pool.BaseQuantity = new List<int> { 20, 2, 4 };
		pool.IncreaseStep = 5;

		Add<BonusHandler>("BonusHandler").timestop_particles = Add<ParticleSystem>("TimeStopParticles");
		Add<Score>("Score");
		// The cannon's bonus renderer is a separate top-level object, not a child of the cannon.
		Add<Cannon>("Cannon").bonus_renderer = Add<SpriteRenderer>("CannonBonus");

		var game = Add<InGameUIEventHandler>("UI Root");
		GameObject ui = game.gameObject;
		game.panel_game_buttons = Panel("Panel_00GameButtons", ui);
		game.panel_pause_buttons = Panel("Panel_00Pause", ui);
		game.panel_goodjob_buttons = Panel("Panel_00GoodJob", ui);
		game.panel_normal_gameover_buttons = Panel("Panel_00GameOver", ui);
		game.panel_arcade_gameover_buttons = Panel("Panel_00ArcadeGameOver", ui);
		game.panel_tutorial_a = Panel("Panel_01TutorialA", ui);
		game.panel_tutorial_b = Panel("Panel_01TutorialB", ui);
		game.panel_tutorial_c = Panel("Panel_01TutorialC", ui);
		game.panel_tutorial_d = Panel("Panel_01TutorialD", ui);
		game.container_tutorial_common = Panel("Container_Tutorial", ui);
		game.container_tutorial_scale = Tween<TweenScale>(game.container_tutorial_common.gameObject);
		Button("Button_Next_Tut", game.container_tutorial_common.gameObject, game);
		string[] tutorials = { "a", "b", "c", "d" };
		TransitionWidget[] tutorial_panels = { game.panel_tutorial_a, game.panel_tutorial_b, game.panel_tutorial_c, game.panel_tutorial_d };
		// All four tutorial panels get a label with the same name, "Label_Tutorial", and the keys
		// res_tutorial_a to res_tutorial_d.
		for (int i = 0; i < 4; i++) Label("Label_Tutorial", tutorial_panels[i].gameObject, "res_tutorial_" + tutorials[i]);

		GameObject hud = game.panel_game_buttons.gameObject;
		Button("Button_Pause", hud, game);
		game.current_level_label = Label("Label_Level", hud, "res_level");
		game.lives_label = Label("Label_Lives", hud, "res_lives");
		game.ig_stars = Stars(hud, "Star_");
		foreach (GameObject star in game.ig_stars)
		{
			Tween<TweenColor>(star);
			// The rotation tween is added directly rather than through Tween, so unlike the colour
			// tween it is left enabled.
			star.AddComponent<TweenRotation>();
		}
		game.health_bar_mask = Add<UITexture>("HealthBar", hud);
		game.tween_heartbeat = Tween<TweenScale>(game.health_bar_mask.gameObject);
		// The Lives text mesh is a top-level object outside the HUD panel.
		game.lives_text_mesh = Add<TextMesh>("Lives");
		// The UI and the spline share the same UFO object.
		game.ufo = spline.ufo;
		game.sign_rotation = Add<Rotation>("Sign");

		GameObject pause = game.panel_pause_buttons.gameObject;
		Label("Label_Pause", pause, "res_pause");
		game.level_indicator_label = Label("Label_Level_Indicator", pause, string.Empty, false);
		// Button_Restart and the home buttons repeat on several panels, and Find returns one of
		// the active ones by name.
		foreach (string name in new[] { "Button_Resume", "Button_Restart", "Button_Home_Level_Select", "Button_Home_Main_Menu" })
			Button(name, pause, game);

		GameObject won = game.panel_goodjob_buttons.gameObject;
		Label("Label_Good_Job", won, "res_good_job");
		game.score_goodjob_label = Label("Label_Score", won, string.Empty, false);
		game.gj_stars = Stars(won, "Star_");
		foreach (string name in new[] { "Button_Next_Level", "Button_Restart", "Button_Home_Level_Select" })
			Button(name, won, game);

		GameObject lost = game.panel_normal_gameover_buttons.gameObject;
		Label("Label_Game_Over", lost, "res_game_over");
		Button("Button_Restart", lost, game);
		Button("Button_Home_Main_Menu", lost, game);

		GameObject arcade = game.panel_arcade_gameover_buttons.gameObject;
		Label("Label_Game_Over", arcade, "res_game_over");
		game.score_gameover_label = Label("Label_Score", arcade, string.Empty, false);
		game.highscore_gameover_label = Label("Label_Highscore", arcade, string.Empty, false);
		Button("Button_Restart", arcade, game);
		Button("Button_Home_Main_Menu", arcade, game);

		// The game scene builds its own ask-for-rate dialog under its own root.
		game.ask4rate = BuildDialog(ui);
	}
}
