/// <summary>
/// Tells phones from tablets, so each gets its own banners.
/// </summary>
public static class PubChooser
{
	public enum DeviceType
	{
		PHONE,
		TABLET,
	}

	public static DeviceType getDeviceType()
	{
		return PluginScript.isTablet() ? DeviceType.TABLET : DeviceType.PHONE;
	}
}
