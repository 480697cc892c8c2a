using valvivex.lib;
using valvivex.lib.cgmserver;
using valvivex.lib.service;
using System;
using System.Linq;

namespace ECommunicationServerService.service
{
	/// <summary>
	/// V EMessageServeru se vola CallSiteServer(CServer) z valvivex.lib v ECommunicationServerene.
	/// Tam se prevadi argument na CServerem(ILoginInfo)
	/// 
	/// ILoginInfo odkazuje na WcfLoginInfo, aby se pri pouziti z jineho threadu nepouzila Thread.Current
	/// ale extrahovalo se to z WcfLoginInfo.MessageProperty pripadne ze Slot("AisDbId") kde se ukladalo s pouzitim VALVIVEX.Db
	/// 
	/// Nejdriv se jiz instanciovanemu objektu ThreadData.AisDbId zjisti Slot("AisDbId")
	/// pak se zjisti z from OperationContext.Current.IncomingMessageProperties["httpRequest"] o vlastnost X-VALVIVEX-AISDBID
	/// </summary>
	class LoginInfoClientSideAdaptor : ILoginInfoClientSide, ILoginInfo, ILoginInfoGlobal, ICgmserverInvokerCore2
	{
		/// <summary>
		/// Every getter reads inner at the moment of access, and nothing is copied at construction.
		/// </summary>
		ILoginInfo inner;
		string serverVersion;
		string serviceInstanceID;
		public LoginInfoClientSideAdaptor(ILoginInfo loginInfo)
		{
			inner = loginInfo;
		}
		public string AisAuthUserId
		{
			get { return inner.AisAuthUserId; }
		}
		public Guid AisDbId
		{
			get { return inner.AisDbId; }
		}
		public int AisUserId
		{
			get { return inner.AisUserId; }
		}
		public string ClientId
		{
			get { return inner.ClientId; }
		}
		public string ClientVer
		{
			get { return inner.ClientVer; }
		}
		public string CompName
		{
			get { return inner.CompName; }
		}
		public string G2ExtendedInfo
		{
			get { return inner.G2ExtendedInfo; }
		}
		/// <summary>
		/// Login and logout streams are unsupported, and reading either property throws.
		/// </summary>
		public IObservable<int> LoginAisUserId
		{
			get { throw new NotSupportedException(); }
		}
		public IObservable<int> LogoutAisUserId
		{
			get { throw new NotSupportedException(); }
		}
		/// <summary>
		/// Write-only properties. The stored values are never read inside this class.
		/// </summary>
		public string ServerVersion
		{
			set { serverVersion = value; }
		}
		public string ServiceInstanceID
		{
			set { serviceInstanceID = value; }
		}
		/// <summary>
		/// If inner implements both interfaces, the ICgmserverInvokerCore2 value wins. If it
		/// implements neither, the result is null.
		/// </summary>
		public string AisType
		{
			get
			{
				string val = null;
				var ls = inner as ILoginInfoServerSide2;
				if (ls != null)
				{
					val = ls.AisType;
				}
				var cs = inner as ICgmserverInvokerCore2;
				if (cs != null)
				{
					val = cs.AisType;
				}
				return val;
			}
		}
		/// <summary>
		/// Uses the same precedence as AisType.
		/// </summary>
		public string AisUrl
		{
			get
			{
				string val = null;
				var ls = inner as ILoginInfoServerSide2;
				if (ls != null)
				{
					val = ls.AisUrl;
				}
				var cs = inner as ICgmserverInvokerCore2;
				if (cs != null)
				{
					val = cs.AisUrl;
				}
				return val;
			}
		}
		/// <summary>
		/// Always null here.
		/// </summary>
		public string ServerName
		{
			//CypherAuth2ASAdapter.CreateConnectionStringIdentifier bud cte X-VALVIVEX-SERVER nebo ServerName doplneny v ASPersist
			get { return null; }
		}
		public string ServerPort
		{
			//CypherAuth2ASAdapter.CreateConnectionStringIdentifier bud cte X-VALVIVEX-SERVER nebo ServerName doplneny v ASPersist
			get { return null; }
		}
	}
}
