/*
 * Posts a doctor's certificate serial number to one of three service URLs (activate, deactivate,
 * check) and interprets the text reply. The form carries sn, license and sapid fields. The static
 * Send does the HTTP work and is also used by WebSNToken, which passes a bearer token and only the
 * serial number. Replies are read as a numeric code, optionally followed by a semicolon and a
 * message.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Windows.Forms;
using EDokument.Tools;

namespace EDokument.Configuration
{
    /// <summary>
    /// Aktivace lékaře (sériové číslo z certifikátu) pro VALVIVEX QTS s licenčním klíčem a SapID.
    /// Služba odpovídá "kód;zpráva", kód 0 je úspěch.
    /// </summary>
    class WebSN
    {
        internal enum Service
        {
            ACTIVATE,
            DEACTIVATE,
            QTSCHECK,
        }

        private bool showMessage;
        private Parametry parametry;

        internal WebSN(Parametry parametry) : this(true, parametry)
        {
        }

        /// <param name="showMessage">Odmítnutí služby ukázat uživateli.</param>
        internal WebSN(bool showMessage, Parametry parametry)
        {
            this.showMessage = showMessage;
            this.parametry = parametry;
        }

        internal int SendSN(Service service, string subjectSerialNumber)
        {
            // Takes the licence key and SapID from the stored parameters.
            return SendSN(service, subjectSerialNumber, parametry.LicenseKeyQTS, parametry.SapID);
        }

        internal int SendSN(Service service, string subjectSerialNumber, string licenseKeyQTS, string sapID)
        {
            // Any service other than ACTIVATE or DEACTIVATE selects the check URL.
            string url = service == Service.ACTIVATE ? parametry.UrlActivateSN : service == Service.DEACTIVATE ? parametry.UrlDeactivateSN : parametry.UrlQTSCheck;
            NameValueCollection form = new NameValueCollection();
            form["sn"] = subjectSerialNumber;
            form["license"] = licenseKeyQTS;
            form["sapid"] = sapID;
            return Send(url, form, null, showMessage);
        }

        /// <summary>
        /// Pošle formulář službě, vrátí kód odpovědi.
        /// </summary>
        internal static int Send(string url, NameValueCollection form, string token, bool showMessage)
        {
            TraceHelper.WriteLine(null, "+", "WebSN.Send", url);
            string answer;
            using (WebClient client = new WebClient())
            {
                if (!string.IsNullOrEmpty(token))
                {
                    client.Headers[HttpRequestHeader.Authorization] = "Bearer " + token;
                }
                answer = Encoding.UTF8.GetString(client.UploadValues(url, form));
            }
            // The split is limited to two parts, so a message that contains semicolons stays
            // whole. For example, "3;Bad; retry" gives code 3 and the message "Bad; retry".
            string[] parts = answer.Split(new char[] { ';' }, 2);
            int code;
            // A reply without a leading integer throws instead of returning a code. Transport
            // errors from UploadValues propagate unchanged.
            if (!int.TryParse(parts[0].Trim(), out code))
            {
                throw new ApplicationException("Neplatná odpověď služby VALVIVEX QTS: " + answer);
            }
            // Non-zero codes are returned, not thrown. The message box shows the text after the
            // semicolon, or the whole reply if there is none.
            if (code != 0 && showMessage)
            {
                MessageBox.Show(parts.Length > 1 ? parts[1] : answer, "VALVIVEX QTS", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            TraceHelper.WriteLine(null, "-", "WebSN.Send", answer);
            return code;
        }
    }
}
