/*
 * Holds the connection settings for the B2B services and derives two values from them: the full
 * address of a service, taken from the live or the test base, and the oldest creation time a cache
 * record may have and still count as valid. The constructor fills in defaults: a 60-second
 * timeout, a cache lifetime of one day and the system default security protocol.
 */
using System;
using System.Net;
using ECommunicationServer.Certificates;

namespace ECommunicationServer.Configuration
{
	/// <summary>
	/// Nastavení přístupu ke službám B2B: adresy (ostré a testovací), certifikát, časový limit, platnost cache.
	/// </summary>
	[Serializable]
	public class ServerSettings
	{
		public const string DefaultB2BUrl = "https://prod.b2b.vzp.cz/B2BProxy/HttpProxy/";
		public const string DefaultB2BTestUrl = "https://tb2b.vzp.cz/B2BProxy/HttpProxy/";

		public ServerSettings()
		{
			B2BUrl = DefaultB2BUrl;
			B2BTestUrl = DefaultB2BTestUrl;
			B2BServicesTimeout = 60;
			CacheExpiration = 1;
			CacheExpirationUnits = TimeUnits.Days;
			SecurityProtocol = SecurityProtocolType.SystemDefault;
		}

		/// <summary>Základ adres služeb; služba je B2BUrl + její název (např. stavPojisteniB2B).</summary>
		public string B2BUrl { get; set; }
		public string B2BTestUrl { get; set; }
		public CertificateDescriptor AuthenticationCertificateInfo { get; set; }
		/// <summary>Sekundy.</summary>
		public int B2BServicesTimeout { get; set; }
		public int CacheExpiration { get; set; }
		public TimeUnits CacheExpirationUnits { get; set; }
		public SecurityProtocolType SecurityProtocol { get; set; }
		public bool ServerSupportsSecurityProtocol { get { return true; } }

		/// <summary>
		/// Joins base and service with exactly one slash, e.g. a base ending in "HttpProxy" plus
		/// "stavPojisteniB2B" gives "HttpProxy/stavPojisteniB2B".
		/// </summary>
		public string GetServiceUrl(string service, bool useTestUrls)
		{
			string b = useTestUrls ? B2BTestUrl : B2BUrl;
			return b.EndsWith("/") ? b + service : b + "/" + service;
		}

		/// <summary>Nejstarší okamžik vzniku záznamu cache, který ještě platí.</summary>
		public DateTime GetCacheMinCreated(DateTime now)
		{
			// Counts CacheExpiration units back from now; Days and any value outside the enum take
			// the default branch, so with defaults 1 and Days the result is now minus one day.
			switch (CacheExpirationUnits)
			{
				case TimeUnits.Minutes: return now.AddMinutes(-CacheExpiration);
				case TimeUnits.Hours: return now.AddHours(-CacheExpiration);
				case TimeUnits.Years: return now.AddYears(-CacheExpiration);
				default: return now.AddDays(-CacheExpiration);
			}
		}

		/// <summary>
		/// Shallow copy: AuthenticationCertificateInfo stays shared with the original.
		/// </summary>
		public ServerSettings Clone()
		{
			return (ServerSettings)MemberwiseClone();
		}
	}
}
