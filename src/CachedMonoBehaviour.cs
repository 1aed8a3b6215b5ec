using UnityEngine;

/// <summary>
/// A MonoBehaviour that looks its Rigidbody2D up once.
/// </summary>
public class CachedMonoBehaviour : MonoBehaviour {
	private Rigidbody2D _rigidbody2D;

	public Rigidbody2D rigidbody2D {
		get {
			if (_rigidbody2D == null) _rigidbody2D = GetComponent<Rigidbody2D>();
			return _rigidbody2D;
		}
	}
}
