/*
 * Keeps the active Bonus list as a singleton set in Awake. It spawns pickups, creates and starts a
 * bonus when one is picked up, and answers queries over the active bonuses. Update rechecks for an
 * active time-stop every frame and sets TimeRatio from it. The time-stop bonus reads
 * GetTimeRemainingForBonus at construction, so Awake must run before any bonus is created.
 */
using UnityEngine;
using System.Collections.Generic;

public class BonusHandler : MonoBehaviour {
	public enum BONUS_TYPE { NONE = 0, TIME_STOP = 1, LASER = 2, COLOR = 3, BOMB = 4}

	public ParticleSystem timestop_particles;

	private static BonusHandler _instance = null;
	public static BonusHandler Instance { get { return _instance; } }

    private List<Bonus> _active_bonuses;

    private BallBagRandom _rng_bonuses;
    private int _nb_bonuses_picked_up;

    public float TimeRatio { get; private set; }
    public bool IsTimeSlowed { get; private set; }

    public void Awake()
    {
        _instance = this;
        _active_bonuses = new List<Bonus>();

        _rng_bonuses = new BallBagRandom(1, 9, 1); // bonus : laser 3 bomb 3 timestop 2 color 1
        _nb_bonuses_picked_up = 0;
    }

	public void Update () {
        IsTimeSlowed = HasBonus(BONUS_TYPE.TIME_STOP);
        // The ratio is time_stop_factor while any time-stop is active, and 1 otherwise.
        TimeRatio = (IsTimeSlowed) ? BonusTimeStop.time_stop_factor : 1;
	}

    public void SpawnBonusPickup(BONUS_TYPE? p_type = null)
    {
        BonusPickup bonus = Pool.Instance.GetInstance("BonusPickup") as BonusPickup;

        // An explicit type skips the random draw entirely.
        if (p_type != null) bonus.Type = (BONUS_TYPE)p_type;
        else
        {
            int t = _rng_bonuses.PickValue();
            // Values 1–3 give laser, 4–6 bomb, 7–8 time-stop and 9 color; a value outside 1–9
            // leaves the pickup's type unchanged.
            switch(t)
            {
                case 1: case 2: case 3:
                    bonus.Type = BONUS_TYPE.LASER;
                    break;
                case 4: case 5: case 6:
                    bonus.Type = BONUS_TYPE.BOMB;
                    break;
                case 7: case 8:
                    bonus.Type = BONUS_TYPE.TIME_STOP;
                    break;
                case 9:
                    bonus.Type = BONUS_TYPE.COLOR;
                    break;
            }
        }
		
		SoundManager.Instance.PlaySound("sfx_ingame_bonus_apparition");
    }

    public void SpawnBonusPickupCannon()
    {
        SpawnBonusPickup(BONUS_TYPE.BOMB);
    }

    public void PickUpBonus(BONUS_TYPE p_type)
    {
        Bonus bonus = null;
        switch (p_type)
        {
            case BONUS_TYPE.TIME_STOP:
                bonus = new BonusTimeStop();
				SoundManager.Instance.PlaySound("sfx_ingame_bonus_slow");
                break;
            case BONUS_TYPE.LASER:
                bonus = new BonusLaser();
				SoundManager.Instance.PlaySound("sfx_ingame_bonus_laser");
                break;
            case BONUS_TYPE.COLOR:
                bonus = new BonusColor();
				SoundManager.Instance.PlaySound("sfx_ingame_bonus_color2");
                break;
            case BONUS_TYPE.BOMB:
                bonus = new BonusBomb();
				SoundManager.Instance.PlaySound("sfx_ingame_bonus_canon");
                break;
        }
        bonus.StartEffect();
        _nb_bonuses_picked_up++;
        // The equality checks push each achievement event once, on the 1st and the 5th pickup.
        if(_nb_bonuses_picked_up == 1) AchievementHandler.Instance.PushEvent("Bonus_1");
        if(_nb_bonuses_picked_up == 5) AchievementHandler.Instance.PushEvent("Bonus_2");
    }

    public bool HasBonus(BONUS_TYPE p_type)
    {
        for (int i = 0; i < _active_bonuses.Count; i++)
        {
            if (_active_bonuses[i].Type == p_type)
                return true;
        }

        return false;
    }


    /// <summary>
    /// Returns the longest remaining time among active bonuses of this type, or 0 if there are
    /// none.
    /// </summary>
    public float GetTimeRemainingForBonus(BONUS_TYPE p_type)
    {
        float time_remaining = 0;

        for (int i = 0; i < _active_bonuses.Count; i++)
        {
            if (_active_bonuses[i].Type == p_type)
            {
                time_remaining = Mathf.Max(time_remaining, _active_bonuses[i].DurationTimer.TimeRemaining);
            }
        }

        return time_remaining;
    }

    /// <summary>
    /// Any single active bonus with AllowFire false blocks firing; with no active bonuses, firing
    /// is allowed.
    /// </summary>
    public bool CanFire()
    {
        for (int i = 0; i < _active_bonuses.Count; i++)
        {
            if (!_active_bonuses[i].AllowFire)
                return false;
        }

        return true;
    }

    public void AddBonus(Bonus p_bonus)
    {
        _active_bonuses.Add(p_bonus);
    }

    public void RemoveBonus(Bonus p_bonus)
    {
        // List.Remove drops only the first matching reference.
        _active_bonuses.Remove(p_bonus);
    }
}
