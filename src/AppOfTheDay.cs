using UnityEngine;

/// <summary>
/// The menu's app-of-the-day button: hidden (transparent, not clickable but still active, so
/// GameObject.Find reaches it) until the plugin reports an app.
/// </summary>
public class AppOfTheDay : MonoBehaviour {
	public void Awake() {
		Show(false);
	}

	public void AppOfTheDayReady(string p_key) {
		Show(true);
	}

	private void Show(bool p_show) {
		GetComponent<UIWidget>().alpha = p_show ? 1f : 0f;
		GetComponent<UIButton>().isEnabled = p_show;
	}
}
