// Stand-in for the native Android plugin: each call prints one line; sign-in, snapshots and ad slots are kept in memory, and no purchase is ever made.
using System;
using System.Collections.Generic;
using System.IO;

namespace AndroidPlugin
{
	public static class Core {
		internal static EventHandler _handler;

		internal static void Log(string p_text) { Console.WriteLine("[AndroidPlugin] " + p_text); }

		/// <summary>A restart: no handler, signed out, no ad slot.</summary>
		public static void Reset() {
			_handler = null;
			GameServices._signedIn = false;
			Adskit._slots.Clear();
			Adskit.Showing = -1;
		}

		public static void Initialize(EventHandler p_handler) {
			Log("Core.Initialize");
			_handler = p_handler;
		}

		public static bool IsAmazon() {
			Log("Core.IsAmazon");
			return false;
		}

		/// <summary>The country of LANG, e.g. "FR" for fr_FR.UTF-8; empty when none.</summary>
		public static string getCountry() {
			string[] parts = (Environment.GetEnvironmentVariable("LANG") ?? string.Empty).Split('.', '@')[0].Split('_');
			string country = parts.Length > 1 ? parts[1] : string.Empty;
			Log("Core.getCountry " + country);
			return country;
		}

		public static bool HasFacebookApp() {
			Log("Core.HasFacebookApp");
			return false;
		}

		public static void share(string p_msg, string p_subject, string p_title, string p_url) { Log("Core.share " + p_subject + " | " + p_title + " | " + p_msg + " | " + p_url); }
		public static void showBrowser(string p_url) { Log("Core.showBrowser " + p_url); }
		public static void showGooglePlayGamePage() { Log("Core.showGooglePlayGamePage"); }

		public static string getPackageName() {
			Log("Core.getPackageName");
			return "com.example.marbles";
		}
	}

	public static class GameServices {
		internal static bool _signedIn;

		public static bool isSignedIn() {
			Log("GameServices.isSignedIn " + _signedIn);
			return _signedIn;
		}

		public static void signIn() {
			Log("GameServices.signIn");
			_signedIn = true;
			Core._handler.GameServices_onSignInSucceeded();
		}

		public static void signOut() {
			Log("GameServices.signOut");
			_signedIn = false;
		}

		static void Log(string p_text) { Core.Log(p_text); }

		public static class Achievements {
			public class Achievement {}

			public static void show() { Log("GameServices.Achievements.show"); }
			public static void unlock(string p_id) { Log("GameServices.Achievements.unlock " + p_id); }
			public static void increment(string p_id, int p_steps) { Log("GameServices.Achievements.increment " + p_id + " " + p_steps); }
		}

		public static class Leaderboards {
			public static void showAll() { Log("GameServices.Leaderboards.showAll"); }
			public static void submitScore(string p_id, long p_score) { Log("GameServices.Leaderboards.submitScore " + p_id + " " + p_score); }
		}

		public static class Snapshots {
			/// <summary>Answers with the bytes of the file p_name in ANDROIDPLUGIN_DIR; none when there is no such file.</summary>
			public static void open(string p_name) {
				Log("GameServices.Snapshots.open " + p_name);
				string dir = Environment.GetEnvironmentVariable("ANDROIDPLUGIN_DIR");
				string file = string.IsNullOrEmpty(dir) ? null : Path.Combine(dir, p_name);
				Core._handler.GameServices_onSnapshotLoaded(file != null && File.Exists(file) ? File.ReadAllBytes(file) : new byte[0]);
			}
		}

		public static class AppState {
			public static void load(int p_slot) { Log("GameServices.AppState.load " + p_slot); }
			public static void updateImmediate(int p_slot, byte[] p_data) { Log("GameServices.AppState.updateImmediate " + p_slot + " " + p_data.Length + " bytes"); }
		}
	}

	/// <summary>Billing that never charges: nothing is bought, nothing was bought.</summary>
	public static class Inapp {
		public class ProductDetails {}
		public class PurchaseDetails {}

		public static void purchaseItem(string p_id, string p_payload) { Core.Log("Inapp.purchaseItem " + p_id + " " + p_payload + " (not bought)"); }

		public static void loadPurchaseDetails() {
			Core.Log("Inapp.loadPurchaseDetails");
			Core._handler.Inapp_onPurchaseDetails(new List<PurchaseDetails>());
		}
	}

	public static class Adskit {
		internal static readonly List<string> _slots = new List<string>();

		/// <summary>The keys of the ad views, in the order they were added.</summary>
		public static IReadOnlyList<string> Slots { get { return _slots; } }
		/// <summary>The slot shown, -1 when none.</summary>
		public static int Showing { get; internal set; } = -1;

		public static void addAdView(string p_key, PluginProps.AdProvider p_provider, PluginProps.AdType p_type, PluginProps.AdPos p_pos) {
			Core.Log("Adskit.addAdView " + p_key + " " + p_provider + " " + p_type + " " + p_pos);
			_slots.Add(p_key);
		}

		public static void setKeywords(int p_slot, string[] p_keywords) { Core.Log("Adskit.setKeywords " + p_slot + " " + string.Join(", ", p_keywords)); }

		public static void showAds(int p_slot) {
			Core.Log("Adskit.showAds " + p_slot + (Known(p_slot) ? string.Empty : ": no such slot"));
			if (Known(p_slot)) Showing = p_slot;
		}

		public static void hideAds(int p_slot) {
			Core.Log("Adskit.hideAds " + p_slot + (Known(p_slot) ? string.Empty : ": no such slot"));
			if (Showing == p_slot) Showing = -1;
		}

		static bool Known(int p_slot) { return p_slot >= 0 && p_slot < _slots.Count; }
	}

	public static class Mmusia {
		public static void showMoreGames() { Core.Log("Mmusia.showMoreGames"); }
		public static void showOtherGames() { Core.Log("Mmusia.showOtherGames"); }
		public static void showNews() { Core.Log("Mmusia.showNews"); }
		public static void startAsk4Rate() { Core.Log("Mmusia.startAsk4Rate"); }
		public static void showAsk4Rate() { Core.Log("Mmusia.showAsk4Rate"); }
	}

	public static class Analytics {
		public static void trackAndDispatch(string p_track) { Core.Log("Analytics.trackAndDispatch " + p_track); }
	}
}
