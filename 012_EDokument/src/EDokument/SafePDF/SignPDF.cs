/*
 * Signs the PDF described by the input data with a certificate from the Windows personal store,
 * optionally adds a time-stamp authority, and records the certificate chain and CRLs in the
 * database when it is connected. SignaturePDF gets the certificate in one of two ways: if the
 * configuration holds no saved identity, the user picks one through getCertifikate; otherwise it
 * is looked up by the saved issuer, serial number and thumbprint. For time stamps, the qualified
 * service is activated for the certificate's subject serial number through a license key or a
 * token; otherwise a configured URL with login and password is used. Every failure is caught
 * inside SignaturePDF, shown to the user and reported as false.
 */
using System;
using System.Windows.Forms;
using System.IO;//Path
using EDokument.Configuration;
using EDokument.Tools.Certifikaty;
using EDokument.Tools.UI.Common;
using EDokument.BookSignedPDFFilling;
using EDokument.InputData;
using EDokument.Tools;

namespace EDokument.SafePDF
{
    class SignPDF
    {
        /// <summary>
        /// May be null. It serves only as the owner of dialogs and error boxes and, when it has a
        /// real handle, as the parent of crypto dialogs.
        /// </summary>
        IWin32Window dlgOwner;
        /// <summary>
        /// Used only after signing. When IsConnected is true, the chain certificates and matching
        /// CRLs are written through it.
        /// </summary>
        EDokumentSQL eDokumentSQL;
        /// <summary>
        /// These default instances are replaced by the constructor's arguments. SignaturePDF writes
        /// the chosen certificate identity and the time-stamp activation fields back into this
        /// configuration.
        /// </summary>
        ConfigurationUser configUser = new ConfigurationUser();
        InputDataSign inputData = new InputDataSign();
        /// <summary>
        /// Pokud s časovým razítkem; true: je, false: není
        /// </summary>
        bool ts = true;
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="eDokumentSQL"></param>
        /// <param name="dlgOwner">Vlastník dialogu; může být null</param>
        /// <param name="configUser"></param>
        /// <param name="inputData"></param>
        internal SignPDF(EDokumentSQL eDokumentSQL,
            IWin32Window dlgOwner,
            ConfigurationUser configUser,
            InputDataSign inputData,
            bool ts)
        {
            // ts decides whether SignaturePDF enters the time-stamp block at all. When it is
            // false, AddTsa is never called.
            this.eDokumentSQL = eDokumentSQL;
            this.dlgOwner = dlgOwner;
            this.configUser = configUser;
            this.inputData = inputData;
            this.ts = ts;
        }
        /// <summary>
        /// Vytvoří podpis v PDF
        /// </summary>
        /// <returns></returns>
        internal bool SignaturePDF()
        {
            TraceHelper.WriteLine(this, "+", "SignaturePDF");
            bool result = false;
            Certificate certificate = null;
            try
            {
                // An empty saved identity means no certificate has been chosen yet. In that case
                // the user picks one, and its issuer, serial number and thumbprint are stored so
                // that later calls take the store-lookup branch without a dialog.
                if (configUser.configuration.SigningCertificate.CertificateInfo.IsEmpty)
                {
                    certificate = getCertifikate(new CertificateInfo(), dlgOwner);

                    // getCertifikate returns null both when the dialog yields nothing and when it
                    // throws, because it shows the error itself. Either way signing stops here
                    // with a message.
                    if (certificate == null)
                    {
                        throw new ApplicationException("Nebyl vybrán žádný certifikát.\nElektronický podpis dokumentu nelze provést.");
                    }
                    configUser.configuration.SigningCertificate.CertificateInfo.Issuer = certificate.Issuer;
                    configUser.configuration.SigningCertificate.CertificateInfo.SerialNumber = certificate.SerialNumber;
                    configUser.configuration.SigningCertificate.CertificateInfo.Thumbprint = certificate.Thumbprint;
                }
                else
                {
                    CertificateHelper Hlpr = new CertificateHelper();
                    CertificateInfo certInfo = new CertificateInfo(configUser.configuration.SigningCertificate.CertificateInfo.Issuer,
                        configUser.configuration.SigningCertificate.CertificateInfo.SerialNumber,
                        configUser.configuration.SigningCertificate.CertificateInfo.Thumbprint);
                    // The saved identity is searched in the personal store. If nothing is found,
                    // signing stops with an error instead of offering the selection dialog again.
                    certificate = Hlpr.FindCertificateWithinPersonalStore(certInfo);

                    if (certificate == null)
                    {
                        throw new ApplicationException("Vybraný certifikát se nepodařil načíst z uložiště.\nElektronický podpis dokumentu nelze provést.");
                    }
                }

                // CertText wraps the certificate for signing. Its Chain and CRLs collections are
                // read back after signing to fill the database records.
                CertText myCert = new CertText(configUser, certificate.InnerCertificate, Path.GetTempPath());
                // SHA1 is set only when the configuration presets it; otherwise CertText keeps its
                // own default algorithm.
                if (configUser.configuration.SigningCertificate.PresetSHA1)
                {
                    myCert.SignatureAlgorithm = "SHA1";
                }
                if (ts)
                {
                    // With AutoValvivexTS on, either a QTS license key or a token license switches the
                    // VALVIVEX time stamp on, even if the configuration had it off.
                    if (configUser.parametry.AutoValvivexTS && !String.IsNullOrEmpty(configUser.parametry.LicenseKeyQTS))
                    {
                        configUser.configuration.TimeStamp.ValvivexQts = true;
                    }

                    if (configUser.parametry.AutoValvivexTS && configUser.controllerQtsWithToken.LicenseExist)
                    {
                        configUser.configuration.TimeStamp.ValvivexQts = true;
                    }

                    // The qualified path runs its checks in order: a license source, document age,
                    // a stale stored activation, then activation and subject serial number match.
                    // Any check that fails throws, and the outer catch shows the message and
                    // returns false.
                    if (configUser.configuration.TimeStamp.ValvivexQts)
                    {
                        // When the token service is implemented, no license key is needed. Without
                        // it, an empty key stops signing here.
                        if (!configUser.controllerQtsWithToken.ServiceIsImplemented && String.IsNullOrEmpty(configUser.parametry.LicenseKeyQTS))
                        {
                            throw new ApplicationException("V konfiguraci programu není vyplněna položka licenční klíč na VALVIVEX QTS.");
                        }
                        // Create is compared with now minus one month. For example, a run on 15
                        // March refuses a document created before 15 February.
                        if (inputData.xmlInputData.Create < DateTime.Now.AddMonths(-1))
                        {
                            throw new ApplicationException("Dokument starší než jeden měsíc nelze opatřit časovým razítkem firmy VALVIVEX.\n" +
                                "Lze ho podepsat bez časového razítka.");
                        }
                        // A stored activation is tied to the license key and SAP ID saved beside
                        // it. If either differs from the current parameters in key-based mode with
                        // AutoValvivexTS, the old activation is deactivated for the current
                        // certificate, ignoring errors, and the stored fields are cleared.
                        if (!String.IsNullOrEmpty(configUser.configuration.TimeStamp.ValvivexQtsSubject))
                        {
                            if (configUser.parametry.LicenseKeyQTS != configUser.configuration.TimeStamp.LicenseKeyQTS ||
                                configUser.parametry.SapID != configUser.configuration.TimeStamp.SapID)
                            {
                                if (!configUser.controllerQtsWithToken.ServiceIsImplemented && configUser.parametry.AutoValvivexTS && !String.IsNullOrEmpty(configUser.parametry.LicenseKeyQTS))
                                {
                                    try
                                    {
                                        WebSN myWebSN = new WebSN(false, configUser.parametry);
                                        myWebSN.SendSN(WebSN.Service.DEACTIVATE,
                                            certificate.SubjectSerialNumber,
                                            configUser.configuration.TimeStamp.LicenseKeyQTS,
                                            configUser.configuration.TimeStamp.SapID);
                                    }
                                    catch
                                    {
                                    }
                                    // These fields are cleared even when DEACTIVATE failed. The
                                    // empty subject then sends the code into the activation branch
                                    // just below, since that branch's condition also holds here.
                                    configUser.configuration.TimeStamp.ValvivexQtsSubject = String.Empty;
                                    configUser.configuration.TimeStamp.ValvivexQtsSubjectSN = String.Empty;
                                    configUser.configuration.TimeStamp.SapID = String.Empty;
                                    configUser.configuration.TimeStamp.LicenseKeyQTS = String.Empty;
                                }
                            }
                        }
                        TraceHelper.WriteLine(this, String.Empty, "SignaturePDF", "TimeStamp.ValvivexQtsSubject.IsNullOrEmpty: " + String.IsNullOrEmpty(configUser.configuration.TimeStamp.ValvivexQtsSubject).ToString());
                        // With no stored activation, the certificate's subject serial number is
                        // activated through the token service when it is implemented, otherwise
                        // through the key-based service. A nonzero result counts as failure.
                        if (String.IsNullOrEmpty(configUser.configuration.TimeStamp.ValvivexQtsSubject))
                        {
                            if (configUser.parametry.AutoValvivexTS && (
                                !String.IsNullOrEmpty(configUser.parametry.LicenseKeyQTS) ||
                                configUser.controllerQtsWithToken.LicenseExist))
                            {
                                try
                                {
                                    int res;
                                    if (configUser.controllerQtsWithToken.ServiceIsImplemented)
                                    {
                                        WebSNToken myWebSNToken = new WebSNToken(false, configUser.parametryQtsWithToken, configUser.controllerQtsWithToken);
                                        res = myWebSNToken.SendSN(WebSNToken.Service.ACTIVATE,
                                            certificate.SubjectSerialNumber);
                                    }
                                    else
                                    {
                                        WebSN myWebSN = new WebSN(false, configUser.parametry);
                                        res = myWebSN.SendSN(WebSN.Service.ACTIVATE,
                                            certificate.SubjectSerialNumber);
                                    }
                                    if (res != 0)
                                    {
                                        throw new ApplicationException("Dokument nelze opatřit časovým razítkem firmy VALVIVEX.\n" +
                                            "Proveďte kontrolu nastavení v konfiguraci, záložka časové razítko.");
                                    }
                                }
                                catch (Exception sendSNex)
                                {
                                    // Catches both the nonzero-result exception above and any
                                    // service error, and wraps the message behind the common
                                    // prefix.
                                    throw new ApplicationException("Dokument nelze opatřit časovým razítkem firmy VALVIVEX.\n" + sendSNex.Message);
                                }
                                //Aktualizovat, dej vedet configUseru
                                configUser.configuration.TimeStamp.ValvivexQtsSubject = certificate.Subject;
                                // The stored subject, serial number, SAP ID and key mark the
                                // activation as done. Later calls skip activation until the key or
                                // SAP ID changes.
                                configUser.configuration.TimeStamp.ValvivexQtsSubjectSN = certificate.SubjectSerialNumber;
                                configUser.configuration.TimeStamp.SapID = configUser.parametry.SapID;
                                configUser.configuration.TimeStamp.LicenseKeyQTS = configUser.parametry.LicenseKeyQTS;
                            }
                            else
                            {
                                // Without AutoValvivexTS, or without any license, the activation
                                // must already have been done in the configuration, so signing
                                // stops.
                                throw new ApplicationException("Dokument nelze opatřit časovým razítkem firmy VALVIVEX.\n" +
                                    "Nebyla provedena aktivace lékaře v konfiguraci, záložka časové razítko.");
                            }
                        }
                        // A stored activation without a subject serial number cannot be used,
                        // because that value is what AddTsa sends to the service.
                        if (String.IsNullOrEmpty(configUser.configuration.TimeStamp.ValvivexQtsSubjectSN))
                        {
                            throw new ApplicationException("Dokument nelze opatřit časovým razítkem firmy VALVIVEX.\n" +
                                "Nebyla nalezena položka SERIALNUMBER v předmětu certifikátu.");
                        }
                        // Compared case-insensitively through ToUpper. An activation made for a
                        // different certificate is refused here, not redone.
                        if (configUser.configuration.TimeStamp.ValvivexQtsSubjectSN.ToUpper() != certificate.SubjectSerialNumber.ToUpper())
                        {
                            throw new ApplicationException("Dokument nelze opatřit časovým razítkem firmy VALVIVEX.\n" +
                                "Aktivace provedena na jiný certifikát než je aktuálně vybraný.");
                        }
                        // Token mode passes an empty key and SAP ID and authenticates with the
                        // controller's current AuthToken. Key mode passes the license key and SAP
                        // ID instead.
                        if (configUser.controllerQtsWithToken.ServiceIsImplemented)
                        {
                            TraceHelper.WriteLine(this, String.Empty, "SignaturePDF", "Call myCert.AddTsa with Token");
                            myCert.AddTsa(configUser.parametryQtsWithToken.UrlQTS, String.Empty, String.Empty, configUser.configuration.TimeStamp.ValvivexQtsSubjectSN, configUser.controllerQtsWithToken.AuthToken);
                        }
                        else
                        {
                            TraceHelper.WriteLine(this, String.Empty, "SignaturePDF", "Call myCert.AddTsa with LicenseKeyQTS & SapID");
                            myCert.AddTsa(configUser.parametry.UrlQTS,
                                configUser.parametry.LicenseKeyQTS,
                                configUser.parametry.SapID,
                                configUser.configuration.TimeStamp.ValvivexQtsSubjectSN);
                        }
                    }
                    else
                    {
                        // For a plain authority, AddTsa is called only when a URL is configured.
                        // With an empty URL, signing proceeds with no TSA set even though ts was
                        // true.
                        if (!String.IsNullOrEmpty(configUser.configuration.TimeStamp.Url))
                        {
                            TraceHelper.WriteLine(this, String.Empty, "SignaturePDF", "Call myCert.AddTsa with Login & Password");
                            myCert.AddTsa(configUser.configuration.TimeStamp.Url,
                                configUser.configuration.TimeStamp.Login,
                                configUser.configuration.TimeStamp.Password);
                        }
                    }
                }
                // Appearance values come straight from the configuration. The signature goes on
                // page 1, with certification level 3 when Certification is on and 0 otherwise, and
                // multiple signatures are not disabled.
                PDFSignatureAP sigProp;
                sigProp = new PDFSignatureAP();
                sigProp.SigReason = configUser.configuration.SignatureAppearance.Reason;
                sigProp.SigContact = configUser.configuration.SignatureAppearance.Contact;
                sigProp.SigLocation = configUser.configuration.SignatureAppearance.Location;
                sigProp.Visible = configUser.configuration.SignatureAppearance.Visible;
                sigProp.CertLevel = configUser.configuration.SignatureAppearance.Certification ? 3 : 0;
                sigProp.DisableMulti = false;
                sigProp.Page = 1;
                sigProp.CustomText = "";
                sigProp.SigX = configUser.configuration.SignatureAppearance.PosX;
                sigProp.SigY = configUser.configuration.SignatureAppearance.PosY;
                sigProp.SigW = configUser.configuration.SignatureAppearance.Width;
                sigProp.SigH = configUser.configuration.SignatureAppearance.Height;

                // The owner window is handed to the crypto dialogs only when it exists and has a
                // nonzero handle.
                if (dlgOwner != null && dlgOwner.Handle != IntPtr.Zero)
                {                    
                    CryptoHelper.SetCryptoDialogsOwner(dlgOwner.Handle);
                }
                TraceHelper.WriteLine(this, String.Empty, "SignaturePDF", "Start 'pdfs.Sign'");
                try
                {
                    // The signer takes the input data, which carries the temp Output path set by
                    // the caller, the prepared CertText and the configured CRL setting.
                    PDFSigner pdfs = new PDFSigner(inputData.xmlInputData, myCert, configUser.configuration.SigningCertificate.Crl);
                    pdfs.Sign(sigProp);
                }
                catch (Exception sgnex)
                {
                    TraceHelper.WriteLine(this, "x", "SignaturePDF-sgnex", sgnex);
                    // VALVIVEX_AUTH_ERROR from the token service means the token was rejected; it is
                    // cleared, a new one is taken and signing is retried exactly once. A second
                    // failure leaves through the outer catch.
                    if (configUser.configuration.TimeStamp.ValvivexQts &&
                        configUser.controllerQtsWithToken.ServiceIsImplemented &&
                        sgnex.Message == "VALVIVEX_AUTH_ERROR")
                    {
                        // The token is cleared before AuthToken is read again for AddTsa. Swapping
                        // these two lines would retry with the same rejected token.
                        configUser.controllerQtsWithToken.ClearCurrentlyUsedToken(true);
                        myCert.AddTsa(configUser.parametryQtsWithToken.UrlQTS, String.Empty, String.Empty, configUser.configuration.TimeStamp.ValvivexQtsSubjectSN, configUser.controllerQtsWithToken.AuthToken);

                        TraceHelper.WriteLine(this, String.Empty, "SignaturePDF-sgnex", "Start 'pdfs.Sign'(with new token)");
                        PDFSigner pdfs = new PDFSigner(inputData.xmlInputData, myCert, configUser.configuration.SigningCertificate.Crl);
                        pdfs.Sign(sigProp);
                    }
                    else
                    {
                        // Any other error is rethrown unchanged, so the outer catch can still
                        // match its message text.
                        throw;
                    }
                }
                TraceHelper.WriteLine(this, String.Empty, "SignaturePDF", "End 'pdfs.Sign'");
                
                // Runs only with a database connection. Each chain certificate is recorded, and
                // when its record names a CRL file, every CRL whose certificate thumbprint matches
                // that record is stored under that file name.
                if (eDokumentSQL.IsConnected)
                {
                    EDokument.BookSignedPDFFilling.BookSignedPDFFilling bookSignedPDFFilling = new EDokument.BookSignedPDFFilling.BookSignedPDFFilling(eDokumentSQL, configUser);
                    foreach (Org.BouncyCastle.X509.X509Certificate x509cert in myCert.Chain)
                    {
                        CertDB filledCertDB = bookSignedPDFFilling.SetCertRecord(x509cert.GetEncoded());
                        if (!String.IsNullOrEmpty(filledCertDB.CrlFileName))
                        {
                            foreach (CrlInfo crlInfo in myCert.CRLs)
                            {
                                if (crlInfo.ThumbprintCert == filledCertDB.Thumbprint)
                                {
                                    bookSignedPDFFilling.SetCRLRecord(crlInfo.X509Crl, filledCertDB.CrlFileName);
                                }
                            }
                        }
                    }
                }
                // result becomes true only after signing and the database writes have all
                // completed without an exception.
                result = true;
            }
            catch (Exception ex)
            {
                TraceHelper.WriteLine(this, "x", "SignaturePDF-ex", ex);
                // After a VALVIVEX_QTS_ERROR the service is sent QTSCHECK for this certificate, and the
                // user always gets a generic error, whether that call returns or throws.
                if(ex.Message == "VALVIVEX_QTS_ERROR")
                {
                    try
                    {
                        int res;
                        if (configUser.controllerQtsWithToken.ServiceIsImplemented)
                        {
                            WebSNToken myWebSNToken = new WebSNToken(false, configUser.parametryQtsWithToken, configUser.controllerQtsWithToken);
                            res = myWebSNToken.SendSN(WebSNToken.Service.QTSCHECK,
                                certificate.SubjectSerialNumber);
                        }
                        else
                        {
                            WebSN myWebSN = new WebSN(false, configUser.parametry);
                            res = myWebSN.SendSN(WebSN.Service.QTSCHECK,
                                certificate.SubjectSerialNumber);
                        }
                        // Thrown on purpose after the check, so the catch just below shows one
                        // generic message whether QTSCHECK returned or threw.
                        throw new ApplicationException("Dokument nelze opatřit časovým razítkem firmy VALVIVEX.");
                    }
                    catch(Exception TSex)
                    {
                        TraceHelper.WriteLine(this, "x", "SignaturePDF-ex2", TSex);
                        FormBase.ShowError(dlgOwner, TSex);
                    }
                }
                else if (ex.Message == "VALVIVEX_AUTH_ERROR" && 
                    configUser.controllerQtsWithToken.ServiceIsImplemented &&
                    !configUser.controllerQtsWithToken.LicenseExist)
                {
                    // An auth error from the token service with no license is shown as an ended
                    // demo mode instead of the raw message.
                    FormBase.ShowError(dlgOwner, new ApplicationException("Dokument nelze opatřit časovým razítkem firmy VALVIVEX." + Environment.NewLine +
                        "Vaše instalace nemá povolené rozšíření o VALVIVEX časová razítka." + Environment.NewLine +
                        "Demo režim, ve kterém bylo možné vydat omezený počet časových razítek byl zřejmě ukončen."));
                }
                else
                {
                    FormBase.ShowError(dlgOwner, ex);
                }
            }

            TraceHelper.WriteLine(this, "-", "SignaturePDF", String.Format("{0} ", result));
            return result;
        }
        /// <summary>
        /// Vrátí vybraný certifikát
        /// </summary>
        /// <param name="certificateInfo"></param>
        /// <returns>Certifikát</returns>
        /// <exception cref="Exception"></exception>
        Certificate getCertifikate(CertificateInfo certificateInfo, IWin32Window dlgOwner)
        {
            // The wait cursor is reset after the try block, so it is restored whether selection
            // returns a certificate, returns nothing or throws.
            Cursor.Current = Cursors.WaitCursor;
            Certificate result = null;
            try
            {
                EDokument.Tools.UI.Certifikaty.CertificateHelper Hlpr = new EDokument.Tools.UI.Certifikaty.CertificateHelper();
                // A null owner becomes IntPtr.Zero for the native selection dialog. The empty
                // string is passed as the second argument as it stands.
                Certificate certificate = Hlpr.SelectCertificateFromPersonalStore(certificateInfo, String.Empty, dlgOwner == null ? IntPtr.Zero : dlgOwner.Handle);

                if (certificate != null)
                {
                    result = certificate;
                }
            }
            catch (Exception ex)
            {
                // Errors are shown here and not rethrown, so SignaturePDF sees only a null result
                // and reports that no certificate was chosen.
                TraceHelper.WriteLine(this, "x", "getCertifikate", ex);
                FormBase.ShowError(dlgOwner, ex);
            }
            Cursor.Current = Cursors.Default;
            return result;
        }
    }
}
