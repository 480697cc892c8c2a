/*
 * Exports a user's data into a JSON transfer file at a location the user picks. The constructor
 * stores a server certificate policy, and Export passes it to BISProtokoly and BISNotifikace,
 * which supply the protocol object and the confirmed notifications. Export reads the ICPE value
 * from the user XML, asks for a save path, builds the JSON with Base64-encoded notifications and
 * settings, and writes the file. It returns 0 on success and an error code otherwise, with
 * failures logged and shown to the user.
 */
using valvivex.eneschopenka.logger;
using valvivex.eNeschopenka.UI.Forms;
using valvivex.Tools;
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

namespace valvivex.eNeschopenka
{
    [ComVisible(false)]
    public class BISExport : IDisposable
    {
        #region Parameters
        private ServerCertificatePolicy serverCertificatePolicy { get; set; }
        #endregion

        #region Create & Destroy
        public BISExport(ServerCertificatePolicy serverCertPolicy)
        {
            // Construction fails with an ExternalException whenever BISTools.TestMode returns
            // false for this instance, and this check runs before the argument is validated.
            if (!BISTools.TestMode(this)) { throw new ExternalException(); }

            if (serverCertPolicy == null) { throw new CsszException(10015, "Argument 'ctor.serverCertPolicy' is requeired."); }
            serverCertificatePolicy = serverCertPolicy;
        }

        public void Dispose()
        {
            // Dispose only drops the policy reference, so an Export call after Dispose would build
            // its helpers with a null policy.
            serverCertificatePolicy = null;
            GC.SuppressFinalize(this);
        }
        #endregion

        public int Export(string xmlUser)
        {
            if (string.IsNullOrEmpty(xmlUser)) { throw new CsszException(10015, "Argument 'Export.xmlUser' is requeired."); }

            Logger.Method(MethodBase.GetCurrentMethod(), new LoggerParams("xmlUser", xmlUser));


            int result = 0;
            string icpe;
            // Malformed user XML makes Icpe throw. The error is logged through FailException and
            // reported as 10300 before any dialog opens.
            try { icpe = Icpe(xmlUser); }
            catch (Exception ex)
            {
                CsszException.FailException(ex, 10300, ex.Message, new StackTrace(true));
                return 10300;
            }
            string tmpNazev = "";
            // The ICPE is appended to the suggested name. If the XML has no Icpe node the value is
            // null, and the concatenation gives "epnCssz_{0}_.json". The {0} placeholder is passed
            // on unformatted.
            string fileName = BISTools.SelectPathToSave(ref tmpNazev, @"epnCssz_{0}_" + icpe + ".json");
            // An empty or whitespace path counts as a user cancel and returns 12003 before any
            // export data is built.
            if (string.IsNullOrWhiteSpace(fileName))
            {
                Logger.Warning(MethodBase.GetCurrentMethod(), "SelectFileAborted");
                InformationMessageBox.ShowModal(null, "Nebyl vybrán soubor pro uložení.\nExport dat byl zrušen.", "Upozornění.");
                return 12003; //Proces byl přerušen uživatelem.
            }

            JObject protokolyObj = null;
            try
            {
                #region Create Export
                using (BISProtokoly b = new BISProtokoly(serverCertificatePolicy))
                {
                    // BISProtokoly fills protokolyObj through the ref parameter. The Add calls
                    // below need it to be non-null; otherwise the NullReferenceException ends in
                    // the generic 10300 branch.
                    b.Export(ref protokolyObj);
                }

                //Notifikace
                using (BISNotifikace b = new BISNotifikace(serverCertificatePolicy))
                {
                    var notifVsechData = b.ExportPotvzenychNotifikace(icpe);
                    // Notifications are added under "notifikace", Base64-encoded, only when the
                    // export returns non-empty text.
                    if (!string.IsNullOrEmpty(notifVsechData)) { protokolyObj.Add(new JProperty("notifikace", Base64.Encode(notifVsechData))); }
                }

                // The user XML is always embedded as "Settings", Base64-encoded.
                protokolyObj.Add(new JProperty("Settings", new JValue(Base64.Encode(xmlUser))));
                #endregion

                try
                {
                    // Write failures are handled here, so they yield 10018 and a message box
                    // instead of reaching the outer handlers. DirectoryNotFoundException must come
                    // before IOException because it derives from it.
                    File.WriteAllText(fileName, protokolyObj.ToString());
                }
                catch (DirectoryNotFoundException ex)
                {
                    result = 10018;
                    Logger.Exception(ex, MethodBase.GetCurrentMethod(), false, new LoggerParams("Info", "Zvolené úmístění není dostupné."));
                    valvivex.eNeschopenka.Tools.UI.Common.FormBase.ShowError(null, "Zvolené úmístění není dostupné.");
                }
                catch (IOException ex)
                {
                    result = 10018;
                    Logger.Exception(ex, MethodBase.GetCurrentMethod(), false, new LoggerParams("Info", "Chyba při vytváření přenosového souboru na zvolené umístění."));
                    valvivex.eNeschopenka.Tools.UI.Common.FormBase.ShowError(null, "Chyba při vytváření přenosového souboru na zvolené umístění.", ex);
                }
                catch (UnauthorizedAccessException ex)
                {
                    result = 10018;
                    Logger.Exception(ex, MethodBase.GetCurrentMethod(), false, new LoggerParams("Info", "Do zvoleného umístění nemá uživatel právo zápisu."));
                    valvivex.eNeschopenka.Tools.UI.Common.FormBase.ShowError(null, "Do zvoleného umístění nemá uživatel právo zápisu.", ex);
                }
                catch (Exception ex)
                {
                    result = 10018;
                    Logger.Exception(ex, MethodBase.GetCurrentMethod(), false, new LoggerParams("Info", "Nastala nějaká chyba při vytváření přenosového souboru na zvolené umístění."));
                    valvivex.eNeschopenka.Tools.UI.Common.FormBase.ShowError(null, "Nastala nějaká chyba při vytváření přenosového souboru na zvolené umístění.", ex);
                }

                
            }
            catch (CsszException cex)
            {
                // A CsszException raised by the helpers keeps its own code instead of the generic
                // 10300.
                result = cex.errorCode;
            }
            catch (Exception ex)
            {
                result = 10300;
                CsszException.FailException(ex, 10300, ex.Message, new StackTrace(true));
            }

            // The result stays 0 only when the file was written without any exception.
            return result;
        }

        private string Icpe(string xmlUser)
        {
            if (string.IsNullOrEmpty(xmlUser)) { throw new CsszException(10015, "Argument 'Export.xmlUser' is requeired."); }

            string icpe = "";
            XmlDocument xUser = new XmlDocument();
            try
            {
                xUser.LoadXml(xmlUser);
                // The path is evaluated from the document root, so it must start at the Uzivatel
                // element. A missing node gives null, not an empty string.
                icpe = xUser.SelectSingleNode("Uzivatel/PZS/Icpe")?.InnerText;
            }
            finally
            {
                xUser = null;
            }

            return icpe;
        }


    }
}
