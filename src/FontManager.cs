using UnityEngine;

/// <summary>
/// Holds the system font that labels use for languages the bundled font lacks; kept across scenes.
/// </summary>
public class FontManager : MonoBehaviour {
	public Font SystemFont;

	private static FontManager _instance;
	public static FontManager Instance { get { return _instance; } }

	public void Awake() {
		if (_instance != null && _instance != this) {
			Destroy(gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}
}
