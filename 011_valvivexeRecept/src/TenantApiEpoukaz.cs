using System.Xml;
using System.Threading;
using System;

namespace valvivex.eRecept
{
	/// <summary>
	/// Třída která dědí z Tanent ale provadi operace na strane tak že je to SSL soap
	/// zakladá na servise soap která bude implementovaná v třídě TanentSsl..
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class TenantApiEpoukaz : TenantCustom
	{
		public TenantApiEpoukaz(SuklApi functionId, Synchronizer sr, CancellationTokenSource tokenSource, ParamsSender input, User user, SuklMessageParams par) : base(functionId, sr, tokenSource, input, user)
		{
			this.Settings(par);
		}

		/// <summary>
		/// Nastavení parametrů tenanta
		/// </summary>
		public override void Settings(SuklMessageParams p)
		{
			//při první kontrole parametru se tady žadna doména nenačíta nebot´tanent vázan na funkci
			suklMessageParams = p;

			podporovanaVerzeRozhrani = null;
			rootElementNamespace = null;

			// Every function of this tenant belongs to the ApiEp service group.
			suklSoapGroup = SuklSoapGroup.ApiEp;

			//kontrola, zda požadovaná metoda SMB (SUKL Messaging Bus) obsahuje i tenant prvek Settings
			switch (p.suklFunctionId)
			{
				case SuklApi.GetOsoby:
					rootElementName = "osoby";                              // odpovedi
					soapActionName = "osoby";
					// JsonRootName names the element each JSON item of the person list is wrapped
					// in.
					JsonRootName = "osoba";
					putZprava = false;
					putBody = false;
					HttpMethod = "GET";
					ContentType = "application/json";
					AcceptType = "application/json";
					break;
				default:
					// Only GetOsoby is handled; anything else throws from the constructor.
					throw new NotSupportedException(string.Format(messegeError, "Centrální úložiště - číselníky", p.suklFunctionId.ToString(), podporovanaVerzeRozhrani));
			}
		}
		public override bool ValidateResult(XmlDocument response, SuklMessage suklMessage, ref string errMsg)
		{
			// Every response is accepted as valid.
			return true;
		}

		/// <summary>
		/// Must stay in step with the cases in Settings.
		/// </summary>
		new public static bool IsContainsSuklApi(SuklApi functionId)
		{
			switch (functionId)
			{
				case SuklApi.GetOsoby:
					return true;
			}

			return false;
		}

		public override XmlDocument ResponseToXmlDocument(ref IResult r, SuklMessage suklMessage, ref string errMsg)
		{
			return SuklToolbox.ResponseToXmlDocument(r);
		}


	}
}
