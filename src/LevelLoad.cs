using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads the level of Memory's mode, lays it out, counts its time and ends it once.
/// </summary>
public class LevelLoad : MonoBehaviour {
	public float min_speed;                         // Arcade ball speed ramp (m/s, over dur_speed seconds)
	public float max_speed;
	public float dur_speed;
	public float min_score;                         // Arcade score factor ramp
	public float max_score;
	public float dur_score;
	public float min_wave_length;                   // Arcade balls per wave ramp
	public float max_wave_length;
	public float dur_wave_length;
	public float min_wave_delay;                    // Arcade delay between waves ramp (seconds)
	public float max_wave_delay;
	public float dur_wave_delay;
	public List<float> steps_nb_colors;             // Arcade times at which a colour is added
	public float startup_delay;                     // Arcade delay before the first wave

	private static LevelLoad _instance = null;
	public static LevelLoad Instance { get { return _instance; } }

	public Level CurrentLevel { get; private set; }
	public float LevelTime { get; private set; }
	public bool IsEnding { get; private set; }

	public void Awake() {
		_instance = this;
		if (Memory.Instance.GameMode == Memory.GAME_MODE.CLASSIC) {
			CurrentLevel = FileSerializer.LoadFromBuild<ClassicLevel>("Levels/level_" + Memory.Instance.CurrentLevelId.ToString("D3"));
		} else {
			CurrentLevel = FileSerializer.LoadFromBuild<ArcadeLevel>("Levels/arcade_" + Memory.Instance.CurrentArcadeLevelId);
		}
	}

	public void Start() {
		Spline.Instance.InitSpline(CurrentLevel.GetLevelSpline());
		FixedBase.Instance.InitBase(CurrentLevel.GetFixedElementsPositions(), CurrentLevel.GetFixedElementsColors(), false);

		Transform folder = new GameObject(Decoration.FOLDER_NAME).transform;
		foreach (Decoration decoration in CurrentLevel.GetDecorations()) {
			SpriteRenderer decoration_renderer = new GameObject(decoration.SpriteName).AddComponent<SpriteRenderer>();
			decoration_renderer.sprite = TextureLoader.Instance.GetDecorationSprite(decoration.SpriteName);
			decoration_renderer.transform.position = decoration.Position;
			decoration_renderer.transform.parent = folder;
		}

		CurrentLevel.Init();
		CurrentLevel.StartLives();
		SoundManager.Instance.PlaySound("loop_music_1");
	}

	public void Update() {
		LevelTime += Time.deltaTime;
		if (IsEnding) return;

		if (CurrentLevel.Lives == 0) {
			IsEnding = true;
			InGameUIEventHandler.Instance.SpawnGameOverPanel();
		} else if (CurrentLevel.IsFinished() && Spline.Instance.SplineElements.Count == 0) {
			// Only a classic level finishes.
			IsEnding = true;
			Memory.Instance.LevelWon(Memory.Instance.CurrentLevelId, CurrentLevel.GetNbStars());
			InGameUIEventHandler.Instance.SpawnGoodJobPanel();
		}
	}

	// A fixed target popped
	public void PushPop() {
		CurrentLevel.UpdateRemainingColors();
	}

	public static void LoadGame() {
		Application.LoadLevel("Game");
	}

	public static void RestartLevel() {
		LoadGame();
	}

	public static void NextLevel() {
		Memory.Instance.SetLevel(Mathf.Min(Memory.Instance.CurrentLevelId + 1, Memory.NB_CHAPTERS * Memory.NB_LEVELS_PER_CHAPTER - 1));
		LoadGame();
	}

	public static void LoadMenu(Memory.MENU_START_SCREEN p_screen) {
		Memory.Instance.MenuDefaultScreen = p_screen;
		// The end and pause panels stop game time; the menu runs on it.
		TimeHelper.Instance.Pause(false);
		Application.LoadLevel("Menu");
	}
}
