/*
 * Maps each CsszFunctionID to the naming data a CSSZ SOAP call needs: the SOAPAction text, the
 * schema namespace name, the request root element name, and flags for signature, protokol and
 * connection details. The constructor first runs SetVerzi on Globals.XsdVersion, which fixes the
 * major version used in every action name and URN. Only then does the switch fill in the
 * per-operation values. All properties have private setters, so an instance does not change once
 * built. CsszXmlBuilder and CsszXmlReader each create one per call and hand it to
 * NamespaceManagerBuilder.
 */
using System;
using System.Runtime.InteropServices;

namespace valvivex.eNeschopenka
{
	[ComVisible(false)]
	public class CsszSoapFaktory : IDisposable
	{
		/// <summary>
		/// Releases nothing and only suppresses finalization, so disposing leaves every stored
		/// value readable.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
		
		/// <summary>
		/// Shared schema name of an operation group: every IkreDpnPripravPodani* root maps to
		/// "IkreDpnPripravPodani", so it can differ from rootElementName.
		/// </summary>
		public string namespaceName { get; private set; } = "";
		/// <summary>
		/// Filled by the rootElementName setter; the two IkreDpnVratNeukonceneDpn cases also assign
		/// it explicitly afterwards.
		/// </summary>
		public string soapValvivexActionName { get; private set; } = "";
		String _rootElementName = "";
		
		/// <summary>
		/// Setting the root element name also derives soapValvivexActionName by dropping the first
		/// four characters, so "IkreDpnVratIcpe" gives "DpnVratIcpe"; names of four characters or
		/// fewer give an empty string.
		/// </summary>
		public string rootElementName {
			get {
				return _rootElementName;
			}
			private set {
				_rootElementName = value;
				// The length check keeps Substring(4) from throwing on names shorter than four
				// characters.
				if (value.Length > 4){
					soapValvivexActionName = value.Substring(4);
				} else {
					soapValvivexActionName = "";
				}
			}
		}
		/// <summary>
		/// SOAPAction text with the major WSDL version appended, e.g. "IkreDpnVratPripady-v1" when
		/// wsdlVerze is "1"; several operations share one action.
		/// </summary>
		public string soapActionName { get; private set; } = "";
		/// <summary>
		/// Holds a template that still contains a literal {0} for a later string.Format; SetVerzi
		/// builds it.
		/// </summary>
		public string urnNameSpace { get; private set;} = "";
		public string urn1NameSpace { get; private set;} = "";
		public string urn2NameSpace { get; private set;} = "";
		
		/// <summary>
		/// Controls whether the application message is added to the request; it starts true and no
		/// case here changes it.
		/// </summary>
		public bool putZprava { get; private set;} = true;
		/// <summary>
		/// Stays false unless a PripravPodani case sets it from the eNeschopenka enable flag.
		/// </summary>
		public bool putProtokol{ get; private set;}
		/// <summary>
		/// Taken from Globals.User.signXml for the PripravPodani and test-service operations, and
		/// set false for every lookup operation.
		/// </summary>
		public bool putSignature { get; private set;}
		public bool showConnectionAbout { get; private set;}
        
		/// <summary>
		/// Full version string, e.g. "1.0.0"; wsdlVerze keeps only the part before the first dot.
		/// </summary>
		public string podporovanaVerzeRozhrani {  get; private set; } 
		public string wsdlVerze { get; private set; } = "";
		public bool ignoreOffline { get; private set; }
		
		/// <summary>
		/// Throws NotSupportedException for any function ID the switch does not list.
		/// </summary>
		public CsszSoapFaktory(CsszFunctionID csszFunctionId)
		{		
			// Must run before the switch, because each soapActionName is formatted with wsdlVerze,
			// which is still "" until SetVerzi assigns it and would give "...-v".
			SetVerzi(Globals.XsdVersion);
			// The ! applies to the nullable result before ??, so a missing Core or initializeXml
			// gives null and then true; otherwise the value is the negated enable flag. The
			// PripravPodani cases overwrite it with the flag itself, defaulting to false.
			showConnectionAbout = !Globals.Core?.initializeXml?.TryGetEneschopenkaEnable() ?? true; 
			// Each case gives a distinct root element name, while action and namespace names are
			// shared within a service group.
			switch (csszFunctionId){
				//CIZINCI platba   
				/* Správa adres pojistence - Operace vyhledání adresy pojištěnce		*/               
				case  CsszFunctionID.IkreDpnVratAdresuPojistence :
					soapActionName = string.Format("IkreDpnVratAdresuPojistence-v{0}", wsdlVerze);
					namespaceName = "IkreDpnVratAdresuPojistence";
					rootElementName = "IkreDpnVratAdresuPojistence";
					putSignature = false;
					break;
					
				//CIZINCI Platba
				/* vyhledání zaměstnavatelů pojištěnce 	*/               
				case  CsszFunctionID.IkreDpnVratZamestnavatelePojistence :
					soapActionName = string.Format("IkreDpnVratZamestnavatelePojistence-v{0}", wsdlVerze);
					namespaceName = "IkreDpnVratZamestnavatelePojistence";
					rootElementName = "IkreDpnVratZamestnavatelePojistence";
					putSignature = false;
					break;
									
				//CIZINCI Platba
				/* DPN */           
				case CsszFunctionID.IkreDpnPripravPodaniRdpn1 :
					// The eight IkreDpnPripravPodani* submission cases differ only in
					// rootElementName; all share one action and namespace and take their flags
					// from the user and configuration.
					soapActionName = string.Format("IkreDpnPripravPodani-v{0}", wsdlVerze);
					namespaceName = "IkreDpnPripravPodani";
					rootElementName = "IkreDpnPripravPodaniRdpn1";
					putSignature = Globals.User.signXml;
					// Here a missing configuration means no protokol, unlike the constructor's
					// connection-info default of true.
					putProtokol = Globals.Core?.initializeXml?.TryGetEneschopenkaEnable() ?? false;
					showConnectionAbout = Globals.Core?.initializeXml?.TryGetEneschopenkaEnable() ?? false;
					break;
					
				//CIZINCI Platba
				/* DPN Karanténa */          
				case CsszFunctionID.IkreDpnPripravPodaniRdpn3 :
					soapActionName = string.Format("IkreDpnPripravPodani-v{0}", wsdlVerze);
					namespaceName = "IkreDpnPripravPodani";
					rootElementName = "IkreDpnPripravPodaniRdpn3";
					putSignature = Globals.User.signXml;
					putProtokol = Globals.Core?.initializeXml?.TryGetEneschopenkaEnable() ?? false;
					showConnectionAbout =  Globals.Core?.initializeXml?.TryGetEneschopenkaEnable() ?? false;
					break;	

				//DPNetend
				/* Ptdpn */
				case CsszFunctionID.IkreDpnPripravPodaniPtdpn :
					soapActionName = string.Format("IkreDpnPripravPodani-v{0}", wsdlVerze);
					namespaceName = "IkreDpnPripravPodani";
					rootElementName = "IkreDpnPripravPodaniPtdpn";
					putSignature = Globals.User.signXml;
					putProtokol = Globals.Core?.initializeXml?.TryGetEneschopenkaEnable() ?? false;
					showConnectionAbout =  Globals.Core?.initializeXml?.TryGetEneschopenkaEnable() ?? false;
					break;
				
				//DPNetend
				/* Hlášení o změněných okolnostech */
				case CsszFunctionID.IkreDpnPripravPodaniHol :
					soapActionName = string.Format("IkreDpnPripravPodani-v{0}", wsdlVerze);
					namespaceName = "IkreDpnPripravPodani";
					rootElementName = "IkreDpnPripravPodaniHol";
					putSignature = Globals.User.signXml;
					putProtokol = Globals.Core?.initializeXml?.TryGetEneschopenkaEnable() ?? false;
					showConnectionAbout =  Globals.Core?.initializeXml?.TryGetEneschopenkaEnable() ?? false;
					break;
				
				//DPNetend
				/* Žádost o výplatu dávky zaměstnanec */
				case CsszFunctionID.IkreDpnPripravPodaniZolusu :
					soapActionName = string.Format("IkreDpnPripravPodani-v{0}", wsdlVerze);
					namespaceName = "IkreDpnPripravPodani";
					rootElementName = "IkreDpnPripravPodaniZolusu";
					putSignature = Globals.User.signXml;
					putProtokol = Globals.Core?.initializeXml?.TryGetEneschopenkaEnable() ?? false;
					showConnectionAbout =  Globals.Core?.initializeXml?.TryGetEneschopenkaEnable() ?? false;
					break;
					
				//DPNetend
				/* OSVČ */				
				case CsszFunctionID.IkreDpnPripravPodaniZolusou :
					soapActionName = string.Format("IkreDpnPripravPodani-v{0}", wsdlVerze);
					namespaceName = "IkreDpnPripravPodani";
					rootElementName = "IkreDpnPripravPodaniZolusou";
					putSignature = Globals.User.signXml;
					putProtokol = Globals.Core?.initializeXml?.TryGetEneschopenkaEnable() ?? false;
					showConnectionAbout =  Globals.Core?.initializeXml?.TryGetEneschopenkaEnable() ?? false;
					break;
				
				//DPNetend
				/* Autorizovaný zástupce */
				case CsszFunctionID.IkreDpnPripravPodaniZuspvy :
					soapActionName = string.Format("IkreDpnPripravPodani-v{0}", wsdlVerze);
					namespaceName = "IkreDpnPripravPodani";
					rootElementName = "IkreDpnPripravPodaniZuspvy";
					putSignature = Globals.User.signXml;
					putProtokol = Globals.Core?.initializeXml?.TryGetEneschopenkaEnable() ?? false;
					showConnectionAbout =  Globals.Core?.initializeXml?.TryGetEneschopenkaEnable() ?? false;
					break;
				
				//DPNetend
				/* písemná žádost poskytovatele ošetřovného	*/
				case CsszFunctionID.IkreDpnPripravPodaniZpnpus :
					soapActionName = string.Format("IkreDpnPripravPodani-v{0}", wsdlVerze);
					namespaceName = "IkreDpnPripravPodani";
					rootElementName = "IkreDpnPripravPodaniZpnpus";
					putSignature = Globals.User.signXml;
					putProtokol = Globals.Core?.initializeXml?.TryGetEneschopenkaEnable() ?? false;
					showConnectionAbout =  Globals.Core?.initializeXml?.TryGetEneschopenkaEnable() ?? false;
					break;
									
				//DPNetend					
				/* IKR - Dohledání případů dle IČPE */
				case CsszFunctionID.IkreDpnVratPripadyDleIcpe :
					soapActionName = string.Format("IkreDpnVratPripady-v{0}", wsdlVerze);
					namespaceName = "IkreDpnVratPripady";
					rootElementName = "IkreDpnVratPripadyDleIcpe";
					putSignature = false;
					break;
					
				//DPNetend					
				/* IKR - Dohledání případů dle RC */
				case CsszFunctionID.IkreDpnVratPripadyDleRc :
					soapActionName = string.Format("IkreDpnVratPripady-v{0}", wsdlVerze);
					namespaceName = "IkreDpnVratPripady";
					rootElementName = "IkreDpnVratPripadyDleRc";
					putSignature = false;
					break;
					
				//CIZINCI platba
				/* IKR - Dohledání případů dle RC */
				case CsszFunctionID.IkreDpnVratCiziPripadyDleRc :
					// The Cizi lookups use the same action and namespace as the domestic ones, so
					// only the root element tells them apart.
					soapActionName = string.Format("IkreDpnVratPripady-v{0}", wsdlVerze);
					namespaceName = "IkreDpnVratPripady";
					rootElementName = "IkreDpnVratCiziPripadyDleRc";
					putSignature = false;
					break;
					
				//DPNetend					
				/* IKR - Dohledání případu dle čísla rozhodnutí */
				case CsszFunctionID.IkreDpnVratPripadDleCislaRozhodnuti :
					soapActionName = string.Format("IkreDpnVratPripady-v{0}", wsdlVerze);
					namespaceName = "IkreDpnVratPripady";
					rootElementName = "IkreDpnVratPripadDleCislaRozhodnuti";
					putSignature = false;
					break;
					
				//CIZINCI Platba					
				/* IKR - Dohledání případu cizince dle čísla rozhodnutí */
				case CsszFunctionID.IkreDpnVratCiziPripadDleCislaRozhodnuti :
					soapActionName = string.Format("IkreDpnVratPripady-v{0}", wsdlVerze);
					namespaceName = "IkreDpnVratPripady";
					rootElementName = "IkreDpnVratCiziPripadDleCislaRozhodnuti";
					putSignature = false;
					break;
					
				/* IKR - Detailní informace o případu */
				case CsszFunctionID.IkreDpnVratDetailPripadu :
					soapActionName = string.Format("IkreDpnVratDetailPripadu-v{0}", wsdlVerze);
					namespaceName = "IkreDpnVratDetailPripadu";
					rootElementName = "IkreDpnVratDetailPripadu";
					putSignature = false;
					break;
					
				//DPNetend					
				/* IKR - Dohledání podání dle IČPE */
				case CsszFunctionID.IkreDpnVratPodaniDleIcpe :
					soapActionName = string.Format("IkreDpnVratPodani-v{0}", wsdlVerze);
					namespaceName = "IkreDpnVratPodani";
					rootElementName = "IkreDpnVratPodaniDleIcpe";
					putSignature = false;
					break;
					
				//DPNetend					
				/* IKR - Dohledání podání dle čísla případu */
				case CsszFunctionID.IkreDpnVratPodaniPripadu :
					soapActionName = string.Format("IkreDpnVratPodani-v{0}", wsdlVerze);
					namespaceName = "IkreDpnVratPodani";
					rootElementName = "IkreDpnVratPodaniPripadu";
					putSignature = false;
					break;
					
				//DPNetend					
				/* IKR - Dohledání podání dle RC */
				case CsszFunctionID.IkreDpnVratPodaniDleRc :
					soapActionName = string.Format("IkreDpnVratPodani-v{0}", wsdlVerze);
					namespaceName = "IkreDpnVratPodani";
					rootElementName = "IkreDpnVratPodaniDleRc";
					putSignature = false;
					break;
					
				//DPNetend					
				/* IKR - Detailní informace o podání */
				case CsszFunctionID.IkreDpnVratDetailPodani :
					// The submission detail goes through the IkreDpnVratPodani service, not a
					// separate detail service as IkreDpnVratDetailPripadu does.
					soapActionName = string.Format("IkreDpnVratPodani-v{0}", wsdlVerze);
					namespaceName = "IkreDpnVratPodani";
					rootElementName = "IkreDpnVratDetailPodani";
					putSignature = false;
					break;
					
				//DPNetend					
				/* Klíč pro připojeného doktora - operace registrace ICPE */
				case CsszFunctionID.IkreDpnVytvorIcpe :
					// The three ICPE operations share the IkreDpnSpravaIcpe action; the setter
					// derives soapValvivexActionName "DpnVytvorIcpe" here.
					soapActionName = string.Format("IkreDpnSpravaIcpe-v{0}", wsdlVerze);
					namespaceName = "IkreDpnSpravaIcpe";
					rootElementName = "IkreDpnVytvorIcpe";
					putSignature = false;
					break;
					
				//DPNetend					
				/* Klíč pro připojeného doktora - operace zrušení ICPE */
				case CsszFunctionID.IkreDpnZneplatniIcpe :
					soapActionName = string.Format("IkreDpnSpravaIcpe-v{0}", wsdlVerze);
					namespaceName = "IkreDpnSpravaIcpe";
					rootElementName = "IkreDpnZneplatniIcpe";
					putSignature = false;
					break;
					
				//DPNetend					
				/* Klíč pro připojeného doktora - operace zjištění informací o ICPE */
				case CsszFunctionID.IkreDpnVratIcpe :
					soapActionName = string.Format("IkreDpnSpravaIcpe-v{0}", wsdlVerze);
					namespaceName = "IkreDpnSpravaIcpe";
					rootElementName = "IkreDpnVratIcpe";
					putSignature = false;
					break;

				//DPNetend					
				/* Klíč pro připojeného doktora - operace čtení oznámení */
				case CsszFunctionID.IkreDpnVratNotifikace :
					soapActionName = string.Format("IkreDpnNotifikace-v{0}", wsdlVerze);
					namespaceName = "IkreDpnNotifikace";
					rootElementName = "IkreDpnVratNotifikace";
					putSignature = false;
					break;
					
				//DPNetend					
				/* Klíč pro připojeného doktora - operace potvrzení notifikace.	*/
				case CsszFunctionID.IkreDpnPotvrdNotifikace :
					soapActionName = string.Format("IkreDpnNotifikace-v{0}", wsdlVerze);
					namespaceName = "IkreDpnNotifikace";
					rootElementName = "IkreDpnPotvrdNotifikace";
					putSignature = false;
					break;

				//DPNetend					
				/* Test služby.	*/
				case CsszFunctionID.IkreDpnTestService :
					soapActionName = string.Format("IkreDpnTestService-v{0}", wsdlVerze);
					namespaceName = "IkreDpnTestService";
					rootElementName = "IkreDpnTestService";
					// The test service signs when the user signs, but leaves putProtokol false and
					// showConnectionAbout at its constructor value.
					putSignature = Globals.User.signXml;
					break;
					
				//CIZINCI Platba					
				/* nevyplacené */
				case CsszFunctionID.IkreDpnVratNeukonceneDpnDleCislaRozhodnuti :
					soapActionName = string.Format("IkreDpnVratNeukonceneDpn-v{0}", wsdlVerze);
					namespaceName = "IkreDpnVratNeukonceneDpn";
					rootElementName = "IkreDpnVratNeukonceneDpnDleCislaRozhodnuti";
					// This must follow the rootElementName assignment, since that setter would
					// overwrite soapValvivexActionName with the four-character-trimmed root name.
					soapValvivexActionName = "DpnVratNeukonceneDpnDleCislaRozhodnuti";
					putSignature = false;
					break;
					
				//CIZINCI Platba					
				/* nevyplacené dle RC */
				case CsszFunctionID.IkreDpnVratNeukonceneDpnDleRc :
					soapActionName = string.Format("IkreDpnVratNeukonceneDpn-v{0}", wsdlVerze);
					namespaceName = "IkreDpnVratNeukonceneDpn";
					rootElementName = "IkreDpnVratNeukonceneDpnDleRc";
					soapValvivexActionName = "DpnVratNeukonceneDpnDleRc";
					putSignature = false;
					break;

				default :
					// The message carries the enum value as text.
					throw new NotSupportedException("Neocekavany identifikator funkce " + csszFunctionId);
			}
		}
		
		/// <summary>
		/// Derives all version-dependent values from one string; the constructor is its only
		/// caller.
		/// </summary>
		void SetVerzi(string verze)
		{
			// Null or empty falls back to "1.0.0", so wsdlVerze becomes "1".
			if (String.IsNullOrEmpty(verze)) verze = "1.0.0";
			podporovanaVerzeRozhrani = verze;
			// Keeps the text before the first dot, so "2.3.1" gives "2". The string must contain a
			// dot, since otherwise IndexOf returns -1 and Substring throws
			// ArgumentOutOfRangeException.
			wsdlVerze = podporovanaVerzeRozhrani.Substring(0, podporovanaVerzeRozhrani.IndexOf("."));
		
			// The first argument inserts a literal "{0}", so with wsdlVerze "1" this gives
			// "urn:cz:isvs:cssz:schemas:{0}:v1", leaving a slot for a schema name.
			urnNameSpace = string.Format(@"urn:cz:isvs:cssz:schemas:{0}:v{1}" ,"{0}" ,wsdlVerze);
			// Fixed message and type schema URNs that differ only by the major version suffix.
			urn1NameSpace = String.Format(@"urn:cz:isvs:cssz:schemas:IkreDpnMessages:v{0}", wsdlVerze);
			urn2NameSpace = String.Format(@"urn:cz:isvs:cssz:schemas:IkrMessageTypes:v{0}", wsdlVerze);			
		}
   }
}
