namespace valvivex.eRecept
{
	/// <summary>
	/// Funkce SÚKL volané modulem (CÚER, CÚLZ, CÚZO, CÚEP a přehledy).
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public enum SuklApi
	{
		AppPingCU, AppPingZEPCU, ZalozitPredpisCU, NacistPredpisCU, ZrusitPredpisCU, ZmenitPredpisCU, NacistVydejeCU, NacistInformaceOZrusenemPredpisuCU,
		NacistLekovyZaznam, NacistLekovyZaznamV2,
		// Lékový záznam se čte funkcemi NacistLekovyZaznam a NacistLekovyZaznamV2.
		NactiLekovyZaznamCU = NacistLekovyZaznam, NactiLekovyZaznamCUnoWait = NacistLekovyZaznamV2,
		AppPingCUzO, AppPingZEPCUzO, GetAppInfoCUzO, PripravitZaznamOckovani, ZalozitZaznamOckovani, ZmenitZaznamOckovani, ZrusitZaznamOckovani, NacistZaznamOckovani,
		NacistVypisProvedenehoOckovani, StahnouCertifikatOckovani, StahnoutVypisProvedenehoOckovani, CiselnikSarzi,
		AppPingCUeP, AppPingZEPCUeP, GetAppInfoCUeP, ZalozitPoukaz, ZmenitPoukaz, ZrusitPoukaz, NacistPoukaz, ZmenitStavPoukazu, ZmenitUdajePoukazu, SeznamPoukazuZmena,
		NacistInformaceOZrusenemPoukazu, PripravitVydeje, ZalozitVydej, ZmenitVydej, ZrusitVydej, NacistVydej, PrevzitVydeje, StahnoutVydeje, NacistInformaceOZrusenemVydeji,
		PripojitPrilohu, NacistPrilohu, ZrusitPrilohu, SeznamPriloh, StahnoutPruvodku, ProvestSchvaleni, SeznamPredpisuDleDokladu, GetOsoby,
	}

	/// <summary>
	/// Skupina služeb SÚKL (určuje adresu).
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public enum SuklSoapGroup { Unknow, CuLekar, CuLekar2, Cuep, Cuzo, CuCis, ApiEp }

	/// <summary>
	/// Hodnoty Uzivatel/ServerID: 0 = ssl, 1 = vpn, 3 = cgmserver, záporné jsou testovací.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public enum SuklServerType
	{
		OSTRE_ULOZISTE_SSL_SPOJENI = 0,
		OSTRE_ULOZISTE_SSL_SPOJENI2 = 1,
		OSTRE_VIA_CGMSERVER = 3,
		TESTOVACI_SSL_SPOJENI = -1,
		TESTOVACI_VIA_CGMSERVER = -3,
	}

	/// <summary>
	/// Krok komunikace, ve kterém nastala chyba.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public enum State { Init, ParsingUserXml, CreatingSuklMessage, ResolvingHost, SendingData, WaitingForResponse, ParsingXml, ReadingResponse, ValidatingResponse, BuildingFailResponseXml, Done }

	/// <summary>
	/// Šablony XSLT pro převod do HTML.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public enum EreceptXslId { PredpisDoHtml, SeznamLatekDoHtml, ZaznamyPacientaDoHtml, OvereniPreskripceDoHtml }

	/// <summary>
	/// Výsledek práce s SSL certifikátem SÚKL (vrací se jako číslo).
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public enum SuklCertResult { OK = 0, FAIL = 1, FAILPASSWORD = 2 }
}

namespace valvivex.eRecept.IIOAsync { }
namespace valvivex.eRecept.Common { }
