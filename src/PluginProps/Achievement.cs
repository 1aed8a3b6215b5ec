/*
 * Serializable record holding an achievement's identifier and its idAndroid value.
 */
namespace PluginProps
{
	[System.Serializable]
	public class Achievement
	{
		public string identifier;
		public string idAndroid;
	}
}
