/*
 * Checks language detection from the system language and LANG, plus font choice, text lookup and
 * UILabelTranslation. LANG is saved when the test class is built and put back in finally blocks,
 * because tests change it.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TextTest : GameTest
{
	readonly string _lang = Environment.GetEnvironmentVariable("LANG");

	static UILabel Label(string p_name)
	{
		// Finds a scene object by name and returns its UILabel.
		return GameObject.Find(p_name).GetComponent<UILabel>();
	}

	static string Lang(SystemLanguage p_language, string p_env)
	{
		// Restarts, sets the system language and LANG, then returns the code TextManager picks
		// from them.
		Restart();
		Application.systemLanguage = p_language;
		Environment.SetEnvironmentVariable("LANG", p_env);
		return TextManager.GetLang();
	}

	[Fact]
	public void TaiwanChineseFallsBackToEnglishInTheSystemFontWithTipsAndUpperCase()
	{
		try {
			Application.systemLanguage = SystemLanguage.Chinese;
			Environment.SetEnvironmentVariable("LANG", "zh_TW.UTF-8");
			// seed 1 draws a tip other than the scene's res_tip_01
			UnityEngine.Random.InitState(1);
			Start();
			// The code keeps the Taiwan region, yet the title shows the English text drawn in the
			// system font.
			Assert.Equal("zh-rtw", TextManager.GetLang());
			Assert.Equal("Marble Shooter", Label("Label_Title").text);
			Assert.Same(FontManager.Instance.SystemFont, Label("Label_Title").trueTypeFont);
			// Range(2, 8) yields 2 to 9, so the tip must be one of res_tip_02 to res_tip_09.
			Assert.Contains(Label("Label_Tip").text, Enumerable.Range(2, 8).Select(i => TextManager.GetText("res_tip_0" + i)));

			// The object stays inactive until the translation component is set to upper case.
			// Activation then translates res_play and upper-cases the result.
			var go = new GameObject("Label_Upper");
			go.SetActive(false);
			UILabel label = go.AddComponent<UILabel>();
			label.text = "res_play";
			go.AddComponent<UILabelTranslation>().upperCase = true;
			go.SetActive(true);
			Assert.Equal("PLAY", label.text);
		} finally {
			Environment.SetEnvironmentVariable("LANG", _lang);
		}
	}

	[Fact]
	public void TheCountryPicksTheRegionalVariant()
	{
		try {
			// The country part of LANG picks the variant: Mexico gives es-r419 and Brazil gives
			// pt-br, while Spain and Portugal give the plain code.
			Assert.Equal("zh-rcn", Lang(SystemLanguage.Chinese, "zh_CN.UTF-8"));
			Assert.Equal("es", Lang(SystemLanguage.Spanish, "es_ES.UTF-8"));
			Assert.Equal("es-r419", Lang(SystemLanguage.Spanish, "es_MX.UTF-8"));
			Assert.Equal("pt", Lang(SystemLanguage.Portuguese, "pt_PT.UTF-8"));
			Assert.Equal("pt-br", Lang(SystemLanguage.Portuguese, "pt_BR.UTF-8"));
		} finally {
			Environment.SetEnvironmentVariable("LANG", _lang);
		}
	}

	[Fact]
	public void OtherLanguagesKeepTheBundledFont()
	{
		Start();
		// With the default language, the title keeps its bundled font, so trueTypeFont stays null.
		Assert.Null(Label("Label_Title").trueTypeFont);
	}

	[Fact]
	public void TheParserJoinsContinuedLinesKeepsTheFirstDuplicateAndFallsBack()
	{
		Application.systemLanguage = SystemLanguage.French;
		Assert.Equal("fr", TextManager.GetLang());
		Assert.Equal("Réglages", TextManager.GetText("res_settings"));
		// This French text is expected to come from a line joined with the line that continues it.
		Assert.Equal("Marble Shooter par Nix %1s", TextManager.GetText("res_about"));
		// The quit question has no French text, so the English one is returned.
		Assert.Equal("Do you really want to quit?", TextManager.GetText("res_quit_question"));
		// An empty translation gives the key, not the English text.
		Assert.Equal("res_locked", TextManager.GetText("res_locked"));
	}
}
