using System.Text;

/// <summary>
/// Takes the progress of a cloud snapshot when it is further on than the local one.
/// </summary>
public class CloudManager {
	private static CloudManager _instance;
	public static CloudManager Instance {
		get {
			if (_instance == null) _instance = new CloudManager();
			return _instance;
		}
	}

	public void snapshotLoaded(byte[] p_data) {
		if (LOM.Progress.Read(Encoding.UTF8.GetString(p_data), Memory.Instance.LastLevelUnlocked)) {
			LOM.Progress.SavePlayerPrefs();
		}
	}
}
