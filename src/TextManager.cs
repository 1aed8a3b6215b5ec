/*
 * Localizes strings through static tables. The constructor picks a language code from the system
 * language, and for Chinese, Spanish and Portuguese also from the country code. The first access
 * to Instance creates a GameObject with this component, loads the English files, copies them into
 * the fallback table and then loads the chosen language. GetText looks a key up in the current
 * table, then in the fallback, and returns the key itself when neither has a non-empty value.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using AndroidPlugin;

public class TextManager : MonoBehaviour {
	static TextManager instance;
	static Hashtable textTable;
	static Hashtable defaultTextTable;
	static string _filename = string.Empty;
	public string lang = "en";
	
	/// <summary>
	/// Runs when the component is created and sets lang and the language file name that Instance
	/// loads.
	/// </summary>
	TextManager() {
		// By default, the language is set according to that of the OS
		
		string country=AndroidPlugin.Core.getCountry();
		switch(Application.systemLanguage)
		{
		case SystemLanguage.English:
			lang = "en";
			break;
		case SystemLanguage.French:
			lang = "fr";
			break;
		case SystemLanguage.German:
			lang = "de";
			break;
		case SystemLanguage.Chinese:
			// Chinese with country TW selects the traditional set; any other country selects the
			// simplified one.
			if(country.Equals("TW"))lang = "zh-rtw";
			else lang = "zh-rcn";
			break;
	    case SystemLanguage.ChineseTraditional:
            lang = "zh-rtw";
			break;
		case SystemLanguage.ChineseSimplified:
			lang = "zh-rcn";
			break;
		case SystemLanguage.Korean:
			lang = "ko";
			break;
		case SystemLanguage.Spanish:
			if(country.Equals("ES"))lang = "es";
			else lang = "es-r419";
			break;
		case SystemLanguage.Indonesian:
			lang = "id";
			break;
		case SystemLanguage.Italian:
			lang = "it";
			break;
		case SystemLanguage.Japanese:
			lang = "ja";
			break;
		case SystemLanguage.Dutch:
			lang = "nl";
			break;
		case SystemLanguage.Norwegian:
			lang = "no";
			break;
		case SystemLanguage.Polish:
			lang = "pl";
			break;
		case SystemLanguage.Portuguese:
			if(country.Equals("PT"))lang = "pt";
			else lang = "pt-br";
			break;
		case SystemLanguage.Russian:
			lang = "ru";
			break;
		case SystemLanguage.Swedish:
			lang = "sv";
			break;
		case SystemLanguage.Thai:
			lang = "th";
			break;
		case SystemLanguage.Turkish:
			lang = "tr";
			break;
		case SystemLanguage.Vietnamese:
			lang = "vi";
			break;
		default:
			lang = "en";
			break;
		}
		
	   _filename = "string-" + lang;
	}

	static TextManager Instance {
		get {
			if (instance == null) {
				GameObject obj = new GameObject("Default TextManager");
				// instance is assigned before the load calls, because each of them calls
				// GetInstance again and would otherwise recurse.
				instance = (TextManager)obj.AddComponent(typeof(TextManager));
				
				LoadLanguageDefault();
				
				if(defaultTextTable == null) {
					defaultTextTable = new Hashtable();
				}
				// Copies the English entries into the fallback table before textTable is cleared
				// for the chosen language.
				foreach(DictionaryEntry entry in textTable) {
					if(!defaultTextTable.Contains(entry.Key)) {
						defaultTextTable.Add(entry.Key, entry.Value);
					}
				}

				LoadLanguage(_filename);
				
			}
			return instance;
			
		}
	}
	
	// Singleton
	public static TextManager GetInstance() {
		return Instance;
	}

	public static string GetLang() {
		return Instance.lang;
	}

	public static bool LoadLanguage(string filename) {
		GetInstance();
		// A null name drops the table, after which GetText returns every key unchanged and skips
		// the fallback too.
		if(filename == null) {
			textTable = null;
			return false;
		}
		
		if(textTable == null) {
			textTable = new Hashtable();
		}
		textTable.Clear();
		loadLanguageFileIntoTextTable("Languages/" + filename);
		// Loaded second. Duplicate keys keep their first value, so the language file wins over the
		// common file.
		loadLanguageFileIntoTextTable("Languages/Common/common-" + GetLang());
		return true;
	}

	public static bool LoadLanguageDefault() {
		GetInstance();
		
		if(textTable == null) {
			textTable = new Hashtable();
		}
		textTable.Clear();
		loadLanguageFileIntoTextTable("Languages/string-en");
		loadLanguageFileIntoTextTable("Languages/Common/common-en");
		return true;
	}
	
	/// <summary>
	/// Parses a msgid/msgstr text file. A msgstr without a closing quote continues on following
	/// lines until a line ends in an unescaped quote. An entry is stored when a later line
	/// matches neither form.
	/// </summary>
	static void loadLanguageFileIntoTextTable(string fullpath) {
		TextAsset text = (TextAsset)Resources.Load(fullpath, typeof(TextAsset));
		// A missing file only logs an error and leaves the table as already filled.
		if(text == null) {
			Debug.LogError("[TextManager] " + fullpath + " file not found. Using default string-en instead");
			return;
		}
		
		// A blank line is added after the text, so the last entry is stored like the others.
		StringReader reader = new StringReader(text.text + "\n\n");
		
		string curId = null;
		string curText = null;
		
		string line;
		bool concatenate = false;
		while((line = reader.ReadLine()) != null) {
			if(!concatenate) {	
				// Continuation lines are not trimmed, so their spacing is kept.
				line = line.Trim();
			}
			if(line.StartsWith("msgid \"")) {
				// Drops the 7-character prefix and the closing quote: msgid "ok" yields ok.
				curId = line.Substring(7, line.Length - 8);
			}
			else if(line.StartsWith("msgstr \"")) {
				if(line.EndsWith("\"") && !line.EndsWith("\\\"")){
					curText = line.Substring(8, line.Length - 9);
					concatenate = false;
				} else {
					// With no closing quote, the rest of the line is kept and the following lines
					// are appended.
					curText = line.Substring(8, line.Length - 8);
					concatenate = true;
				}
			}
			else if(concatenate) {
				if(line.EndsWith("\"") && !line.EndsWith("\\\"")){						
					curText += line.Substring(0, line.Length -1);
					concatenate = false;
				} else {
					curText += line.Substring(0, line.Length);
					concatenate = true;
				}
			}
			else if(curId != null && curText != null) {
				concatenate = false;
				if(! textTable.Contains(curId)) {
					textTable.Add(curId, curText);
				} else {
					Debug.LogWarning("DUPLICATE KEY " + curId+". IGNORING SECOND VALUE");
				}
				curText = null;
				curId = null;
			}
		}
		reader.Close();	
	}

	public static string GetText(string key) {
		// Keys are stored with a literal backslash-n, so real newlines in the label text are
		// escaped for the lookup alone.
		string id = key != null ? key.Replace("\n", "\\n") : null;
		GetInstance();
		if(id != null && textTable != null) {
			if(textTable.ContainsKey(id)) {
				string value = (string)textTable[id];
				// An empty value counts as untranslated, so the key is returned.
				if(value.Length > 0) {
					key = value.Replace("\\n", "\n");
				}
			} else if((defaultTextTable != null) && defaultTextTable.ContainsKey(id)) {
				string value = (string)defaultTextTable[id];
				if(value.Length > 0) {
					key = value.Replace("\\n", "\n");
				}
			}
		}
		return key;
	}

}
