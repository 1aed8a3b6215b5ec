using UnityEngine;

/// <summary>
/// Opens the DialogBox as the ask-for-rate box and calls back once it has closed. The scene routes
/// the box's buttons to OnYes, OnNo and OnNeverAsk. Must sit outside the box, which is
/// deactivated when it closes.
/// </summary>
public class DialogBoxDemoControlScript : MonoBehaviour {
	public delegate void EndDelegate();

	public DialogBox dialogBox;

	private EndDelegate _end;

	/// <summary>
	/// Once the player said never, the box is not offered again and p_end is called at once.
	/// </summary>
	public void OpenDialogBox(EndDelegate p_end) {
		if (!dialogBox.isFirstAskForRate) {
			p_end();
			return;
		}
		_end = p_end;
		dialogBox.type = DialogBox.DialogType.TYPE_ASK4RATE;
		dialogBox.titleText = TextManager.GetText("res_ask4rate_title");
		dialogBox.setPromptTexts(TextManager.GetText("res_ask4rate_yes"), TextManager.GetText("res_ask4rate_no"));
		dialogBox.noAskText = TextManager.GetText("res_ask4rate_never");
		dialogBox.open();
		// Set once open has woken the box, as DialogBox advises.
		dialogBox.contentText = TextManager.GetText("res_ask4rate_text");
	}

	public void Update() {
		if (_end != null && !dialogBox.isVisible() && dialogBox.isFinished()) {
			EndDelegate end = _end;
			_end = null;
			end();
		}
	}

	public void OnYes() {
		PluginScript.Instance.rate();
		dialogBox.close();
	}

	public void OnNo() {
		dialogBox.close();
	}

	public void OnNeverAsk() {
		dialogBox.isFirstAskForRate = false;
		dialogBox.close();
	}
}
