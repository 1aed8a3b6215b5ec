using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ticks the scene's EventTimers every frame and pauses game time.
/// </summary>
public class TimeHelper : MonoBehaviour {
	private static TimeHelper _instance;
	public static TimeHelper Instance {
		get {
			if (_instance == null) _instance = new GameObject("TimeHelper").AddComponent<TimeHelper>();
			return _instance;
		}
	}

	private List<EventTimer> _timers = new List<EventTimer>();

	public void Awake() {
		_instance = this;
	}

	public void Update() {
		foreach (EventTimer timer in _timers.ToArray()) {
			timer.Tick();
			if (timer.HasEnded && timer.DropOnEnd) _timers.Remove(timer);
		}
	}

	/// <summary>
	/// Stops or resumes game time; real-time timers keep running.
	/// </summary>
	public void Pause(bool p_pause) {
		Time.timeScale = p_pause ? 0f : 1f;
	}

	internal void AddTimer(EventTimer p_timer) {
		if (!_timers.Contains(p_timer)) _timers.Add(p_timer);
	}

	public void RemoveTimer(EventTimer p_timer) {
		_timers.Remove(p_timer);
	}
}
