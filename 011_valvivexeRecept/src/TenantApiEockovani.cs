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
	internal class TenantApiEockovani : TenantCustom
	{
		public TenantApiEockovani(SuklApi functionId, Synchronizer sr, CancellationTokenSource tokenSource, ParamsSender input, User user, SuklMessageParams par) : base(functionId, sr, tokenSource, input, user)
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

			// Every function of this tenant belongs to the CuCis service group.
			suklSoapGroup = SuklSoapGroup.CuCis;

			//kontrola, zda požadovaná metoda SMB (SUKL Messaging Bus) obsahuje i tenant prvek Settings
			switch (p.suklFunctionId)
			{
				case SuklApi.CiselnikSarzi:
					rootElementName = "ciselnikSarzi"; // odpovedi
					ResultElementName = rootElementName;
					// The batch-list request is a GET whose path ends with the product code from
					// Doklad/suklKod; without that element the path ends in "vakciny/sarze/".
					soapActionName = "vakciny/sarze/" + input.MessageXml.SelectSingleNode("Doklad/suklKod")?.InnerText;
					HttpMethod = "GET";
					ContentType = "application/json";
					AcceptType = "application/json";
					putZprava = false;
					putSignature = false;
					UseSslCertificate = false;
					break;
				default:
					// Only CiselnikSarzi is handled; any other function fails at construction,
					// since the constructor calls Settings.
					throw new NotSupportedException(string.Format(messegeError, "Centrální úložiště - číselníky", p.suklFunctionId.ToString(), podporovanaVerzeRozhrani));
			}
		}
		public override bool ValidateResult(XmlDocument response, SuklMessage suklMessage, ref string errMsg)
		{
			// Every response is accepted as valid.
			return true;
		}

		/// <summary>
		/// Must list exactly the functions handled in Settings, so callers can pick this tenant
		/// before constructing it.
		/// </summary>
		new public static bool IsContainsSuklApi(SuklApi functionId)
		{
			switch (functionId)
			{
				case SuklApi.CiselnikSarzi:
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
