using UnityEngine;

public class UILabelTranslation : MonoBehaviour {
	
	public bool translateMe = true;
	public bool upperCase = false;
	
	
	/// <summary>
	/// The font must be switched before the text is replaced with glyphs the bundled font may lack.
	/// </summary>
	public void Awake() {
		ChangeFont ();
		Translate ();
	}
	

	
	public void Translate() {
		if(GetComponent<UILabel>() != null && translateMe) {
			UILabel textmesh = GetComponent<UILabel>();
			if(textmesh != null) {
				string text = textmesh.text;
				textmesh.text = TextManager.GetText(text);
			}
			// Upper-casing is applied after translation, so it also affects the translated text.
			if(upperCase && textmesh != null) textmesh.text = textmesh.text.ToUpper();
		}
	}
	
	void ChangeFont(){
		UILabel testLabel = GetComponent<UILabel>();
		// Languages in this list are drawn with the system font from FontManager.
		if( TextManager.GetLang().Equals("ja") ||
			TextManager.GetLang().Equals("ko") || 
			TextManager.GetLang().Equals("tr") || 
			TextManager.GetLang().Equals("ru") ||
			TextManager.GetLang().Equals("zh-rcn") || 
			TextManager.GetLang().Equals("zh-rtw") || 
			TextManager.GetLang().Equals("th") ||
			TextManager.GetLang().Equals("vi")
		){
				testLabel.trueTypeFont = FontManager.Instance.SystemFont;
				testLabel.material = FontManager.Instance.SystemFont.material;
		}
	}

}
