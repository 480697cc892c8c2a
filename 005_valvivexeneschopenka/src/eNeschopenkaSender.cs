using valvivex.eNeschopenka;
using valvivex.eNeschopenka.Threads;
using valvivex.eNeschopenka.UI;
using valvivex.eNeschopenka.UI.Forms;
using valvivex.eneschopenka; 
using valvivex.eneschopenka.logger;
using valvivex.lib;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net; 
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using valvivex.Tools;

namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Hlavní objekt pro komunikaci s XML rozhraním
    /// </summary>
    [ComVisible(true)]
    [Guid("086F2567-59F2-467A-A199-9566669C96F5")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class eNeschopenkaSender : IDisposable
    {
        private const string cServerModulNotInstal = "Na VALVIVEX Serveru není instalovaný modul eNeschopenka";
        private const string cServerModulNotInitialized = "Modul eNeschopenka není aktuálně na VALVIVEX Server dostupný.\n\nZkuste to znovu za několik minut. V případě, že problém přetrvává, obraťte se na zákaznickou podporu.";
        private const string cContactHelpDesk = "Prosím proveďte aktualizaci VALVIVEX Serveru nebo se obraťte na zákaznickou podporu.";

        private int CurrentWarVersion => 2;

        /// <summary>
        /// Propojení na CoreModul
        /// </summary>
        public ModulCore Core { get; set; }

        /// <summary>
        /// Atribut zajišťuje zobrazování exceptions uvnitř objektu
        /// </summary>
        public bool AutoShowExceptions
        {
            get { return Globals.ShowErrorRequested; }
            set { Globals.ShowErrorRequested = value; }
        }


        private Fronta fronta;

        /// <summary>
        /// Politika ověřování serverového certifikátu
        /// </summary>
        public ServerCertificatePolicy CsszServerCertPolicy { get; } = new ServerCertificatePolicy { BypassCertificateValidation = false };

        #region Constructors 

        /// <summary>
        /// Implicitní konstruktor
        /// </summary>
        public eNeschopenkaSender()
        {

            // The constructor replaces the global Core, so the most recently created sender wins.
            Globals.Core = Core = new ModulCore(Globals.GetVersion());
        }

        /// <summary>
        /// Uvolnění systémových prostředků
        /// </summary>
        public void Dispose()
        {
            if (fronta != null)
            {
                // Setting the event before disposal signals a running fronta.Loop to stop. The
                // QueueTimer is not disposed here; only StopQueue disposes it.
                AutoEvent.Set();
                fronta.Dispose();
            }

            // These are process-wide statics shared by every instance, not per-object state.
            Globals.Epn = null;
            Globals.User = null;
            Globals.Core = null;
            Logger.Release();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Destruktor - Uvolňuje systémové prostředky.
        /// </summary>
        ~eNeschopenkaSender()
        {
            // The finalizer calls the full Dispose only while this instance's Core is still the
            // global one, so collecting an older sender leaves the Globals of a live one intact.
            if (ReferenceEquals(Globals.Core, Core))
                Dispose();
        }
        #endregion

        #region Core

        /// <summary>
        /// Přihlášení uživatele
        /// </summary>
        /// <param name="userId">Identifikace uživatele</param>
        [ComVisible(true)]
        public void Login(string userId)
        {
            Logger.Method(MethodBase.GetCurrentMethod(),
                new LoggerParams("userId", userId));

            try
            {
                // Login runs on both this instance's Core and the global one. After the line above
                // they are normally the same object, so Login may run twice on one instance.
                // Globals.Core is restored if a Dispose has cleared it.
                Core.Login(userId);

                if (Globals.Core == null)
                { Globals.Core = Core; }

                Globals.Core.Login(userId);
            }
            catch (Exception ex)
            {
                CsszException.FailException(ex,
                                            (int)ECsszErrorCode.AppFailLogin_UserId, "AppFailLoginUserId");
            }

            Logger.Result(MethodBase.GetCurrentMethod());
        }

        /// <summary>
        /// Tato metoda existuje jen pro kompatibilitu
        /// </summary>
        /// <param name="alcatrazService"></param>
        [ComVisible(true)]
        public void SetAlcatrazService(object alcatrazService)
        {
        }

        /// <summary>
        /// Tato metoda existuje jen pro kompatibilitu s APP_HeliosSender a APP_STEPSender
        /// </summary>
        /// <param name="tokenService"></param>
        [ComVisible(false)]
        public void SetTokenService(object tokenService)
        {

        }

        /// <summary>
        ///    Inicializace objektu se zadanými parametry
        /// <para /> 
        ///########################  XML Section ################################<para /> 
        ///<para /> 
        ///In element: InitializeDoc<para /> 
        ///    MIME type: text/xml<para /> 
        ///<para /> 
        ///    ConnectionInfo (Required)<para /> 
        ///      * Server = [AddServer] - Adresa serveru VALVIVEX eNeschopenka zprostředkující komunikaci mezi ISIC CSSZ a  ICPE <para /> 
        ///      * Port = [AddServerPort] - port na kterém je aplikační server instalován <para /> 
        ///<para /> 
        ///    ChaconnectionSsl
        ///      * Protocol = [ConnectionInfoSslProt]- Protokol, např TSLv1.2
        ///    Config
        ///      * Host = [_cfgHostName] - Jméno hostitelského systému ("W00000" pro HIS Opera)<para /> 
        ///      * Timeout = [_cfgTimeout] - Časový limit, po jehož uplynutí je spojení ukončeno<para /> 
        ///      * Error = [_cfgError] - 0 - automatické zobrazení ošetřených chyb, 1 - bez automatického zobrazení<para /> 
        ///<para /> 
        ///    XSD (Different for mass queue)<para /> 
        ///      * Message = [_checkMsgXsd] - cesta k souboru s definicí kontroly výstupního XML<para /> 
        ///      * Protocol = [_checkProtXsd] - cesta k souboru s definicí kontroly vstupního XML     <para />
        ///
        ///<para /> 
        ///in regex for converting 
        ///      * https?://([^/:]+)[:/] ->    * Server = [$1] 
        /// </summary>
        /// <param name="initializeDoc">XML popisující inicializační parametry</param>
        /// <remarks>Inicializaci je třeba provést jako první, před voláním jakékoliv jiné metody.</remarks>
        [ComVisible(true)]
        public void Init(string initializeDoc)
        {
            LoggerSettings.Settings.LoggedInfo = true;
            LoggerSettings.Settings.LoggedHint = true;
            LoggerSettings.Settings.LoggedHttpRequest = true;
            LoggerSettings.Settings.LoggedException = true;
            LoggerSettings.Settings.LoggedHttpResponse = true;
            LoggerSettings.Settings.LoggedInputMethod = true;
            LoggerSettings.Settings.LoggedMemory = true;
            LoggerSettings.Settings.LoggedParams = true;
            LoggerSettings.Settings.LoggedResultMethod = true;
            LoggerSettings.Settings.LoggedSeparator = true;
            LoggerSettings.Settings.LoggedWarning = true;
            LoggerSettings.Settings.CompressLog = true;
            Logger.Method(MethodBase.GetCurrentMethod(),
                new LoggerParams("initializeDoc", initializeDoc));
            try
            {
                var doc = new XmlDocument();
                doc.LoadXml(initializeDoc);
                Initialize(doc.DocumentElement);
            }
            catch (CsszException) { throw; }
            catch (Exception ex)
            {
                CsszException.FailException(ex, (int)ECsszErrorCode.AppErrorFailInitialized, "AppErrorFailInitialized");
            }

            Logger.Result(MethodBase.GetCurrentMethod());
        }

        /// <summary>
        ///    Inicializace objektu se zadanými parametry
        /// <para /> 
        ///########################  XML Section ################################<para /> 
        ///<para /> 
        ///In element: InitializeDoc<para /> 
        ///    MIME type: text/xml<para /> 
        ///<para /> 
        ///    ConnectionInfo (Required)<para /> 
        ///      * Server = [AddServer] - Adresa serveru VALVIVEX eNeschopenka zprostředkující komunikaci mezi ISIC CSSZ a  ICPE <para /> 
        ///      * Port = [AddServerPort] - port na kterém je aplikační server instalován <para /> 
        ///<para /> 
        ///    ChaconnectionSsl
        ///      * Protocol = [ConnectionInfoSslProt]- Protokol, např TSLv1.2
        ///    Config
        ///      * Host = [_cfgHostName] - Jméno hostitelského systému ("W00000" pro HIS Opera)<para /> 
        ///      * Timeout = [_cfgTimeout] - Časový limit, po jehož uplynutí je spojení ukončeno<para /> 
        ///      * Error = [_cfgError] - 0 - automatické zobrazení ošetřených chyb, 1 - bez automatického zobrazení<para /> 
        ///<para /> 
        ///    XSD (Different for mass queue)<para /> 
        ///      * Message = [_checkMsgXsd] - cesta k souboru s definicí kontroly výstupního XML<para /> 
        ///      * Protocol = [_checkProtXsd] - cesta k souboru s definicí kontroly vstupního XML     <para />
        ///
        ///<para /> 
        ///in regex for converting 
        ///      * https?://([^/:]+)[:/] ->    * Server = [$1] 
        /// </summary>
        /// <param name="initializeDoc">XML popisující inicializační parametry</param>
        /// <remarks>Inicializaci je třeba provést jako první, před voláním jakékoliv jiné metody.</remarks>
        [ComVisible(false)]
        public void Initialize(XmlElement initializeDoc)
        {
            // This setting is read but not used further in the shown code.
            var addToUri = ConfigurationManager.AppSettings["epn20"];

            LoggerSettings.Settings.LoggedInfo = true;
            LoggerSettings.Settings.LoggedHint = true;
            LoggerSettings.Settings.LoggedHttpRequest = true;
            LoggerSettings.Settings.LoggedException = true;
            LoggerSettings.Settings.LoggedHttpResponse = true;
            LoggerSettings.Settings.LoggedInputMethod = true;
            LoggerSettings.Settings.LoggedMemory = true;
            LoggerSettings.Settings.LoggedParams = true;
            LoggerSettings.Settings.LoggedResultMethod = true;
            LoggerSettings.Settings.LoggedSeparator = true;
            LoggerSettings.Settings.LoggedWarning = true;
            Logger.Method(MethodBase.GetCurrentMethod(),
                new LoggerParams("initializeDoc", initializeDoc?.OuterXml));
            try
            {
                InitServicePointManager();

                // The instance Core and Globals.Core are both initialized. They are usually the
                // same object, set in the constructor.
                Core.Initialize(initializeDoc);
                Globals.Core.Initialize(initializeDoc);
                Globals.Epn = this;
                UI.UIHelper.HostProduct = Globals.Core.AisType;

                // Each certificate is installed into the current user's intermediate CA store only
                // when the thumbprint is absent. The resource file name has to equal thumbprint +
                // ".cer".
                if (TestCertificate("9922acb71a4c2a658fa4a2c7a476d3614027797f") == 0)
                { InstallCertificate("9922acb71a4c2a658fa4a2c7a476d3614027797f.cer"); }

                if (TestCertificate("8e23fce21e8b1cf389376340fb28997e9f2a8665") == 0)
                { InstallCertificate("8e23fce21e8b1cf389376340fb28997e9f2a8665.cer"); }

                // The module version is queried only when both server name and port are
                // configured, so Globals.WarVersion stays at its previous value otherwise.
                if (!string.IsNullOrEmpty(Globals.Core.ServerName) && (!string.IsNullOrEmpty(Globals.Core.ServerPort)))
                { InfoModuleVersion(); }
            }
            catch (CsszException) { throw; }
            catch (Exception ex)
            {
                CsszException.FailException(ex,
                                            (int)ECsszErrorCode.AppErrorFailInitialized, "AppErrorFailInitialized");
            }

            Logger.Result(MethodBase.GetCurrentMethod());
        }

        [ComVisible(true)]
        public string InfoModuleVersion()
        {
            string epnModuleVersion = ""; //Bez verze

            bool IsProduct(string ProduktCode)
            {
                return String.Equals(Globals.Core.AisType, ProduktCode, StringComparison.OrdinalIgnoreCase);
            }
            var warVersion = 0;
            // Formats are "server/client": "0/0" when there is no server or the product is one of
            // the excluded ones, and "0/2" when the module is disabled. When the module is enabled
            // it is "{remote war version}/2", and the remote part is 0 after a failed query.
            if (Globals.Core.ServerName != "" && Globals.Core.ServerPort != "" && !IsProduct("AMICUS") && !IsProduct("CLINICOM") && !IsProduct("DENTIST"))
            {
                var enabled = Globals.Core.initializeXml.TryGetEneschopenkaEnable();
                if (!enabled)
                {
                    epnModuleVersion = $"{"0"}/{CurrentWarVersion.ToString()}";
                }
                else {

                    // The 2000 ms timeout keeps startup from stalling when the server is
                    // unreachable. Any failure just leaves version 0.
                    using (var ws = new WsServices(CsszServerCertPolicy, 2000))
                    {
                        try
                        {                            
                            warVersion = ws.WarVersion(Globals.Core.ServerUrl);
                            Globals.WarVersion = warVersion;
                        }
                        catch {
                            Globals.WarVersion = 0;
                        };

                        epnModuleVersion = $"{warVersion}/{CurrentWarVersion}";
                    }
                }
            }
            else
            {
                epnModuleVersion = $"{"0"}/{"0"}";
            }

            return epnModuleVersion;
        }

        [ComVisible(true)]
        public string InfoXsdVersion()
        {
            return Globals.XsdVersion;
        }

        private int TestCertificate(string hash)
        {
            int exists = 0;
            X509Store certStore = new X509Store(StoreName.CertificateAuthority, StoreLocation.CurrentUser);
            // OpenExistingOnly throws if the store does not exist for this user, instead of
            // creating it.
            certStore.Open(OpenFlags.OpenExistingOnly);
            try
            {
                var tempCers = certStore.Certificates.Find(X509FindType.FindByThumbprint, hash, false);
                exists = tempCers.Count;
            }
            finally
            {
                certStore.Close();
            }

            return exists;
        }

        private bool InstallCertificate(string certName)
        {
            var success = false;
            X509Store certStore = new X509Store(StoreName.CertificateAuthority, StoreLocation.CurrentUser);
            // The resource name is prefixed with the assembly's resource namespace. A missing
            // resource returns null, and the method then reports false without touching the store.
            var cer = Assembly.GetExecutingAssembly().GetManifestResourceStream($"valvivex.eNeschopenka.Resources.{certName}");
            if (cer != null)
            {
                certStore.Open(OpenFlags.ReadWrite);
                try
                {
                    var mem = new MemoryStream();
                    cer.CopyTo(mem);
                    X509Certificate2 clientCert = new X509Certificate2(mem.ToArray());
                    certStore.Add(clientCert);
                    success = true;
                }
                finally
                {
                    certStore.Close();
                }
            }

            return success;
        }

        /// <summary>
        /// Zobrazí dialog pro výběr certifikátu ze serverového store
        /// </summary>
        /// <param name="dlgOwner">Handle dlg ownera</param>
        /// <param name="caption">Titulek dialogu</param>
        [ComVisible(true)]
        public void SelectCertificateFromServerStore(int dlgOwner,
                                                     IStream pMessageXml, IStream pReturnXml, string caption = null)
        {
            var winSelectCert = new Certificate();
            winSelectCert.SelectCertificateFromServerStore(dlgOwner, pMessageXml, pReturnXml, this.Core, caption);
        }

        /// <summary>
        /// Zobrazí dialog pro výběr certifikátu z lokálního store
        /// </summary>
        /// <param name="dlgOwner">Handle dlg ownera</param>
        /// <param name="caption">Titulek dialogu</param>
        [ComVisible(true)]
        public void SelectPersonalCertificateFromLocalStore(int dlgOwner,
                                                            IStream pMessageXml, IStream pReturnXml, string caption = null)
        {
            var winSelectCert = new Certificate();
            winSelectCert.SelectPersonalCertificateFromLocalStore(dlgOwner, pMessageXml, pReturnXml, caption);
        }

        /// <summary>
        /// Zobrazí dialog pro výběr certifikátu z lokálního store
        /// </summary>
        /// <param name="dlgOwner">Handle dlg ownera</param>
        /// <param name="caption">Titulek dialogu</param>
        [ComVisible(true)]
        public void SelectCsszCertificateFromLocalStore(int dlgOwner,
                                                            IStream pMessageXml, IStream pReturnXml, string caption = null)
        {
            var winSelectCert = new Certificate();
            winSelectCert.SelectCsszCertificateFromLocalStore(dlgOwner, pMessageXml, pReturnXml, caption);
        }
        #endregion


        #region Encoding
        /// <summary>
        /// Konverze vstupního UTF-8 textu na textovou řetězec pro aplikaci ve Windows-1250
        /// </summary>
        /// <param name="utf8Text">vstupní UTF-8 textu</param>
        /// <returns>Textovou řetězec pro aplikaci ve Windows-1250</returns>
        [ComVisible(true)]
        public string Utf8toWin(string utf8Text)
        {
            Encoding utf8 = Encoding.UTF8;
            // Code page 1250 is used here. Characters it cannot represent are replaced by the
            // encoder's fallback character, so the conversion can lose data.
            Encoding win1250 = Encoding.GetEncoding(1250);

            byte[] utf8Bytes = utf8.GetBytes(utf8Text);
            byte[] win1250Bytes = Encoding.Convert(utf8, win1250, utf8Bytes);

            return win1250.GetString(win1250Bytes);
        }

        /// <summary>
        /// Konverze vstupního UTF-16 textu na textovou řetězec pro aplikaci ve Windows-1250
        /// </summary>
        /// <param name="utf16Text">vstupní UTF-16 textu</param>
        /// <returns>Textovou řetězec pro aplikaci ve Windows-1250</returns>
        [ComVisible(true)]
        public string Utf16toWin(string utf16Text)
        {
            Encoding utf16 = Encoding.Unicode;
            Encoding win1250 = Encoding.GetEncoding(1250);

            byte[] utf16Bytes = utf16.GetBytes(utf16Text);
            byte[] win1250Bytes = Encoding.Convert(utf16, win1250, utf16Bytes);

            return win1250.GetString(win1250Bytes);
        }
        /// <summary>
        /// Konverze vstupního Windows-1250 textu na textovou řetězec pro aplikaci ve UTF-8
        /// </summary>
        /// <param name="winText">vstupní Windows-1250 textu</param>
        /// <returns>Textovou řetězec pro aplikaci ve UTF-8</returns>
        [ComVisible(true)]
        public string WintoUtf8(string winText)
        {
            Encoding utf8 = Encoding.UTF8;
            Encoding win1250 = Encoding.GetEncoding(1250);
            byte[] win1250Bytes = win1250.GetBytes(winText);
            byte[] utf8Bytes = Encoding.Convert(win1250, utf8, win1250Bytes);

            return utf8.GetString(utf8Bytes);
        }
        #endregion

        #region HIS handle
        /// <summary>
        /// Nastavení handle dialogu hlavní HIS aplikace
        /// </summary>
        /// <param name="dlgOwner">Handle dialogu hlavní HIS aplikace</param>
        [ComVisible(true)]
        public void AisHandle(IntPtr dlgOwner)
        {
            // A WinForms synchronization context is installed if the calling thread has none, so
            // dialogs and callbacks can be marshalled back to the host UI thread. This must be
            // called on that thread.
            Globals.DlgOwner = dlgOwner;
            if (SynchronizationContext.Current == null)
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());

            Globals.SynchronizationContext = SynchronizationContext.Current;
        }
        #endregion

        #region CSSZ Functions
        /// <summary>
        /// Funkce slouží k vrácení adres pro zjištění co je pojištěnec zač, kde pracuje, bydlí...
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratAdresuPojistenceXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratAdresuPojistence, xmlTam, userXml, returnXml);
        }

        [ComVisible(true)]
        public int VratAdresuPojistenceStr(string xmlTam, string userXml, out string returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratAdresuPojistence, xmlTam, userXml, out returnXml);
        }

        /// <summary>
        /// Funkce slouží k vrácení zaměstnavatele pojištěnce (viz. např. historie zaměstnavatelů v případech nemoci)
        /// <para /> Vstup je kód Pojištěnce (identifikační číslo)
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratZamestnavatelePojistenceXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratZamestnavatelePojistence, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce slouží k vrácení zaměstnavatele pojištěnce (viz. např. historie zaměstnavatelů v případech nemoci)
        /// <para /> Vstup je kód Pojištěnce (identifikační číslo)
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratZamestnavatelePojistenceStr(string xmlTam, string userXml, out string returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratZamestnavatelePojistence, xmlTam, userXml, out returnXml);
        }

        /// <summary>
        /// Funkce slouží k získání dočasného číslo úkonu (dDocé - číslo podání) pro RDPN1 před samotným podáním (tj. získá se záhlaví a ICPE z hlavní aplikace, kontrolují se primární data a zpáetnì se predá podací ID)
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int PripravPodaniRdpn1Xml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniRdpn1, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce slouží k získání dočasného číslo úkonu (dDocé - číslo podání) pro RDPN1 před samotným podáním (tj. získá se záhlaví a ICPE z hlavní aplikace, kontrolují se primární data a zpáetnì se predá podací ID)
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int PripravPodaniRdpn1Str(string xmlTam, string userXml, out string returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniRdpn1, xmlTam, userXml, out returnXml);
        }

        /// <summary>
        /// Funkce ověří XML podání RDPN1 proti XSD před samotným podáním
        /// </summary>
        [ComVisible(true)]
        public void ValidatePodaniRdpn1Xml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            ValidujCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniRdpn1, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce ověří XML podání RDPN1 proti XSD před samotným podáním
        /// </summary>
        [ComVisible(true)]
        public void ValidatePodaniRdpn1Str(string xmlTam, string userXml, out string returnXml)
        {
            ValidujCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniRdpn1, xmlTam, userXml, out returnXml);
        }

        /// <summary>
        /// Funkce slouží k získání dočasného číslo úkonu (dDocé - číslo podání) pro RDPN3 před samotným podáním (tj. získá se záhlaví a ICPE z hlavní aplikace, kontrolují se primární data a zpáetnì se predá podací ID)
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int PripravPodaniRdpn3Xml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniRdpn3, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce slouží k získání dočasného číslo úkonu (dDocé - číslo podání) pro RDPN3 před samotným podáním (tj. získá se záhlaví a ICPE z hlavní aplikace, kontrolují se primární data a zpáetnì se predá podací ID)
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int PripravPodaniRdpn3Str(string xmlTam, string userXml, out string returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniRdpn3, xmlTam, userXml, out returnXml);
        }

        /// <summary>
        /// Funkce ověří XML podání RDPN3 proti XSD před samotným podáním
        /// </summary>
        [ComVisible(true)]
        public void ValidatePodaniRdpn3Xml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            ValidujCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniRdpn3, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce ověří XML podání RDPN3 proti XSD před samotným podáním
        /// </summary>
        [ComVisible(true)]
        public void ValidatePodaniRdpn3Str(string xmlTam, string userXml, out string returnXml)
        {
            ValidujCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniRdpn3, xmlTam, userXml, out returnXml);
        }

        /// <summary>
        /// Funkce slouží k získání dočasného číslo úkonu (dDocé - číslo podání) pro PTDPN před samotným podáním (tj. získá se záhlaví a ICPE z hlavní aplikace, kontrolují se primární data a zpáetnì se predá podací ID)
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int PripravPodaniPtdpnXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniPtdpn, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce slouží k získání dočasného číslo úkonu (dDocé - číslo podání) pro PTDPN před samotným podáním (tj. získá se záhlaví a ICPE z hlavní aplikace, kontrolují se primární data a zpáetnì se predá podací ID)
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int PripravPodaniPtdpnStr(string xmlTam, string userXml, out string returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniPtdpn, xmlTam, userXml, out returnXml);
        }

        /// <summary>
        /// Funkce ověří XML podání PTDPN proti XSD před samotným podáním
        /// </summary>
        [ComVisible(true)]
        public void ValidatePodaniPtdpnXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            ValidujCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniPtdpn, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce ověří XML podání PTDPN proti XSD před samotným podáním
        /// </summary>
        [ComVisible(true)]
        public void ValidatePodaniPtdpnStr(string xmlTam, string userXml, out string returnXml)
        {
            ValidujCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniPtdpn, xmlTam, userXml, out returnXml);
        }

        /// <summary>
        /// Funkce slouží k získání dočasného číslo úkonu (dDocé - číslo podání) pro HOL před samotným podáním 
        /// (tj. získá se záhlaví a ICPE z hlavní aplikace, kontrolují se primární data a zpáetnì se predá podací ID)
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int PripravPodaniHolXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniHol, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce slouží k získání dočasného číslo úkonu (dDocé - číslo podání) pro HOL před samotným podáním 
        /// (tj. získá se záhlaví a ICPE z hlavní aplikace, kontrolují se primární data a zpáetnì se predá podací ID)
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int PripravPodaniHolStr(string xmlTam, string userXml, out string returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniHol, xmlTam, userXml, out returnXml);
        }

        /// <summary>
        /// Funkce ověří XML podání HOL proti XSD před samotným podáním
        /// </summary>
        [ComVisible(true)]
        public void ValidatePodaniHolXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            ValidujCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniHol, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce ověří XML podání HOL proti XSD před samotným podáním
        /// </summary>
        [ComVisible(true)]
        public void ValidatePodaniHolStr(string xmlTam, string userXml, out string returnXml)
        {
            ValidujCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniHol, xmlTam, userXml, out returnXml);
        }


        // zol-us.pdf

        /// <summary>
        /// Funkce slouží k získání dočasného číslo úkonu (dDocé - číslo podání) pro ZOLUS před samotným podáním 
        /// (tj. získá se záhlaví a ICPE z hlavní aplikace, kontrolují se primární data a zpáetnì se predá podací ID)
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int PripravPodaniZolusuXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniZolusu, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce slouží k získání dočasného číslo úkonu (dDocé - číslo podání) pro ZOLUS před samotným podáním 
        /// (tj. získá se záhlaví a ICPE z hlavní aplikace, kontrolují se primární data a zpáetnì se predá podací ID)
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int PripravPodaniZolusuStr(string xmlTam, string userXml, out string returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniZolusu, xmlTam, userXml, out returnXml);
        }

        /// <summary>
        /// Funkce ověří XML podání ZOLUS proti XSD před samotným podáním
        /// </summary>
        [ComVisible(true)]
        public void ValidatePodaniZolusuXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            ValidujCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniZolusu, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce ověří XML podání ZOLUS proti XSD před samotným podáním
        /// </summary>
        [ComVisible(true)]
        public void ValidatePodaniZolusuStr(string xmlTam, string userXml, out string returnXml)
        {
            ValidujCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniZolusu, xmlTam, userXml, out returnXml);
        }

        // ZOLOU.pdf

        /// <summary>
        /// Funkce slouží k získání dočasného číslo úkonu (dDocé - číslo podání) pro ZOLOU před samotným podáním 
        /// (tj. získá se záhlaví a ICPE z hlavní aplikace, kontrolují se primární data a zpáetnì se predá podací ID)
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int PripravPodaniZolusouXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniZolusou, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce slouží k získání dočasného číslo úkonu (dDocé - číslo podání) pro ZOLOU před samotným podáním 
        /// (tj. získá se záhlaví a ICPE z hlavní aplikace, kontrolují se primární data a zpáetnì se predá podací ID)
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int PripravPodaniZolusouStr(string xmlTam, string userXml, out string returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniZolusou, xmlTam, userXml, out returnXml);
        }

        /// <summary>
        /// Funkce ověří XML podání ZOLOU proti XSD před samotným podáním
        /// </summary>
        [ComVisible(true)]
        public void ValidatePodaniZolusouXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            ValidujCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniZolusou, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce ověří XML podání ZOLOU proti XSD před samotným podáním
        /// </summary>
        [ComVisible(true)]
        public void ValidatePodaniZolusouStr(string xmlTam, string userXml, out string returnXml)
        {
            ValidujCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniZolusou, xmlTam, userXml, out returnXml);
        }

        // ZPNPUS.pdf

        /// <summary>
        /// Funkce slouží k získání dočasného číslo úkonu (dDocé - číslo podání) pro ZPNPUS před samotným podáním 
        /// (tj. získá se záhlaví a ICPE z hlavní aplikace, kontrolují se primární data a zpáetnì se predá podací ID)
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int PripravPodaniZpnpusXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniZpnpus, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce slouží k získání dočasného číslo úkonu (dDocé - číslo podání) pro ZPNPUS před samotným podáním 
        /// (tj. získá se záhlaví a ICPE z hlavní aplikace, kontrolují se primární data a zpáetnì se predá podací ID)
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int PripravPodaniZpnpusStr(string xmlTam, string userXml, out string returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniZpnpus, xmlTam, userXml, out returnXml);
        }

        /// <summary>
        /// Funkce ověří XML podání ZPNPUS proti XSD před samotným podáním
        /// </summary>
        [ComVisible(true)]
        public void ValidatePodaniZpnpusXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            ValidujCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniZpnpus, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce ověří XML podání ZPNPUS proti XSD před samotným podáním
        /// </summary>
        [ComVisible(true)]
        public void ValidatePodaniZpnpusStr(string xmlTam, string userXml, out string returnXml)
        {
            ValidujCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniZpnpus, xmlTam, userXml, out returnXml);
        }


        // ZUSPVY.pdf

        /// <summary>
        /// Funkce slouží k získání dočasného číslo úkonu (dDocé - číslo podání) pro ZUSPVY před samotným podáním 
        /// (tj. získá se záhlaví a ICPE z hlavní aplikace, kontrolují se primární data a zpáetnì se predá podací ID)
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int PripravPodaniZuspvyXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniZuspvy, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce slouží k získání dočasného číslo úkonu (dDocé - číslo podání) pro ZUSPVY před samotným podáním 
        /// (tj. získá se záhlaví a ICPE z hlavní aplikace, kontrolují se primární data a zpáetnì se predá podací ID)
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int PripravPodaniZuspvyStr(string xmlTam, string userXml, out string returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniZuspvy, xmlTam, userXml, out returnXml);
        }

        /// <summary>
        /// Funkce ověří XML podání ZUSPVY proti XSD před samotným podáním
        /// </summary>
        [ComVisible(true)]
        public void ValidatePodaniZuspvyXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            ValidujCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniZuspvy, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce ověří XML podání ZUSPVY proti XSD před samotným podáním
        /// </summary>
        [ComVisible(true)]
        public void ValidatePodaniZuspvyStr(string xmlTam, string userXml, out string returnXml)
        {
            ValidujCsszFunkcion(CsszFunctionID.IkreDpnPripravPodaniZuspvy, xmlTam, userXml, out returnXml);
        }

        /// <summary>
        /// Funkce slouží k vrácení stavů všech případů dle dané ICPE (v tabulce se zobrazí poučka např. "hojný výskyt""Stávající případ + pokyny FINDOC").
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratPripadyDleIcpeXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratPripadyDleIcpe, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce slouží k vrácení stavů všech případů dle dané ICPE (v tabulce se zobrazí poučka např. "hojný výskyt""Stávající případ + pokyny FINDOC").
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratPripadyDleIcpeStr(string xmlTam, string userXml, out string returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratPripadyDleIcpe, xmlTam, userXml, out returnXml);
        }

        /// <summary>
        /// Funkce slouží k vrácení stavů všech případů dle rodného čísla pojištěnce. Může obsahovat pouze pole rodné číslo
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratPripadyDleRcXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratPripadyDleRc, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce slouží k vrácení stavů všech případů dle rodného čísla pojištěnce. Může obsahovat pouze pole rodné číslo
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratPripadyDleRcStr(string xmlTam, string userXml, out string returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratPripadyDleRc, xmlTam, userXml, out returnXml);
        }

        /// <summary>
        /// Funkce slouží k vrácení stavů všech případů dle rodného čísla pojištěnce. Může obsahovat pouze pole rodné číslo
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratCiziPripadyDleRcXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratCiziPripadyDleRc, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce slouží k vrácení stavů všech případů dle rodného čísla pojištěnce. Může obsahovat pouze pole rodné číslo
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratCiziPripadyDleRcStr(string xmlTam, string userXml, out string returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratCiziPripadyDleRc, xmlTam, userXml, out returnXml);
        }


        /// <summary>
        /// Funkce slouží k vrácení stavů konkrétního případu. Vstupem je číslo jednací právního vztahu (předpis na nemocenské pojištění, dohoda o nemocenském pojištění,....)
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratPripadDleCislaRozhodnutiXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratPripadDleCislaRozhodnuti, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce slouží k vrácení stavů konkrétního případu. Vstupem je číslo jednací právního vztahu (předpis na nemocenské pojištění, dohoda o nemocenském pojištění,....)
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratPripadDleCislaRozhodnutiStr(string xmlTam, string userXml, out string returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratPripadDleCislaRozhodnuti, xmlTam, userXml, out returnXml);
        }

        /// <summary>
        /// Funkce slouží k vrácení stavů konkrétního případu. Vstupem je číslo jednací právního vztahu (předpis na nemocenské pojištění, dohoda o nemocenském pojištění,....)
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratCiziPripadDleCislaRozhodnutiXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratCiziPripadDleCislaRozhodnuti, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce slouží k vrácení stavů konkrétního případu. Vstupem je číslo jednací právního vztahu (předpis na nemocenské pojištění, dohoda o nemocenském pojištění,....)
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratCiziPripadDleCislaRozhodnutiStr(string xmlTam, string userXml, out string returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratCiziPripadDleCislaRozhodnuti, xmlTam, userXml, out returnXml);
        }

        /// <summary>
        /// Funkce slouží k vrácení detailu případu. Předmětem vrácení je kalendář neschopností pojištěnce.
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratDetailPripaduXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratDetailPripadu, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce slouží k vrácení detailu případu. Předmětem vrácení je kalendář neschopností pojištěnce.
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratDetailPripaduStr(string xmlTam, string userXml, out string returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratDetailPripadu, xmlTam, userXml, out returnXml);
        }

        [ComVisible(false)]
        public int VratDetailPripaduStr(string xmlTam, string userXml, out string returnXml, CancellationTokenSource token)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratDetailPripadu, xmlTam, userXml, out returnXml, token);
        }

        /// <summary>
        /// Funkce slouží k vrácení stavů podání dané ICPE
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratPodaniDleIcpeXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratPodaniDleIcpe, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce slouží k vrácení stavů podání dané ICPE
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratPodaniDleIcpeStr(string xmlTam, string userXml, out string returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratPodaniDleIcpe, xmlTam, userXml, out returnXml);
        }

        /// <summary>
        /// Funkce slouží k vrácení stavů podání dané ICPE a číslem případu (číslo jednací právního vztahu)
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratPodaniPripaduXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratPodaniPripadu, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce slouží k vrácení stavů podání dané ICPE a číslem případu (číslo jednací právního vztahu)
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratPodaniPripaduStr(string xmlTam, string userXml, out string returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratPodaniPripadu, xmlTam, userXml, out returnXml);
        }

        public int VratPodaniPripaduStr(string xmlTam, string userXml, out string returnXml, CancellationTokenSource token)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratPodaniPripadu, xmlTam, userXml, out returnXml, token);
        }

        /// <summary>
        /// Funkce slouží k vrácení stavů podání týkajících se daného rodného čísla
        /// </summary>
        /// <param name="pMessageXml">>xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">>xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratPodaniDleRcXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratPodaniDleRc, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce slouží k vrácení stavů podání týkajících se daného rodného čísla
        /// </summary>
        /// <param name="pMessageXml">>xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">>xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratPodaniDleRcStr(string xmlTam, string userXml, out string returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratPodaniDleRc, xmlTam, userXml, out returnXml);
        }

        /// <summary>
        /// Funkce slouží k vrácení stavů podání daného podaní (číslo podání - číslo úkonu)
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratDetailPodaniXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratDetailPodani, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce slouží k vrácení stavů podání daného podaní (číslo podání - číslo úkonu)
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratDetailPodaniStr(string xmlTam, string userXml, out string returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratDetailPodani, xmlTam, userXml, out returnXml);
        }

        /// <summary>
        /// Funkce slouží k vrácení stavů podání daného podaní (číslo podání - číslo úkonu)
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(false)]
        public int VratDetailPodaniStr(string xmlTam, string userXml, out string returnXml, CancellationTokenSource token)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratDetailPodani, xmlTam, userXml, out returnXml, token);
        }

        /// <summary>
        /// Funkce slouží k vrácení dostupných notifikací tykajících se atk uživatele
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující jen službu SVC_ATK</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratNotifikaceXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            int ret;
            // For BIS users the notifications come from BISNotifikace, not from the CSSZ call.
            // IsBis serializes the whole user DOM once just to decide this.
            if (!IsBis(ref userXml))
            {
                ret = ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratNotifikace, xmlTam, userXml, returnXml);
            }
            else
            {
                try
                {
                    var bis = new BISNotifikace(CsszServerCertPolicy);
                    ret = bis.NactiNoveNotifikace(xmlTam, userXml, returnXml);
                }
                catch (ExternalException) { ret = 0; }
                catch (CsszException csszEx) { ret = csszEx.errorCode; }
                catch (Exception ex)
                {
                    ret = (int)ECsszErrorCode.AppFailSystem;
                    CsszException.FailException(ex, ret, ex.Message, new System.Diagnostics.StackTrace(true));
                }
            }

            return ret;
        }

        /// <summary>
        /// Funkce slouží k vrácení dostupných notifikací tykajících se atk uživatele
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující jen službu SVC_ATK</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratNotifikaceStr(string xmlTam, string userXml, out string returnXml)
        {
            // For BIS users the notifications come from BISNotifikace, as in VratNotifikaceXml.
            if (IsBis(userXml))
                return BisNotifikaceStr(xmlTam, userXml, out returnXml, (bis, tam, user, ret) => bis.NactiNoveNotifikace(tam, user, ret));
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratNotifikace, xmlTam, userXml, out returnXml);
        }

        /// <summary>
        /// Funkce slouží k potvrzení přečtení notifikace
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující jen službu SVC_ATK</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int PotvrdNotifikaceXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            int ret;
            if (!IsBis(ref userXml))
            {
                ret = ZavolejCsszFunkcion(CsszFunctionID.IkreDpnPotvrdNotifikace, xmlTam, userXml, returnXml);
            }
            else
            {
                try
                {
                    var bis = new BISNotifikace(CsszServerCertPolicy);
                    ret = bis.SavePotvrdNotifikace(xmlTam, userXml, returnXml);
                }
                catch (ExternalException) { ret = 0; }
                catch (CsszException csszEx) { ret = csszEx.errorCode; }
                catch (Exception ex)
                {
                    ret = (int)ECsszErrorCode.AppFailSystem;
                    CsszException.FailException(ex, ret, ex.Message, new System.Diagnostics.StackTrace(true));
                }
            }

            return ret;
        }

        /// <summary>
        /// Funkce slouží k potvrzení přečtení notifikace
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující jen službu SVC_ATK</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int PotvrdNotifikaceStr(string xmlTam, string userXml, out string returnXml)
        {
            if (IsBis(userXml))
                return BisNotifikaceStr(xmlTam, userXml, out returnXml, (bis, tam, user, ret) => bis.SavePotvrdNotifikace(tam, user, ret));
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnPotvrdNotifikace, xmlTam, userXml, out returnXml);
        }

        /// <summary>
        /// Funkce slouží k vytvoření ICPE
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VytvorIcpeXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVytvorIcpe, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce slouží k vytvoření ICPE
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VytvorIcpeStr(string xmlTam, string userXml, out string returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVytvorIcpe, xmlTam, userXml, out returnXml);
        }

        /// <summary>
        /// Funkce slouží k vrácení detailu ICPE
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratIcpeXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratIcpe, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce slouží k vrácení detailu ICPE
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratIcpeStr(string xmlTam, string userXml, out string returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratIcpe, xmlTam, userXml, out returnXml);
        }

        /// <summary>
        /// Funkce slouží ke zneplatnění ICPE
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int ZneplatniIcpeXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnZneplatniIcpe, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce slouží ke zneplatnění ICPE
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int ZneplatniIcpeStr(string xmlTam, string userXml, out string returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnZneplatniIcpe, xmlTam, userXml, out returnXml);
        }

        /// <summary>
        /// Testovací funkce pro otestování spojení. Nevrací seznam služeb dostupných daná ICPE. Ty se získa poté volbou [Výchozí data]
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int TestServiceXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnTestService, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Testovací funkce pro otestování spojení. Nevrací seznam služeb dostupných daná ICPE. Ty se získa poté volbou [Výchozí data]
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int TestServiceStr(string xmlTam, string userXml, out string returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnTestService, xmlTam, userXml, out returnXml);
        }


        /// <summary>
        /// Funkce slouží k vrácení seznamu podání, která jsou stále ve frontě a nemají stav odeslaná/zamítnutá. Obsahuje pouze uživatelské informace.
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratNeukonceneDpnDleCislaRozhodnutiXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratNeukonceneDpnDleCislaRozhodnuti, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce slouží k vrácení seznamu podání, která jsou stále ve frontě a nemají stav odeslaná/zamítnutá. Obsahuje pouze uživatelské informace.
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratNeukonceneDpnDleCislaRozhodnutiStr(string xmlTam, string userXml, out string returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratNeukonceneDpnDleCislaRozhodnuti, xmlTam, userXml, out returnXml);
        }

        /// <summary>
        /// Funkce slouží k vrácení seznamu podání, která jsou stále ve frontě a nemají stav odeslaná/zamítnutá. Obsahuje pouze uživatelské informace.
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratNeukonceneDpnDleRcXml(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratNeukonceneDpnDleRc, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// Funkce slouží k vrácení seznamu podání, která jsou stále ve frontě a nemají stav odeslaná/zamítnutá. Obsahuje pouze uživatelské informace.
        /// </summary>
        /// <param name="pMessageXml">xml zpráva pro eDPN server (viz. spec)</param>
        /// <param name="pUserXml">xml obsahující údaje o uživateli</param>
        /// <param name="pReturnXml">xml obsahující odpověď od eDPN serveru (viz. spec)</param>
        /// <returns>kód chyby, pokud 0 :)</returns>
        [ComVisible(true)]
        public int VratNeukonceneDpnDleRcStr(string xmlTam, string userXml, out string returnXml)
        {
            return ZavolejCsszFunkcion(CsszFunctionID.IkreDpnVratNeukonceneDpnDleRc, xmlTam, userXml, out returnXml);
        }

        /// <summary>
        /// Funkce vraci popis chyby k zadanemu cislu
        /// </summary>
        /// <param name="errorCode">cislo chyby</param>
        /// <returns>popis chyby</returns>
        [ComVisible(true)]
        public string ErrorCodeToString(int errorCode)
        {
            string error = CsszException.CodeToDescription(errorCode, true);

            return error;
        }
        #endregion

        #region Stáhni případy a generuj XML

        /// <summary>
        /// Metoda stáhne aktuální informace dle vstupních dat do paměti a vygenereje , je třeba o ně prosit opakovaně (pokud XML generace obsahuje IDcko ICPE, tak také);
        /// </summary>
        /// <param name="cisloRozhodnuti">Číslo rozhodnuti</param>
        /// <param name="icpe">Icpe</param>
        /// <param name="userXml">co vyplývá z CSSZ_User.GenUserXml</param>
        /// <param name="returnXml">Navrácená data</param>
        /// <param name="useDetailPripadu">jestli se má volat kalendář nebo jen základní info</param>
        /// <returns></returns>
        [ComVisible(true)]
        public int SestavPripadXml(string cisloRozhodnuti, string icpe, IStream userXml, IStream returnXml, bool useDetailPripadu = true)
        {
            // In SestavPripadXml the BIS flag is only ever turned on. Once it is true, IsBis is no
            // longer called, so a later non-BIS user XML does not turn it off.
            if (!Globals.BISmode) { Globals.BISmode = IsBis(ref userXml); }
            string tempRetunXml;
            int wynik = SestavPripadStr(cisloRozhodnuti, icpe, valvivex.Tools.StreamConventor.toString(userXml), out tempRetunXml, useDetailPripadu);
            valvivex.Tools.StreamConventor.stringToIStream(returnXml, tempRetunXml);

            return wynik;
        }

        /// <summary>
        /// Metoda stáhne aktuální informace dle vstupních dat do paměti a vygenereje , je třeba o ně prosit opakovaně (pokud stringXML generace obsahuje IDcko ICPE, tak také);
        /// </summary>
        /// <param name="cisloRozhodnuti">Číslo rozhodnuti</param>
        /// <param name="icpe">Icpe</param>
        /// <param name="userXml">co vyplývá z CSSZ_User.GenUserXml</param>
        /// <param name="returnXml">Navrácená data</param>
        /// <param name="useDetailPripadu">jestli se má volat kalendář nebo jen základní info</param>
        /// <returns></returns>
        [ComVisible(true)]
        public int SestavPripadStr(string cisloRozhodnuti,
                                   string icpe,
                                   string userXml,
                                   out string returnXml,
                                   bool useDetailPripadu = true)
        {
            Logger.Method(MethodBase.GetCurrentMethod(),
                new LoggerParams("cisloRozhodnuti", cisloRozhodnuti),
                new LoggerParams("icpe", icpe),
                new LoggerParams("userXml", userXml),
                new LoggerParams("useDetailPripadu", useDetailPripadu.ToString()));

            RestorePripadu pripaduDone = null;
            using (var factory = new RestorePripaduFactory())
            {
                using (var setting = new RestoreSetting())
                {
                    setting.XmlUser = userXml;
                    setting.CisloRozhodnuti = cisloRozhodnuti;
                    setting.Icpe = icpe;
                    setting.UseDetailPripadu = useDetailPripadu;
                    setting.serverCertificate = CsszServerCertPolicy;
                    factory.Build(setting);
                }
                pripaduDone = factory.Pripad;
            }
            returnXml = pripaduDone.ToXml();
            
            Logger.Result(MethodBase.GetCurrentMethod(),
                new LoggerParams("return", pripaduDone.Result.ToString()));
            return pripaduDone.Result;
        }

        [ComVisible(true)]
        public int PrevezmiVratPripad(string xmlTam, string userXml, out string returnXml)
        {
            XmlDocument inputDoc = new XmlDocument();
            inputDoc.LoadXml(xmlTam);
            returnXml = "";

            XmlNode sekvenceNode = inputDoc.SelectSingleNode("PozadavekData/Sekvence");
            int sekvence = 0;
            if (sekvenceNode != null)
            {
                Int32.TryParse(sekvenceNode.InnerText, out sekvence);
            }

            XmlDocument returnDoc = new XmlDocument();

            XmlDocument doc = null;
            Int32 result = -1;
            CsszResult cr;

            // Sekvence lets a caller resume a multi-step HOL flow. A value below 2 runs all three
            // steps, 2 starts at the second, 3 runs only the detail query, and 4 or more does
            // nothing and returns -1. A missing or unparsable Sekvence counts as 0.
            if (sekvence < 2)
            {
                // The first step sends the takeover-of-care part alone, so ZmenaHospitalizace and
                // the Sekvence control element are removed before sending.
                doc = valvivex.eNeschopenka.XmlTool.RemoveElement(inputDoc, "/PozadavekData/PodaniHol/ZmenaHospitalizace");
                doc = valvivex.eNeschopenka.XmlTool.RemoveElement(doc, "/PozadavekData/Sekvence");
                result = PripravPodaniHolStr(doc.OuterXml, userXml, out returnXml);
                returnDoc.LoadXml(returnXml);
                // IdProtokolu is overwritten with the step number (1, 2, 3) so the caller can see
                // which step produced the returned XML. This assumes the response always contains
                // Result/VALVIVEX/IdProtokolu; if it is missing, a NullReferenceException is
                // thrown.
                returnDoc.SelectSingleNode("Result/VALVIVEX/IdProtokolu").InnerText = "1";
                returnXml = returnDoc.OuterXml;
                cr = new CsszResult(returnDoc);
                if ((result != 0) || (cr.status != CsszResponseStatus.OK))
                {
                    // A transport result of 0 combined with a non-OK CSSZ status is reported as
                    // 500, so the caller never reads 0 for a failed step.
                    if (result == 0) return 500;
                    else return result;
                }
            }

            if (sekvence < 3)
            {
                // The input is reloaded because RemoveElement in step one may have changed
                // inputDoc. The second step needs the original ZmenaHospitalizace element.
                inputDoc.LoadXml(xmlTam);
                // The hospitalisation-change step runs only when the input actually contains
                // ZmenaHospitalizace. If it does not, result keeps the value from step one.
                if (inputDoc.SelectSingleNode("/PozadavekData/PodaniHol/ZmenaHospitalizace") != null)
                {
                    doc = valvivex.eNeschopenka.XmlTool.RemoveElement(inputDoc, "/PozadavekData/PodaniHol/PrevzetiDoPece");
                    doc = valvivex.eNeschopenka.XmlTool.RemoveElement(doc, "/PozadavekData/Sekvence");
                    result = PripravPodaniHolStr(doc.OuterXml, userXml, out returnXml);
                    returnDoc.LoadXml(returnXml);
                    returnDoc.SelectSingleNode("Result/VALVIVEX/IdProtokolu").InnerText = "2";
                    returnXml = returnDoc.OuterXml;
                    cr = new CsszResult(returnDoc);
                    if ((result != 0) || (cr.status != CsszResponseStatus.OK))
                    {
                        if (result == 0) return 500;
                        else return result;
                    }
                }
            }

            if (sekvence < 4)
            {
                XmlDocument userDoc = new XmlDocument();
                userDoc.LoadXml(userXml);
                if (doc == null) { doc = new XmlDocument(); }
                // The request for the third step is built by string concatenation. CisloRozhodnuti
                // and Icpe are inserted as raw text, so characters such as '<' or '&' in them
                // would break the XML. If the input lacks PodaniHol/CisloRozhodnuti or the user
                // XML lacks Uzivatel/PZS/Icpe, this line throws.
                doc.LoadXml("<PozadavekData><CisloRozhodnuti>" + inputDoc.SelectSingleNode("/PozadavekData/PodaniHol/CisloRozhodnuti").InnerText + "</CisloRozhodnuti><Icpe>" + userDoc.SelectSingleNode("/Uzivatel/PZS/Icpe").InnerText + "</Icpe></PozadavekData>");
                result = VratDetailPripaduStr(doc.OuterXml, userXml, out returnXml);
                returnDoc.LoadXml(returnXml);
                returnDoc.SelectSingleNode("Result/VALVIVEX/IdProtokolu").InnerText = "3";
                returnXml = returnDoc.OuterXml;
            }

            return result;
        }
        #endregion

        #region ValvivexPart

        [ComVisible(true)]
        public void SetDefaultValvivexServerTimeout(int miliseconds)
        {
            Globals.ValvivexSrvTimeout = miliseconds;
        }

        [ComVisible(true)]
        public int GetDefaultValvivexServerTimeout()
        {
            return Globals.ValvivexSrvTimeout;
        }

        [ComVisible(true)]
        public void VratSeznamPodaniStr(string xmlFiltr, out string xmlSeznam)
        {
            xmlSeznam = "";
            try
            {
                var xmldocfiltr = new XmlDocument();
                xmldocfiltr.LoadXml(xmlFiltr);
                JToken filterSection = JsonTool.SelectNode(JsonTool.XmlToJson(xmldocfiltr), "filtr");
                JObject treeFromServer = new WsServices(CsszServerCertPolicy).DejSeznamAsJObject(Globals.GetUrl(), filterSection.ToString());
                xmlSeznam = JsonTool.JsonToXml(treeFromServer, "protokoly").OuterXml;
            }
            catch (Exception ex) when (AutoShowExceptions)
            {
                ValvivexContainer.FailException(ex, "App_DispatcherUnhandledException", new System.Diagnostics.StackTrace(true));
            }
        }

        [ComVisible(true)]
        public void VratSeznamPodaniXml(IStream xmlFiltr, IStream xmlSeznam)
        {
            Logger.Method(MethodBase.GetCurrentMethod());
            try
            {
                string retString = "";
                using (MemoryStream memStr = new MemoryStream())
                {
                    UnmanagedStreamWrapper wrap = new UnmanagedStreamWrapper(memStr);
                    ((NETMSXML2.DOMDocument)xmlFiltr).save(wrap);
                    memStr.Seek(0, SeekOrigin.Begin);
                    using (var reader = System.Xml.XmlReader.Create(memStr))
                    {
                        // XmlResolver = null stops external entities or DTDs in caller XML from
                        // being fetched.
                        XmlDocument xmlFiltrNet = new XmlDocument() { XmlResolver = null };
                        xmlFiltrNet.Load(reader);
                        var txtxmlfiltr = xmlFiltrNet.OuterXml;
                        VratSeznamPodaniStr(txtxmlfiltr, out retString);
                        MemoryStream memS = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(retString));
                        ToIStream(xmlSeznam, memS.ToArray());
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception is either shown and swallowed, or logged and rethrown to the COM
                // caller, depending on AutoShowExceptions.
                if (AutoShowExceptions)
                {
                    CsszException.FailException(ex,
                                                (int)ECsszErrorCode.AppError_UnknownError, "UnknownError");
                }
                else
                {
                    Logger.Exception(ex, MethodBase.GetCurrentMethod(), false);
                    throw;
                }
            }

            Logger.Result(MethodBase.GetCurrentMethod());
        }

        [ComVisible(true)]
        public bool ZablokujPodani(int idpodani)
        {
            return new WsServices(CsszServerCertPolicy).ZablokujPodani(Globals.GetUrl(), idpodani);
        }

        [ComVisible(true)]
        public void PocetNeodeslanychXml(IStream xmlPocty)
        {
            try
            {
                string retPocty;
                try
                {
                    PocetNeodeslanychStr(out retPocty);
                }
                catch (Exception ex)
                {
                    // With codumIgnoreEpnError = "1", a failed count query is logged and reported
                    // as zero unsent and zero blocked, instead of failing.
                    var continueAfter = System.Configuration.ConfigurationManager.AppSettings["codumIgnoreEpnError"];
                    if ("1".Equals(continueAfter))
                    {
                        ValvivexContainer.LogException(ex, "PocetNeodeslanychStr", new System.Diagnostics.StackTrace(true));
                        retPocty = "<result><pocetNeodeslanych>0</pocetNeodeslanych>" +
                            "<pocetBlokovanych>0</pocetBlokovanych></result>";
                    }
                    else
                    {
                        throw;
                    }
                }
                var memS = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(retPocty));
                ToIStream(xmlPocty, memS.ToArray());
            }
            catch (Exception ex) when (AutoShowExceptions)
            {
                ValvivexContainer.FailException(ex, "PocetNeodeslanychXml", new System.Diagnostics.StackTrace(true));
            }
        }

        [ComVisible(true)]
        public void PocetNeodeslanychStr(out string xmlPocty)
        {
            // Both counts use a short 1500 ms timeout and separate requests, so the pair is not
            // read atomically.
            var neodeslane = new WsServices(CsszServerCertPolicy, 1500).PocetNeodeslanych(Globals.GetUrl());
            var blokovane = new WsServices(CsszServerCertPolicy, 1500).PocetZablokovanych(Globals.GetUrl());
            var xdoc = new XDocument(
                new XElement("result",
                             new XElement("pocetNeodeslanych", neodeslane),
                             new XElement("pocetBlokovanych", blokovane)));
            xmlPocty = xdoc.ToString();
        }

        [ComVisible(true)]
        public void ZobrazNeodeslaneStr(string filtr, string xmlUser = "")
        {
            ZobrazNeodeslaneInt(filtr, xmlUser);
        }

        [ComVisible(true)]
        public void ZobrazNeodeslaneXml(IStream filtr, IStream xmlUser = null)
        {
            if (xmlUser != null)
            {
                ZobrazNeodeslaneInt(valvivex.Tools.StreamConventor.toString(filtr),
                                    valvivex.Tools.StreamConventor.toString(xmlUser));
            }
            else
            {
                ZobrazNeodeslaneInt(valvivex.Tools.StreamConventor.toString(filtr));
            }
        }
        [ComVisible(false)]
        public void ZobrazNeodeslaneInt(string filtr, string xmlUser = "")
        {
            // The overview needs a reachable server module. WarVersion is set by InfoModuleVersion
            // and is 0 when the module is disabled, unreachable, or has not been queried yet.
            if (Globals.WarVersion >0)
            {
                var filterdoc = new XmlDocument();
                try
                {
                    filterdoc.LoadXml(filtr);
                    using (var seznamFrm = new SeznamFrm(xmlUser))
                    {
                        seznamFrm.core = Core;
                        seznamFrm.serverCertificatePolicy = CsszServerCertPolicy;
                        seznamFrm.uri = Globals.GetUrl();
                        seznamFrm.userId = 0;
                        seznamFrm.Filtr(filterdoc);
                        seznamFrm.ShowDialog();
                    }
                }
                catch (CsszException csszEx) when (!Globals.ShowErrorRequested)
                {
                    valvivex.eNeschopenka.UI.Forms.InformationMessageBox.ShowModal(null, $"Error {csszEx.errorCode}: Messsage '{csszEx.errorMessage}'", "eNeschopenka");
                }
            }
            else
            {
                // zobraz chybovu hlasku o neinstalovani modulu eNeschopenka na VALVIVEX Serveri
                if (Core.initializeXml.TryGetEneschopenkaEnable()) {
                    // The version is queried again so that a later attempt can succeed once the
                    // server module becomes available.
                    InfoModuleVersion();//zálohově, kdyby se stalo, že se hlásek v process startu nezachytí 
                    Logger.Warning(MethodBase.GetCurrentMethod(), "Přehled nelze zobrazit.\n" + cServerModulNotInitialized);
                    valvivex.eNeschopenka.UI.Forms.InformationMessageBox.ShowModal(null, "Přehled nelze zobrazit.\n" + cServerModulNotInitialized, "Upozornění");
                }
                else
                {
                    valvivex.eNeschopenka.UI.Forms.InformationMessageBox.ShowModal(null, "Na VALVIVEX Serveru není instalovaný modul eNeschopenka\nPřehled nelze zobrazit.", "Upozornění");
                }
            }
           
        }

        [ComVisible(true)]
        public void VratStavPodaniStr(int idProtokolu, out string xmlDetailPodani) 
        {
            Logger.Method(MethodBase.GetCurrentMethod());
            xmlDetailPodani = string.Empty;
            try
            {
                using (var ws = new WsServices(CsszServerCertPolicy))
                {
                    // SelectToken("") selects the root token, so the whole DejPodani result is
                    // wrapped under "podani".
                    JObject jobj = new JObject(new JProperty("podani", ws.DejPodani(idProtokolu, true, false).SelectToken("")));
                    xmlDetailPodani = JsonTool.JsonToXml(jobj, "").OuterXml;
                }
            }
            catch (Exception ex)
            {
                CsszException.FailException(ex, (int)ECsszErrorCode.VALVIVEXCommunicationFailed, "App_DispatcherUnhandledException");
            }

            Logger.Result(MethodBase.GetCurrentMethod());
        }

        [ComVisible(true)]
        public void VratStavPodaniXml(int idProtokolu, IStream xmlDetailPodani)
        {
            Logger.Method(MethodBase.GetCurrentMethod());
            try
            {
                using (var ws = new WsServices(CsszServerCertPolicy))
                {
                    JObject jobj = new JObject(new JProperty("podani", ws.DejPodani(idProtokolu, true, false).SelectToken("")));
                    string retString = JsonTool.JsonToXml(jobj, "").OuterXml;
                    MemoryStream memS = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(retString));
                    ToIStream(xmlDetailPodani, memS.ToArray());
                }
            }
            catch (Exception ex)
            {
                CsszException.FailException(ex, (int)ECsszErrorCode.VALVIVEXCommunicationFailed,
                                            "VALVIVEXCommunicationFailed");
            }

            Logger.Result(MethodBase.GetCurrentMethod());
        }

        [ComVisible(true)]
        public void StartQueueStr(int TimeoutInMinute, string pUserXml)
        {
            Logger.Method(MethodBase.GetCurrentMethod());

            try
            {
                StartQueueInt(TimeoutInMinute, pUserXml);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, MethodBase.GetCurrentMethod(), false);
            }

            Logger.Result(MethodBase.GetCurrentMethod());
        }

        [ComVisible(true)]
        public void StartQueueXml(int TimeoutInMinute, IStream pUserXml)
        {
            Logger.Method(MethodBase.GetCurrentMethod());

            try
            {
                using (MemoryStream memStr = new MemoryStream())
                {
                    UnmanagedStreamWrapper wrap = new UnmanagedStreamWrapper(memStr);
                    ((NETMSXML2.DOMDocument)pUserXml).save(wrap);
                    memStr.Seek(0, SeekOrigin.Begin);
                    using (var reader = System.Xml.XmlReader.Create(memStr))
                    {
                        XmlDocument xmlUserNet = new XmlDocument() { XmlResolver = null };
                        xmlUserNet.Load(reader);
                        var xmlUserText = xmlUserNet.OuterXml;
                        StartQueueInt(TimeoutInMinute, xmlUserText);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, MethodBase.GetCurrentMethod(), false);
            }

            Logger.Result(MethodBase.GetCurrentMethod());
        }

        [ComVisible(false)]
        private void StartQueueInt(int TimeoutInMinute, string pUserXml)
        {
            if (Globals.IsNeschopenkaEnabled)
            {
                // Timeouts under five minutes are raised to 300000 ms, which is five minutes.
                // Otherwise minutes become milliseconds, so 10 gives 600000. Only this fronta
                // timeout is clamped; the timer period further down still uses the raw
                // TimeoutInMinute.
                var timeInMiliseconds = TimeoutInMinute < 5 ? 300000 : TimeoutInMinute * 60000;
                var userx = new UserXml(pUserXml);
                var serverId = userx.SelectSingleNode("Uzivatel/ServerID");
                if (serverId != null)
                {
                    // The queue starts only for ServerID "1" or "-1". BIS ids ("2"/"-2") are not
                    // remapped here, so they never start a queue.
                    if (serverId.InnerText == "1" || serverId.InnerText == "-1")
                    {
                        // Each start replaces AutoEvent, fronta and QueueTimer without disposing
                        // the previous ones, so calling it twice leaves the first timer running.
                        AutoEvent = new AutoResetEvent(false);
                        fronta = new Fronta(userx, new User(userx, CsszFunctionID.IkreDpnTestService, Globals.Core.initializeXml), CsszServerCertPolicy, true) { Timeout = timeInMiliseconds };
                        // The first tick fires 30000 ms after the start, then every
                        // TimeoutInMinute * 60000 ms. A value of 0 or less gives a period of 0 or
                        // a negative number. A period of 0 makes the timer fire only once, and a
                        // negative period other than -1 makes the Timer constructor throw.
                        QueueTimer = new System.Threading.Timer(fronta.Loop, AutoEvent, 30000, TimeoutInMinute * 60000);
                    }
                }
            }
        }

        [ComVisible(true)]
        public void StopQueue()
        {
            Logger.Method(MethodBase.GetCurrentMethod());
            try
            {
                if (QueueTimer != null)
                {
                    // The event is set before disposal to signal the queue loop to stop. fronta is
                    // assumed non-null whenever QueueTimer is set, which holds because both are
                    // assigned together.
                    AutoEvent.Set();
                    QueueTimer.Dispose();
                    fronta.Dispose();
                    Logger.Result(MethodBase.GetCurrentMethod());
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, MethodBase.GetCurrentMethod(), false);
            }
        }

        [ComVisible(true)]
        public bool GetCsszOffline()
        {
            return Globals.CsszOffline;
        }

        [ComVisible(true)]
        public void SetCsszOffline(bool status)
        {
            Globals.CsszOffline = status;
        }

        [ComVisible(true)]
        public bool GetValvivexOffline()
        {
            return Globals.ValvivexOffline;
        }

        [ComVisible(true)]
        public void SetValvivexOffline(bool status)
        {
            Globals.ValvivexOffline = status;
        }

        [ComVisible(true)]
        public void SetSetBisMode()
        {
            Globals.BISmode = true;
        }

        [ComVisible(true)]
        public int BisExportXml(IStream xmlUser)
        {
            return BisExportStr(valvivex.Tools.StreamConventor.toString(xmlUser));
        }

        [ComVisible(true)]
        public int BisExportStr(string xmlUser)
        {
            int ret = 0;
            try
            {
                XmlDocument xmlUserDoc = new XmlDocument();
                xmlUserDoc.LoadXml(xmlUser);
                XmlNode xmlNodeServerId = xmlUserDoc.SelectSingleNode("Uzivatel/ServerID");
                // The ServerID remapping mirrors ZavolejCsszFunkcionInternal. The remapped XML is
                // what gets passed to the exporter, and a missing ServerID node throws a
                // NullReferenceException, which ends up as AppFailSystem.
                if (xmlNodeServerId.InnerText == "2")
                {
                    xmlNodeServerId.InnerText = "1";
                    Globals.BISmode = true;
                }
                if (xmlNodeServerId.InnerText == "-2")
                {
                    xmlNodeServerId.InnerText = "-1";
                    Globals.BISmode = true;
                }
                using (var exporter = new BISExport(CsszServerCertPolicy))
                {
                    ret = exporter.Export(xmlUserDoc.OuterXml);
                }
            }
            catch (ExternalException) { ret = 0; }
            catch (CsszException csszEx) { ret = csszEx.errorCode; }
            catch (Exception ex)
            {
                ret = (int)ECsszErrorCode.AppFailSystem;
                CsszException.FailException(ex, ret, ex.Message, new System.Diagnostics.StackTrace(true));
            }

            return ret;
        }

        [ComVisible(true)]
        public int BisImportXml(IStream xmlUser)
        {
            int ret = 0;
            try
            {
                ret = BisImportStr(valvivex.Tools.StreamConventor.toString(xmlUser));
            }
            catch (ExternalException) { }
            catch
            {
                throw;
            }

            return ret;
        }

        [ComVisible(true)]
        public int BisImportStr(string xmlUser)
        {
            int ret = 0;
            try
            {
                XmlDocument xmlUserDoc = new XmlDocument();
                xmlUserDoc.LoadXml(xmlUser);
                XmlNode xmlNodeServerId = xmlUserDoc.SelectSingleNode("Uzivatel/ServerID");
                if (xmlNodeServerId.InnerText == "2")
                {
                    xmlNodeServerId.InnerText = "1";
                    Globals.BISmode = true;
                }
                if (xmlNodeServerId.InnerText == "-2")
                {
                    xmlNodeServerId.InnerText = "-1";
                    Globals.BISmode = true;
                }
                using (var importer = new BISImport(CsszServerCertPolicy))
                {
                    // Unlike the export, the import gets no user XML. The remapping above only
                    // sets BISmode and the edited document is then discarded.
                    ret = importer.Import();
                }
            }
            catch (ExternalException) { }
            catch (CsszException csszEx) { ret = csszEx.errorCode; }
            catch (Exception) { ret = (int)ECsszErrorCode.AppFailSystem; }

            return ret;
        }

        [ComVisible(false)]
        public List<X509Certificate2> ExternalStore
        {
            get { return CertStoreHelper.ExternalStore; }
            set { CertStoreHelper.ExternalStore = value; }
        }

        #endregion
        public System.Threading.Timer QueueTimer { get; private set; }
        public AutoResetEvent AutoEvent { get; private set; }

        private int ZavolejCsszFunkcion(CsszFunctionID functionId, IStream pMessageXml, IStream pUserXml, IStream pReturnXml, int dlgOwner = 0)
        {            
            // A fresh, never-cancelled token source is used, so these overloads cannot be
            // cancelled.
            CancellationTokenSource cts = new CancellationTokenSource();
            return ZavolejCsszFunkcion(functionId, pMessageXml, pUserXml, pReturnXml, cts, dlgOwner);
        }

        private int ZavolejCsszFunkcion(CsszFunctionID functionId,
                                         IStream pMessageXml, IStream pUserXml, IStream pReturnXml, CancellationTokenSource token, int dlgOwner = 0)
        {
            int result = 0;
            try
            {
                using (MemoryStream memStr = new MemoryStream())
                {

                    var settings = new System.Xml.XmlWriterSettings()
                    { Indent = true, OmitXmlDeclaration = true };
                    // This writer is not disposed. Flush below is what pushes the buffered XML
                    // into memStr before it is copied out.
                    var xmlReturn = System.Xml.XmlWriter.Create(memStr, settings);
                    using (MemoryStream memStrMessage = new MemoryStream())
                    {
                        UnmanagedStreamWrapper wrap = new UnmanagedStreamWrapper(memStrMessage);
                        ((NETMSXML2.DOMDocument)pMessageXml).save(wrap);
                        memStrMessage.Seek(0, SeekOrigin.Begin);
                        using (var xmlMessage = System.Xml.XmlReader.Create(memStrMessage))
                        {
                            using (MemoryStream memStrUser = new MemoryStream())
                            {
                                UnmanagedStreamWrapper wrapUser = new UnmanagedStreamWrapper(memStrUser);
                                ((NETMSXML2.DOMDocument)pUserXml).save(wrapUser);
                                memStrUser.Seek(0, SeekOrigin.Begin);
                                using (var xmlUser = System.Xml.XmlReader.Create(memStrUser))
                                {
                                    result = ZavolejCsszFunkcionInternal(functionId, xmlMessage, xmlUser, xmlReturn, token, dlgOwner);
                                }
                            }
                        }
                    }
                    xmlReturn.Flush();
                    ToIStream(pReturnXml, memStr.ToArray());
                }
            }
            catch (CsszException csszException) { return csszException.errorCode; }
            catch when (Globals.ShowErrorRequested) { return (int)ECsszErrorCode.AppFailSystem; }

            return result;
        }

        private void ValidujCsszFunkcion(CsszFunctionID functionId,
                                         IStream pMessageXml, IStream pUserXml, IStream pReturnXml)
        {
            try
            {
                using (MemoryStream memStr = new MemoryStream())
                {
                    System.Xml.XmlWriter xmlReturn = System.Xml.XmlWriter.Create(memStr);
                    using (MemoryStream memStrMessage = new MemoryStream())
                    {
                        UnmanagedStreamWrapper wrap = new UnmanagedStreamWrapper(memStrMessage);
                        ((NETMSXML2.DOMDocument)pMessageXml).save(wrap);
                        memStrMessage.Seek(0, SeekOrigin.Begin);
                        using (var xmlMessage = System.Xml.XmlReader.Create(memStrMessage))
                        {
                            using (MemoryStream memStrUser = new MemoryStream())
                            {
                                UnmanagedStreamWrapper wrapUser = new UnmanagedStreamWrapper(memStrUser);
                                ((NETMSXML2.DOMDocument)pUserXml).save(wrapUser);
                                memStrUser.Seek(0, SeekOrigin.Begin);
                                using (var xmlUser = System.Xml.XmlReader.Create(memStrUser))
                                {
                                    ValidujCsszFunkcionInternal(functionId, xmlMessage, xmlUser, xmlReturn);
                                }
                            }
                        }
                    }
                    xmlReturn.Flush();
                    ToIStream(pReturnXml, memStr.ToArray());
                }
            }
            catch (Exception ex)
            {
                CsszException.FailException(ex,
                                            (int)ECsszErrorCode.AppError_UnknownError, ex.Message);
            }
        }

        private int ZavolejCsszFunkcion(CsszFunctionID functionId,
                                         string pMessageXml, string pUserXml, out string pReturnXml, int dlgOwner = 0)
        {            
            CancellationTokenSource cts = new CancellationTokenSource();
            return ZavolejCsszFunkcion(functionId, pMessageXml, pUserXml, out pReturnXml, cts, dlgOwner);
        }

        private int ZavolejCsszFunkcion(CsszFunctionID functionId,
                                             string pMessageXml, string pUserXml, out string pReturnXml, CancellationTokenSource token, int dlgOwner = 0)
        {
            int result = 0;
            using (System.IO.StringWriter memStr = new System.IO.StringWriter())
            {
                var settings = new System.Xml.XmlWriterSettings()
                { Indent = true, OmitXmlDeclaration = true };
                using (var xmlReturn = System.Xml.XmlWriter.Create(memStr, settings))
                {
                    // Any "&amp;" already in the input is first turned back into "&" so that the
                    // second Replace escapes every ampersand exactly once. For example, "A &amp; B
                    // & C" becomes "A & B & C" and then "A &amp; B &amp; C". The side effect is
                    // that other entities such as "&lt;" also get their ampersand escaped, so they
                    // come through as literal text and not as markup.
                    var xmlMessage = System.Xml.XmlReader.Create(new System.IO.StringReader(pMessageXml.Replace("&amp;", "&").Replace("&", "&amp;")));
                    var xmlUser =
                        System.Xml.XmlReader.Create(
                                                     new System.IO.StringReader(pUserXml.Replace("&amp;", "&").Replace("&", "&amp;")));
                    result = ZavolejCsszFunkcionInternal(functionId, xmlMessage, xmlUser, xmlReturn, token, dlgOwner);
                    xmlReturn.Flush();
                    pReturnXml = memStr.ToString();
                }
            }

            return result;
        }

        private void ValidujCsszFunkcion(CsszFunctionID functionId,
                                         string pMessageXml, string pUserXml, out string pReturnXml)
        {
            using (System.IO.StringWriter memStr = new System.IO.StringWriter())
            {
                using (System.Xml.XmlWriter xmlReturn = System.Xml.XmlWriter.Create(memStr))
                {
                    // Unlike the call path, the validation path does not escape ampersands, so a
                    // bare '&' in the input makes the reader fail.
                    var xmlMessage = System.Xml.XmlReader.Create(new System.IO.StringReader(pMessageXml));
                    var xmlUser = System.Xml.XmlReader.Create(new System.IO.StringReader(pUserXml));
                    ValidujCsszFunkcionInternal(functionId, xmlMessage, xmlUser, xmlReturn);
                    xmlReturn.Flush();
                    pReturnXml = memStr.ToString();
                }
            }
        }

        private int ZavolejCsszFunkcionInternal(CsszFunctionID functionId,
                                                System.Xml.XmlReader xmlMessage,
                                                System.Xml.XmlReader pUserXml,
                                                System.Xml.XmlWriter xmlReturn, CancellationTokenSource token, int dlgOwner = 0)
        {
            Logger.Method(MethodBase.GetCurrentMethod());
            try
            {
                XmlDocument messageXml = null;
                if (xmlMessage != null)
                {
                    messageXml = new XmlDocument() { XmlResolver = null, PreserveWhitespace = false };
                    messageXml.Load(xmlMessage);
                    Logger.Info(MethodBase.GetCurrentMethod(), new LoggerParams("functionId", functionId.ToString()),
                        new LoggerParams("messageXml", messageXml?.OuterXml));
                }

                IResult returnValue = null;
                CsszTransaction trans = null;
                using (var user = new UserXml(pUserXml))
                {
                    // The BIS server ids "2" and "-2" are mapped to "1" and "-1" before sending,
                    // and the BIS flag is set globally. The remote side therefore only ever sees
                    // 1/-1. Once BISmode is set here it is not cleared.
                    if (user.ServerID == "2" || user.ServerID == "-2")
                    {
                        if (user.ServerID == "2") { user.ServerID = "1"; }
                        if (user.ServerID == "-2") { user.ServerID = "-1"; }
                        Globals.BISmode = true;
                    }
                    Logger.Info(MethodBase.GetCurrentMethod(),
                        new LoggerParams("functionId", functionId.ToString()),
                        new LoggerParams("pUserXml", user?.xmlUser?.OuterXml));
                    using (var userx = new User(user, functionId, Core.initializeXml))
                    {
                        trans = new CsszTransaction() { ServerCertPolicy = CsszServerCertPolicy };
                        var transBody = trans.PrepareXmlWithSign(userx, functionId, messageXml, CsszServerCertPolicy);
                        returnValue = trans.SendToServer(functionId, transBody, user, Core, token);
                        // Nothing is written when SendToServer returns null, so pReturnXml stays
                        // empty and the caller gets only the return code.
                        if (returnValue != null)
                        {
                            xmlReturn.WriteStartDocument();
                            if (trans.Exception != null)
                            {
                                // The transaction's exception is copied into csszResult so that it
                                // is serialized into the Result XML alongside the data.
                                trans.csszResult.Exception = trans.Exception;
                            }
                            returnValue.ToXml("Result", xmlReturn, trans.csszResult);
                            // CsszSenderResult holds resources, so it is disposed as soon as it
                            // has been written. It must not be used after ToXml.
                            if (returnValue is CsszSenderResult safeDispose)
                            {
                                safeDispose.Dispose();
                            }
                            xmlReturn.WriteEndDocument();
                            xmlReturn.Close();
                        }
                    }
                }

                // An exception with error code 500 recorded on the transaction still counts as
                // success (0) for the caller. Any other recorded error code is returned as it is,
                // and a transaction with no exception returns 0.
                int ret = trans.Exception != null && trans.Exception.errorCode != 500
                    ? trans.Exception.errorCode
                    : 0;

                Logger.Result(MethodBase.GetCurrentMethod(),
                    new LoggerParams("result", ret.ToString()));
                return ret;
            }
            catch (CsszException csszEx)
            {
                // Only these two validation errors write an XML body into the output. Other
                // CsszExceptions return just the code, leaving the output empty.
                if (csszEx.errorCode == (int)ECsszErrorCode.AppSetIsNotValid ||
                    csszEx.errorCode == (int)ECsszErrorCode.AppUserXmlIsNotValid)
                {
                    csszEx.ToXml(xmlReturn);
                }

                return csszEx.errorCode;
            }
            catch (Exception ex)
            {
                // With ShowErrorRequested on, the error is shown and AppFailSystem is returned.
                // With it off, what happens depends on FailException. If FailException returns,
                // execution falls through to the final return of 0.
                if (Globals.ShowErrorRequested)
                {
                    Logger.Exception(ex, MethodBase.GetCurrentMethod(), false);
                    CsszException.FailException(ex,
                                                (int)ECsszErrorCode.AppFailSystem, ex.Message, new System.Diagnostics.StackTrace()
                        , null, null, MethodBase.GetCurrentMethod());
                    return (int)ECsszErrorCode.AppFailSystem;
                }
                else
                {
                    CsszException.FailException(ex,
                                                (int)ECsszErrorCode.AppFailSystem, ex.Message, new System.Diagnostics.StackTrace(false));
                }
            }
            Logger.Result(MethodBase.GetCurrentMethod());
            return 0; //No Error
        }

        private int ValidujCsszFunkcionInternal(CsszFunctionID functionId,
                                                System.Xml.XmlReader xmlMessage,
                                                System.Xml.XmlReader xmlUser,
                                                System.Xml.XmlWriter xmlReturn)
        {
            Logger.Method(MethodBase.GetCurrentMethod(),
                new LoggerParams("CsszFunctionID", functionId.ToString()));
            int returnValue = -1;
            try
            {
                XmlDocument messageXml = null;
                if (xmlMessage != null)
                {
                    messageXml = new XmlDocument() { XmlResolver = null };
                    messageXml.Load(xmlMessage);
                    Logger.Params(new LoggerParams("xmlMessage", messageXml.OuterXml));
                    var user = new UserXml(xmlUser);
                    Logger.Params(new LoggerParams("xmlUser", user.xmlUser.OuterXml));
                    using (var userx = new User(user, functionId, Core.initializeXml))
                    {
                        using (var crtXmlBld = new CsszXmlBuilder())
                        {
                            var transBody = crtXmlBld.BuildXml(userx, functionId, messageXml);
                            using (var memStream = new MemoryStream())
                            {
                                transBody.Save(memStream);
                                memStream.Seek(0, SeekOrigin.Begin);
                                // The returned count is the number of validation items written, so
                                // 0 means no XSD findings. It stays -1 when there is no message
                                // XML.
                                var validacions = Validator.ValidateFormNative(memStream).ToArray();
                                returnValue = Valres2istream(xmlReturn, validacions);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Globals.ShowErrorRequested)
                {
                    CsszException.FailException(ex,
                                                (int)ECsszErrorCode.AppError_UnknownError, "UnknownError");
                }
                else
                {
                    Logger.Exception(ex, MethodBase.GetCurrentMethod(), false);
                    throw;
                }
            }
            Logger.Result(MethodBase.GetCurrentMethod());
            return returnValue;
        }

        internal static int Valres2istream(System.Xml.XmlWriter wOutput,
                                         IEnumerable<IValidationItem> validationResults)
        {
            int count = 0;
            // Each item is written under an element named after its runtime type, all inside one
            // xsdValidation root.
            wOutput.WriteStartDocument();
            wOutput.WriteStartElement("xsdValidation");
            foreach (var validationResult in validationResults)
            {
                validationResult.ToXml(validationResult.GetType().Name, wOutput);
                count++;
            }
            wOutput.WriteEndElement();
            wOutput.WriteEndDocument();

            return count;
        }

        private static void ToIStream(IStream outStream, byte[] data)
        {
            var wrapperDOMDocument = new XMLDOMDocumentManipulator(outStream);
            // MSXML DOM targets must be loaded through the DOM API. Writing raw bytes to them
            // would not replace the document content.
            if (wrapperDOMDocument.IsXMLDOMDocumentSupported())
            {
                wrapperDOMDocument.SaveToXMLDOMDocument(data);
            }
            else
            {
                // This is the fallback when the target is not an MSXML DOM: the raw bytes are
                // written to the stream. The second argument, data.Length, is the byte count, and
                // the null pointer skips reporting how many bytes were written.
                outStream.Write(data, data.Length, IntPtr.Zero);
            }
        }
        [ComVisible(false)]
        public static void InitServicePointManager()
        {
            // This is a process-wide ServicePointManager setting, so it affects every HTTP call in
            // the host process, not only this component.
            ServicePointManager.CheckCertificateRevocationList = false;
            // |= adds protocols to the process-wide setting without removing any. TLS 1.1/1.2 are
            // enabled only on Windows Vista or later, which is major version 6 and up.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls;
            ServicePointManager.SetTcpKeepAlive(false, 0, 0);
            if (Environment.OSVersion.Version.Major > 5)            //Windows Vista+
            {
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            }
        }
        private bool IsBis(ref IStream xmlUser)
        {
            bool isBis = false;
            using (var memStream = new MemoryStream())
            {
                var wrapUser = new UnmanagedStreamWrapper(memStream);
                ((NETMSXML2.DOMDocument)xmlUser).save(wrapUser);
                memStream.Seek(0, SeekOrigin.Begin);
                var xmlDoc = new XmlDocument { XmlResolver = null };
                xmlDoc.Load(memStream);
                if (xmlDoc.SelectSingleNode("Uzivatel/ServerID") != null)
                {
                    // The global BISmode is overwritten with the result here, either way, but only
                    // when a ServerID node exists. A user XML without ServerID leaves the previous
                    // mode in place.
                    isBis = (xmlDoc.SelectSingleNode("Uzivatel/ServerID").InnerText == "2" || xmlDoc.SelectSingleNode("Uzivatel/ServerID").InnerText == "-2");
                    Globals.BISmode = isBis;
                }
            }
            return isBis;
        }

        /// <summary>
        /// IsBis for a user XML given as a string, read with its ampersands escaped as the Str call
        /// path reads it. Like that path's ServerID remap, it only ever turns BISmode on.
        /// </summary>
        private bool IsBis(string xmlUser)
        {
            bool isBis;
            using (var user = new UserXml(xmlUser.Replace("&amp;", "&").Replace("&", "&amp;")))
                isBis = user.ServerID == "2" || user.ServerID == "-2";
            if (isBis)
                Globals.BISmode = true;
            return isBis;
        }

        /// <summary>
        /// The BIS branch of the notification Xml variants for their Str variants: the strings go to
        /// BISNotifikace as in-memory streams and its reply comes back as a string.
        /// </summary>
        private int BisNotifikaceStr(string xmlTam, string userXml, out string returnXml, Func<BISNotifikace, IStream, IStream, IStream, int> call)
        {
            int ret;
            var output = new MemoryStream();
            try
            {
                var bis = new BISNotifikace(CsszServerCertPolicy);
                ret = call(bis, new UnmanagedStreamWrapper(new MemoryStream(Encoding.UTF8.GetBytes(xmlTam))),
                    new UnmanagedStreamWrapper(new MemoryStream(Encoding.UTF8.GetBytes(userXml))), new UnmanagedStreamWrapper(output));
            }
            catch (ExternalException) { ret = 0; }
            catch (CsszException csszEx) { ret = csszEx.errorCode; }
            catch (Exception ex)
            {
                ret = (int)ECsszErrorCode.AppFailSystem;
                CsszException.FailException(ex, ret, ex.Message, new System.Diagnostics.StackTrace(true));
            }
            returnXml = Encoding.UTF8.GetString(output.ToArray());
            return ret;
        }
    }
}
