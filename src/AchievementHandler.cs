/// <summary>
/// Submits achievements by their identifier in PluginScript.listAchievements.
/// </summary>
public class AchievementHandler {
	private static AchievementHandler _instance;
	public static AchievementHandler Instance {
		get {
			if (_instance == null) _instance = new AchievementHandler();
			return _instance;
		}
	}

	public void PushEvent(string p_name) {
		PushEvent(p_name, 100);
	}

	/// <summary>
	/// An identifier not in the list submits nothing.
	/// </summary>
	public void PushEvent(string p_name, int p_percent) {
		int index = PluginScript.Instance.listAchievements.FindIndex(a => a.identifier == p_name);
		if (index >= 0) PluginScript.Instance.submitAchievement(index, p_percent);
	}
}
