/*
 * Sends B2B insurance queries either directly to the service as SOAP over HTTP or through a
 * gateway WCF host, and caches answers in a persistor shared by the whole process. Each public
 * Process_ method builds a cache key and passes its request to the generic Process. In gateway
 * mode Process forwards the gateway lambda to CallGateway. Otherwise it resolves settings, looks
 * for a cached answer valid for the date, calls Call on a miss and then saves the answer.
 * CreateRequest supplies the TLS protocol, timeout and client certificate for both Call and Test.
 * Settings, authorization and cache history follow the same split between gateway and local
 * handling.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ECommunicationServer.Auth;
using ECommunicationServer.Cache;
using ECommunicationServer.Configuration;
using ECommunicationServer.Persistence;
using ECommunicationServer.Portal.Hosts;
using ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference;
using ECommunicationServer.Services.OvereniPoskytnutePeceWebReference;
using ECommunicationServer.Services.RegistracePojistenceWebReference;
using ECommunicationServer.Services.StavPojisteniWebReference;
using ECommunicationServer.Services.StavSmlouvyWebReference;
using ECommunicationServer.Services.WebReferences;
using ECommunicationServer.Tasks;

namespace ECommunicationServer
{
	/// <summary>
	/// Klient služeb B2B eKontroly: pošle dotaz SOAP na adresu služby podle ServerSettings (s certifikátem klienta)
	/// a odpověď uloží do cache v LocalPersistor, je-li nastaven; platnou odpověď z cache vrací bez volání služby.
	/// V režimu brány (UseGateway) se ptá serveru 001 (IWcfHost na WcfHost.svc), který se ptá VZP a ukládá do své cache.
	/// </summary>
	public class ClientContext
	{
		/// <summary>
		/// SOAP 1.1 envelope namespace, used both to build the request and to find Body and Fault
		/// in the answer.
		/// </summary>
		private const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";

		/// <summary>Úložiště cache všech kontextů procesu (klient eKontroly i server 001).</summary>
		public static IEKontrolPersistor LocalPersistor { get; set; }

		public ClientContext(ClientCommunicationSettings communicationSettings)
		{
			// Null settings become defaults; Computer starts as this machine's name and can be
			// overwritten.
			CommunicationSettings = communicationSettings ?? new ClientCommunicationSettings();
			Computer = Environment.MachineName;
		}

		public ClientCommunicationSettings CommunicationSettings { get; private set; }
		public bool UsesTestUrls { get; set; }
		public string Employee { get; set; }
		public string User { get; set; }
		public string Computer { get; set; }
		/// <summary>Server VALVIVEX z nastavení modulu: brána, je-li GatewayIsValvivexServer.</summary>
		public string ValvivexServerName { get; set; }
		/// <summary>AIS, za který se brána ptá (hlavičky X-VALVIVEX-AISTYPE/AISURL, podle nichž server najde jeho databázi).</summary>
		public string AisType { get; set; }
		public string AisUrl { get; set; }

		public stavPojisteniB2BOdpoved Process_stavPojisteniB2B(stavPojisteniB2B request, ServerSettings settings, bool bypassCacheSearch)
		{
			// The cache key is the insurance number and the validity date is kDatu; the gateway
			// gets separate fields and the wrapped answer is unwrapped through Inner.
			return Process<stavPojisteniB2B, stavPojisteniB2BOdpoved>(RecordType.B2BStavPojisteni, "stavPojisteniB2B", request.cisloPojistence, request.kDatu, request, settings, bypassCacheSearch,
				(host, context) => host.Process_stavPojisteniB2B(context, request.cisloPojistence, request.prijmeni, new WcfDate(request.kDatu), settings, bypassCacheSearch).Inner);
		}

		public stavSmlouvyICPICPPB2BOdpoved Process_stavSmlouvyICPICPPB2B(stavSmlouvyICPICPPB2BZadost request, ServerSettings settings, bool bypassCacheSearch)
		{
			return Process<stavSmlouvyICPICPPB2BZadost, stavSmlouvyICPICPPB2BOdpoved>(RecordType.B2BStavSmlouvy, "stavSmlouvyICPICPPB2B", request.ICP_ICPP.ToString(), request.kDatu, request, settings, bypassCacheSearch,
				(host, context) => host.Process_stavSmlouvyICPICPPB2B(context, request.ICP_ICPP, new WcfDate(request.kDatu), settings, bypassCacheSearch).Inner);
		}

		public kapitacniRegistraceResponse Process_InfoRegPojKeKapitaciB2B(kapitacniRegistrace request, ServerSettings settings, bool bypassCacheSearch)
		{
			return Process<kapitacniRegistrace, kapitacniRegistraceResponse>(RecordType.B2BPojKeKapitaciRegistrace, "infoRegPojKeKapitaciB2B", request.cisloPojistence, request.kDatu, request, settings, bypassCacheSearch,
				(host, context) => host.Process_InfoRegPojKeKapitaciB2B(context, request.cisloPojistence, new WcfDate(request.kDatu), settings, bypassCacheSearch).Inner);
		}

		public registracePojistenceResponse Process_RegistracePojistencePZSB2B(registracePojistenceTyp request, ServerSettings settings, bool bypassCacheSearch)
		{
			// The key joins the insurance number with each specialty's ToString, for example
			// "123|A,B", or "123|" when the list is null; the same specialties in another order
			// give a different key.
			string key = request.cisloPojistence + "|" + String.Join(",", (request.seznamOdbornosti ?? new registracePojistenceTypKodOdbornosti[0]).Select(o => o.ToString()));
			return Process<registracePojistenceTyp, registracePojistenceResponse>(RecordType.B2BRegistracePojistence, "registracePojistencePZSB2B", key, request.kDatu, request, settings, bypassCacheSearch,
				(host, context) => host.Process_RegistracePojistencePZSB2B(context, request, settings, bypassCacheSearch));
		}

		public overeniPoskytnutePeceOdpovedTyp Process_OvereniPoskytnutePeceB2B(overeniPoskytnutePeceTyp request, ServerSettings settings, bool bypassCacheSearch)
		{
			// Každé ověření má vlastní idZpravy, z cache se neodpovídá; odpověď se jen uloží.
			string key = request.teloPozadavku == null ? null : request.teloPozadavku.cisloPojistence;
			// Process always gets true for bypass here, so the cache is never read, and a null
			// request body gives a null key, which also skips saving; the gateway still receives
			// the caller's flag.
			return Process<overeniPoskytnutePeceTyp, overeniPoskytnutePeceOdpovedTyp>(RecordType.B2BOvereniPoskytnutePece, "overeniPoskytnutePeceB2B", key, DateTime.Today, request, settings, true,
				(host, context) => host.Process_OvereniPoskytnutePeceB2B(context, request, settings, bypassCacheSearch));
		}

		/// <summary>Vykoná úlohy postupně; chyba jedné úlohy zůstane v její Error.</summary>
		public void ExecuteTasks(B2BTask[] tasks)
		{
			foreach (B2BTask task in tasks)
			{
				try
				{
					task.Execute(this);
				}
				catch (Exception exc)
				{
					// The error is kept on the task and the loop goes on, so one failing task does
					// not stop the ones after it.
					task.Error = exc;
				}
			}
		}

		/// <summary>Ověří spojení se serverem služeb (v režimu brány s bránou); "Test OK", odpoví-li.</summary>
		public string Test()
		{
			if (CommunicationSettings.UseGateway)
			{
				// Any answer from the gateway counts as success; a failed call throws out of Test.
				CallGateway((host, context) => host.Process_GetServerUsesTestUrls(context));
				return "Test OK";
			}
			ServerSettings settings = LoadServerSettings();
			HttpWebRequest req = CreateRequest(settings, settings.GetServiceUrl("stavPojisteniB2B", UsesTestUrls));
			req.Method = "GET";
			try
			{
				using (req.GetResponse()) { }
			}
			catch (WebException exc)
			{
				// An HTTP error status that carries a response still proves the server answers;
				// only failures with no response, such as connection errors or timeouts, are
				// rethrown.
				if (exc.Response == null)
				{
					throw;
				}
				// Closes the error response so its connection is released.
				exc.Response.Close();
			}
			return "Test OK";
		}

		public ServerSettings LoadServerSettings()
		{
			if (CommunicationSettings.UseGateway)
			{
				return CallGateway((host, context) => host.Process_LoadServerSettings(context));
			}
			// Defaults are created once and stored back, so later calls share the same object.
			return CommunicationSettings.LocalServerSettings ?? (CommunicationSettings.LocalServerSettings = new ServerSettings());
		}

		public void SaveServerSettings(ServerSettings settings)
		{
			if (CommunicationSettings.UseGateway)
			{
				// Returning settings only satisfies CallGateway's generic result type.
				CallGateway((host, context) => { host.Process_SaveServerSettings(context, settings); return settings; });
				return;
			}
			CommunicationSettings.LocalServerSettings = settings;
		}

		/// <summary>Přímo připojený klient spravuje své nastavení sám; v režimu brány odpovídá brána.</summary>
		public bool HasAuthorization(Role role)
		{
			if (CommunicationSettings.UseGateway)
			{
				return CallGateway((host, context) => host.Process_HasAuthorization(context, role));
			}
			return true;
		}

		public bool GetServerUsesTestUrls()
		{
			if (CommunicationSettings.UseGateway)
			{
				return CallGateway((host, context) => host.Process_GetServerUsesTestUrls(context));
			}
			return UsesTestUrls;
		}

		public CacheInfoRecord[] LoadCacheHistory(CacheFilter filter)
		{
			if (CommunicationSettings.UseGateway)
			{
				return CallGateway((host, context) => host.Process_LoadCacheHistory(context, filter));
			}
			// With no persistor the history is an empty array rather than null.
			return LocalPersistor == null ? new CacheInfoRecord[0] : LocalPersistor.LoadCacheInfoRecords(filter);
		}

		public CacheRecord[] LoadCacheRecords(CacheFilter filter)
		{
			if (CommunicationSettings.UseGateway)
			{
				return CallGateway((host, context) => host.Process_LoadCacheRecords(context, filter));
			}
			return LocalPersistor == null ? new CacheRecord[0] : LocalPersistor.LoadCacheRecords(filter);
		}

		private TResp Process<TReq, TResp>(RecordType type, string service, string key, DateTime? datum, TReq request, ServerSettings settings, bool bypassCacheSearch,
			Func<IWcfHost, CallContextWrapper, TResp> gateway)
			where TReq : class where TResp : class, new()
		{
			if (request == null)
			{
				throw new ArgumentNullException("request");
			}
			if (CommunicationSettings.UseGateway)
			{
				return CallGateway(gateway);
			}
			// Settings are loaded only on the direct path; in gateway mode the gateway lambda gets
			// the caller's settings as they are.
			settings = settings ?? LoadServerSettings();
			IEKontrolPersistor persistor = LocalPersistor;
			// The cache is not read when there is no persistor, when bypass is set or when there
			// is no key.
			if (persistor != null && !bypassCacheSearch && !String.IsNullOrEmpty(key))
			{
				// Filters by type, key, validity date and a minimum creation time from settings;
				// of the matches, the newest record is used.
				CacheRecord cached = persistor.LoadCacheRecords(new CacheFilter { Type = type, Key = key, ValidityDate = datum, MinCreated = settings.GetCacheMinCreated(DateTime.Now) })
					.OrderByDescending(r => r.Created).FirstOrDefault();
				if (cached != null)
				{
					return ResponseSerializer.DeserializeResponse<TResp>(cached.Data);
				}
			}

			// Reached on a cache miss or on bypass; if Call throws, nothing is saved.
			TResp response = Call<TReq, TResp>(settings, service, request);

			if (persistor != null && !String.IsNullOrEmpty(key))
			{
				// The answer is saved even when the lookup was bypassed, so later calls without
				// bypass can use it.
				persistor.SaveCacheRecord(new CacheRecord
				{
					Type = type, Key = key, ValidityDate = datum, Created = DateTime.Now, Data = ResponseSerializer.SerializeResponse(response),
					Employee = Employee, User = User, Computer = Computer, GwUser = null
				});
			}
			return response;
		}

		/// <summary>
		/// Dotaz přes bránu: server 001 na GatewayServer (jméno, nebo celá adresa) nebo na serveru VALVIVEX, port 12399, kde
		/// WcfHost.svc; AIS v hlavičkách, pracovník, uživatel a počítač v kontextu volání.
		/// </summary>
		private TResp CallGateway<TResp>(Func<IWcfHost, CallContextWrapper, TResp> call)
		{
			// The gateway is either the VALVIVEX server from the module settings or the configured
			// gateway server.
			string server = CommunicationSettings.GatewayIsValvivexServer ? ValvivexServerName : CommunicationSettings.GatewayServer;
			string url = (server != null && server.Contains("://") ? server.TrimEnd('/') : "http://" + server + ":12399") + "/ecommunication/ecommunication-1/WcfHost.svc";
			Trace.WriteLine(String.Format("ClientContext|gateway|{0}", url));
			// Skips the default proxy and accepts answers up to 1 << 24 = 16,777,216 bytes.
			ChannelFactory<IWcfHost> factory = new ChannelFactory<IWcfHost>(new BasicHttpBinding { UseDefaultWebProxy = false, MaxReceivedMessageSize = 1 << 24 }, new EndpointAddress(url));
			try
			{
				IWcfHost host = factory.CreateChannel();
				// The scope makes the outgoing message properties set below apply to calls made on
				// this channel.
				using (new OperationContextScope((IContextChannel)host))
				{
					HttpRequestMessageProperty http = new HttpRequestMessageProperty();
					// The AIS headers are sent only when both values are present.
					if (!String.IsNullOrEmpty(AisType) && !String.IsNullOrEmpty(AisUrl))
					{
						http.Headers["X-VALVIVEX-AISTYPE"] = AisType;
						http.Headers["X-VALVIVEX-AISURL"] = AisUrl;
					}
					OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = http;
					// The call runs inside the scope so that it carries the headers; its result is
					// returned before finally runs.
					return call(host, new CallContextWrapper { Employee = Employee, User = User, Computer = Computer });
				}
			}
			finally
			{
				// A new factory is created and aborted for every gateway call, whether or not the
				// call succeeded.
				factory.Abort();
			}
		}

		private HttpWebRequest CreateRequest(ServerSettings settings, string url)
		{
			// SystemDefault leaves ServicePointManager untouched; any other value changes the
			// protocol for the whole process, not only for this request.
			if (settings.SecurityProtocol != SecurityProtocolType.SystemDefault)
			{
				ServicePointManager.SecurityProtocol = settings.SecurityProtocol;
			}
			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
			// The setting is in seconds and Timeout is in milliseconds, so 30 gives 30000.
			req.Timeout = settings.B2BServicesTimeout * 1000;
			if (settings.AuthenticationCertificateInfo != null)
			{
				// If no certificate is found, the request goes out without one.
				var cert = settings.AuthenticationCertificateInfo.FindCertificate();
				if (cert != null)
				{
					req.ClientCertificates.Add(cert);
				}
			}
			return req;
		}

		private TResp Call<TReq, TResp>(ServerSettings settings, string service, TReq request) where TResp : class, new()
		{
			string url = settings.GetServiceUrl(service, UsesTestUrls);
			Trace.WriteLine(String.Format("ClientContext|{0}|{1}", service, url));

			StringBuilder sb = new StringBuilder();
			// The declaration is omitted because a writer over a StringBuilder would declare
			// UTF-16 while the body is sent as UTF-8.
			using (XmlWriter w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
			{
				w.WriteStartElement("soap", "Envelope", SoapNs);
				w.WriteStartElement("soap", "Body", SoapNs);
				// The request becomes the only child of Body.
				new XmlSerializer(typeof(TReq)).Serialize(w, request);
				w.WriteEndElement();
				w.WriteEndElement();
			}
			byte[] body = Encoding.UTF8.GetBytes(sb.ToString());

			HttpWebRequest req = CreateRequest(settings, url);
			req.Method = "POST";
			req.ContentType = "text/xml; charset=utf-8";
			req.Headers.Add("SOAPAction", "\"" + service + "\"");
			using (Stream s = req.GetRequestStream())
			{
				s.Write(body, 0, body.Length);
			}

			string contentType, text;
			try
			{
				using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
				using (StreamReader rd = new StreamReader(resp.GetResponseStream(), Encoding.UTF8))
				{
					contentType = resp.ContentType ?? "";
					text = rd.ReadToEnd();
				}
			}
			catch (WebException exc) when (exc.Response != null)
			{
				using (StreamReader rd = new StreamReader(exc.Response.GetResponseStream(), Encoding.UTF8))
				{
					contentType = exc.Response.ContentType ?? "";
					text = rd.ReadToEnd();
				}
				// A non-XML error body becomes an HtmlResponseException with the page text if it
				// is HTML; any other body rethrows the original exception.
				if (!contentType.Contains("xml"))
				{
					if (contentType.Contains("html"))
					{
						throw new HtmlResponseException(exc.Message, text);
					}
					throw;
				}
			}
			// An HTML page is rejected even when it comes with a success status.
			if (contentType.Contains("html"))
			{
				throw new HtmlResponseException("The service answered with an HTML page.", text);
			}

			XmlDocument doc = new XmlDocument();
			doc.LoadXml(text);
			XmlNamespaceManager nsm = new XmlNamespaceManager(doc.NameTable);
			nsm.AddNamespace("soap", SoapNs);
			// Takes the first element child of Body, which holds either the answer or a Fault.
			XmlElement first = doc.SelectSingleNode("/soap:Envelope/soap:Body/*", nsm) as XmlElement;
			if (first == null)
			{
				throw new InvalidDataException("The SOAP answer has an empty body.");
			}
			if (first.LocalName == "Fault" && first.NamespaceURI == SoapNs)
			{
				// faultstring is looked up without a namespace; if it is missing, the whole fault
				// text becomes the message.
				XmlNode fs = first.SelectSingleNode("faultstring");
				throw new WebException(fs != null ? fs.InnerText : first.InnerText);
			}
			using (XmlReader r = new XmlNodeReader(first))
			{
				return (TResp)new XmlSerializer(typeof(TResp)).Deserialize(r);
			}
		}
	}
}
