/*
 * Configures request building for the Cuzo SOAP group. For a given function id, Settings chooses
 * the root element name and SOAP action, sets the putZprava and putSignature flags, and sets which
 * common elements use the com prefix. The constructor hands the sending context to the base class
 * and then applies Settings. IsContainsSuklApi tells a caller in advance whether an id belongs
 * here. ValidateResult accepts every response, and ResponseToXmlDocument passes conversion to the
 * shared toolbox.
 */
using System;
using System.Threading;
using System.Xml;
using valvivex.eRecept.Common;
using valvivex.lib;

namespace valvivex.eRecept
{
    /// <summary>
    /// Tvorba zprava
    /// </summary>
    /// <domainName>Sender</domainName>
    [System.Runtime.InteropServices.ComVisible(false)]
    class TenantCuEockovani : TenantCustom
    {

        public TenantCuEockovani(SuklApi functionId, Synchronizer sr, CancellationTokenSource tokenSource, ParamsSender input, User user, SuklMessageParams par)
            : base(functionId, sr, tokenSource, input, user)
        {
            // Settings runs only after the base constructor has finished, so base construction
            // sees none of the values it sets.
            Settings(par);
        }

        public override void Settings(SuklMessageParams p)
        {
            suklMessageParams = p;
            // A fresh namespace map is made on each call. Both prefixes are registered only after
            // the switch, so they pick up any change a case makes to rootElementNamespace or
            // comDefaultElements.
            nsManager = new AddToXmlNamespace();

            podporovanaVerzeRozhrani = "202201A";
            rootElementNamespace = "http://www.sukl.cz/erp/cuzo";
            commonElementNamespace = "http://www.sukl.cz/erp/common";
            
            suklSoapGroup = SuklSoapGroup.Cuzo;
            defaultNamespace = "cuzo";
            comNamespace = "com";
            putZprava = true;
            putSignature = false;
            // This is a comma-separated list of element names placed under the com prefix; several
            // cases add to this default list.
            comDefaultElements = "Zprava,Totoznost,Jmeno,Adresa";
            switch (p.suklFunctionId)
            {
                case SuklApi.AppPingCUzO:
                    rootElementName = "AppPingDotaz";
                    soapActionName = "AppPing";
                    // Both ping variants move the root into the common namespace and empty the
                    // element list, so after the switch the cuzo and com prefixes map to the same
                    // namespace.
                    defaultNamespace = comNamespace;
                    comDefaultElements = "";
                    rootElementNamespace = commonElementNamespace;
                    putSignature = false;
                    break;

                case SuklApi.AppPingZEPCUzO:
                    rootElementName = "AppPingZEPDotaz";
                    soapActionName = "AppPingZEP";
                    defaultNamespace = comNamespace;
                    comDefaultElements = "";
                    rootElementNamespace = commonElementNamespace;
                    // The ZEP ping is the only case here that always sets putSignature to true.
                    putSignature = true;
                    break;
                case SuklApi.GetAppInfoCUzO:
                    rootElementName = "AppInfoDotaz";
                    soapActionName = "GetAppInfo";
                    defaultNamespace = comNamespace;
                    comDefaultElements = "";
                    // putBody is assigned only in this case; every other case keeps the value the
                    // field already has.
                    putZprava = false;
                    putBody = false;
                    break;

                case SuklApi.PripravitZaznamOckovani:
                    rootElementName = "PripravaOckovaniDotaz";
                    soapActionName = "PripravitZaznamOckovani";
                    break;

                case SuklApi.ZalozitZaznamOckovani:
                    rootElementName = "ZalozeniOckovaniDotaz";
                    soapActionName = "ZalozitZaznamOckovani";
                    // A signature is added only when the user has no token: a null or empty
                    // SuklToken gives putSignature true, and any token gives false.
                    putSignature = p.user.SuklToken.IsNullOrEmpty();
                    break;

                case SuklApi.ZmenitZaznamOckovani:
                    rootElementName = "ZmenaOckovaniDotaz";
                    soapActionName = "ZmenitZaznamOckovani";
                    putSignature = p.user.SuklToken.IsNullOrEmpty();
                    break;

                case SuklApi.ZrusitZaznamOckovani:
                    rootElementName = "ZruseniOckovaniDotaz";
                    soapActionName = "ZrusitZaznamOckovani";
                    putSignature = p.user.SuklToken.IsNullOrEmpty();
                    // Worked example: after this case the list reads
                    // Zprava,Totoznost,Jmeno,Adresa,Uzivatel,Pracoviste,DatumZruseni,DuvodZruseni.
                    comDefaultElements += ",Uzivatel,Pracoviste,DatumZruseni,DuvodZruseni";
                    break;

                case SuklApi.NacistZaznamOckovani:
                    rootElementName = "NacteniOckovaniDotaz";
                    soapActionName = "NacistZaznamOckovani";
                    comDefaultElements += ",Pristupujici";
                    break;

                case SuklApi.NacistVypisProvedenehoOckovani:
                    rootElementName = "VypisProvedenehoOckovaniDotaz";
                    soapActionName = "NacistVypisProvedenehoOckovani";
                    comDefaultElements += ",Pristupujici";
                    break;

                case SuklApi.StahnouCertifikatOckovani:
                    rootElementName = "StazeniZaznamOckovaniDotaz";
                    soapActionName = "StahnoutZaznamOckovani";
                    comDefaultElements += ",Pristupujici";
                    break;

                case SuklApi.StahnoutVypisProvedenehoOckovani:
                    rootElementName = "StazeniSeznamuOckovaniDotaz";
                    soapActionName = "StahnoutVypisProvedenehoOckovani";
                    comDefaultElements += ",Pristupujici";
                    break;

                default:
                    // An unsupported id throws before any prefix is registered, so nsManager stays
                    // empty.
                    throw new NotSupportedException(String.Format(messegeError, "Centrální úložiště záznamů očkování", p.suklFunctionId.ToString(), podporovanaVerzeRozhrani));
            }
            nsManager.Add("cuzo", rootElementNamespace, "");
            nsManager.Add("com", commonElementNamespace, comDefaultElements);

        }
         
        /// <summary>
        /// Accepts exactly the eleven ids the Settings switch handles, so a true result means
        /// Settings won't reach its default branch; the switch and this list must change together.
        /// </summary>
        public static bool IsContainsSuklApi(SuklApi functionId)
        {
            return (functionId == SuklApi.AppPingCUzO) ||
                   (functionId == SuklApi.GetAppInfoCUzO) ||
                   (functionId == SuklApi.PripravitZaznamOckovani) ||
                   (functionId == SuklApi.ZalozitZaznamOckovani) ||
                   (functionId == SuklApi.ZmenitZaznamOckovani) ||
                   (functionId == SuklApi.ZrusitZaznamOckovani) ||
                   (functionId == SuklApi.NacistZaznamOckovani) ||
                   (functionId == SuklApi.NacistVypisProvedenehoOckovani) ||
                   (functionId == SuklApi.StahnouCertifikatOckovani) ||
                   (functionId == SuklApi.StahnoutVypisProvedenehoOckovani) ||
                   (functionId == SuklApi.AppPingZEPCUzO);
        }

        public override bool ValidateResult(XmlDocument response, SuklMessage suklMessage, ref string errMsg)
        {
            // Accepts every response without examining it and leaves errMsg unchanged.
            return true;
        }

        public override XmlDocument ResponseToXmlDocument(ref IResult r, SuklMessage suklMessage, ref string errMsg)
        {
            // suklMessage and errMsg are not used; only the result reaches the toolbox.
            return SuklToolbox.ResponseToXmlDocument(r);
        }
    }
}
