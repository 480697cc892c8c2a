/*
 * Asks a remote SOAP service over raw HTTP whether the database has been migrated to Postgres, and
 * returns a plain bool. IsDatabasemigratedToPostgres builds a POST request. It picks the proxy
 * from the "proxy" app setting, adds percent-encoded identity headers taken from the given
 * ILoginInfoClientSide, and sends a body copied from an embedded XML resource. It then reads the
 * SOAP reply with XPath. Any exception along the way is swallowed and yields false, so a failed
 * call and a negative answer look the same to callers.
 */
using ECommunicationServerService.service;
using System;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Xml;

namespace ECommunicationServerSQLitePersistor
{
	public class MsqlSupport
	{
		/// <summary>
		/// Returns true only when both checked reply nodes carry the expected values; every other
		/// outcome, thrown or not, returns false.
		/// </summary>
		public static bool IsDatabasemigratedToPostgres(string restUrl, ILoginInfoClientSide parent)
		{
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+IsDatabasemigratedToPostgres|{DateTime.Now:o}|{restUrl}");

			// Stays false unless the reply check below passes.
			bool isMigrated = false;
			try
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(restUrl);

				string proxyType = ConfigurationManager.AppSettings["proxy"];

				// The setting maps as follows: missing, blank or "0" means no proxy, "2" means a
				// fixed loopback proxy, and any other value such as "1" means the system default
				// proxy.
				if (String.IsNullOrWhiteSpace(proxyType) || "0".Equals(proxyType))
				{
					request.Proxy = null;
				}
				else if ("2".Equals(proxyType))
				{
					request.Proxy = new WebProxy("127.0.0.1", 8888);
				}
				else
				{
					request.Proxy = WebRequest.DefaultWebProxy;
				}

				request.Method = "POST";
				request.Headers.Add("SOAPAction", "http://cz.valvivex.com/IMSQLWcfInterface/NetDo");

				// The numeric user id is formatted with the invariant culture, so the header text
				// does not depend on the machine's regional settings.
				string usr = parent.AisUserId.ToString(CultureInfo.InvariantCulture);
				WebHeaderCollection headers = request.Headers;
				headersAddSafe(headers, "X-VALVIVEX-USERID", usr);
				headersAddSafe(headers, "X-VALVIVEX-AUTHUSERID", parent.AisAuthUserId);
				headersAddSafe(headers, "X-VALVIVEX-CLIENTID", parent.ClientId);
				headersAddSafe(headers, "X-VALVIVEX-COMPNAME", parent.CompName);
				headersAddSafe(headers, "X-VALVIVEX-G2EXTENDEDINFO", parent.G2ExtendedInfo);
				headersAddSafe(headers, "X-VALVIVEX-CLIENTVER", parent.ClientVer);
				// Each request gets a fresh random GUID, which GuidEncoder turns into a
				// 22-character string.
				headersAddSafe(headers, "X-VALVIVEX-CON", GuidEncoder.Encode(Guid.NewGuid()));

				//dle specifikace muze info chybet
				string aisType = parent.GetType()?.GetProperty("AisType")?.GetValue(parent)?.ToString();
				// The property is looked up on the runtime type, not the interface, so an
				// implementation without AisType gives null here.
				headersAddSafe(headers, "X-VALVIVEX-AISTYPE", aisType);

				//dle specifikace muze info chybet
				string aisUrl = parent.GetType()?.GetProperty("AisUrl")?.GetValue(parent)?.ToString();
				headersAddSafe(headers, "X-VALVIVEX-AISURL", aisUrl);

				request.ContentType = "text/xml; charset=utf-8";
				using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("ECommunicationSQLitePersistor.Requests.IsImportedRequest.xml"))
				{
					// ContentLength must be set before GetRequestStream is called, so it is taken
					// from the resource stream's length first.
					request.ContentLength = stream.Length;
					using (Stream dataStream = request.GetRequestStream())
					{
						stream.CopyTo(dataStream);
					}
				}

				// Get the response.
				using (WebResponse response = request.GetResponse())
				{
					Stream dataStream = response.GetResponseStream();

					if (dataStream != null)
					{
						// With XmlResolver set to null, loading the reply fetches no external DTDs
						// or entities.
						XmlDocument doc = new XmlDocument { XmlResolver = null };
						doc.Load(dataStream);

						XmlNamespaceManager nsManager = new XmlNamespaceManager(doc.NameTable);
						nsManager.AddNamespace("s", "http://schemas.xmlsoap.org/soap/envelope/");
						nsManager.AddNamespace("valvivex", "http://cz.valvivex.com/");
						nsManager.AddNamespace("a", "http://schemas.microsoft.com/2003/10/Serialization/Arrays");

						doc.SelectSingleNode("/*", nsManager);
						doc.SelectSingleNode("/s:Envelope", nsManager);
						doc.SelectSingleNode("/s:Envelope/s:Body", nsManager);
						doc.SelectSingleNode("/s:Envelope/s:Body/valvivex:NetDoResponse", nsManager);

						// Holds the service's own success flag from the reply.
						XmlElement netDoResult = doc.SelectSingleNode("/s:Envelope/s:Body/valvivex:NetDoResponse/valvivex:NetDoResult", nsManager) as XmlElement;
						// XPath indexes are 1-based, so anyType[2] is the second item of the v5
						// array in the reply.
						XmlElement serviceCallResult = doc.SelectSingleNode("/s:Envelope/s:Body/valvivex:NetDoResponse/valvivex:v5/a:anyType[2]", nsManager) as XmlElement;

						// Both texts are trimmed and compared exactly, so "True" or " 1 " after
						// trimming differ: the first fails, the second passes.
						if (netDoResult != null &&
							serviceCallResult != null &&
							netDoResult.InnerText != null &&
							serviceCallResult.InnerText != null &&
							"true".Equals(netDoResult.InnerText.Trim()) &&
							"1".Equals(serviceCallResult.InnerText.Trim())
							)
						{
							isMigrated = true;
						}
					}
				}
			}
			catch (Exception e)
			{
				// Network, HTTP-status, resource and XML errors all end here and are traced rather
				// than rethrown.
				isMigrated = false;
				Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-IsDatabasemigratedToPostgres.EX|{DateTime.Now:o}|{e}");
			}

			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-IsDatabasemigratedToPostgres|{DateTime.Now:o}|{isMigrated}");

			return isMigrated;
		}

		private static void headersAddSafe(WebHeaderCollection prop, string headerName, string headerValue)
		{
			// Values are percent-encoded with Uri.EscapeDataString, so "a b" is sent as "a%20b"; a
			// null value stays null.
			string headerValueEncoded = (headerValue != null) ? Uri.EscapeDataString(headerValue) : null;
			prop.Add(headerName, headerValueEncoded);
		}

		/// <summary>
		/// The switch is named "msqlsupport" and defaults to enabled ("1") unless app configuration
		/// overrides it.
		/// </summary>
		private static BooleanSwitch ssIntf = new BooleanSwitch("msqlsupport", $"Protokoluje rozhranni {typeof(MsqlSupport)}", "1");
	}
}
