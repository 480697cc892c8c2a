/*
 * Lets the user pick a certificate in a dialog and returns its details as XML to a COM caller. The
 * three public methods differ only in the repository they build. One uses a server store created
 * through ICertificateRepositoryFactory with the ModulCore, and the other two use a local store
 * created through ICertificateRepositoryFactory2 under one of two names. Each then calls
 * SelectCertificateFromRepository, which resolves the UI from ValvivexContainer and shows the
 * selection owned by the window handle dlgOwner. It then serializes the chosen certificate and
 * loads the bytes into the pReturnXml DOM document. Exceptions in the public methods are handed to
 * Logger.Exception instead of being rethrown from their catch blocks.
 */
using valvivex.eneschopenka.logger;
using valvivex.lib;
using valvivex.lib.Certificates;
using NETMSXML2;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;

namespace valvivex.eNeschopenka {

    [ComVisible(false)]
    internal class Certificate {

        #region pulic methods

        public void SelectCertificateFromServerStore(int dlgOwner, IStream pMessageXml, IStream pReturnXml, ModulCore core, string caption = null) {
            Logger.Method(System.Reflection.MethodBase.GetCurrentMethod(), new LoggerParams("dlgOwner", dlgOwner.ToString()));
            try {
                // The server repository is built from both the dialog owner and the module core.
                ICertificateRepository certificateRepository = new ValvivexContainer().Resolve<ICertificateRepositoryFactory>().Create(dlgOwner, core);

                SelectCertificateFromRepository(dlgOwner, pMessageXml, pReturnXml, certificateRepository, caption);
            } catch (Exception e) {
                Logger.Exception(e, System.Reflection.MethodBase.GetCurrentMethod(), true);
            }
            Logger.Result(System.Reflection.MethodBase.GetCurrentMethod());
        }

        public void SelectPersonalCertificateFromLocalStore(int dlgOwner, IStream pMessageXml, IStream pReturnXml, string caption = null) {
            Logger.Method(System.Reflection.MethodBase.GetCurrentMethod(), new LoggerParams("dlgOwner", dlgOwner.ToString()), new LoggerParams("caption", caption));
            try {
                // The name passed to the factory selects which local repository is offered, here
                // the personal one.
                ICertificateRepository certificateRepository = new ValvivexContainer().Resolve<ICertificateRepositoryFactory2>().CreateLocalCertificateRepository(dlgOwner, "SuklPersonalQulifiedCertificate");

                SelectCertificateFromRepository(dlgOwner, pMessageXml, pReturnXml, certificateRepository, caption);
            } catch (Exception e) {
                Logger.Exception(e, System.Reflection.MethodBase.GetCurrentMethod(), true);
            }
            Logger.Result(System.Reflection.MethodBase.GetCurrentMethod());
        }

        public void SelectCsszCertificateFromLocalStore(int dlgOwner, IStream pMessageXml, IStream pReturnXml, string caption = null) {
            Logger.Method(System.Reflection.MethodBase.GetCurrentMethod());
            try {
                // Same flow as the personal variant, with a different repository name.
                ICertificateRepository certificateRepository = new ValvivexContainer().Resolve<ICertificateRepositoryFactory2>().CreateLocalCertificateRepository(dlgOwner, "SuklCertificate");

                SelectCertificateFromRepository(dlgOwner, pMessageXml, pReturnXml, certificateRepository, caption);
            } catch (Exception e) {
                Logger.Exception(e, System.Reflection.MethodBase.GetCurrentMethod(), true);
            }
            Logger.Result(System.Reflection.MethodBase.GetCurrentMethod());
        }


        #endregion pulic methods

        #region private methods

        private void SelectCertificateFromRepository(int dlgOwner, IStream pMessageXml, IStream pReturnXml, ICertificateRepository certificateRepository, string caption) {
            Logger.Method(System.Reflection.MethodBase.GetCurrentMethod());
            ValvivexContainer container = new ValvivexContainer();

            using (Stream returnStream = new MemoryStream()) {
                IValvivexCertificateUI2 certificateui = container.Resolve<IValvivexCertificateUI2>();

                ICertificateSelector certificateSelector = certificateui.CreateCertificateSelector();

                // A null result means no certificate was chosen, and the XML then holds only the
                // empty root element.
                ICertificateDescriptor sert = certificateui.SelectCertificateFromRepository(new IntPtr(dlgOwner), null, certificateSelector, certificateRepository, caption);
                Stream xmlRetStream = returnStream;
                // UTF-8 without a byte order mark, so the bytes start directly with the XML text
                // given to the DOM loader.
                var settings = new XmlWriterSettings() {
                    Encoding = new System.Text.UTF8Encoding(false)
                };
                // The writer must be disposed before ToArray below, because disposing it writes
                // the closing root tag into the memory stream.
                using (XmlWriter writer = XmlWriter.Create(xmlRetStream, settings)) {
                    writer.WriteStartElement("SelectCertificateFromServerStoreResult");
                    if (sert != null) {
                        writer.WriteStartElement("SelectedCertificate");
                        writer.WriteElementString("EnhancedKeyUsage", sert.EnhancedKeyUsage);
                        writer.WriteElementString("FriendlyName", sert.FriendlyName);
                        // XmlConvert writes the flag as lowercase true or false.
                        writer.WriteElementString("HasPrivateKey", XmlConvert.ToString(sert.HasPrivateKey));
                        writer.WriteElementString("Issuer", sert.Issuer);
                        writer.WriteElementString("KeyUsage", sert.KeyUsage);
                        // The validity dates use the round-trip o format, which keeps fractional
                        // seconds and offset information.
                        writer.WriteElementString("NotAfter", sert.NotAfter.ToString("o"));
                        writer.WriteElementString("NotBefore", sert.NotBefore.ToString("o"));
                        writer.WriteElementString("SerialNumber", sert.SerialNumber);
                        writer.WriteElementString("Subject", sert.Subject);
                        writer.WriteElementString("Thumbprint", sert.Thumbprint);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                returnStream.Flush();

                // With no pReturnXml the XML is built and discarded. Otherwise the stream must be
                // an MSXML DOMDocument: the cast throws InvalidCastException if it is not, and a
                // false load result becomes a COMException.
                if (pReturnXml != null) {
                    byte[] resultData = ((MemoryStream)returnStream).ToArray();
                    if (!((DOMDocument)pReturnXml).load(resultData)) {
                        throw new COMException("Nepodařilo se načíst návratové XML, ZavolejCsszFunkcion.");
                    }
                }
            }
            Logger.Result(System.Reflection.MethodBase.GetCurrentMethod());
        }

        #endregion private methods
    }
}
