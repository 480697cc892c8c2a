/*
 * Sends the same activate, deactivate or check request as WebSN, but authenticates with the host
 * token from ControllerQtsWithToken. The form therefore carries only the serial number. It
 * delegates to WebSN.Send and shares its reply parsing and error display.
 */
using System.Collections.Specialized;

namespace EDokument.Configuration
{
    /// <summary>
    /// Aktivace lékaře pro VALVIVEX QTS s tokenem hostitele místo licenčního klíče.
    /// </summary>
    class WebSNToken
    {
        internal enum Service
        {
            ACTIVATE,
            DEACTIVATE,
            QTSCHECK,
        }

        private bool showMessage;
        private ParametryQtsWithToken parametry;
        private ControllerQtsWithToken controller;

        internal WebSNToken(ParametryQtsWithToken parametry, ControllerQtsWithToken controller) : this(true, parametry, controller)
        {
        }

        internal WebSNToken(bool showMessage, ParametryQtsWithToken parametry, ControllerQtsWithToken controller)
        {
            this.showMessage = showMessage;
            this.parametry = parametry;
            this.controller = controller;
        }

        internal int SendSN(Service service, string subjectSerialNumber)
        {
            string url = service == Service.ACTIVATE ? parametry.UrlActivateSN : service == Service.DEACTIVATE ? parametry.UrlDeactivateSN : parametry.UrlQTSCheck;
            NameValueCollection form = new NameValueCollection();
            form["sn"] = subjectSerialNumber;
            // AuthToken throws when no token service is set, and fetches a token on first use.
            return WebSN.Send(url, form, controller.AuthToken, showMessage);
        }
    }
}
