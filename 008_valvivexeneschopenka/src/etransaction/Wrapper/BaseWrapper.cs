/*
 * Base for the JSON reply wrappers. It holds the parsed JObject and reads the common error,
 * exception, licence and message fields from it on each access. It turns a failed reply into
 * either an error dialog (CheckResult) or an ApplicationException (ThrowResult).
 */
using Newtonsoft.Json.Linq;
using System;

namespace valvivex.eneschopenka.etransaction.Wrapper
{
    public class BaseWrapper
    {
        /// <summary>
        /// Shared with every subclass, which read their own keys from this same object. It is held
        /// by reference and never copied.
        /// </summary>
        protected JObject data;

        public BaseWrapper(JObject data)
        {
            this.data = data;
        }

        /// <summary>
        /// Lowercased so that "True" and "true" both match the literal checks in CheckResult,
        /// ThrowResult and ImportStatus. Null when the key is absent.
        /// </summary>
        public string Error => data["error"]?.ToString()?.ToLowerInvariant();

        public ExceptionWrapper Exception => data["exception"] is JObject jObject ? new ExceptionWrapper(jObject) : null;

        public Newtonsoft.Json.Linq.JObject Json => data;

        public LicenceStatusWrapper LicenceStatus => data["licenceStatus"] is JObject j ? new LicenceStatusWrapper(j) : null;

        public string Message => data["message"]?.ToString();

        /// <summary>
        /// Returns false after showing a single error box. An Error of "true" takes precedence and
        /// shows Message; otherwise a non-null Exception shows its own Message. hwnd is turned into
        /// the dialog's owner window.
        /// </summary>
        public bool CheckResult(int hwnd)
        {
            var retVal = true;

            if ("true".Equals(Error))
            {
                retVal = false;

                System.Windows.Forms.MessageBox.Show(UI.UIHelper.WindowFromHandle(new IntPtr(hwnd)), Message, "Chyba", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            else if (Exception != null)
            {
                retVal = false;

                System.Windows.Forms.MessageBox.Show(UI.UIHelper.WindowFromHandle(new IntPtr(hwnd)), Exception.Message, "Chyba", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }

            return retVal;
        }

        /// <summary>
        /// Same checks as CheckResult, but throws instead of showing a message. Note that the
        /// exception branch uses Exception.Message, as CheckResult does.
        /// </summary>
        public void ThrowResult()
        {
            if ("true".Equals(Error))
            {
                throw new ApplicationException(Message);
            }
            else if (Exception != null)
            {
                throw new ApplicationException(Exception.Message);
            }
        }

        public override string ToString()
        {
            return data.ToString();
        }
    }
}
