/*
 * Exposes the signing module to COM clients through one object that holds a user configuration,
 * the input data for signing and a database connection, and passes them to the helper classes that
 * do the work. A caller typically opens the database, loads configuration and input XML, and then
 * calls SignPDF, the book dialog or FillingBookSignedPDF, which all read the same three shared
 * objects, so earlier calls shape later ones. COM-visible members take an IStream and wrap it in
 * StreamAdaptor, while their hidden twins take a managed Stream directly. Trace lines are marked
 * "+" on entry, "-" on exit and "x" on failure, and most members catch exceptions instead of
 * passing them to the caller.
 */
using valvivex.lib.Token;
using EDokument.BookSignedPDF;
using EDokument.Configuration;
using EDokument.InputData;
using EDokument.Properties;
using EDokument.SafePDF;
using EDokument.Tools;
using EDokument.Tools.UI.Certifikaty;
using EDokument.UI;
using System;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace EDokument
{
    /// <summary>
    /// The class is registered under a fixed GUID, and AutoDual generates a class interface with
    /// both early and late binding from the public members. Adding, removing or reordering public
    /// members therefore changes the interface that compiled COM clients depend on. Public members
    /// with no ComVisible attribute of their own, such as BookSignedPDF, are still exported because
    /// of the class-level ComVisible(true).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("52DECEED-C1F4-4617-A593-39919243475C")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class Starter : IDisposable
    {
        #region Atributes

        /// <summary>
        /// Set on the first Dispose so that the database is closed only once, however many times
        /// Dispose is called.
        /// </summary>
        bool disposed;

        // Konfigurace uzivatele
        ConfigurationUser configurationUser = new ConfigurationUser();
        // XML parametry platne pro akci
        InputDataSign inputData = new InputDataSign();
        // ScaleFactor
        int formScalingFactor = UIHelper.FormScalingFactor;
        // Tabulka pro odesílání certifikátu.
        EDokumentSQL eDokumentSQL = new EDokumentSQL();

        #endregion

        #region Constructors

        /// <summary>
        /// The constructor only warns: on an unsupported system it shows an error box, but the
        /// object is still built and every member stays callable. On Win32NT, a major version below
        /// 5 warns, and major 5 warns only when MajorRevision is below 3. For example, major 5 with
        /// MajorRevision 2 warns, major 5 with MajorRevision 3 passes, and major 6 or higher
        /// passes. Any platform other than Win32NT always warns.
        /// </summary>
        public Starter() {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT) {
                // Test na OS Microsoft Windows XP
                if ((Environment.OSVersion.Version.Major < 5) || // 0.0, 2.0, 3.0, 4.0, 6.0
                    ((Environment.OSVersion.Version.Major == 5) && (Environment.OSVersion.Version.MajorRevision < 3)) // 5.2, Microsoft Windows XP 64 bitová vydání, Windows Server 2003 a Windows Server 2003 R2, 32 bitová i 64 bitová vydání
                    ) {
                    System.Windows.Forms.MessageBox.Show(string.Format("Nepodporovaný operační systém {0}.\nMinimální operační systém pro práci s digitálním podpisem Microsoft Windows XP Service Pack 3.", Environment.OSVersion.VersionString),
                                                         Resources.NAME_MODUL,
                                                         MessageBoxButtons.OK,
                                                         MessageBoxIcon.Error);
                }
            }
            else {
                System.Windows.Forms.MessageBox.Show(string.Format("Nepodporovaný operační systém {0}.\nMinimální operační systém pro práci s digitálním podpisem Microsoft Windows XP Service Pack 3.", Environment.OSVersion.VersionString),
                                                     Resources.NAME_MODUL,
                                                     MessageBoxButtons.OK,
                                                     MessageBoxIcon.Error);
            }
        }

        #endregion

        #region IDispose

        /// <summary>
        /// Uvolnění prostředků.
        /// </summary>
        public void Dispose() {
            // Closes the database through the public CloseDB, so a caller that already called
            // CloseDB gets a second close attempt, and any failure is traced and swallowed there.
            // After the first call the flag makes Dispose a no-op.
            if (!disposed) {
                CloseDB();
                disposed = true;
            }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Login
        /// </summary>
        /// <param name="userId">Kód smluvního uživatele</param>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void Login(string userId) {
            try {
                // Trace
                TraceHelper.WriteLine(this, "+", "Login,ComVisible(true)", userId);

                // Trace
                TraceHelper.WriteLine(this, "-", "Login,ComVisible(true)");
            }
            catch (Exception ex) {
                TraceHelper.WriteLine(this, "x", "Login,ComVisible(true)", ex);
            }
        }

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="initializeDoc">Iniciální XML</param>
        [System.Runtime.InteropServices.ComVisible(false)]
        public void Initialize(XmlElement initializeDoc) {
            try {
                // Trace
                TraceHelper.WriteLine(this, "+", "Initialize,ComVisible(false)", (initializeDoc != null) ? initializeDoc.OuterXml : null);

                // Trace
                TraceHelper.WriteLine(this, "-", "Initialize,ComVisible(false)");
            }
            catch (Exception ex) {
                TraceHelper.WriteLine(this, "x", "Initialize,ComVisible(false)", ex);
            }
        }

        /// <summary>
        /// Metoda pro předání komponenty podpisu pro využití Alkatraz certifikátů
        /// </summary>
        /// <param name="alcatrazService">Předaná komponenta pro podpis</param>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void SetAlcatrazService(Object alcatrazService) {
            try {
                // Trace
                TraceHelper.WriteLine(this, "+", "SetAlcatrazService,ComVisible(true)");

                // Trace
                TraceHelper.WriteLine(this, "-", "SetAlcatrazService,ComVisible(true)");
            }
            catch (Exception ex) {
                TraceHelper.WriteLine(this, "x", "SetAlcatrazService,ComVisible(true)", ex);
            }
        }

        /// <summary>
        /// Metoda pro předání komponenty podpisu
        /// </summary>
        /// <param name="tokenService">Předaná komponenta pro podpis</param>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void SetTokenService(Object tokenService) {
            try {
                // Trace
                TraceHelper.WriteLine(this, "+", "SetTokenService,ComVisible(true)");

                // The "as" cast turns any object that does not implement the token service
                // interface into null instead of throwing, so a wrong object passed from COM is
                // ignored without an error.
                ITokenService tokenServ = tokenService as valvivex.lib.Token.ITokenService;

                if (tokenServ != null) {
                    // Only a successful cast replaces the token service used by the
                    // configuration's QTS controller. A null or wrongly typed argument leaves any
                    // previously set service in place.
                    configurationUser.controllerQtsWithToken.QtsAuthTokenService = tokenServ;
                }

                // Trace
                TraceHelper.WriteLine(this, "-", "SetTokenService,ComVisible(true)");
            }
            catch (Exception ex) {
                TraceHelper.WriteLine(this, "x", "SetTokenService,ComVisible(true)", ex);
            }
        }

        /// <summary>
        /// Metoda pro otevření databáze (komponenta MSQLclib).
        /// </summary>
        /// <param name="serverAddress">IP adresa DB</param>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void OpenDB(string serverAddress) {
            // A failure to open is only traced and swallowed, so the caller gets no sign of it.
            // Members that need the database, such as BookSignedPDF and fillingBookSignedPDF,
            // detect it later through IsConnected.
            TraceHelper.WriteLine(this, "+", "OpenDB", serverAddress);

            try {
                // Otevření databáze.
                this.eDokumentSQL.Open(serverAddress);
            }
            catch (Exception ex) {
                TraceHelper.WriteLine(this, "x", "OpenDB", ex);
            }

            TraceHelper.WriteLine(this, "-", "OpenDB");
        }

        /// <summary>
        /// Metoda pro uzavření databáze (komponenta MSQLclib).
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void CloseDB() {
            // Errors while closing are traced and swallowed. This is also the path Dispose takes.
            TraceHelper.WriteLine(this, "+", "CloseDB");

            try {
                // Uzavření databáze.
                this.eDokumentSQL.Close();
            }
            catch (Exception ex) {
                TraceHelper.WriteLine(this, "x", "CloseDB", ex);
            }

            TraceHelper.WriteLine(this, "-", "CloseDB");
        }

        #endregion

        #region FormScalingFactor

        /// <summary>
        /// GetFormScalingFactor
        /// </summary>
        /// <returns>Velikost okna 1000 = 100%</returns>
        [System.Runtime.InteropServices.ComVisible(true)]
        public int FormScalingFactor {
            get {
                // Returns this instance's copy. That copy was taken from the global UIHelper value
                // when the object was built and is updated only through this setter, so it can
                // differ from the global value if that is changed elsewhere.
                int formScalingFactor = this.formScalingFactor;
                TraceHelper.WriteLine(this, "-", "get_FormScalingFactor", formScalingFactor.ToString());
                return formScalingFactor;
            }
            set {
                // Accepts 1 through 1000 inclusive, where 1000 means 100%; 0, negative values and
                // values such as 1250 throw before anything is stored. An accepted value goes into
                // both this instance's field and the global UIHelper setting, so it affects every
                // form shown afterwards.
                TraceHelper.WriteLine(this, "+", "set_FormScalingFactor", value.ToString());

                // Kontrola na nesmyslné hodnoty
                if (value <= 0 || value > 1000) {
                    throw new ArgumentOutOfRangeException("value", "musí být větší než 0 a menší než 1000");
                }

                // Nastavení velikost okna 1000 = 100%
                this.formScalingFactor = value;
                // Podle zadané velikosti nastavíme globálně velikost komponent v UI
                UIHelper.FormScalingFactor = formScalingFactor;
            }
        }

        #endregion

        #region Configuration

        #region SapID

        [System.Runtime.InteropServices.ComVisible(true)]
        public string SapID {
            get {
                string SAP_ID = this.configurationUser.parametry.SapID;
                TraceHelper.WriteLine(this, "-", "get_sapID", SAP_ID);
                return SAP_ID;
            }
            set {
                // The length is checked only after the trace. A null value therefore fails at the
                // Length access with a NullReferenceException rather than the range exception.
                TraceHelper.WriteLine(this, "+", "set_sapID", value);
                // Kontrola délky SAP ID
                if (value.Length != 8) {
                    // Only exactly 8 characters are accepted; 7 or 9 throw and leave the stored
                    // SAP ID unchanged.
                    throw new ArgumentOutOfRangeException("value", "musí obsahovat 8 znaků");
                }
                this.configurationUser.parametry.SapID = value;
            }
        }

        #endregion

        #region UrlValvivexTS

        [System.Runtime.InteropServices.ComVisible(true)]
        public string UrlValvivexTS {
            get {
                string URLValvivexTS = this.configurationUser.parametry.UrlValvivexTS;
                TraceHelper.WriteLine(this, "-", "get_urlValvivexTS", URLValvivexTS);
                return URLValvivexTS;
            }

            set {
                TraceHelper.WriteLine(this, "+", "set_urlValvivexTS", value);

                // Kontrola délky URL
                if (value.Length <= 6) {
                    throw new ArgumentOutOfRangeException("value", "musí být delší než 6 znaků");
                }

                // Kontrola lomítka na konci URL
                if (value.Substring(value.Length - 1, 1) == "/") {
                    // The value already ends in '/', so it is kept unchanged.
                    this.configurationUser.parametry.UrlValvivexTS = value;
                }
                else { // Lomítko se doplní
                    // A single '/' is appended so that later path segments can be joined directly
                    // to the stored base URL.
                    this.configurationUser.parametry.UrlValvivexTS = value + '/';
                }
            }
        }

        #endregion

        #region AutoValvivexTS

        [System.Runtime.InteropServices.ComVisible(true)]
        public Int32 AutoValvivexTS {
            // COM callers see the boolean setting as an integer: true maps to 1 and false to 0.
            get {
                int numAutoValvivexTS;
                if (this.configurationUser.parametry.AutoValvivexTS == true) {
                    numAutoValvivexTS = 1;
                }
                else {
                    numAutoValvivexTS = 0;
                }
                TraceHelper.WriteLine(this, "-", "get_autoValvivexTS", numAutoValvivexTS.ToString());
                return numAutoValvivexTS;
            }

            set {
                // Only 0 and 1 are valid, and any other integer, such as 2 or -1, throws without
                // changing the setting. 1 stores true and 0 stores false.
                TraceHelper.WriteLine(this, "+", "set_autoValvivexTS", value.ToString());

                // Kontrola Int32
                if (value != 0 && value != 1) {
                    throw new ArgumentOutOfRangeException("value", "musí obsahovat 0 nebo 1");
                }

                if (value == 1) {
                    this.configurationUser.parametry.AutoValvivexTS = true;
                }
                else {
                    this.configurationUser.parametry.AutoValvivexTS = false;
                }
            }
        }

        #endregion

        #region LicenseKeyQTS

        [System.Runtime.InteropServices.ComVisible(true)]
        public string LicenseKeyQTS {
            get {
                string licenseKeyQTS = this.configurationUser.parametry.LicenseKeyQTS;
                TraceHelper.WriteLine(this, "-", "get_licenseKey", licenseKeyQTS);
                return licenseKeyQTS;
            }
            set {
                // A null or empty key is accepted and stored as it is. Any non-empty key must have
                // exactly 15 characters; for example, a 14-character key throws and leaves the
                // previous key in place.
                TraceHelper.WriteLine(this, "+", "set_licenseKey", value);
                // Kontrola délky licenčního klíče
                if (!string.IsNullOrEmpty(value) && value.Length != 15) {
                    throw new ArgumentOutOfRangeException("value", "musí obsahovat 15 znaků");
                }
                this.configurationUser.parametry.LicenseKeyQTS = value;
            }
        }

        #endregion

        #region ProductName

        [System.Runtime.InteropServices.ComVisible(true)]
        public string ProductName {
            // Builds a '|' separated string from the global UIHelper values. With no database id
            // it returns "product|user". Otherwise it returns "product|user|database|ambulance",
            // where an unset ambulance id shows as an empty last field. This is the same layout
            // the setter accepts.
            get {
                string productName = "";
                if (string.IsNullOrEmpty(EDokument.UI.UIHelper.IdDatabase)) {
                    productName = EDokument.UI.UIHelper.ProductName + "|" + EDokument.UI.UIHelper.User;
                    TraceHelper.WriteLine(this, "+", "get_ProductName", productName);
                }
                else {
                    productName = EDokument.UI.UIHelper.ProductName + "|" + EDokument.UI.UIHelper.User + "|" + EDokument.UI.UIHelper.IdDatabase + "|" + EDokument.UI.UIHelper.IdAmbulance;
                    TraceHelper.WriteLine(this, "+", "get_ProductName", productName);
                }
                return productName;
            }

            set {
                // A null value fails at Split with a NullReferenceException before any validation.
                TraceHelper.WriteLine(this, "+", "set_ProductName", value);

                // rozdeleni produkt|uzivatel|dtb|smluvni/prac misto
                string sProduct = "";
                string sUser = Resources.USER_USER;
                // Each part is upper-cased before it is compared with the resource constants, so
                // the comparisons below are case-sensitive against those constants. An empty
                // string splits into one empty part, which selects the default product and the
                // default user.
                string[] aParams = value.Split(new char[] { '|' });
                // One to four parts are accepted, in the order product, user, database id,
                // ambulance id. With one or two parts the global database and ambulance ids are
                // not touched and keep earlier values, and three parts leave the ambulance id as
                // it was. For example, "a|b|c" gives product "A", user "B" and database id "C".
                switch (aParams.Length) {
                    case 1:
                        sProduct = aParams[0].ToUpper();
                        sUser = Resources.USER_USER;
                        break;

                    case 2:
                        sProduct = aParams[0].ToUpper();
                        sUser = (string.IsNullOrEmpty(aParams[1])) ? Resources.USER_USER : aParams[1].ToUpper();
                        break;

                    case 3:
                        sProduct = aParams[0].ToUpper();
                        sUser = (string.IsNullOrEmpty(aParams[1])) ? Resources.USER_USER : aParams[1].ToUpper();
                        // The global ids are written here, before the product and user are checked
                        // below, so a value that later fails those checks still leaves the new ids
                        // in UIHelper.
                        EDokument.UI.UIHelper.IdDatabase = aParams[2].ToUpper();
                        break;

                    case 4:

                        sProduct = aParams[0].ToUpper();
                        sUser = (string.IsNullOrEmpty(aParams[1])) ? Resources.USER_USER : aParams[1].ToUpper();
                        EDokument.UI.UIHelper.IdDatabase = aParams[2].ToUpper();
                        EDokument.UI.UIHelper.IdAmbulance = aParams[3].ToUpper();
                        break;

                    // Five or more parts, such as "a|b|c|d|e", throw before any global value is
                    // changed.
                    default:
                        throw new ArgumentOutOfRangeException("value", "Špatný počet parametrů.");
                }

                // kontola hodnot
                if (sProduct == EDokument.Properties.Resources.PRODUCT_NAME_FOR_AMICUS) {
                    // The product is stored as the resource constant itself, not as the input
                    // string. An empty product falls back to the same constant as an explicit
                    // match, and any other product throws before the user is set.
                    EDokument.UI.UIHelper.ProductName = EDokument.Properties.Resources.PRODUCT_NAME_FOR_AMICUS;
                }
                else if (string.IsNullOrEmpty(sProduct)) {
                    // u Amicusu nemusi byt vyplneno
                    EDokument.UI.UIHelper.ProductName = EDokument.Properties.Resources.PRODUCT_NAME_FOR_AMICUS;
                }
                else if (sProduct == EDokument.Properties.Resources.PRODUCT_NAME_FOR_PCDOKTOR) {
                    EDokument.UI.UIHelper.ProductName = EDokument.Properties.Resources.PRODUCT_NAME_FOR_PCDOKTOR;
                }
                else if (sProduct == EDokument.Properties.Resources.PRODUCT_NAME_FOR_PCDENT) {
                    EDokument.UI.UIHelper.ProductName = EDokument.Properties.Resources.PRODUCT_NAME_FOR_PCDENT;
                }
                else if (sProduct == EDokument.Properties.Resources.PRODUCT_NAME_FOR_MEDICUS) {
                    EDokument.UI.UIHelper.ProductName = EDokument.Properties.Resources.PRODUCT_NAME_FOR_MEDICUS;
                }
                else if (sProduct == EDokument.Properties.Resources.PRODUCT_NAME_FOR_DENTIST) {
                    EDokument.UI.UIHelper.ProductName = EDokument.Properties.Resources.PRODUCT_NAME_FOR_DENTIST;
                }
                else {
                    throw new ArgumentOutOfRangeException("value", string.Format("musí obsahovat jeden z {0}, {1}, {2}, {3}, {4}",
                        EDokument.Properties.Resources.PRODUCT_NAME_FOR_AMICUS,
                        EDokument.Properties.Resources.PRODUCT_NAME_FOR_PCDOKTOR,
                        EDokument.Properties.Resources.PRODUCT_NAME_FOR_PCDENT,
                        EDokument.Properties.Resources.PRODUCT_NAME_FOR_MEDICUS,
                        EDokument.Properties.Resources.PRODUCT_NAME_FOR_DENTIST));
                }

                // An empty user field was already replaced by the default user above, so only a
                // non-empty user that matches none of the three constants throws. By then the
                // product has already been stored.
                if (sUser == EDokument.Properties.Resources.USER_ADMIN) {
                    EDokument.UI.UIHelper.User = EDokument.Properties.Resources.USER_ADMIN;
                }
                else if (sUser == EDokument.Properties.Resources.USER_USER) {
                    EDokument.UI.UIHelper.User = EDokument.Properties.Resources.USER_USER;
                }
                else if (sUser == EDokument.Properties.Resources.USER_TSA) {
                    EDokument.UI.UIHelper.User = EDokument.Properties.Resources.USER_TSA;
                }
                else {
                    throw new ArgumentOutOfRangeException("value", string.Format("musí obsahovat jeden z {0}, {1}, {2}", EDokument.Properties.Resources.USER_ADMIN, EDokument.Properties.Resources.USER_USER, EDokument.Properties.Resources.USER_TSA));
                }
            }
        }
        #endregion

        #endregion

        #region SignPDF

        /// <summary>
        /// SignPDF - Podepsání PDF souboru.
        /// </summary>
        /// <param name="dlgOwnerHandle">Handle nadřazeného okna</param>
        /// <param name="showUI">Zobrazit UI: 0 NE, 1 ANO</param>
        /// <param name="resultXml">Výsledek XML</param>
        /// <param name="pinToken">PIN k tokenu (vždy se předává)</param>
        /// <param name="ts">TimeStam: 0 NE, 1 ANO</param>
        /// <param name="resultPdf">Výsledek PDF</param>
        /// <returns>true/false</returns>
        [System.Runtime.InteropServices.ComVisible(true)]
        public bool SignPDF(int dlgOwnerHandle, int showUI, IStream resultXml, string pinToken, int ts, IStream resultPdf = null) {
            // The PIN itself is never traced: a non-empty PIN is shown as "***" and a null or
            // empty one as an empty field, and the last field records only whether a PDF output
            // stream was passed.
            TraceHelper.WriteLine(this, "+", "SignPDF", string.Format("{0}|{1}|{2}|{3}|{4}", dlgOwnerHandle, showUI, string.IsNullOrEmpty(pinToken) ? "" : "***", ts, resultPdf != null));

            bool retValue = false;
            // Unlike most members here, exceptions from signing reach the COM caller, and the exit
            // trace is skipped in that case.
            try {
                // Prevzit IStream a vytvoreni strem adapteru.
                using (StreamAdaptor streamAdaptorResultXml = new StreamAdaptor(resultXml)) { // nejde inline pobuzive using definovat, resultPdf muze byt null
                    // A using statement accepts a null resource and simply does not dispose it,
                    // which lets one code path serve callers with and without a PDF output stream.
                    // StarterSign then receives null for the PDF adaptor.
                    using (StreamAdaptor streamAdaptorResultPdf = (resultPdf != null) ? new StreamAdaptor(resultPdf) : null) {
                        // A new SignPDFStarter is built for each call, but it shares this object's
                        // configuration, input data and database connection. Whatever ConfigSet,
                        // InputData or OpenDB loaded beforehand is what the signing uses.
                        SignPDFStarter signPDFStarter = new SignPDFStarter(this.configurationUser, this.inputData, this.eDokumentSQL);
                        retValue = signPDFStarter.StarterSign(dlgOwnerHandle, showUI, streamAdaptorResultXml, pinToken, ts, streamAdaptorResultPdf);
                    }
                }
            }
            catch (Exception) {
                throw;
            }

            TraceHelper.WriteLine(this, "-", "SignPDF", string.Format("{0}", retValue));

            return retValue;
        }

        /// <summary>
        /// SignPDF - Podepsání PDF souboru.
        /// </summary>
        /// <param name="dlgOwnerHandle">Handle nadřazeného okna</param>
        /// <param name="showUI">Zobrazit UI: 0 NE, 1 ANO</param>
        /// <param name="resultXml">Výsledek XML</param>
        /// <param name="pinToken">PIN k tokenu (vždy se předává)</param>
        /// <param name="ts">TimeStam: 0 NE, 1 ANO</param>
        /// <returns>true/false</returns>
        [System.Runtime.InteropServices.ComVisible(false)]
        public bool SignPDF(int dlgOwnerHandle, int showUI, Stream resultXml, string pinToken, int ts) {
            // The managed overload passes the caller's Stream on without wrapping it and offers no
            // PDF output stream. The stream is also handed to the trace on entry and exit.
            TraceHelper.WriteLine(this, "+", "SignPDF", string.Format("{0}|{1}|{2}|{3}", dlgOwnerHandle, showUI, string.IsNullOrEmpty(pinToken) ? "" : "***", ts), resultXml);

            bool retValue = false;
            try {
                SignPDFStarter signPDFStarter = new SignPDFStarter(this.configurationUser, this.inputData, this.eDokumentSQL);
                retValue = signPDFStarter.StarterSign(dlgOwnerHandle, showUI, resultXml, pinToken, ts);
            }
            catch (Exception) {
                throw;
            }

            TraceHelper.WriteLine(this, "-", "SignPDF", string.Format("{0}", retValue), resultXml);

            return retValue;
        }

        #endregion

        #region Configuration

        /// <summary>
        /// ShowConfigDialog - Dialog pro nastavení profilu podpisu
        /// </summary>
        /// <param name="dlgOwnerHandle">Handle nadřazeného okna</param>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void ShowConfigDialog(int dlgOwnerHandle) {

            TraceHelper.WriteLine(this, "+", "ShowConfigDialog", string.Format("{0}", dlgOwnerHandle));

            // Visual settings are applied before the dialog is created. There is no try/catch, so
            // errors from the dialog reach the caller.
            UIHelper.ApplyVisualSettings();                                 // Nastavení grafiky

            this.configurationUser.ShowDialog(dlgOwnerHandle);           // Zobraz dialog

            TraceHelper.WriteLine(this, "-", "ShowConfigDialog");
        }

        /// <summary>
        /// ConfigXML
        /// </summary>
        /// <returns>XML nastavení profilu podepisování</returns>
        [System.Runtime.InteropServices.ComVisible(true)]
        public string ConfigXML {
            get {
                // Trace
                string config = "";
                // If reading the configuration fails, the error is only traced and an empty string
                // is returned, so the caller cannot tell a failure from an empty configuration.
                try {
                    config = this.configurationUser.Config;
                }
                catch (Exception ex) {
                    TraceHelper.WriteLine(this, "x", "get_ConfigXML", ex);
                }
                TraceHelper.WriteLine(this, "-", "get_ConfigXML", string.Format("{0}", config));
                return config;
            }
            set {
                // Loading and validating the XML happens inside the configuration object. Invalid
                // XML is traced and swallowed, and nothing tells the caller whether the assignment
                // took effect.
                try {
                    TraceHelper.WriteLine(this, "+", "set_ConfigXML", string.Format("{0}", value));
                    // Načtení XML parametrů a jejich validace
                    this.configurationUser.Config = value;
                }
                catch (Exception ex) {
                    TraceHelper.WriteLine(this, "x", "get_ConfigXML", ex);
                }
            }
        }

        /// <summary>
        /// Config - Povinný pro MacroManager
        /// </summary>
        /// <returns>XML nastavení profilu podepisování</returns>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void ConfigGet(IStream resultXml) {
            // Trace
            TraceHelper.WriteLine(this, "+", "ConfigGet");

            try {
                // The configuration is written into the caller's COM stream through the adaptor,
                // which is disposed when the block ends. Errors are traced only.
                using (StreamAdaptor streamAdaptorResultXml = new StreamAdaptor(resultXml)) {
                    this.configurationUser.ConfigGetStream(streamAdaptorResultXml);
                }
            }
            catch (Exception ex) {
                TraceHelper.WriteLine(this, "x", "ConfigGet", ex);
            }
        }

        /// <summary>
        /// Config
        /// </summary>
        /// <param name="resultXml">XML nastavení profilu podepisování</param>
        [System.Runtime.InteropServices.ComVisible(false)]
        public void ConfigGet(Stream resultXml) {
            // Trace
            TraceHelper.WriteLine(this, "+", "ConfigGet", "", resultXml);

            try {
                // The caller's stream is passed straight through, and its contents are traced
                // after the call.
                this.configurationUser.ConfigGetStream(resultXml);
            }
            catch (Exception ex) {
                TraceHelper.WriteLine(this, "x", "ConfigGet", ex);
            }

            // Trace
            TraceHelper.WriteLine(this, "-", "ConfigGet", "", resultXml);
        }

        /// <summary>
        /// ConfigSet - Povinný pro MacroManager
        /// Nastavení parametrů pro podpis.
        /// </summary>
        /// <param name="inputXml">XML parametry</param>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void ConfigSet(IStream inputXml) {
            TraceHelper.WriteLine(this, "+", "ConfigSet");

            try {
                // Input
                using (Stream inputStream = new StreamAdaptor(inputXml)) {
                    // The input stream is handed to the trace before the XmlReader reads it.
                    TraceHelper.WriteLine(this, "+", "ConfigSet", "", inputStream);
                    // ConfigSet
                    using (XmlReader xmlReader = XmlReader.Create(inputStream)) {
                        // The configuration is read from an XmlReader over the caller's stream.
                        // Parse or validation errors are traced and swallowed, so a bad XML leaves
                        // the caller without an error.
                        this.configurationUser.ConfigSetXmlReader(xmlReader);
                    }
                }
            }
            catch (Exception ex) {
                TraceHelper.WriteLine(this, "x", "ConfigSet", ex);
            }

            TraceHelper.WriteLine(this, "-", "ConfigSet");
        }

        /// <summary>
        /// ConfigSet - Nastavení parametrů pro podpis.
        /// </summary>
        /// <param name="inputXml">XML parametry</param>
        [System.Runtime.InteropServices.ComVisible(false)]
        public void ConfigSet(Stream inputXml) {
            TraceHelper.WriteLine(this, "+", "ConfigSet", "", inputXml);

            try {
                // ConfigSet
                using (XmlReader xmlReader = XmlReader.Create(inputXml)) {
                    // Same as the COM overload, but reading directly from the caller's managed
                    // stream.
                    this.configurationUser.ConfigSetXmlReader(xmlReader);
                }
            }
            catch (Exception ex) {
                TraceHelper.WriteLine(this, "x", "ConfigSet", ex);
            }

            TraceHelper.WriteLine(this, "-", "ConfigSet");
        }

        #endregion

        #region InputData

        /// <summary>
        /// InputDataXML
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public string InputDataXML {
            get {
                string inputDataXml = "";
                // Unlike the configuration members, input data errors are also shown to the user
                // in an error dialog with no owner window, and the getter then returns an empty
                // string.
                try {
                    inputDataXml = this.inputData.InputData;
                }
                catch (Exception ex) {
                    TraceHelper.WriteLine(this, "x", "get_InputDataXML", ex);
                    EDokument.Tools.UI.Common.FormBase.ShowError(null, ex);
                }
                TraceHelper.WriteLine(this, "-", "get_InputDataXML", inputDataXml);
                return inputDataXml;
            }
            set {
                // The new XML is traced before it is parsed, and a failure shows an error dialog
                // instead of throwing to the caller.
                try {
                    TraceHelper.WriteLine(this, "+", "set_InputDataXML", value);
                    this.inputData.InputData = value;
                }
                catch (Exception ex) {
                    TraceHelper.WriteLine(this, "x", "set_InputDataXML", ex);
                    EDokument.Tools.UI.Common.FormBase.ShowError(null, ex);
                }
            }
        }

        /// <summary>
        /// InputData - Povinný pro MacroManager
        /// Nastavení parametrů pro podpis.
        /// </summary>
        /// <param name="inputXml">XML parametry</param>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void InputData(IStream inputXml) {
            TraceHelper.WriteLine(this, "+", "InputData");

            try {
                // Input
                using (Stream inputStream = new StreamAdaptor(inputXml)) {
                    // The input stream is handed to the trace before the XmlReader reads it.
                    TraceHelper.WriteLine(this, "+", "InputData", "", inputStream);
                    // InputData
                    using (XmlReader xmlReader = XmlReader.Create(inputStream)) {
                        // The input data is parsed through an XmlReader over the adapted COM
                        // stream. Failures are traced and reported in an error dialog, then
                        // swallowed.
                        this.inputData.InputDataReader(xmlReader);
                    }
                }
            }
            catch (Exception ex) {
                TraceHelper.WriteLine(this, "x", "InputData", ex);
                EDokument.Tools.UI.Common.FormBase.ShowError(null, ex);
            }

            TraceHelper.WriteLine(this, "-", "InputData");
        }

        /// <summary>
        /// InputData - Nastavení parametrů pro podpis.
        /// </summary>
        /// <param name="inputXml">XML parametry</param>
        [System.Runtime.InteropServices.ComVisible(false)]
        public void InputData(Stream inputXml) {
            TraceHelper.WriteLine(this, "+", "InputData", "", inputXml);

            try {
                // InputData
                using (XmlReader xmlReader = XmlReader.Create(inputXml)) {
                    // Same as the COM overload, but reading directly from the caller's managed
                    // stream.
                    this.inputData.InputDataReader(xmlReader);
                }
            }
            catch (Exception ex) {
                TraceHelper.WriteLine(this, "x", "InputData", ex);
                EDokument.Tools.UI.Common.FormBase.ShowError(null, ex);
            }

            TraceHelper.WriteLine(this, "-", "InputData");
        }

        #endregion

        #region ViewCertificate

        [System.Runtime.InteropServices.ComVisible(true)]
        public void ViewCertificate(string filePDF, int orderPK, string typeCert, int dlgOwnerHandle) {
            TraceHelper.WriteLine(this, "+", "ViewCertificate", string.Format("{0}|{1}|{2}|{3}", filePDF, orderPK, typeCert, dlgOwnerHandle));

            // A handle of zero or less becomes IntPtr.Zero. The resulting window is used only as
            // the owner of the error dialog, while SignatureList receives the raw integer handle.
            IWin32Window ownerWindow = UIHelper.WindowFromHandle((dlgOwnerHandle <= 0) ? System.IntPtr.Zero : new System.IntPtr(dlgOwnerHandle));
            try {
                // Errors while building the list or showing the certificate are shown to the user
                // and not passed to the caller.
                SignatureList signatureList = new SignatureList(dlgOwnerHandle);
                signatureList.ViewCertificate(filePDF, orderPK, typeCert);
            }
            catch (Exception ex) {
                TraceHelper.WriteLine(this, "x", "ViewCertificate", ex);
                EDokument.Tools.UI.Common.FormBase.ShowError(ownerWindow, ex);
            }

            TraceHelper.WriteLine(this, "-", "ViewCertificate");
        }

        #endregion

        #region SelectCertificate

        [System.Runtime.InteropServices.ComVisible(true)]
        public EDokument.Tools.Certifikaty.Certificate SelectCertificate(string issuer, string serialNumber, string caption, int dlgOwnerHandle) {
            TraceHelper.WriteLine(this, "+", "SelectCertificate", string.Format("{0}|{1}|{2}|{3}", issuer, serialNumber, caption, dlgOwnerHandle));

            // The selected certificate starts as null and is returned as null whenever an
            // exception occurs during selection.
            IWin32Window ownerWindow = UIHelper.WindowFromHandle((dlgOwnerHandle <= 0) ? System.IntPtr.Zero : new System.IntPtr(dlgOwnerHandle));
            EDokument.Tools.Certifikaty.Certificate selectedCert = null;
            try {
                UIHelper.ApplyVisualSettings();                // Nastavení grafiky

                CertificateHelper certForm = new CertificateHelper();
                EDokument.Tools.Certifikaty.CertificateHelper certificateHelper = new EDokument.Tools.Certifikaty.CertificateHelper();

                EDokument.Tools.Certifikaty.CertificateInfo certInfo = null;
                // If either the issuer or the serial number is missing, an empty CertificateInfo
                // is used as the preselection. Only when both are given is an info built from
                // them, with an empty third argument.
                if ((string.IsNullOrEmpty(issuer)) || (string.IsNullOrEmpty(serialNumber)))
                    certInfo = new EDokument.Tools.Certifikaty.CertificateInfo();
                else
                    certInfo = certificateHelper.CreateCertificateInfo(issuer, serialNumber, "");

                // Two different classes named CertificateHelper are in use: the UI one from the
                // imported namespace shows the personal store selection, and the fully qualified
                // one only builds the CertificateInfo.
                selectedCert = certForm.SelectCertificateFromPersonalStore(certInfo, caption, (dlgOwnerHandle <= 0) ? System.IntPtr.Zero : new System.IntPtr(dlgOwnerHandle));
            }
            catch (Exception ex) {
                TraceHelper.WriteLine(this, "x", "SelectCertificate", ex);
                EDokument.Tools.UI.Common.FormBase.ShowError(ownerWindow, ex);
            }

            if (selectedCert != null)
                TraceHelper.WriteLine(this, "-", "SelectCertificate", string.Format("{0}", selectedCert.IssuerCN));
            else
                TraceHelper.WriteLine(this, "-", "SelectCertificate", "null");

            return selectedCert;
        }


        #endregion

        #region OpenFileDialog

        [System.Runtime.InteropServices.ComVisible(true)]
        public string OpenFileDialog(int dlgOwnerHandle, ref string filePath, string workingDir, string filters, string title) {
            // Returns the DialogResult name as text, such as "OK" or "Cancel". If an exception
            // occurs before the dialog returns, the result stays None and "None" is returned.
            TraceHelper.WriteLine(this, "+", "OpenFileDialog", string.Format("{0}|{1}|{2}|{3}|{4}", dlgOwnerHandle, filePath, workingDir, filters, title));

            IWin32Window ownerWindow = UIHelper.WindowFromHandle((dlgOwnerHandle <= 0) ? System.IntPtr.Zero : new System.IntPtr(dlgOwnerHandle));
            DialogResult dialogResult = DialogResult.None;
            try {
                UIHelper.ApplyVisualSettings();                // Nastavení grafiky

                // The dialog allows one existing file from an existing folder and restores the
                // process's current directory afterwards. The filter, starting folder and title
                // are applied only when they are non-empty.
                System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
                openFileDialog.Multiselect = false;                  // Nelze vybrat více souborů
                openFileDialog.RestoreDirectory = true;              // Po zavření dialogu obnovit "pracovní adresář"
                openFileDialog.DefaultExt = "txt";                   // Základní přípona
                openFileDialog.CheckFileExists = true;               // Kontrola existence souboru
                openFileDialog.CheckPathExists = true;               // Kontrola existence adresáře
                if (!string.IsNullOrEmpty(filters)) {              // Filtry souborů: podporované filtry
                    openFileDialog.Filter = filters;
                }
                if (!string.IsNullOrEmpty(workingDir)) {           // Startovací adresář
                    openFileDialog.InitialDirectory = workingDir;
                }
                if (!string.IsNullOrEmpty(title)) {                // Název dialogu
                    openFileDialog.Title = title;
                }
                // The dialog is shown modally over the owner window resolved above, or with no
                // owner for handles of zero or less.
                dialogResult = openFileDialog.ShowDialog(ownerWindow);  // Zobraz dialog
                // filePath is overwritten only on OK. On cancel or error the caller's original
                // value comes back unchanged through the ref parameter.
                if (dialogResult == DialogResult.OK)
                    filePath = openFileDialog.FileName;           // Výstupní název souboru
            }
            catch (System.Exception ex) {
                TraceHelper.WriteLine(this, "x", "OpenFileDialog", ex);
                EDokument.Tools.UI.Common.FormBase.ShowError(ownerWindow, ex);
            }

            if (dialogResult == DialogResult.OK)
                TraceHelper.WriteLine(this, "-", "OpenFileDialog", string.Format("{0}|{1}", dialogResult, filePath));
            else
                TraceHelper.WriteLine(this, "-", "OpenFileDialog", string.Format("{0}", dialogResult));

            // The result is converted to its enum name so that COM callers receive a string rather
            // than a WinForms type.
            return dialogResult.ToString();
        }

        #endregion

        #region PDFView

        [System.Runtime.InteropServices.ComVisible(true)]
        public bool PDFView(int dlgOwnerHandle, string pDFFile, string caption, string footer) {
            TraceHelper.WriteLine(this, "+", "PDFView",
                                  string.Format("{0}|{1}|{2}|{3}", dlgOwnerHandle, pDFFile, caption, footer));

            bool retValue = true;

            // Nadřazený handle
            IWin32Window ownerWindow = UIHelper.WindowFromHandle((dlgOwnerHandle <= 0) ? System.IntPtr.Zero : new System.IntPtr(dlgOwnerHandle));

            try {
                UIHelper.ApplyVisualSettings();                // Nastavení grafiky

                // The viewer form is disposed after its modal dialog closes.
                using (PDFViewFrn pdfView = new PDFViewFrn(pDFFile, caption, footer))
                    pdfView.ShowDialog(ownerWindow); // Zobraz dialog
            }
            catch (Exception ex) {
                TraceHelper.WriteLine(this, "x", "PDFView", ex);
                EDokument.Tools.UI.Common.FormBase.ShowError(ownerWindow, ex);
                // The method returns false only when showing the viewer throws, and how the user
                // closes the dialog does not matter.
                retValue = false;
            }

            TraceHelper.WriteLine(this, "-", "PDFView", string.Format("{0}", retValue));

            return retValue;
        }

        #endregion

        #region BookSignedPDF

        /// <summary>
        /// The database must already be open through OpenDB. Otherwise an ApplicationException is
        /// raised, shown in an error dialog and turned into a false return.
        /// </summary>
        public bool BookSignedPDF(int dlgOwnerHandle, int idPac) {

            TraceHelper.WriteLine(this, "+", "BookSignedPDF", string.Format("{0}|{1}", dlgOwnerHandle, idPac));

            bool retValue = true;
            // Nadřazený handle
            IWin32Window ownerWindow = UIHelper.WindowFromHandle((dlgOwnerHandle <= 0) ? System.IntPtr.Zero : new System.IntPtr(dlgOwnerHandle));

            try {

                if (!this.eDokumentSQL.IsConnected) {
                    throw new ApplicationException("Databáze eparafa není připojena.");
                }

                // UIHelper.DataCheck runs after the connection test and before the visual settings
                // and the form. An exception from it takes the same error dialog and false-return
                // path.
                UIHelper.DataCheck();
                UIHelper.ApplyVisualSettings();  // Nastavení grafiky

                // The form gets the patient id and this object's database and configuration before
                // it is shown, so it works against the same shared state as the other members.
                using (BookSignedPDFFrm bookSignedPDFFrm = new BookSignedPDFFrm()) {
                    bookSignedPDFFrm.IdPac = idPac;
                    bookSignedPDFFrm.EDokumentSQL = this.eDokumentSQL;
                    bookSignedPDFFrm.ConfigurationUser = this.configurationUser;
                    bookSignedPDFFrm.ShowDialog(ownerWindow); // Zobraz dialog
                }
            }
            catch (Exception ex) {
                TraceHelper.WriteLine(this, "x", "BookSignedPDF", ex);
                EDokument.Tools.UI.Common.FormBase.ShowError(ownerWindow, ex);
                retValue = false;
            }

            TraceHelper.WriteLine(this, "-", "BookSignedPDF", string.Format("{0}", retValue));

            return retValue;
        }

        #endregion

        #region FillingBookSignedPDF

        /// <summary>
        /// FillingBookSignedPDF
        /// </summary>
        /// <param name="inputXml">Vstupní XML</param>
        /// <param name="resultXml">Výstupní XML</param>
        /// <returns>počet záznamů</returns>
        [System.Runtime.InteropServices.ComVisible(true)]
        public int FillingBookSignedPDF(IStream inputXml, IStream resultXml) {
            TraceHelper.WriteLine(this, "+", "FillingBookSignedPDF");

            int rowNumber = 0;
            try {
                // Prevzit IStream a vytvoreni strem adapteru.
                using (StreamAdaptor streamAdaptorInputXml = new StreamAdaptor(inputXml)) {
                    // Both COM streams are wrapped for the duration of the call. The input is
                    // traced before processing, and the result with its row count afterwards.
                    using (StreamAdaptor streamAdaptorResultXml = new StreamAdaptor(resultXml)) {
                        TraceHelper.WriteLine(this, "+", "FillingBookSignedPDF", "", streamAdaptorInputXml);
                        // An exception from the shared worker is traced and shown in a dialog, and
                        // 0 is returned, so a failure and an input that produced no records give
                        // the same result.
                        rowNumber = fillingBookSignedPDF(streamAdaptorInputXml, streamAdaptorResultXml);
                        TraceHelper.WriteLine(this, "-", "FillingBookSignedPDF", string.Format("{0}", rowNumber), streamAdaptorResultXml);
                    }
                }
            }
            catch (Exception ex) {
                TraceHelper.WriteLine(this, "x", "FillingBookSignedPDF", ex);
                EDokument.Tools.UI.Common.FormBase.ShowError(null, ex);
            }
            return rowNumber;
        }

        /// <summary>
        /// FillingBookSignedPDF
        /// </summary>
        /// <param name="inputXml">Vstupní XML</param>
        /// <param name="resultXml">Výstupní XML</param>
        /// <returns>počet záznamů</returns>
        [System.Runtime.InteropServices.ComVisible(false)]
        public int FillingBookSignedPDF(Stream inputXml, Stream resultXml) {
            TraceHelper.WriteLine(this, "+", "FillingBookSignedPDF", "", inputXml);

            int rowNumber = 0;
            try {
                // Same as the COM overload, except that the exit trace runs even after an error,
                // still reporting 0.
                rowNumber = fillingBookSignedPDF(inputXml, resultXml);
            }
            catch (Exception ex) {
                TraceHelper.WriteLine(this, "x", "FillingBookSignedPDF", ex);
                EDokument.Tools.UI.Common.FormBase.ShowError(null, ex);
            }

            TraceHelper.WriteLine(this, "-", "FillingBookSignedPDF", string.Format("{0}", rowNumber), resultXml);

            return rowNumber;
        }

        /// <summary>
        /// Shared worker for both public overloads. It requires an open database, parses the input
        /// XML, checks its structure, lets BookSignedPDFFilling process the document and writes
        /// that same document to resultXml. It returns the count from SetPDFRecords. Errors are
        /// thrown for the public wrappers to handle.
        /// </summary>
        private int fillingBookSignedPDF(Stream inputXml, Stream resultXml) {
            TraceHelper.WriteLine(this, "+", "fillingBookSignedPDF", "", inputXml);

            int rowNumber = 0;

            // The connection is checked before anything is read, so with no database the input
            // stream is left untouched.
            if (!this.eDokumentSQL.IsConnected) {
                throw new ApplicationException("Databáze eparafa není připojena.");
            }

            // UIHelper.DataCheck runs before the XML is read, and an exception from it propagates
            // to the public wrapper.
            UIHelper.DataCheck();

            XmlDocument inputXmlDocument = new XmlDocument();
            XmlWriterSettings resultXmlWriterSettings;
            try {
                // The input is rewound first so that a stream the caller has just written or
                // traced is read from the start. This requires a seekable stream, which both
                // public overloads rely on.
                inputXml.Seek(0, System.IO.SeekOrigin.Begin);
                // With no resolver, loading does not fetch external DTDs or entities referenced by
                // the document.
                inputXmlDocument.XmlResolver = null;
                inputXmlDocument.Load(inputXml);
            }
            catch (Exception ex) {
                TraceHelper.WriteLine(this, "x", "fillingBookSignedPDF", ex);
                // Any load failure, whether a seek error or malformed XML, is rethrown as an
                // ArgumentException that carries the original message.
                throw (new ArgumentException(string.Format("Neplatný XML - {0}", ex.Message), "FillingBookSignedPDF - inputXml"));
            }

            // Kontrola povinných elementů
            XmlNodeList xmlNodeDataArray = inputXmlDocument.SelectNodes("/BookSignedPDF/DataArray");
            // The root element must be BookSignedPDF and must contain exactly one DataArray. Zero
            // and two or more give different messages.
            if (xmlNodeDataArray.Count == 0) {
                throw (new ArgumentException("Neplatný XML, neexistuje element BookSignedPDF/DataArray", "FillingBookSignedPDF - inputXml"));
            }
            if (xmlNodeDataArray.Count != 1) {
                throw (new ArgumentException("Neplatný XML, element BookSignedPDF/DataArray musí být jen jeden", "FillingBookSignedPDF - inputXml"));
            }

            // Vyplnění podepsaných PDF a výsledek se uloží do result XML
            EDokument.BookSignedPDFFilling.BookSignedPDFFilling bookSignedPDFFilling = new EDokument.BookSignedPDFFilling.BookSignedPDFFilling(this.eDokumentSQL, this.configurationUser);
            // The document is passed to BookSignedPDFFilling together with the shared database and
            // configuration. The count it returns becomes the method's result, and the same
            // document object is what gets written out below.
            rowNumber = bookSignedPDFFilling.SetPDFRecords(inputXmlDocument, true);

            resultXmlWriterSettings = new XmlWriterSettings();
            resultXmlWriterSettings.Indent = false;
            // The output is written without indentation, as UTF-8 without a byte order mark.
            resultXmlWriterSettings.Encoding = new UTF8Encoding(false);
            using (XmlWriter xmlWriterResult = XmlWriter.Create(resultXml, resultXmlWriterSettings)) {
                inputXmlDocument.Save(xmlWriterResult);
                xmlWriterResult.Close();
            }

            // The result stream is rewound so that the caller, and the trace below, read the
            // written XML from its beginning.
            resultXml.Seek(0, System.IO.SeekOrigin.Begin);

            TraceHelper.WriteLine(this, "-", "fillingBookSignedPDF", string.Format("{0}", rowNumber), resultXml);

            return rowNumber;
        }

        #endregion

        #region DeleteUserPreferences

        /// <summary>
        /// Smaže registry pro práci s podpisem.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void DeleteUserPreferences() {
            TraceHelper.WriteLine(this, "+", "DeleteUserPreferences");
            // Errors while deleting the preferences are only traced, so the caller cannot tell
            // whether anything was removed.
            try {
                // Smaže registry pro práci s podpisem.
                UIHelper.DeleteUserPreferences();
            }
            catch (Exception ex) {
                TraceHelper.WriteLine(this, "x", "DeleteUserPreferences", ex);
            }
            TraceHelper.WriteLine(this, "-", "DeleteUserPreferences");
            return;
        }

        #endregion
    }
}
