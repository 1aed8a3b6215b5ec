/*
 * Ad formats passed to Adskit.addAdView, numbered from zero in order.
 */
namespace PluginProps
{
	public enum AdType
	{
		BANNER,
		SMARTBANNER,
		INTERSTITIAL,
		VIDEO,
	}
}
