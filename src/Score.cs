using UnityEngine;

/// <summary>
/// Points gather in a chain that joins the total when its timer runs out; in arcade mode a better
/// total becomes the saved high score.
/// </summary>
public class Score : MonoBehaviour {
	private const float _chain_duration = 1.5f;

	private static Score _instance = null;
	public static Score Instance { get { return _instance; } }

	public int TotalScore { get; private set; }

	private int _chain;
	private EventTimer _timer_chain;

	public void Awake() {
		_instance = this;
		_timer_chain = EventTimer.CreateTimer(_chain_duration, 0f, false, false, TimeUpChain, false, false);
	}

	public void PushFlatScore(int p_points, Vector3 p_position, bool p_sfx) {
		_chain += (int)(p_points * LevelLoad.Instance.CurrentLevel.GetScoreFactor());
		_timer_chain.Start();
		if (p_sfx) SoundManager.Instance.PlaySound("sfx_ingame_score");
	}

	public void TimeUpChain() {
		TotalScore += _chain;
		_chain = 0;
		if (Memory.Instance.GameMode == Memory.GAME_MODE.ARCADE && TotalScore > Memory.Instance.HighScore) {
			Memory.Instance.HighScore = TotalScore;
			LOM.Progress.SavePlayerPrefs();
		}
	}
}
