namespace PluginProps
{
	/// <summary>
	/// An x and a y position OR-ed into one value, so each takes its own bit.
	/// </summary>
	[System.Flags]
	public enum AdPos
	{
		LEFT = 1,
		CENTER_X = 2,
		RIGHT = 4,
		TOP = 8,
		CENTER_Y = 16,
		BOTTOM = 32,
	}
}
