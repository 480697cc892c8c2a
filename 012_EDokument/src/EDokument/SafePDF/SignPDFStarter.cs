/*
 * Runs one signing request from start to finish. It validates the input, redirects the output to a
 * temporary PDF, and signs through the main form, a product-specific form or SignPDF directly.
 * With a database connection, the signed file goes to a new warehouse path or replaces the
 * original when re-signing, and a PDF record is written under guidPDFFile. The return XML is
 * produced last; when a result stream is given, the signed bytes are also written to it. Errors
 * from any stage are shown to the user and make the result false.
 */
using System;
using System.Windows.Forms;
using System.IO;//Path
using EDokument.Configuration;
using EDokument.UI;
using EDokument.SafePDF;
using EDokument.Properties;
using EDokument.BookSignedPDFFilling;
using EDokument.InputData;
using EDokument.IOTools;
using EDokument.Tools;

namespace EDokument.SafePDF
{
    class SignPDFStarter
    {
        private ConfigurationUser configurationUser;

        private InputDataSign inputData;

        private EDokumentSQL eDokumentSQL;

        /// <summary>
        /// Set only by the constructor that takes a GUID. With a database, it makes the final step
        /// overwrite the original file instead of generating a new warehouse name.
        /// </summary>
        private bool reSign = false;

        /// <summary>
        /// New documents get a fresh GUID. The re-sign constructor replaces it with the GUID of the
        /// existing record, which SetPDFRecord then uses.
        /// </summary>
        private Guid guidPDFFile = Guid.NewGuid();

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="configurationUser"></param>
        /// <param name="inputDataSign"></param>
        /// <param name="eDokumentSQL"></param>
        public SignPDFStarter(ConfigurationUser configurationUser,
            InputDataSign inputDataSign,
            EDokumentSQL eDokumentSQL)
        {
            this.configurationUser = configurationUser;
            this.inputData = inputDataSign;
            this.eDokumentSQL = eDokumentSQL;
        }
        /// <summary>
        /// Konstruktor pro reSignaturu - drží guid souboru v RegistraturaAdd!
        /// </summary>
        /// <param name="configurationUser"></param>
        /// <param name="inputDataSign"></param>
        /// <param name="eDokumentSQL"></param>
        public SignPDFStarter(ConfigurationUser configurationUser,
            InputDataSign inputDataSign,
            EDokumentSQL eDokumentSQL,
            Guid guidPDFFile)
        {
            this.configurationUser = configurationUser;
            this.inputData = inputDataSign;
            this.eDokumentSQL = eDokumentSQL;
            this.guidPDFFile = guidPDFFile;
            this.reSign = true;
        }
        /// <summary>
        /// Vygeneruje instanci prvni Form, po jejim prijeti provede volani vlastniho podepisovaciho modulu.
        /// </summary>
        /// <returns>True, kdyz je dokument podepsan, jinak false.</returns>
        internal bool StarterSign(int dlgOwnerHandle, int showUI, Stream resultXml, string pinToken, int tS)
        {
            // Same as the full overload with no result stream, so the signed file is only copied
            // to disk.
            return StarterSign(dlgOwnerHandle, showUI, resultXml, pinToken, tS, null);
        }
        internal bool StarterSign(int dlgOwnerHandle, int showUI, Stream resultXml, string pinToken, int tS, Stream resultPdf)
        {
            TraceHelper.WriteLine(this, "+", "StarterSign", String.Format("{0}|{1}|{2}|{3}|{4}", dlgOwnerHandle, showUI, String.IsNullOrEmpty(pinToken) ? String.Empty : "***", tS, resultPdf != null), resultXml);
            bool result = false;

            // A handle of zero or less gives no owner window, so dialogs and error boxes are shown
            // unowned.
            IWin32Window dlgOwner = UIHelper.WindowFromHandle(dlgOwnerHandle <= 0 ? IntPtr.Zero : new IntPtr(dlgOwnerHandle));
            string originFile = String.Empty;
            byte[] resultPDF = null;
            try
            {
                // An empty PIN leaves any PinToken already set on the configuration in place.
                if (!String.IsNullOrEmpty(pinToken))
                {
                    configurationUser.PinToken = pinToken;
                }
                UIHelper.DataCheck();
                inputData.xmlInputData.DataCheck(eDokumentSQL.IsConnected);
                // The requested output path is kept in originFile, and signing writes to a random
                // temp PDF instead. Every later path either copies that file to its final place or
                // restores Output to originFile.
                originFile = inputData.xmlInputData.Output;
                inputData.xmlInputData.Output = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ".pdf");
                //Jen pokud jsme s UI
                if (showUI > 0)
                {
                    // With the UI, the form drives signing itself and reports the outcome through
                    // ResultEP; tS is passed to it unchanged.
                    UIHelper.ApplyVisualSettings();
                    using (eDokumentFrn form = new eDokumentFrn())
                    {
                        form.TS = tS;
                        form.InputData = inputData;
                        form.ConfigurationUser = configurationUser;
                        form.EDokumentSQL = eDokumentSQL;
                        form.ShowDialog(dlgOwner);
                        if (form.ResultEP)
                        {
                            result = true;
                        }
                    }
                }
                else
                {
                    //Pokud nejsme s UI
                    bool withTimeStamp;
                    // tS below zero takes the configured Tsa default, zero turns the time stamp
                    // off, and above zero turns it on. For example, tS = -1 with Tsa false signs
                    // without a time stamp.
                    if (tS < 0)
                    {
                        withTimeStamp = configurationUser.configuration.SigningCertificate.Tsa;
                    }
                    else if (tS == 0)
                    {
                        withTimeStamp = false;
                    }
                    else
                    {
                        withTimeStamp = true;
                    }
                    // For the product name in resources, a dedicated dialog hosts SignPDF and
                    // reports Result. Any other product calls SignaturePDF directly.
                    if (UIHelper.ProductName == Resources.PRODUCT_NAME_FOR_AMICUS)
                    {
                        using (FrmAmi frmAmi = new FrmAmi())
                        {
                            frmAmi.SignPDF = new SignPDF(eDokumentSQL, frmAmi, configurationUser, inputData, withTimeStamp);
                            frmAmi.ShowDialog(dlgOwner);
                            if (frmAmi.Result)
                            {
                                result = true;
                            }
                        }
                    }
                    else
                    {
                        SignPDF sp = new SignPDF(eDokumentSQL,
                            dlgOwner,
                            configurationUser,
                            inputData,
                            withTimeStamp);
                        if (sp.SignaturePDF())
                        {
                            result = true;
                        }
                    }
                }

                if (result == true)
                {
                    // destFile is the temp PDF written by signing. The finally block deletes it
                    // whatever the copy step did.
                    string destFile = inputData.xmlInputData.Output;
                    try
                    {
                        //Osetreni prazdneho wareHouse
                        if (eDokumentSQL.IsConnected)
                        {
                            //Pokud se jedna o podepisovani ze seznamu prilozenych dokumentu, kterych uz existuje v databazi row v RegistaturaAdd(nebo v PDF), smaze se puvodni soubor a pro novy se vygeneruje nazev.
                            if (reSign)
                            {
                                // When re-signing with a database, the original file is deleted
                                // first. The copy below then writes the new signature to the same
                                // path.
                                IOTools.IOTools.DeleteFile(originFile);
                            }
                            //Pokud se jedna o novy soubor
                            else
                            {
                                // For a new document with a database, the final path is built from
                                // the warehouse folder and a generated name, and the folder is
                                // created when it is missing.
                                FileName fileName = new FileName(inputData.xmlInputData, configurationUser.configuration.WareHouse);
                                string directory = fileName.GetPathOutput();

                                if (!Directory.Exists(directory))
                                {
                                    IOTools.IOTools.CreateDirectory(directory);
                                }
                                originFile = Path.Combine(directory, fileName.GetNewFileName());
                            }
                        }
                        //Kopirovani do slozky Output - kam si to vytahnou
                        if (resultPdf == null)
                        {
                            // Without a result stream, the signed file is copied to originFile,
                            // and Output points there for the database record and the XML.
                            IOTools.IOTools.CopyFile(destFile, originFile);
                            inputData.xmlInputData.Output = originFile;
                        }
                        else
                        {
                            // With a result stream, the file is copied to disk only for a re-sign
                            // with a database. The bytes are always read into memory and written
                            // to the stream at the end.
                            if (reSign && eDokumentSQL.IsConnected)
                            {
                                IOTools.IOTools.CopyFile(destFile, originFile);
                                inputData.xmlInputData.Output = originFile;
                            }
                            resultPDF = File.ReadAllBytes(destFile);
                            TraceHelper.WriteLine(this, "+", "StarterSign", String.Format("loaded pdf in RAM {0}|{1}", destFile, resultPDF.Length), resultXml);
                        }
                    }
                    catch (Exception exceptCopy)
                    {
                        result = false;
                        TraceHelper.WriteLine(this, "x", "StarterSign", exceptCopy);
                        // Any copy failure becomes an error naming the target path, and the outer
                        // catch shows it.
                        throw new ArgumentException(String.Format("Kopie podepsaného souboru do adresáře {0} se nezdařila.\r\n{1}", originFile, exceptCopy.Message));
                    }
                    finally
                    {
                        //Smaže dočasné soubory v User\AppData\Local\Temp
                        try
                        {
                            // Cleanup errors are ignored so they cannot replace the real outcome
                            // of the copy.
                            IOTools.IOTools.DeleteFile(destFile);
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    // When nothing was signed, the original output path is restored.
                    inputData.xmlInputData.Output = originFile;
                }
                //Pokud existuje databaze -> zapsat podrobnosti do ni
                if (result == true && eDokumentSQL.IsConnected)
                {
                    try
                    {
                        EDokument.BookSignedPDFFilling.BookSignedPDFFilling bookSignedPDFFilling = new EDokument.BookSignedPDFFilling.BookSignedPDFFilling(eDokumentSQL, configurationUser);
                        bool result2 = false;

                        // A false return from SetPDFRecord is turned into an exception, so it
                        // fails the same way as a database error.
                        result2 = bookSignedPDFFilling.SetPDFRecord(inputData.xmlInputData, guidPDFFile);
                        if (!result2)
                        {
                            TraceHelper.WriteLine(this, " ", "StarterSign", String.Format("Result BookSignedPDFFilling: {0}.", result2));
                            throw new ApplicationException(String.Format("Result BookSignedPDFFilling: {0}.", result2));
                        }
                    }
                    catch (Exception exceptInsertToDataBase)
                    {
                        result = false;
                        TraceHelper.WriteLine(this, "x", "StarterSign", exceptInsertToDataBase);
                        throw new ArgumentException("Přidání nového záznamu do dat se nezdařilo.\r\n" + exceptInsertToDataBase.Message);
                    }
                }
                if (result == true)
                {
                    try
                    {
                        SignatureList signatureList = new SignatureList(dlgOwnerHandle);
                        // The return XML is written into resultXml from the final Output path and,
                        // when present, the in-memory PDF bytes.
                        signatureList.GetSignatureList(resultXml, inputData.xmlInputData.Output, resultPDF);
                    }
                    catch (Exception exceptSignatureListWrite)
                    {
                        result = false;
                        TraceHelper.WriteLine(this, "x", "StarterSign", exceptSignatureListWrite);
                        throw new ArgumentException("Vygenerování návratového XML se nezdařilo.\r\n" + exceptSignatureListWrite.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                result = false;
                TraceHelper.WriteLine(this, "x", "StarterSign", ex);
                EDokument.Tools.UI.Common.FormBase.ShowError(dlgOwner, ex);
            }

            // resultPDF is filled before the database and XML steps. Its bytes are therefore
            // written even when one of those later steps fails and result is false.
            if(resultPdf != null && resultPDF != null)
            {
                resultPdf.Write(resultPDF, 0, resultPDF.Length);
            }

            TraceHelper.WriteLine(this, "-", "StarterSign", String.Format("{0}", result), resultXml);
            return result;
        }
    }
}
