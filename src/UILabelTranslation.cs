/*
 * On Awake, switches the UILabel to the system font for several languages, then replaces its text
 * with the translation of that text, upper-cased if requested.
 */
using UnityEngine;

public class UILabelTranslation : MonoBehaviour {
	
	public bool translateMe = true;
	public bool upperCase = false;
	
	
	public void Awake() {
		ChangeFont ();
		Translate ();
	}
	

	
	public void Translate() {
		if(GetComponent<UILabel>() != null && translateMe) {
			UILabel label = GetComponent<UILabel>();
			if(label != null) {
				// The label's text is the key, so a second Translate looks up the already
				// translated text; unknown keys come back unchanged.
				label.text = TextManager.GetText(label.text);
			}
			if(upperCase && label != null) label.text = label.text.ToUpper();
		}
	}
	
	void ChangeFont(){
		UILabel label = GetComponent<UILabel>();
		if( TextManager.GetLang().Equals("ja") ||
			TextManager.GetLang().Equals("ko") || 
			TextManager.GetLang().Equals("tr") || 
			TextManager.GetLang().Equals("ru") ||
			TextManager.GetLang().Equals("zh-rcn") || 
			TextManager.GetLang().Equals("zh-rtw") || 
			TextManager.GetLang().Equals("th") ||
			TextManager.GetLang().Equals("vi")
		){
				label.trueTypeFont = FontManager.Instance.SystemFont;
				label.material = FontManager.Instance.SystemFont.material;
		}
	}

}
