/*
 * Moves the target in a circle around its start position. Its radius ping-pongs between 0 and 0.3,
 * and it eases 1% toward the goal each frame.
 */
using UnityEngine;

public class MovingTarget : CachedMonoBehaviour
{

	private Vector3 _base_position;

	private float _progress = 0;
	private float _phase_limit = Mathf.PI;
	private float _factor = 0.4f;

	// Use this for initialization
	public void Start () {
		_base_position = transform.position;
	}
	
	// Update is called once per frame
	public void Update () {
		// The phase advances one radian per second.
		_progress = Mathf.Clamp(_progress + Time.deltaTime, -_phase_limit, _phase_limit);
		// When the phase reaches π, it wraps to −π and keeps the angle continuous.
		if (_progress == _phase_limit) _progress = -_phase_limit;

		float amplitude = _factor * Mathf.PingPong(Time.timeSinceLevelLoad, 0.75f);

		transform.position = Vector3.Lerp(transform.position, new Vector3(_base_position.x + Mathf.Cos(_progress) * amplitude,
			_base_position.y + Mathf.Sin(_progress) * amplitude, _base_position.z), 0.01f);
	}
}
