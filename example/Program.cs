// The host: plays the engine's part for the game's scripts. It registers the scene builders, loads
// the menu, then reads one command a line, runs frames and prints the screen as text.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		// Makes the invariant culture the default one, so formatting that passes no culture, such
		// as the ToString("0.00") of track positions in Show, falls back to it.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		// The scene builders must be registered before LoadScene can find "Menu" by name.
		Scenes.Register();
		EngineHost.LoadScene("Menu");
		// Runs 1.5 seconds of frames before the first print, longer than the 0.3 second panel
		// slides set up in Scenes.Panel.
		EngineHost.Run(1.5f);
		Console.WriteLine(Show());
		string line;
		// The loop ends when the application quits, when input runs out (ReadLine returns null) or
		// on the word quit.
		while (!Application.isQuitting && (line = Console.ReadLine()) != null)
		{
			// Splits into at most two parts, the verb and everything after it, so "click
			// Button_Play" gives the verb "click" and the argument "Button_Play".
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "quit") break;
			string argument = words.Length > 1 ? words[1] : string.Empty;
			// Command returns null on success, and only then is the screen printed; otherwise its
			// message is printed in place of the screen.
			string error = Command(words[0], argument);
			if (error != null) Console.WriteLine(error);
			else Console.WriteLine(Show());
		}
		// Saves the stored preferences however the loop ended.
		PlayerPrefs.Save();
	}

	/// <summary>Runs one command and the frames after it; a message when it can't be done.</summary>
	public static string Command(string verb, string argument)
	{
		switch (verb)
		{
		case "click":
		case "toggle":
			// Both verbs send OnClick to the object found by name; GameObject.Find reaches only
			// active objects, so hidden ones give the "No visible" message.
			GameObject target = GameObject.Find(argument);
			if (target == null) return "No visible " + argument;
			// DontRequireReceiver lets an object with no OnClick handler pass without an error.
			target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
			break;
		case "back":
			EngineHost.PressKey(KeyCode.Escape);
			break;
		case "drag":
			if (MainMenuUIEventHandler.Instance == null) return "Nothing to drag";
			// The gesture starts on the chapter page and moves DX horizontally each frame; over
			// the 15 frames below, "drag -40" moves -600 in all.
			var gesture = new DragGesture { StartSelection = MainMenuUIEventHandler.Instance.chapter_page.gameObject,
				DeltaMove = new Vector2(float.Parse(argument, CultureInfo.InvariantCulture), 0) };
			for (int i = 0; i < 15; i++) { MainMenuUIEventHandler.Instance.OnDrag(gesture); EngineHost.Frame(); }
			break;
		case "wait":
			// Returns at once, so only the requested seconds run, without the extra second the
			// other commands get.
			EngineHost.Run(float.Parse(argument, CultureInfo.InvariantCulture));
			return null;
		case "pause":
			EngineHost.ApplicationPause(true);
			break;
		default:
			return "Commands: click NAME, toggle NAME, back, drag DX, wait SECONDS, pause, quit";
		}
		// Every other command that succeeds is followed by one second of frames, so tweens and
		// timers have moved on before Show prints.
		EngineHost.Run(1f);
		return null;
	}

	/// <summary>The screen as text: panels, buttons, labels and, in a level, the track.</summary>
	public static string Show()
	{
		// Only objects active in the hierarchy are described; inactive panels and templates stay
		// out of the text.
		var live = EngineHost.GameObjects.Where(g => g.activeInHierarchy).ToList();
		// Only objects with a TransitionWidget whose names start with Panel_ or Container_ count,
		// so the Side_ panels are never listed here.
		string text = "== panels: " + string.Join(", ", live.Where(g => g.GetComponent<TransitionWidget>() != null && (g.name.StartsWith("Panel_") || g.name.StartsWith("Container_"))).Select(g => g.name));
		text += "\n   buttons: " + string.Join(", ", live.Where(g => g.GetComponent<UIButton>() != null).Select(g => g.name));
		text += "\n   toggles: " + string.Join(", ", live.Select(g => g.GetComponent<UIToggle>()).Where(t => t != null).Select(t => t.name + "=" + (t.value ? "on" : "off")));
		foreach (GameObject g in live)
		{
			UILabel label = g.GetComponent<UILabel>();
			if (label != null && label.text.Length > 0) text += "\n   " + g.name + ": " + label.text.Replace("\n", " / ");
		}
		var picks = live.Select(g => g.GetComponent<LevelPickerStatus>()).Where(p => p != null).ToList();
		// The level label is the text after the first '#' in the picker's name, so "Pick#3" gives
		// "3"; the stars count is the index of the first active star plus one, so no active star
		// shows as 0*.
		if (picks.Count > 0) text += "\n   levels: " + string.Join(" ", picks.Select(p => p.name.Split('#')[1]
			+ (p.pyramid_locked.activeSelf ? ":locked" : ":" + (p.stars.FindIndex(s => s.activeSelf) + 1) + "*") + (p.ufo.activeSelf ? ":ufo" : "") + (p.selection.activeSelf ? ":selected" : "")));
		// The track line is printed only while a LevelLoad instance exists.
		if (LevelLoad.Instance != null)
		{
			Level level = LevelLoad.Instance.CurrentLevel;
			text += string.Format("\n   track: {0} balls [{1}]  lives {2}/{3}  stars {4}  score {5}", Spline.Instance.SplineElements.Count,
				string.Join(" ", Spline.Instance.SplineElements.Select(b => b.SplinePosition.ToString("0.00"))),
				level.Lives, level.GetMaximumLives(), level.GetNbStars(), Score.Instance.TotalScore);
		}
		// The first looping audio source stands for the music.
		AudioSource music = SoundManager.Instance.audioSourcesLoop[0];
		return text + "\n   music: " + (music.isPlaying ? music.clip.name : "none");
	}
}
