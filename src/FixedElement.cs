/*
 * A coloured ball that pops when exploded. Start flattens it to z = 0, spawns a barrier just
 * behind it and subscribes Pop to the end of its explosion timer. StartExplosion runs once per
 * element, starts the timer, nudges the last spline element and scores. While the timer runs,
 * Update shrinks both renderers along death_scaling, and Pop then spawns pooled explosion
 * particles, reports to LevelLoad, leaves FixedBase's list and destroys the object.
 */
using UnityEngine;

public class FixedElement : MonoBehaviour, ColoredElement
{
	/// <summary>
	/// Base duration in seconds, scaled by BonusHandler's TimeRatio when the explosion starts.
	/// </summary>
	private const float _explosion_time = 0.3f;
	
	public AnimationCurve death_scaling;
	public GameObject prefab_barrier;
	public ParticleSystem target_system;
	
	private int _color_type;
	private float _rotation_strength;

	private GameObject _renderer_gameobject;
	private GameObject _rotating_renderer_gameobject;

	private EventTimer _explode_timer;
	
	private SpriteRenderer _sprite_renderer;
	private bool _marked;
	
	/// <summary>
	/// Static, so all elements share it and successive Start calls alternate the rotation sign.
	/// </summary>
	private static bool _rotation_direction;

	public void Awake()
	{
		_renderer_gameobject = transform.Find("Ball").gameObject;
		_rotating_renderer_gameobject = transform.Find("Eyes").gameObject;
		_sprite_renderer = _renderer_gameobject.GetComponent<SpriteRenderer>();
		
		GetComponent<Collider2D>().enabled = true;
	}

	public void Start()
	{
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);

		Instantiate(prefab_barrier, transform.position + Vector3.forward * 0.01f, Quaternion.identity);

		_rotation_strength = UnityEngine.Random.Range(60f, 180f);
		// With the flag false, the strength is negated, say 120 becomes -120, and the next element
		// gets a positive value.
		_rotation_strength *= _rotation_direction ? 1f : -1f;
		_rotation_direction = !_rotation_direction;

		if(_explode_timer == null)
		{
			_explode_timer = EventTimer.CreateTimer(_explosion_time, 0f, false, false, Pop, false, false);
		}
		else
		{
			// When a timer already exists, only Pop is subscribed again instead of creating
			// another.
			_explode_timer.SubscribeEnd(Pop);
		}
	}

	~FixedElement()
	{
		if(_explode_timer != null) _explode_timer.UnsubscribeEnd(Pop);
	}

	public void Update()
	{		
		if(_explode_timer.IsActive)
		{
			// The curve is sampled at the timer's completion, giving both renderers the same scale
			// each frame.
			_renderer_gameobject.transform.localScale = Vector3.one * death_scaling.Evaluate(_explode_timer.Completion);
			_rotating_renderer_gameobject.transform.localScale = Vector3.one * death_scaling.Evaluate(_explode_timer.Completion);
		}
		
		if(_marked)
		{
			if(!target_system.isPlaying)
			{
				target_system.Play();
			}
		}
		else if(target_system.isPlaying)
		{
			target_system.Stop();
		}
		
		// The flag is cleared every frame, so Mark must be called each frame to keep the target
		// particles playing.
		_marked = false;
	}
	
	public void Mark()
	{
		_marked = true;
	}

	public int GetColor()
	{
		return _color_type;
	}

	public void SetColor(int p_color)
	{
		_color_type = p_color;
		
		// The lookups are repeated so SetColor works even if it runs before Awake has filled these
		// fields.
		if(_renderer_gameobject == null)
		{
			_renderer_gameobject = transform.Find("Ball").gameObject;
		}
		
		if(_sprite_renderer == null)
		{
			_sprite_renderer = _renderer_gameobject.GetComponent<SpriteRenderer>();	
		}
		
		
		_sprite_renderer.sprite = TextureLoader.Instance.base_sprite;
		// A random colour (-1, kept in edit mode) has no entry, so the sprite keeps its colour.
		if(_color_type >= 0)
		{
			_sprite_renderer.color = TextureLoader.Instance.textures_colors[_color_type];
		}
	}
	
	public void StartExplosion(bool p_sfx = true)
	{
		// The collider doubles as a once-only guard: after the first call it is disabled, so a
		// second call neither restarts the timer nor scores again.
		if(GetComponent<Collider2D>().enabled)
		{
			GetComponent<Collider2D>().enabled = false;
			
			if(!_explode_timer.IsActive)
			{
				_explode_timer.Start(BonusHandler.Instance.TimeRatio * _explosion_time, 0f);
			}

            if (Spline.Instance.SplineElements.Count > 0)
            {
                Spline.Instance.SplineElements.Last.Value.SetMagnetStrength(4);
            }


            Score.Instance.PushFlatScore(200, transform.position, p_sfx);
		}
	}

	private void Pop()
	{
		// Unsubscribing and removing the timer before destroying the object stops Pop from being
		// called again.
		_explode_timer.UnsubscribeEnd(Pop);

        TimeHelper.Instance.RemoveTimer(_explode_timer);
		
		PoolGameObject instance = Pool.Instance.GetInstance("FX_Explosion");
		instance.GetComponent<ParticleSystem>().startColor = TextureLoader.Instance.colors[_color_type];
		instance.transform.position = transform.position - Vector3.forward;
		
		LevelLoad.Instance.PushPop();
		FixedBase.Instance.FixedElements.Remove(this);

		Destroy(gameObject);
	}
}
