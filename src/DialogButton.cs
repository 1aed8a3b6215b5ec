using UnityEngine;

/// <summary>
/// A button of the DialogBox: its label and whether it takes clicks.
/// </summary>
public class DialogButton : MonoBehaviour {
	public UILabel label;

	public void setLabel(string p_text) {
		label.text = p_text;
	}

	public void setActivated(bool p_active) {
		GetComponent<UIButton>().isEnabled = p_active;
	}
}
