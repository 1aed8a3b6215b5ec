using System;
using UnityEngine;

/// <summary>
/// A countdown ticked by TimeHelper: waits its delay, counts its duration, then calls its end
/// subscribers. Real-time timers keep counting while the game is paused.
/// </summary>
public class EventTimer {
	private float _duration;
	private float _delay;
	private float _wait;
	private float _elapsed;
	private bool _running;
	private bool _loop;
	private bool _real_time;
	private Action _on_end;

	internal bool DropOnEnd { get; private set; }

	private EventTimer(float p_duration, float p_delay, bool p_loop, Action p_on_end, bool p_real_time, bool p_drop_on_end) {
		_duration = p_duration;
		_elapsed = p_duration;
		_delay = p_delay;
		_loop = p_loop;
		_on_end = p_on_end;
		_real_time = p_real_time;
		DropOnEnd = p_drop_on_end;
	}

	/// <summary>
	/// A stopped timer, to Start later (the tutorial cooldown counts as ended until started).
	/// </summary>
	public static EventTimer CreateTimer(float p_duration) {
		return CreateTimer(p_duration, 0f, false, false, null);
	}

	/// <summary>
	/// A running timer on game time, which stops while the game is paused (the arcade's waves
	/// wait for it).
	/// </summary>
	public static EventTimer CreateTimer(float p_duration, float p_delay) {
		return CreateTimer(p_duration, p_delay, true, false, null, false, true);
	}

	public static EventTimer CreateTimer(float p_duration, float p_delay, bool p_start, bool p_loop, Action p_on_end) {
		return CreateTimer(p_duration, p_delay, p_start, p_loop, p_on_end, true, true);
	}

	public static EventTimer CreateTimer(float p_duration, float p_delay, bool p_start, bool p_loop, Action p_on_end, bool p_real_time, bool p_drop_on_end) {
		EventTimer timer = new EventTimer(p_duration, p_delay, p_loop, p_on_end, p_real_time, p_drop_on_end);
		if (p_start) timer.Start();
		return timer;
	}

	public bool HasEnded { get { return !_running; } }

	public bool IsActive { get { return _running; } }

	public float Completion { get { return _duration > 0f ? Mathf.Clamp01(_elapsed / _duration) : 1f; } }

	public float TimeRemaining { get { return _wait + _duration - _elapsed; } }

	public void Start() {
		Restart();
	}

	public void Start(float p_duration) {
		Start(p_duration, _delay);
	}

	public void Start(float p_duration, float p_delay) {
		_duration = p_duration;
		_delay = p_delay;
		Restart();
	}

	public void Restart() {
		_wait = _delay;
		_elapsed = 0f;
		_running = true;
		TimeHelper.Instance.AddTimer(this);
	}

	public void SubscribeEnd(Action p_on_end) {
		_on_end += p_on_end;
	}

	public void UnsubscribeEnd(Action p_on_end) {
		_on_end -= p_on_end;
	}

	/// <summary>
	/// Called by TimeHelper once a frame. The subscribers run on a copy of the list, so they may
	/// subscribe or unsubscribe from inside the call.
	/// </summary>
	internal void Tick() {
		if (!_running) return;
		float dt = _real_time ? Time.unscaledDeltaTime : Time.deltaTime;
		if (_wait > 0f) {
			_wait -= dt;
			if (_wait > 0f) return;
			dt = -_wait;
			_wait = 0f;
		}
		_elapsed += dt;
		if (_elapsed < _duration) return;

		if (_loop) {
			_wait = _delay;
			_elapsed = 0f;
		} else {
			_elapsed = _duration;
			_running = false;
		}
		Action on_end = _on_end;
		if (on_end != null) on_end();
	}
}
