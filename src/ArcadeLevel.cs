/*
 * Runs an endless level whose difficulty rises with LevelLoad.Instance.LevelTime. Element speed,
 * score factor, wave length and wave delay each lerp from a min to a max over their own duration,
 * and the color count steps up at time thresholds. The serialized fields hold the spline, cannon
 * settings, lives, fixed elements and decorations, and the parameterized constructor copies them
 * from scene objects. Init must run before PickColor, because it creates the delay timer that
 * PickColor reads.
 */
using UnityEngine;
using System.Collections.Generic;


public class ArcadeLevel : Level {
	[JsonNested]
	public SerializedSpline LevelSpline;
	
	[JsonPrimitive]
	public float CannonCooldown;
	[JsonPrimitive]
	public float BulletSpeed;
	
	[JsonPrimitive]
	public int MaximumLives;
	
	//--- Fixed Base Data Initialization
	[JsonPrimitive]
	public List<Vector3> FixedElementsPositions;
	[JsonPrimitive]
	public List<int> FixedElementsColors;

    [JsonNested]
    public List<Decoration> Decorations;

    private EventTimer _timer_delay;
	private int _current_length_remaining;

	public ArcadeLevel() { }

	//--- Constructor with parameters based on a level and its fixed base ---//
	public ArcadeLevel(RageSpline p_spline, FixedBase p_base, float p_cannon_cooldown, float p_bullet_speed, int p_lives) {
		LevelSpline = new SerializedSpline(p_spline);
		
		FixedElementsPositions = new List<Vector3>();
		FixedElementsColors = new List<int>();
		
		// UpdateList is called before FixedElements is read, and both lists are filled in the same
		// loop, so index i of the positions matches index i of the colors.
		p_base.UpdateList();
		for (int i = 0; i< p_base.FixedElements.Count; i++) {
			// Stores world positions taken from each element's transform.
			FixedElementsPositions.Add(p_base.FixedElements[i].transform.position);
			FixedElementsColors.Add(p_base.FixedElements[i].GetColor());
		}

        Decorations = Decoration.GetAll();

		CannonCooldown = p_cannon_cooldown;
		BulletSpeed = p_bullet_speed;
		MaximumLives = p_lives;
	}

    #region Virtual Interface
    public override float GetCurrentElementSpeed() {
		// Mathf.Min caps the ratio at 1, so speed stays at max_speed once LevelTime reaches
		// dur_speed; with min 1, max 3, dur 60 and time 30 this gives 2.
		return Mathf.Lerp(LevelLoad.Instance.min_speed, LevelLoad.Instance.max_speed, Mathf.Min(1, LevelLoad.Instance.LevelTime / LevelLoad.Instance.dur_speed));
	}

	private List<int> _remaining_colors = new List<int>();
	public override List<int> GetRemainingColors() {

        // The list is rebuilt only when the color count changes, and the same instance is always
        // returned, so callers share it; if GetNbColors returns -1, the list is cleared and stays
        // empty.
        if (_remaining_colors.Count != GetNbColors())
        {
            _remaining_colors.Clear();
            for (int i = 0; i < GetNbColors(); i++)
            {
                _remaining_colors.Add(i);
            }
        }
        return _remaining_colors;
	}

	/// <summary>
	/// The level never reports itself finished.
	/// </summary>
	public override bool IsFinished() { return false; }
	public override void UpdateRemainingColors() { }

	/// <summary>
	/// Null means no color this call. Once the delay has ended, it returns random colors until the
	/// wave count reaches zero, then reloads the count, restarts the delay and returns null.
	/// </summary>
	public override int? PickColor() 
	{
		if (_timer_delay.HasEnded) {
			if(_current_length_remaining == 0) {
				_current_length_remaining = GetCurrentWaveLength();
				_timer_delay.Start(GetCurrentWaveDelay());
			}
			else {
				_current_length_remaining--;
				// The int overload of Random.Range excludes the max, so this yields 0 to
				// GetNbColors()-1.
				return Random.Range(0, GetNbColors());
			}
		}
		return null;
	}

	public override int GetNbColors()
	{
		// Scans the thresholds from last to first so the highest one reached wins, and index i
		// gives i+2 colors; with steps [0, 30, 60] and time 45, i is 1, so 3 colors. Before the
		// first threshold it returns -1.
		for (int i = LevelLoad.Instance.steps_nb_colors.Count - 1; i >= 0; i--)
		{
			if (LevelLoad.Instance.LevelTime >= LevelLoad.Instance.steps_nb_colors[i]) {
				return i+2;
			}
		}
		return -1;
	}

	public override SerializedSpline GetLevelSpline() { return LevelSpline; }

	public override float GetCannonCooldown() { return CannonCooldown; }
	public override float GetBulletSpeed() { return BulletSpeed; }

	public override float GetScoreFactor() { return Mathf.Lerp(LevelLoad.Instance.min_score, LevelLoad.Instance.max_score, Mathf.Min(1, LevelLoad.Instance.LevelTime/LevelLoad.Instance.dur_score)); }

	#endregion

	public override List<Vector3> GetFixedElementsPositions() { return FixedElementsPositions; }
	public override List<int> GetFixedElementsColors() { return FixedElementsColors; }

    public override List<Decoration> GetDecorations() { return Decorations; }

	public override void Init() {
        // The first wave waits on startup_delay.
        _timer_delay = EventTimer.CreateTimer(LevelLoad.Instance.startup_delay, 0);
		_current_length_remaining = GetCurrentWaveLength();
	}

    public override int GetMaximumLives() { return MaximumLives; }
    
    private int GetCurrentWaveLength()
	{
		// The cast truncates, so a lerp result of 7.9 gives a wave of 7.
		return (int)Mathf.Lerp(LevelLoad.Instance.min_wave_length, LevelLoad.Instance.max_wave_length, Mathf.Min(1, LevelLoad.Instance.LevelTime / LevelLoad.Instance.dur_wave_length));
	}

	private int GetCurrentWaveDelay()
	{
		return (int)Mathf.Lerp(LevelLoad.Instance.min_wave_delay, LevelLoad.Instance.max_wave_delay, Mathf.Min(1, LevelLoad.Instance.LevelTime / LevelLoad.Instance.dur_wave_delay));
	}
}
