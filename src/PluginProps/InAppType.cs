namespace PluginProps
{
	/// <summary>
	/// Parsed from the number before the '/' of a plugin product id.
	/// </summary>
	public enum InAppType
	{
		CONSUMABLE = 0,
		NON_CONSUMABLE = 1,
		SUBSCRIPTION = 2,
	}
}
