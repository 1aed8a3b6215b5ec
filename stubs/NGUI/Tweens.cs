// Stand-in for NGUI's tweens: they run on unscaled time from one end to the other, then stop and call onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	protected float _factor;
	private int _direction = 1;

	public void PlayForward() { Play(1); }
	public void PlayReverse() { Play(-1); }

	private void Play(int p_direction) {
		_direction = p_direction;
		enabled = true;
	}

	/// <summary>Back to the start of the current direction.</summary>
	public void ResetToBeginning() {
		_factor = _direction > 0 ? 0 : 1;
		Sample();
	}

	void Update() {
		_factor = Mathf.Clamp01(_factor + _direction * Time.unscaledDeltaTime / duration);
		Sample();
		if (_factor == (_direction > 0 ? 1 : 0)) {
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	protected virtual void Sample() {}
}

public class TweenPosition : UITweener {
	public Vector3 from, to;

	protected override void Sample() { transform.localPosition = Vector3.Lerp(from, to, _factor); }
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void Sample() { transform.localScale = Vector3.Lerp(from, to, _factor); }
}

public class TweenColor : UITweener {}

public class TweenRotation : UITweener {}
