using UnityEngine;

/// <summary>
/// The player's progress, settings and current game choice, kept across scenes. Made on first use
/// from the progress saved by LOM.Progress.
/// </summary>
public class Memory : MonoBehaviour {
	public enum GAME_MODE { CLASSIC, ARCADE }
	public enum MENU_START_SCREEN { MAIN, LEVEL_SELECT }

	public const int NB_LEVELS_PER_CHAPTER = 15;
	public const int NB_CHAPTERS = 2;
	public const int NB_ARCADE_LEVELS = 2;

	private static Memory _instance;
	public static Memory Instance {
		get {
			if (_instance == null) {
				_instance = new GameObject("Memory").AddComponent<Memory>();
				DontDestroyOnLoad(_instance.gameObject);
				LOM.Progress.LoadPlayerPrefs();
			}
			return _instance;
		}
	}

	private int[] _stars = new int[NB_CHAPTERS * NB_LEVELS_PER_CHAPTER];
	private int _next_arcade_level;

	public GAME_MODE GameMode { get; private set; }
	public int CurrentLevelId { get; private set; }
	public int CurrentChapterId { get; private set; }
	public int CurrentArcadeLevelId { get; private set; }
	public int LastLevelUnlocked { get; internal set; }
	public int HighScore { get; set; }
	public bool MusicEnabled { get; set; }
	public bool SfxEnabled { get; set; }
	public MENU_START_SCREEN MenuDefaultScreen { get; set; }

	/// <summary>
	/// Best stars per level, read and written by LOM.Progress.
	/// </summary>
	internal int[] Stars { get { return _stars; } }

	public int GetStars(int p_level) {
		return _stars[p_level];
	}

	public bool IsLocked(int p_level) {
		return p_level > LastLevelUnlocked;
	}

	public void SetLevel(int p_level) {
		GameMode = GAME_MODE.CLASSIC;
		CurrentLevelId = p_level;
		CurrentChapterId = p_level / NB_LEVELS_PER_CHAPTER;
	}

	/// <summary>
	/// The arcade levels are played in turn, A (0) first.
	/// </summary>
	public void NextArcadeLevel() {
		GameMode = GAME_MODE.ARCADE;
		CurrentArcadeLevelId = _next_arcade_level;
		_next_arcade_level = (_next_arcade_level + 1) % NB_ARCADE_LEVELS;
	}

	public void LevelWon(int p_level, int p_stars) {
		_stars[p_level] = Mathf.Max(_stars[p_level], p_stars);
		LastLevelUnlocked = Mathf.Max(LastLevelUnlocked, p_level + 1);
		LOM.Progress.SavePlayerPrefs();
	}
}
