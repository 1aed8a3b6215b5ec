/*
 * Time units from minute up to year, numbered from zero.
 */
namespace PluginProps
{
	public enum CalendarUnit
	{
		MINUTE,
		HOUR,
		DAY,
		WEEK,
		MONTH,
		YEAR,
	}
}
