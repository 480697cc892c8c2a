/*
 * Imports a result JSON file that the user picks. The file is copied to a fixed name in the temp
 * folder and loaded with Json. The same loaded object then goes first to BISNotifikace, which
 * imports and confirms notifications, and then to BISProtokoly, which writes each processed
 * protocol back through the web service. Both helpers get the certificate policy given to the
 * constructor. Import returns 0 or an error code when the user cancels, the JSON cannot be loaded
 * or a helper throws CsszException; other exceptions are logged and rethrown wrapped.
 */
using valvivex.eneschopenka.logger;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;

/// <summary>
/// Компонент для импорта из ЭлНет в СЗ
/// </summary>
namespace valvivex.eNeschopenka
{
    [ComVisible(false)]
    public class BISImport : IDisposable
    {
        private ServerCertificatePolicy serverCertificatePolicy { get; set; }
        /// <summary>
        /// Construction fails unless BIS mode is on and the database schema is version 4 or higher;
        /// TestMode has already shown its message before the ExternalException is thrown.
        /// </summary>
        public BISImport(ServerCertificatePolicy serverCertPolicy)
        {
            if (!BISTools.TestMode(this)) { throw new ExternalException(); }
            // A null policy is rejected with code 10015.
            if (serverCertPolicy == null)
            { throw new CsszException(10015, $"Argument 'ctor.serverCertPolicy' is requeired."); }

            this.serverCertificatePolicy = serverCertPolicy;
        }
        public void Dispose()
        {
            // Only drops the reference; the policy object itself is not disposed here.
            this.serverCertificatePolicy = null;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Импорт данных переданных сайтом ЭлНет
        /// </summary>
        /// <returns></returns>
        public int Import()
        {
            Logger.Method(MethodBase.GetCurrentMethod());
            int errorCode = 0;
            string fileOpen = string.Empty;
            // The mask makes resultCssz_*.json the dialog's first filter and preselects a name
            // built from today's date.
            string fileToImport = BISTools.OpenFile(ref fileOpen, "resultCssz_{0}.json");
            // OpenFile returns an empty string on Cancel, so the method returns 12002 without
            // touching any file.
            if (fileToImport == "")
            {
                MessageBox.Show("Nebyl vybrán žádný soubor pro načtení.", "Info");
                Logger.Result(MethodBase.GetCurrentMethod(), new LoggerParams("return", CsszErrors.AppInfoNoSelectFileRead.ToString()));
                return 12002;
            }

            // Only a copy under a fixed temp name is loaded, and it overwrites any earlier copy; a
            // failed copy is logged and rethrown as CsszException.
            string fileInTemp = Path.GetTempPath() + "valvivex.epnResult.json";

            try
            {
                File.Copy(fileToImport, fileInTemp, true);
            }

            catch (Exception e)
            { Logger.Exception(e, MethodBase.GetCurrentMethod(), false); throw new CsszException(CsszErrors.AppErrorFile, e.Message, e); }

            Json json = new Json();
            // A file that Json.Load rejects ends the import with 10017 before any service call.
            if (!json.Load(fileInTemp))
            {
                Logger.Result(MethodBase.GetCurrentMethod(), new LoggerParams("return", CsszErrors.AppErrorReadJson.ToString()));
                return 10017;
            }

            try
            {
                #region Импорт верификаций
                // Notifications run before protocols; a CsszException from either step jumps to
                // the catch below, so protocols are skipped when notifications fail.
                using (BISNotifikace eVerifikaciImport = new BISNotifikace(this.serverCertificatePolicy))
                {
                    eVerifikaciImport.Import(json);
                    eVerifikaciImport.Confirm(json);
                }
                #endregion

                #region Импорт протоколов по КП и ОП

                using (BISProtokoly protokoly = new BISProtokoly(this.serverCertificatePolicy))
                {
                    errorCode = protokoly.Import(json);
                }

                #endregion
            }
            catch (CsszException ex)
            {
                // The helper's own error code becomes the logged and returned result instead of an
                // exception.
                errorCode = ex.errorCode;
            }
            catch (Exception e)
            { Logger.Exception(e, MethodBase.GetCurrentMethod(), false); throw new CsszException(CsszErrors.Unknown, e.Message, e); }

            Logger.Result(MethodBase.GetCurrentMethod(), new LoggerParams("return", errorCode.ToString()));
            return errorCode;
        }
    }
}
