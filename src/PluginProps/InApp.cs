/*
 * Serializable record of a product's identifier and its price, kept as text.
 */
namespace PluginProps
{
	[System.Serializable]
	public class InApp
	{
		public string identifier;
		public string price;
	}
}
