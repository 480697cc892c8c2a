/*
 * Turns a logical module name into what is needed to load and start that module: the static
 * lookups give the assembly and COM class names, GenerateInitializeElement builds the
 * InitializeDoc XML handed to the module, and InicializeModule pushes the Alcatraz and token
 * services into an already created starter object through reflection. The instance methods all
 * branch on the module name given to the constructor, and each version gate compares a fixed
 * minimum with the module's assembly version. In InicializeModule, a starter below its threshold
 * is skipped with a trace line instead of being called. Unknown names fall through to a default in
 * every switch.
 */
#region " Using "

using System;
using System.Diagnostics;
using System.Reflection;
using System.Xml;
using valvivex.lib.Token;
using VALVIVEX.Tools.Alcatraz;

#endregion

namespace raldezo
{
    /// <summary>
    ///     Inicializace VALVIVEX-modulu
    /// </summary>
    internal class ModuleInitializer
    {
        /// <summary>
        ///     Provekci switch - je nahozen pokud v konfiku je <see cref="ModuleInitializer" />
        /// </summary>
        private static readonly BooleanSwitch ssIntf = new BooleanSwitch(
                                                           typeof (ModuleInitializer).Name.ToLowerInvariant(),
                                                           "Protokoluje rozhranni " + typeof (ModuleInitializer),
                                                           "1");

        /// <summary>
        ///     logicke jmeno modulu - odpovida NS v XML
        /// </summary>
        private readonly string moduleName;

        /// <summary>
        ///     Initializuj <see cref="moduleName" />
        /// </summary>
        /// <param name="moduleName">jmeno VALVIVEX-modulu</param>
        public ModuleInitializer(string moduleName)
        {
            // The switch cases below are lowercase literals matched exactly, so the name has to
            // arrive in that form to hit them.
            this.moduleName = moduleName;
        }

        /// <summary>
        ///     Vrati jmeno sestavy, odpovida jmeni modulu prefixenoh
        /// </summary>
        public static string GetAssemblyName(string moduleName)
        {
            // Most names map to fixed assembly names; any other name, e.g. "abc", becomes
            // "valvivex.abc". Matching is case-sensitive, so "MSQL" also falls to the default and
            // yields "valvivex.MSQL".
            switch (moduleName)
            {
                case "msql":
                    return "MSQLclim";
                case "ebooking":
                    return "EBooking";
                case "etrzby":
                    return "ETrzby";
                case "emessage":
                    return "eMessage";
                case "ecommunication":
                    return "valvivex.etransaction";
                case "edavky":
                    return "ECommunicationSQLitePersistor";
                case "erecept":
                    return "valvivex.eRecept";
                case "talkey":
                    return "valvivex.talkey";
                case "erepository":
                    return "ERepository";
                case "zdravel":
                    return "valvivex.zdravel";
                case "treatment":
                    return "valvivex.treatment";
                case "eneschopenka":
                    return "valvivex.eNeschopenka";
                case "edokument":
                    return "EDokument";
                default:
                    return string.Format("valvivex.{0}", moduleName);
            }
        }

        /// <summary>
        ///     Vrati jmeno COM-tridy, odpovida jmeni modulu prefixenoh
        /// </summary>
        public static string GetTypeName(string moduleName)
        {
            // Pairs with GetAssemblyName for the same name; the default builds
            // "valvivex.<name>.ComStarter", e.g. "abc" gives "valvivex.abc.ComStarter". For some
            // names, such as "ecommunication", the class namespace differs from the assembly name
            // returned there.
            switch (moduleName)
            {
                case "msql":
                    return "MSQL.ComDatabaseClient";
                case "ebooking":
                    return "EBooking.ComStarter";
                case "emessage":
                    return "EMessage.Sms.Starter";
                    
                case "ecommunication":
                    return "valvivex.eneschopenka.ECommunicationStarter";
                case "edavky":
                    return "ECommunication.ComStarter";
                case "etrzby":
                    return "ETrzby.ComStarter";
                case "erecept":
                    return "valvivex.eRecept.EReceptSender";
                case "talkey":
                    return "valvivex.talkey.ComStarter";
                case "erepository":
                    return "ERepository.ComStarter";
                case "zdravel":
                    return "valvivex.zdravel.ComStarter";
                case "treatment":
                    return "valvivex.ozp.lecebneplany.COMEntryPoint";
                case "eneschopenka":
                    return "valvivex.eNeschopenka.eNeschopenkaSender";
                case "edokument":
                    return "EDokument.Starter";

                default:
                    return string.Format("valvivex.{0}.ComStarter", moduleName);
            }
        }

        /// <summary>
        /// Returns the root of a new InitializeDoc document, or null when the module name is blank;
        /// the element belongs to that new document, so a caller has to import it before adding it
        /// to its own.
        /// </summary>
        public XmlElement GenerateInitializeElement(
            string aisDbId,
            XmlElement manifest,
            string aisType,
            string aisUrl,
            string serverName,
            string serverPort,
            bool isMissingComMsmHandle,
            string dentistConnectionString,
            string amicusG2SharedFolderRootDir,
            string serial)
        {
            // Entry and exit traces use the round-trip "o" timestamp, and the exit trace writes
            // the whole generated XML.
            Trace.WriteLineIf(
                ssIntf.Enabled,
                string.Format("[{0}]|+GenerateInitializeElement|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            // Stays null for a blank module name, and that null is what is traced and returned.
            XmlElement result = null;

            if (!string.IsNullOrWhiteSpace(moduleName))
            {
                moduleName.ToLowerInvariant();

                // A null XmlResolver keeps external resources from being resolved while this
                // document is used.
                var doc = new XmlDocument
                          {
                              XmlResolver = null
                          };
                // The root has to exist before any child is appended to DocumentElement below.
                doc.AppendChild(doc.CreateElement("InitializeDoc"));

                // AisDbid and Serial are optional and omitted when blank, whereas ServerName,
                // ServerPort, ConnectionString and G2SharedFolderRootDir are written even when
                // their argument is null or empty.
                if (!string.IsNullOrWhiteSpace(aisDbId))
                {
                    doc.DocumentElement.AppendChild(doc.CreateElement("AisDbid")).InnerText = aisDbId;
                }

                // ImportNode makes a deep copy owned by this document, so the caller's manifest
                // element is not moved.
                doc.DocumentElement.AppendChild(doc.ImportNode(manifest, true));

                // NetType is added only for this AIS type, and only with a URL scheme recognised
                // below; other types get no NetType element at all.
                if (aisType == "PCDOKTOR")
                {
                    string netType = null;

                    if (aisUrl.StartsWith("cache://"))
                    {
                        netType = "1";
                    }
                    else if (aisUrl.StartsWith("dcom://"))
                    {
                        netType = isMissingComMsmHandle ? "0" : "2";
                    }
                    else
                    {
                        // Any other scheme aborts the build with an exception, so nothing is
                        // returned and the exit trace is not written.
                        throw new ArgumentException(string.Format("url {0} není podporováno", aisUrl));
                    }

                    doc.DocumentElement.AppendChild(doc.CreateElement("NetType")).InnerText = netType;
                }

                doc.DocumentElement.AppendChild(doc.CreateElement("ServerName")).InnerText = serverName;
                doc.DocumentElement.AppendChild(doc.CreateElement("ServerPort")).InnerText = serverPort;
                doc.DocumentElement.AppendChild(doc.CreateElement("ConnectionString")).InnerText =
                    dentistConnectionString;
                doc.DocumentElement.AppendChild(doc.CreateElement("G2SharedFolderRootDir")).InnerText =
                    amicusG2SharedFolderRootDir;
                if (!string.IsNullOrWhiteSpace(serial))
                {
                    doc.DocumentElement.AppendChild(doc.CreateElement("Serial")).InnerText = serial;
                }

                // The root element is returned while still attached to its local document.
                result = doc.DocumentElement;
            }

            Trace.WriteLineIf(
                ssIntf.Enabled,
                string.Format(
                    "[{0}]|-GenerateInitializeElement|{1}|{2}",
                    ssIntf.DisplayName,
                    DateTime.Now.ToString("o"),
                    result != null ? result.OuterXml : string.Empty));
            return result;
        }

        /// <summary>
        /// Beyond tracing, does nothing when starter is null. The Alcatraz and token steps are
        /// independent: each runs only if its service is non-null and the starter's assembly
        /// version passes the matching gate. Members are looked up by name at run time, so a
        /// starter lacking the named member makes InvokeMember throw.
        /// </summary>
        public void InicializeModule(
            object starter,
            IAlcatrazService alcatrazService,
            valvivex.lib.Token.ITokenService tokenService)
        {
            Trace.WriteLineIf(
                ssIntf.Enabled,
                string.Format(
                    "[{0}]|+InicializeModule|{1}|{2}|{3}|{4}",
                    ssIntf.DisplayName,
                    DateTime.Now.ToString("o"),
                    moduleName,
                    starter,
                    alcatrazService));

            if (starter != null)
            {
                Type starterType = starter.GetType();
                // The version checked belongs to the assembly defining the starter's runtime type,
                // not to this assembly.
                var assemblyVersion = starterType.Assembly.GetName().Version;

                if (alcatrazService != null)
                {
                    Trace.WriteLineIf(
                        ssIntf.Enabled,
                        string.Format(
                            "[{0}]|assemblyVersion|{1}|{2}|{3}|{4}",
                            ssIntf.DisplayName,
                            DateTime.Now.ToString("o"),
                            moduleName,
                            assemblyVersion,
                            starterType));

                    // IsSetAlcatrazServicePossible returns false for this name, so this branch is
                    // the only way the module receives the service: it goes onto the module's
                    // ApplicationSettings object as a property instead of through a
                    // SetAlcatrazService method.
                    if (moduleName == "edavky")
                    {
                        if (new Version("1.3.3.414").CompareTo(assemblyVersion) <= 0)
                        {
                            // Reads the property by name through reflection; a null result skips
                            // the setter below.
                            object applicationSettings = starterType.InvokeMember(
                                "ApplicationSettings",
                                BindingFlags.GetProperty,
                                null,
                                starter,
                                new object[] {});

                            Trace.WriteLineIf(
                                ssIntf.Enabled,
                                string.Format(
                                    "[{0}]|applicationSettings|{1}|{2}",
                                    ssIntf.DisplayName,
                                    DateTime.Now.ToString("o"),
                                    moduleName,
                                    applicationSettings));

                            if (applicationSettings != null)
                            {
                                Type applicationSettingsType = applicationSettings.GetType();


                                if (alcatrazService != null)
                                {
                                    Trace.WriteLineIf(
                                        ssIntf.Enabled,
                                        string.Format(
                                            "[{0}]|setting alcatraz|{1}|{2}",
                                            ssIntf.DisplayName,
                                            DateTime.Now.ToString("o"),
                                            moduleName,
                                            applicationSettings));

                                    // The property is set on the settings object, not on the
                                    // starter itself.
                                    applicationSettingsType.InvokeMember(
                                        "AlcatrazService",
                                        BindingFlags.SetProperty,
                                        null,
                                        applicationSettings,
                                        new object[] {alcatrazService});
                                }
                            }
                        }
                        else
                        {
                            Trace.WriteLineIf(
                                ssIntf.Enabled,
                                string.Format(
                                    "[{0}]|edavky too old for init alcatraz|{1}", ssIntf.DisplayName,
                                    DateTime.Now.ToString("o"),
                                    moduleName));
                        }
                    }
                    else
                    {
                        // The gate's default applies here: unlisted module names return true, so
                        // any such starter is expected to expose SetAlcatrazService.
                        if (IsSetAlcatrazServicePossible(assemblyVersion))
                        {
                            Trace.WriteLineIf(
                                ssIntf.Enabled,
                                string.Format(
                                    "[{0}]|setting alcatraz|{1}|{2}",
                                    ssIntf.DisplayName,
                                    DateTime.Now.ToString("o"),
                                    moduleName));

                            starterType.InvokeMember(
                                "SetAlcatrazService",
                                BindingFlags.InvokeMethod,
                                null,
                                starter,
                                new object[] {alcatrazService});
                        }
                        else
                        {
                            Trace.WriteLineIf(
                                ssIntf.Enabled,
                                string.Format(
                                    "[{0}]|assembly too old for init alcatraz|{1}",
                                    ssIntf.DisplayName,
                                    DateTime.Now.ToString("o"),
                                    moduleName));
                        }
                    }
                }

                // Runs whether the Alcatraz step ran, was skipped, or had no service.
                if (tokenService != null)
                {
                    Trace.WriteLineIf(
                        ssIntf.Enabled,
                        string.Format(
                            "[{0}]|assemblyVersion|{1}|{2}|{3}|{4}",
                            ssIntf.DisplayName,
                            DateTime.Now.ToString("o"),
                            moduleName,
                            assemblyVersion,
                            starterType));

                    // Opposite default to the Alcatraz gate: unlisted names return false, so only
                    // listed modules receive the token service.
                    if (IsSetTokenServicePossible(assemblyVersion))
                    {
                        Trace.WriteLineIf(
                            ssIntf.Enabled,
                            string.Format(
                                "[{0}]|setting tokenService|{1}|{2}",
                                ssIntf.DisplayName,
                                DateTime.Now.ToString("o"),
                                moduleName));

                        // Invoked by name with the service as its single argument.
                        starterType.InvokeMember(
                            "SetTokenService",
                            BindingFlags.InvokeMethod,
                            null,
                            starter,
                            new object[] {tokenService});
                    }
                    else
                    {
                        Trace.WriteLineIf(
                            ssIntf.Enabled,
                            string.Format(
                                "[{0}]|assembly too old for init tokenService|{1}|{2}",
                                ssIntf.DisplayName,
                                DateTime.Now.ToString("o"),
                                moduleName));
                    }
                }
            }

            // Written on every path that does not throw, including a null starter.
            Trace.WriteLineIf(
                ssIntf.Enabled,
                string.Format(
                    "[{0}]|-InicializeModule|{1}|{2}",
                    ssIntf.DisplayName,
                    DateTime.Now.ToString("o"),
                    moduleName,
                    starter));
        }


        public bool IsInitPossible(Version version)
        {
            switch (moduleName)
            {
                case "msql":
                    return new Version("1.1.2.161").CompareTo(version) <= 0;
                case "ebooking":
                    return new Version("1.0.1.2506").CompareTo(version) <= 0;
                case "emessage":
                    return new Version("1.0.0.66").CompareTo(version) <= 0;
                case "etrzby":
                    return true;
                case "ecommunication":
                    return new Version("1.0.0.46").CompareTo(version) <= 0;
                case "edavky":
                    return new Version("1.3.3.315").CompareTo(version) <= 0;
                case "cgmassist":
                    return true;
                case "erecept":
                    return new Version("1.1.0.59").CompareTo(version) <= 0;
                case "talkey":
                    return new Version("1.0.0.0").CompareTo(version) <= 0;
                case "erepository":
                    return new Version("1.0.0.0").CompareTo(version) <= 0;
                case "zdravel":
                    return new Version("1.0.0.0").CompareTo(version) <= 0;
                case "treatment":
                    return new Version("1.0.0.6").CompareTo(version) <= 0;
                case "edokument":
                    return new Version("1.0.0.189").CompareTo(version) <= 0;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Same shape as IsInitPossible, but some minimums differ; e.g. "ebooking" needs only
        /// 1.0.1.1869 here versus 1.0.1.2506 for init, and "cgmassist" is always refused.
        /// </summary>
        public bool IsLoginPossible(Version version)
        {
            switch (moduleName)
            {
                case "msql":
                    return new Version("1.1.2.161").CompareTo(version) <= 0;
                case "ebooking":
                    return new Version("1.0.1.1869").CompareTo(version) <= 0;
                case "emessage":
                    return new Version("1.0.0.68").CompareTo(version) <= 0;
                case "etrzby":
                    return true;
                case "ecommunication":
                    return new Version("1.0.0.46").CompareTo(version) <= 0;
                case "edavky":
                    return new Version("1.3.3.315").CompareTo(version) <= 0;
                case "erecept":
                    return new Version("1.1.0.59").CompareTo(version) <= 0;
                case "talkey":
                    return new Version("1.0.0.0").CompareTo(version) <= 0;
                case "erepository":
                    return new Version("1.0.0.0").CompareTo(version) <= 0;
                case "zdravel":
                    return new Version("1.0.0.0").CompareTo(version) <= 0;
                case "treatment":
                    return new Version("1.0.0.6").CompareTo(version) <= 0;
                case "edokument":
                    return new Version("1.0.0.189").CompareTo(version) <= 0;
                case "cgmassist":
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Listed names without a threshold always return false; unlisted names return true, and
        /// InicializeModule then calls SetAlcatrazService on them.
        /// </summary>
        public bool IsSetAlcatrazServicePossible(Version version)
        {
            switch (moduleName)
            {
                case "msql":
                    return new Version("1.1.2.161").CompareTo(version) <= 0;
                case "cgmassist":
                case "ecommunication":
                case "edavky":
                case "erepository":
                case "etrzby":
                case "talkey":
                    return false;
                case "zdravel":
                    return new Version("1.1.0.2").CompareTo(version) <= 0;
                case "treatment":
                    return new Version("1.0.0.7").CompareTo(version) <= 0;
                case "ebooking":
                    return new Version("1.0.1.3892").CompareTo(version) <= 0;
                case "emessage":
                    return new Version("1.0.0.90").CompareTo(version) <= 0;
                case "erecept":
                    return new Version("1.1.0.83").CompareTo(version) <= 0;
                case "edokument":
                    return new Version("1.0.0.189").CompareTo(version) <= 0;
                default:
                    return true;
            }
        }

        public bool IsSetTokenServicePossible(Version version)
        {
            // This trace is written regardless of the class's switch.
            Trace.WriteLine("IsSetTokenServicePossible: " + version);
            switch (moduleName)
            {
                case "erecept":
                    return new Version("1.1.0.128").CompareTo(version) <= 0;
                case "isin":
                    return new Version("1.0.1.78").CompareTo(version) <= 0;
                case "clickbox":
                    return new Version("1.0.0.71").CompareTo(version) <= 0;
                case "interaction":
                    return new Version("1.0.1.40").CompareTo(version) <= 0;
                case "edokument":
                    return new Version("1.0.0.189").CompareTo(version) <= 0;
                // The short name and the assembly-style name share one threshold because matching
                // is on the raw string.
                case "eneschopenka":
                case "valvivex.eNeschopenka":
                    return new Version("1.0.14.173").CompareTo(version) <= 0;
                case "nia":
                    return true;
                default:
                    return false;
            }
        }
    }
}
