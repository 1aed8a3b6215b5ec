/*
 * Moves CurrentValue toward Target in equal steps, one per Tick. Setting Target recomputes the
 * step from the remaining gap, so each retarget again spans the full duration.
 */
using UnityEngine;

public class SmoothIncrement {

	private float _target;
	private float _current_step;
	
	private float _total_duration;
	private float _progress_update_duration;

	public SmoothIncrement (float p_total_duration, float p_progress_update_duration)
	{
		_total_duration = p_total_duration;
		_progress_update_duration = p_progress_update_duration;
		EventTimer.CreateTimer (_progress_update_duration, 0f, true, true, Tick);
	}
	
	public float Target {
		private get { return _target; }
		set {
			_target = value;
			float current_difference = value - CurrentValue;
			// A total of 2, an interval of 0.1 and a gap of 10 give a step of 0.5, which reaches
			// Target after 20 ticks.
			_current_step = _progress_update_duration * current_difference / _total_duration;
		}
	}
	
	public float CurrentValue { get; private set; }
	
	private void Tick ()
	{
		if (_current_step != 0f) {
			// Clamped on the side it moves toward, so a climb either way stops at Target.
			CurrentValue = _current_step > 0f ? Mathf.Min (Target, CurrentValue + _current_step) : Mathf.Max (Target, CurrentValue + _current_step);
			// Zeroing the step makes later ticks do nothing until Target changes.
			if (CurrentValue == Target)
				_current_step = 0f;
		}
	}
}
