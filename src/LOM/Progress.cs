using System;
using UnityEngine;

namespace LOM
{
	/// <summary>
	/// Saves Memory into PlayerPrefs. The progress is kept as one text, "last highscore stars...",
	/// the same form a cloud snapshot holds.
	/// </summary>
	public static class Progress {
		private const string KEY_PROGRESS = "progress";
		private const string KEY_MUSIC = "music";
		private const string KEY_SFX = "sfx";

		public static void SavePlayerPrefs() {
			Memory memory = Memory.Instance;
			PlayerPrefs.SetString(KEY_PROGRESS, Write());
			PlayerPrefs.SetInt(KEY_MUSIC, memory.MusicEnabled ? 1 : 0);
			PlayerPrefs.SetInt(KEY_SFX, memory.SfxEnabled ? 1 : 0);
			PlayerPrefs.Save();
		}

		public static void LoadPlayerPrefs() {
			Memory memory = Memory.Instance;
			memory.MusicEnabled = PlayerPrefs.GetInt(KEY_MUSIC, 1) == 1;
			memory.SfxEnabled = PlayerPrefs.GetInt(KEY_SFX, 1) == 1;
			Read(PlayerPrefs.GetString(KEY_PROGRESS), -1);
		}

		public static string Write() {
			Memory memory = Memory.Instance;
			return memory.LastLevelUnlocked + " " + memory.HighScore + " " + string.Join(" ", memory.Stars);
		}

		/// <summary>
		/// Puts the progress of p_text into Memory when its last unlocked level is above
		/// p_last_level; an empty text changes nothing.
		/// </summary>
		public static bool Read(string p_text, int p_last_level) {
			string[] values = p_text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (values.Length == 0 || int.Parse(values[0]) <= p_last_level) return false;

			Memory memory = Memory.Instance;
			memory.LastLevelUnlocked = int.Parse(values[0]);
			memory.HighScore = int.Parse(values[1]);
			for (int i = 2; i < values.Length; ++i) {
				memory.Stars[i - 2] = int.Parse(values[i]);
			}
			return true;
		}
	}
}
