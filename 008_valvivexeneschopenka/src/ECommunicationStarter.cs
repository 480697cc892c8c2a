/*
 * A COM-visible factory meant for scripts: CreateObject maps a case-insensitive identifier to a
 * new object and returns null for unknown or blank identifiers. EpnStarter is constructed
 * directly, while the other starters are loaded by partial assembly name and created by
 * reflection. Initialize stores an XmlElement that CreateObject later hands to EpnStarter and, for
 * newer eMessage assemblies, to their starter, so Initialize must come first for that hand-off to
 * happen. Login and Dispose only write trace entries.
 */
namespace valvivex.eneschopenka
{
    using System;
    using System.Diagnostics;
    using System.Xml;
    using System.Reflection;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Trida pro jednoduche pouziti pomoci JScriptu.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("7A8E8FEF-89B5-4f2f-8C15-054A5FA5CB19")]
    public class ECommunicationStarter : System.IDisposable
    {
        /// <summary>
        /// The switch is named after the lowercased class name, and its default value "1" enables
        /// interface tracing unless configuration overrides it.
        /// </summary>
        static BooleanSwitch ssIntf = new BooleanSwitch(typeof(ECommunicationStarter).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(ECommunicationStarter).ToString(), "1");

        /// <summary>
        /// Stored and returned as-is through ComMsmHandle; nothing else in this class reads it.
        /// </summary>
        private object comMsmHandle;

        private XmlElement initializeDoc;

        public ECommunicationStarter()
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+ECommunicationStarter|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-ECommunicationStarter|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
        }

        public object ComMsmHandle
        {
            get
            {
                object value = comMsmHandle;
                Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|ComStarter.getComMsmHandle|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), value));
                return value;
            }
            set
            {
				Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|ComStarter.setComMsmHandle|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), value));
                comMsmHandle = value;
            }
        }

        public object CreateObject(string clsid)
        {
			Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+CreateObject|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), clsid));
            object obj = null;
            Version objAssemblyVersion;

            // Null or whitespace identifiers skip the switch and return null; identifiers not
            // listed also fall through to null.
            if(!String.IsNullOrWhiteSpace(clsid))
            {
                switch (clsid.ToLowerInvariant())
                {
                    case "valvivex.eneschopenka.epnstarter":
                        obj = new EpnStarter();
                        // Kniha dostane InitializeDoc modulu (databáze epn.pg, server) jako emessage.sms.starter níže.
                        if (this.initializeDoc != null)
                        {
                            ((EpnStarter)obj).Initialize(this.initializeDoc);
                        }
                        break;
                    case "ecommunication.comstarter":
                        // createTypeFromAssembly returns null when the assembly cannot be loaded,
                        // and the caller gets that null back.
                        obj = createTypeFromAssembly("ECommunicationSQLitePersistor, PublicKeyToken=78e00a37dbb6a03f", "ECommunication.ComStarter", out objAssemblyVersion);
                        break;
					case "ecommunication.ekontrol.ekontrolstarter":
						obj = createTypeFromAssembly("ECommunication, PublicKeyToken=78e00a37dbb6a03f", "ECommunication.EKontrol.EKontrolStarter", out objAssemblyVersion);
						break;
					case "emessage.sms.starter":
                        {
                            obj = createTypeFromAssembly("eMessage, PublicKeyToken=78e00a37dbb6a03f", "EMessage.Sms.Starter", out objAssemblyVersion); ;

                            // [#84193] JS: 'new ActiveXObject("emessage.sms.starter");' nezapisuje vars nastaveni
                            if (obj != null)
                            {
                                if (this.initializeDoc != null)
                                {
                                    Version minVersion = new Version("1.0.0.58");
                                    if (minVersion.CompareTo(objAssemblyVersion) < 0)
                                    {
                                        Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|initializing emessage.sms.starter|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                                        // The type is unknown at compile time, so Initialize is
                                        // called by reflection and needs a public method that
                                        // accepts an XmlElement.
                                        obj.GetType().InvokeMember("Initialize", System.Reflection.BindingFlags.InvokeMethod, null, obj, new object[] { this.initializeDoc });
                                    }
                                }
                            }
                        }
                        break;
                }
            }

			Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-CreateObject|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), obj));
            return obj;
        }

        public void Dispose()
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+Dispose|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));

            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-Dispose|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
        }

        /// <summary>
        /// A null argument is ignored and keeps any earlier document; a non-null one replaces it
        /// for later CreateObject calls.
        /// </summary>
        public void Initialize(XmlElement initializeDoc)
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+Initialize|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), initializeDoc != null ? initializeDoc.OuterXml : "null"));
            if (initializeDoc != null)
            {
                this.initializeDoc = initializeDoc;
            }
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-Initialize|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
        }

        public void Login(string userId)
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+Login|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), userId));

			Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-Login|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
        }

        /// <summary>
        /// Loads by partial name (simple name and public key token, no version) and creates an
        /// instance with the public parameterless constructor. If the type is not in the assembly,
        /// GetType yields null and CreateInstance throws. assemblyVersion is null exactly when the
        /// assembly could not be loaded.
        /// </summary>
        private static object createTypeFromAssembly(string assemblyName, string typeName, out Version assemblyVersion)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+createTypeFromAssembly|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), assemblyName, typeName));
            object returnValue = null;

            Assembly theAssembly = Assembly.LoadWithPartialName(assemblyName);
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|assemblyLoaded|{2}|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o"), theAssembly != null));

            if(theAssembly != null)
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|finding {2}|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o"), typeName));
                Type objType = theAssembly.GetType(typeName);
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|creating instance|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                returnValue = Activator.CreateInstance(objType);
                assemblyVersion = theAssembly.GetName().Version;
            }
            else
            {
                assemblyVersion = null;
            }

            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-createTypeFromAssembly|{1}|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("o"), assemblyName, typeName, returnValue));
            return returnValue;
        }

    }
}
