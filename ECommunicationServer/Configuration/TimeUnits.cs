/*
 * Units for the cache lifetime counted back in ServerSettings.GetCacheMinCreated.
 */
namespace ECommunicationServer.Configuration
{
	public enum TimeUnits
	{
		Minutes,
		Hours,
		Days,
		Years
	}
}
