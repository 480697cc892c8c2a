/*
 * Configures request building for the Cuep SOAP group. Settings sets shared defaults and registers
 * the cuep prefix first. A switch over the function id then chooses the root element name, the
 * SOAP action and the signature flag, and registers the com prefix with its element list. Prefixes
 * are registered as each case runs, so every branch adds the com prefix itself. IsContainsSuklApi
 * lists the same 26 ids the switch handles. ValidateResult accepts any response, and
 * ResponseToXmlDocument passes conversion to the shared toolbox.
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
    class TenantCuEpoukaz : TenantCustom
    {
        public TenantCuEpoukaz(SuklApi functionId, Synchronizer sr, CancellationTokenSource tokenSource, ParamsSender input, User user, SuklMessageParams par)
            : base(functionId, sr, tokenSource, input, user)
        {
            // The base constructor finishes before Settings runs, so it sees none of these values.
            Settings(par);
        }

        public override void Settings(SuklMessageParams p)
        {
            suklMessageParams = p;
            // podporovanaVerzeRozhrani also fills the NotSupportedException text in the default
            // branch.
            podporovanaVerzeRozhrani = "202201A";
            rootElementNamespace = "http://www.sukl.cz/erp/cuep";
            commonElementNamespace = "http://www.sukl.cz/erp/common";
            suklSoapGroup = SuklSoapGroup.Cuep;
            comNamespace = "com";
            defaultNamespace = "cuep";
            // putZprava starts as true, and only GetAppInfoCUeP turns it off.
            putZprava = true;
            putSignature = false;

            // The cuep prefix is registered here, before the switch, with the cuep namespace and
            // the element list cuep. Later cases that change rootElementNamespace or
            // defaultNamespace do not alter this registration.
            nsManager = new AddToXmlNamespace();
            nsManager.Add(defaultNamespace, rootElementNamespace, "cuep");

            switch (p.suklFunctionId)
            {
                #region PingGet list

                case SuklApi.AppPingCUeP:
                    rootElementName = "AppPingDotaz";
                    soapActionName = "AppPing";
                    // The ping, ZEP ping, app-info and NacistVydej cases put the root into the
                    // common namespace and register com with an empty element list, so the root is
                    // written under com.
                    rootElementNamespace = commonElementNamespace;
                    defaultNamespace = comNamespace;
                    nsManager.Add(comNamespace, commonElementNamespace, "");
                    putSignature = false;
                    break;

                case SuklApi.AppPingZEPCUeP:
                    rootElementName = "AppPingZEPDotaz";
                    soapActionName = "AppPingZEP";
                    rootElementNamespace = commonElementNamespace;
                    defaultNamespace = comNamespace;
                    nsManager.Add(comNamespace, commonElementNamespace, "");
                    // The ZEP ping is the only case here that always asks for a signature.
                    putSignature = true;
                    break;

                case SuklApi.GetAppInfoCUeP:
                    rootElementName = "AppInfoDotaz";
                    soapActionName = "GetAppInfo";
                    rootElementNamespace = commonElementNamespace;
                    defaultNamespace = comNamespace;
                    nsManager.Add(comNamespace, commonElementNamespace, "");
                    putZprava = false;
                    // putBody is assigned only here; every other case keeps the field's existing
                    // value.
                    putBody = false;
                    break;

                #endregion

                case SuklApi.ZalozitPoukaz:
                    rootElementName = "ZalozeniPredpisuDotaz";
                    soapActionName = "ZalozitPoukaz";
                    // Only ZalozitPoukaz and ZmenitPoukaz tie the signature to the token: a null
                    // or empty SuklToken gives true, and any token gives false. Every other
                    // document case keeps the default false.
                    putSignature = p.user.SuklToken.IsNullOrEmpty();
                    // The third argument is the comma-separated list of element names that belong
                    // under the com prefix; here it is Zprava, Totoznost, Jmeno and Adresa.
                    nsManager.Add(comNamespace, commonElementNamespace, "Zprava,Totoznost,Jmeno,Adresa");
                    break;

                case SuklApi.ZmenitPoukaz:
                    rootElementName = "ZmenaPredpisuDotaz";
                    soapActionName = "ZmenitPoukaz";
                    nsManager.Add(comNamespace, commonElementNamespace, "Zprava,Totoznost,Jmeno,Adresa");
                    putSignature = p.user.SuklToken.IsNullOrEmpty();
                    break;

                case SuklApi.ZrusitPoukaz:
                    rootElementName = "ZruseniPredpisuDotaz";
                    soapActionName = "ZrusitPoukaz";
                    // Cancellation registers its own element set, and putSignature stays false
                    // whatever the token.
                    nsManager.Add(comNamespace, commonElementNamespace, "Zprava,Uzivatel,Pracoviste,DuvodZruseni,DatumZruseni");
                    break;

                case SuklApi.NacistInformaceOZrusenemPoukazu:
                    rootElementName = "NacteniInformaceOZrusenemPoukazuDotaz";
                    soapActionName = "NacistInformaceOZrusenemPoukazu";
                    // The read, attachment and dispensing cases mostly share the list
                    // Zprava,Pristupujici and never set a signature.
                    nsManager.Add(comNamespace, commonElementNamespace, "Zprava,Pristupujici");
                    break;

                case SuklApi.NacistPoukaz:
                    rootElementName = "NacteniPredpisuDotaz";
                    soapActionName = "NacistPoukaz";
                    nsManager.Add(comNamespace, commonElementNamespace, "Zprava,Pristupujici");
                    break;

                case SuklApi.StahnoutPruvodku:
                    rootElementName = "StazeniPruvodkyDotaz";
                    soapActionName = "StahnoutPruvodku";
                    nsManager.Add(comNamespace, commonElementNamespace, "Zprava,Pristupujici");
                    break;

                case SuklApi.NacistInformaceOZrusenemVydeji:
                    rootElementName = "NacteniInformaceOZrusenemVydejiDotaz";
                    soapActionName = "NacistInformaceOZrusenemVydeji";
                    nsManager.Add(comNamespace, commonElementNamespace, "Zprava,Pristupujici");
                    break;

                case SuklApi.NacistVydej:
                    rootElementName = "NacteniVydejeDotaz";
                    soapActionName = "NacistVydej";
                    // Like the ping cases, NacistVydej moves the root to the common namespace, so
                    // its com list is empty.
                    rootElementNamespace = commonElementNamespace;
                    defaultNamespace = comNamespace;
                    nsManager.Add(comNamespace, commonElementNamespace, "");
                    break;

                case SuklApi.PripojitPrilohu:
                    rootElementName = "PripojeniPrilohyDotaz";
                    soapActionName = "PripojitPrilohu";
                    nsManager.Add(comNamespace, commonElementNamespace, "Zprava,Pristupujici");
                    break;

                case SuklApi.ZrusitPrilohu:
                    rootElementName = "ZruseniPrilohyDotaz";
                    soapActionName = "ZrusitPrilohu";
                    nsManager.Add(comNamespace, commonElementNamespace, "Zprava,Pristupujici");
                    break;

                case SuklApi.NacistPrilohu:
                    rootElementName = "NacteniPrilohyDotaz";
                    soapActionName = "NacistPrilohu";
                    nsManager.Add(comNamespace, commonElementNamespace, "Zprava,Pristupujici");
                    break;

                case SuklApi.SeznamPriloh:
                    rootElementName = "SeznamPrilohDotaz";
                    soapActionName = "SeznamPriloh";
                    nsManager.Add(comNamespace, commonElementNamespace, "Zprava,Pristupujici");
                    break;

                case SuklApi.SeznamPoukazuZmena:
                    rootElementName = "SeznamPredpisuZmenaStavuDotaz";
                    soapActionName = "SeznamPoukazuZmena";
                    nsManager.Add(comNamespace, commonElementNamespace, "Zprava,Pristupujici");
                    break;

                case SuklApi.PripravitVydeje:
                    rootElementName = "PripravaVydejuPredepisujicihoDotaz";
                    soapActionName = "PripravitVydeje";
                    // The three bulk dispensing cases add Filtr to the com element list.
                    nsManager.Add(comNamespace, commonElementNamespace, "Zprava,Pristupujici,Filtr");
                    break;

                case SuklApi.StahnoutVydeje:
                    rootElementName = "StazeniVydejuPredepisujicihoDotaz";
                    soapActionName = "StahnoutVydeje";
                    nsManager.Add(comNamespace, commonElementNamespace, "Zprava,Pristupujici,Filtr");
                    break;

                case SuklApi.PrevzitVydeje:
                    rootElementName = "PrevzetiVydejuPredepisujicihoDotaz";
                    soapActionName = "PrevzitVydeje";
                    nsManager.Add(comNamespace, commonElementNamespace, "Zprava,Pristupujici,Filtr");
                    break;

                case SuklApi.ProvestSchvaleni:
                    rootElementName = "ProvedeniSchvaleniPredpisuDotaz";
                    soapActionName = "ProvestSchvaleni";
                    // Approval adds Jmeno to the usual Zprava,Pristupujici list.
                    nsManager.Add(comNamespace, commonElementNamespace, "Zprava,Jmeno,Pristupujici");
                    break;

                case SuklApi.ZalozitVydej:
                    rootElementName = "ZalozitVydejDotaz";
                    soapActionName = "ZalozitVydej";
                    nsManager.Add(comNamespace, commonElementNamespace, "Zprava,Pristupujici");
                    break;

                case SuklApi.ZmenitVydej:
                    rootElementName = "ZmenitVydejDotaz";
                    soapActionName = "ZmenitVydej";
                    nsManager.Add(comNamespace, commonElementNamespace, "Zprava,Pristupujici");
                    break;

                case SuklApi.ZrusitVydej:
                    rootElementName = "ZrusitVydejDotaz";
                    soapActionName = "ZrusitVydej";
                    nsManager.Add(comNamespace, commonElementNamespace, "Zprava,Pristupujici");
                    break;

                case SuklApi.ZmenitStavPoukazu:
                    rootElementName = "ZmenitStavPoukazuDotaz";
                    soapActionName = "ZmenitStavPoukazu";
                    nsManager.Add(comNamespace, commonElementNamespace, "Zprava,Pristupujici");
                    break;

                case SuklApi.ZmenitUdajePoukazu:
                    rootElementName = "ZmenitUdajePoukazuDotaz";
                    soapActionName = "ZmenitUdajePoukazu";
                    nsManager.Add(comNamespace, commonElementNamespace, "Zprava,Pristupujici");
                    break;

                case SuklApi.SeznamPredpisuDleDokladu:
                    rootElementName = "SeznamPredpisuDleDokladuDotaz";
                    soapActionName = "SeznamPredpisuDleDokladu";
                    nsManager.Add(comNamespace, commonElementNamespace, "Zprava,Pristupujici");
                    break;

                default:
                    // Reached for any id outside the 26 cases. The cuep prefix is already
                    // registered by then, but the exception ends construction.
                    throw new NotSupportedException(String.Format(messegeError, "Centrální úložiště elektronických poukazů", p.suklFunctionId.ToString(), podporovanaVerzeRozhrani));
            }

        }

        public override bool ValidateResult(XmlDocument response, SuklMessage suklMessage, ref string errMsg)
        {
            // Accepts every response without examining it and leaves errMsg unchanged.
            return true;
        }

        public static bool IsContainsSuklApi(SuklApi functionId)
        {
            // Returns true for exactly the 26 ids that Settings handles, including the ZEP ping
            // near the end, so this list and the switch must change together.
            return (functionId == SuklApi.AppPingCUeP) ||
                   (functionId == SuklApi.GetAppInfoCUeP) ||
                   (functionId == SuklApi.ZalozitPoukaz) ||
                   (functionId == SuklApi.ZmenitPoukaz) ||
                   (functionId == SuklApi.ZrusitPoukaz) ||
                   (functionId == SuklApi.NacistInformaceOZrusenemPoukazu) ||
                   (functionId == SuklApi.NacistPoukaz) ||
                   (functionId == SuklApi.StahnoutPruvodku) ||
                   (functionId == SuklApi.NacistInformaceOZrusenemVydeji) ||
                   (functionId == SuklApi.NacistVydej) ||
                   (functionId == SuklApi.PripojitPrilohu) ||
                   (functionId == SuklApi.ZrusitPrilohu) ||
                   (functionId == SuklApi.NacistPrilohu) ||
                   (functionId == SuklApi.SeznamPriloh) ||
                   (functionId == SuklApi.SeznamPoukazuZmena) ||
                   (functionId == SuklApi.PripravitVydeje) ||
                   (functionId == SuklApi.StahnoutVydeje) ||
                   (functionId == SuklApi.PrevzitVydeje) ||
                   (functionId == SuklApi.ProvestSchvaleni) ||
                   (functionId == SuklApi.ZalozitVydej) ||
                   (functionId == SuklApi.ZmenitVydej) ||
                   (functionId == SuklApi.ZrusitVydej) ||
                   (functionId == SuklApi.ZmenitStavPoukazu) ||
                   (functionId == SuklApi.ZmenitUdajePoukazu) ||
                   (functionId == SuklApi.AppPingZEPCUeP) ||
                   (functionId == SuklApi.SeznamPredpisuDleDokladu);
        }

        public override XmlDocument ResponseToXmlDocument(ref IResult r, SuklMessage suklMessage, ref string errMsg)
        {
            // Only the result is passed on; suklMessage and errMsg are not used.
            return SuklToolbox.ResponseToXmlDocument(r);
        }
    }
}
