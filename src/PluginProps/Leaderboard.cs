/*
 * Serializable record holding a leaderboard's identifier and its idAndroid value.
 */
namespace PluginProps
{
	[System.Serializable]
	public class Leaderboard
	{
		public string identifier;
		public string idAndroid;
	}
}
