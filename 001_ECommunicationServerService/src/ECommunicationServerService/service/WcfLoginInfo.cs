using valvivex.lib.service;
using ECommunicationServerNpgsqlPersistor;
using System;
using System.ServiceModel;
using valvivex.servercore;

namespace ECommunicationServerService.service
{
	/// <summary>
	/// Instanciuje se v NetTcpServer :  ServerFactory < U > : IServerFactory, pro kazde spojeni
	/// </summary>
	class WcfLoginInfo : ILoginInfoServerSide2, ILoginInfoServerSide, ILoginInfo, ILoginInfoGlobal
	{
		/// <summary>
		/// Properties read the current request's HTTP headers at access time through
		/// OperationContext.Current. On a thread without a WCF context they return null, and
		/// AisUserId returns -1.
		/// </summary>
		private IDbidResolver dbidResolver;
		public WcfLoginInfo(IDbidResolver dbidResolver)
		{
			this.dbidResolver = dbidResolver;
		}

		#region ILoginInfo Members

		public string AisAuthUserId
		{
			get { return extractMessageHeaderValue("X-VALVIVEX-AUTHUSERID"); }
		}
		public Guid AisDbId
		{
			get
			{
				var g = dbidResolver.extractDBID();
				return g;
			}
		}
		public string AisType
		{
			get { return extractMessageHeaderValue("X-VALVIVEX-AISTYPE"); }
		}
		public string AisUrl
		{
			get
			{
				string val = null;
				val = extractMessageHeaderValue("X-VALVIVEX-AISURL");
				// The URL is normalized according to AisType, which is read from its own header.
				val = AisUrlNormalizer.NormalizeAisUrl(AisType, val);
				return val;
			}
		}
		public int AisUserId
		{
			get
			{
				int val;
				string x_valvivex_userid = null;
				x_valvivex_userid = extractMessageHeaderValue("X-VALVIVEX-USERID");
				if (string.IsNullOrWhiteSpace(x_valvivex_userid))
				{
					val = -1;
				}
				else
				{
					// Only the part before the first '@' counts. "42@x" gives 42, and "@42" also
					// gives 42 because empty parts are dropped. A missing, blank or non-numeric
					// value gives -1.
					var isadvloginStrs = x_valvivex_userid.Split(new[] { '@' }, StringSplitOptions.RemoveEmptyEntries);
					if (isadvloginStrs.Length != 0 && !string.IsNullOrWhiteSpace(isadvloginStrs[0]))
					{
						if (!int.TryParse(isadvloginStrs[0], out val))
						{
							val = -1;
						}
					}
					else
					{
						val = -1;
					}
				}
				return val;
			}
		}
		public string ClientId
		{
			get { return extractMessageHeaderValue("X-VALVIVEX-CLIENTID"); }
		}
		public string ClientVer
		{
			get { return extractMessageHeaderValue("X-VALVIVEX-CLIENTVER"); }
		}
		public string CompName
		{
			get { return extractMessageHeaderValue("X-VALVIVEX-COMPNAME"); }
		}
		/// <summary>
		/// Pro neautentizovane WCS mimo Pg se postgres worker nezaregistruje a response nema zadne destinace. Chybi tak i nastaveni messageHeaderu X-VALVIVEX-CON, poresit tak, aby existoval.
		/// Co jsem zkousel s Remote Addr, RemoteEndpoint atd nepomohlo
		/// </summary>
		public string ConnectionId
		{
			get
			{
				string val = null;
				val = extractMessageHeaderValue("X-VALVIVEX-CON");
				if (string.IsNullOrWhiteSpace(val))
				{
					// Without the header, each access returns a new random id, so two reads
					// differ.
					val = Guid.NewGuid().ToString("N");
				}
				return val;
			}
		}
		public string G2ExtendedInfo
		{
			get { return extractMessageHeaderValue("X-VALVIVEX-G2EXTENDEDINFO"); }
		}

		//ServerName a ServerPort se doplnuji kdesi v CypherAuth2ASAdapter.CreateConnectionStringIdentifier a nebo v ASPersist
		public string SOAPAction
		{
			//pouziva se na identifikaci get_wayresult z AIS E-Car RecepyDao
			get { return extractMessageHeaderValue("SOAPAction"); }
		}
		#endregion
		public override string ToString()
		{
			return string.Format("$WcfLoginInfo:{0}|{1}|{2}|{3}|{4}", AisDbId, AisUserId, ClientId, CompName, G2ExtendedInfo);
		}

		private string extractMessageHeaderValue(string key)
		{
			string headerValue = null;
			object httpRequestMessageObject;
			// A missing WCF context or HTTP request property yields null.
			if (OperationContext.Current != null && OperationContext.Current.IncomingMessageProperties.TryGetValue("httpRequest", out httpRequestMessageObject))
			{
				headerValue = ((System.ServiceModel.Channels.HttpRequestMessageProperty)httpRequestMessageObject).Headers[key];
			}
			if (!string.IsNullOrWhiteSpace(headerValue))
			{
				try
				{
					// Values are percent-decoded. If decoding throws, the raw value is kept and
					// the exception is traced.
					headerValue = Uri.UnescapeDataString(headerValue);
				}
				catch (Exception ex)
				{
					System.Diagnostics.Trace.WriteLine(ex.ToString());
				}
			}
			return headerValue;
		}
	}
}
