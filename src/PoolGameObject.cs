using UnityEngine;
using System;
using System.Timers;
using System.Xml.Serialization;
using Random = UnityEngine.Random;

/// <summary>
/// Pooled object whose lifetime is toggled by Initialize and Dispose instead of being created and
/// destroyed; an optional time to live disposes it automatically.
/// </summary>
public class PoolGameObject : CachedMonoBehaviour {
	public bool Disposed {get; private set;}                                                                        // Is pool GameObject disposed
	private static Vector3 OOB = new Vector3 (1000, 1000, 0);                                                       // Out of bound position
	private EventTimer _timer_ttl;                                                                                  // EventTimer for Time To Live cooldown system
	public float time_to_live = -1;                                                                                 // Float for Time To Live attribute, set to -1 to disable TTL system


	/*=============================================
	=            Object Initialization            =
	=============================================*/

	public virtual void Initialize() {
		Disposed = false;
		gameObject.SetActive (true);
		if (time_to_live > 0) {
			if (_timer_ttl == null) {
				// The timer is created once on first use and reused on later initializations, so
				// repeated pooling does not stack timers.
				_timer_ttl = EventTimer.CreateTimer(time_to_live, 0, true, false, Dispose);
			} else {
				_timer_ttl.Restart();
				// Dispose unsubscribes itself from the timer end, so it has to be subscribed again
				// after every restart.
				_timer_ttl.SubscribeEnd(Dispose);
			}
		}
	}

	/*------------  End of Object Initialization  -------------*/




	/*===================================
	=            Object Diposal            =
	===================================*/

	public virtual void Dispose() {
		Disposed = true;
		gameObject.SetActive (false);
		// Parking the object far away keeps a disabled instance from overlapping anything at its
		// last position.
		transform.position = OOB;
		if (_timer_ttl != null) {
			_timer_ttl.UnsubscribeEnd (Dispose);
		}
	}

	/*-----  End of Object Diposal  ------*/

}
