/*
 * Shows and hides this object by playing its UITweener forward or in reverse and toggling its
 * child colliders, and deactivates it in CommitTransition after a leave. SetEnabled(false) turns
 * all three calls into no-ops.
 */
using UnityEngine;

public class TransitionWidget:MonoBehaviour {
	private UITweener _tween;
	private bool _going_in;
	private Collider[] _colliders;
	private bool _enabled = true;

	public void Awake() {
		_enabled = true;
		_tween = GetComponent<UITweener>();
        // Colliders are collected once here, so child colliders added later are not toggled.
        _colliders = GetComponentsInChildren<Collider>();
	}

	public void ComeIn() {
		if ( _enabled ) {
			_going_in = true;
			gameObject.SetActive( _going_in );
			_tween.PlayForward();

            for (int i = 0; i < _colliders.Length; ++i) {
                _colliders[i].enabled = true;
            }
        }
	}

	public void Leave() {
		if ( _enabled ) {
			_going_in = false;
			_tween.PlayReverse();

            for (int i = 0; i < _colliders.Length; ++i) {
                _colliders[i].enabled = false;
            }
        }
	}

	public void CommitTransition() {
		// Deactivates only when the last call was Leave, so a ComeIn before this keeps the object
		// shown; since _going_in starts false, calling this before any ComeIn also deactivates.
		if ( _enabled && !_going_in ) {
			gameObject.SetActive( _going_in );
		}
	}

	public void SetEnabled( bool p_enabled ) {
		_enabled = p_enabled;
	}
}
