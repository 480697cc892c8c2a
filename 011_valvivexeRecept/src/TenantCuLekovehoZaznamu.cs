/*
 * Configures request building for the CuLekar2 SOAP group, which handles only the two drug-record
 * read ids. Settings fixes the root namespace and version. Both ids then map to the same root
 * element and SOAP action, with putZprava on and no signature.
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
    class TenantCuLekovehoZaznamu : TenantCustom
    {
        public TenantCuLekovehoZaznamu(SuklApi functionId, Synchronizer sr, CancellationTokenSource tokenSource, ParamsSender input, User user, SuklMessageParams par)
            : base(functionId, sr, tokenSource, input, user)
        {
            // Runs after the base constructor, so base construction sees none of these values.
            Settings(par);
        }

        public override void Settings(SuklMessageParams p)
        {
            suklMessageParams = p;
            podporovanaVerzeRozhrani = "202201A";
            rootElementNamespace = "http://www.sukl.cz/erp/201912";
            // No nsManager, common namespace, defaultNamespace or comNamespace is set here, so
            // those keep whatever values they already hold.
            suklSoapGroup = SuklSoapGroup.CuLekar2;
           
            switch (p.suklFunctionId)
            {
                case SuklApi.NacistLekovyZaznam:
                    rootElementName = "NacistLekovyZaznamLekarDotaz";
                    soapActionName = "NacistLekovyZaznam";
                    putZprava = true;
                    putSignature = false;
                    break;
                // The V2 id produces settings identical to NacistLekovyZaznam.
                case SuklApi.NacistLekovyZaznamV2:
                    rootElementName = "NacistLekovyZaznamLekarDotaz";
                    soapActionName = "NacistLekovyZaznam";
                    putZprava = true;
                    putSignature = false;
                    break;
                default:
                    throw new NotSupportedException(String.Format(messegeError, "Centrální úložiště - lékový záznam pacienta", p.suklFunctionId.ToString(), podporovanaVerzeRozhrani));
            }

        }

        public override bool ValidateResult(XmlDocument response, SuklMessage suklMessage, ref string errMsg)
        {
            return true;
        }

        public static bool IsContainsSuklApi(SuklApi functionId)
        {
            // Matches the two switch cases, so a true result means Settings won't reach its
            // throwing default branch.
            return (functionId == SuklApi.NacistLekovyZaznam) ||
                   (functionId == SuklApi.NacistLekovyZaznamV2);
        }

        public override XmlDocument ResponseToXmlDocument(ref IResult r, SuklMessage suklMessage, ref string errMsg)
        {
            return SuklToolbox.ResponseToXmlDocument(r);
        }
    }
}
