#pragma warning disable 1591

namespace valvivex.interaction {
    /// <summary>
    ///   Třída pro lokalizační prostředky, apod.
    /// </summary>
    // Tato třída byla automaticky generována třídou StronglyTypedResourceBuilder
    // pomocí nástroje typu ResGen nebo Visual Studia.
    // Pro přidání nebo odebrání člena upravte soubor .ResX a pak js přesjte znovu ResGen
    // s vynecháním /str nebo znovu sestavte projekt VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class LocalizationSlovak {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalizationSlovak() {
        }

        /// <summary>
        ///   Vrací vloženou instanci ResourceManager používanou touto třídou.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("valvivex.interaction.LocalizationSlovak", typeof(LocalizationSlovak).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Přepsání vlastnosti CurrentUICulture prostředku aktuálního vlákna pro všechna
        ///   vyhledání prostředku, které používají tuto silně typovanou třídu prostředku.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string argumentCantBeEmpty {
            get {
                return ResourceManager.GetString("argumentCantBeEmpty", resourceCulture);
            }
        }

        /// <summary>
        ///   Vyhledá přeložený řetězec, například Neplatný formát dokumentu XML.
        /// </summary>
        internal static string inicializeDocBadFormat {
            get {
                return ResourceManager.GetString("inicializeDocBadFormat", resourceCulture);
            }
        }

        internal static string inicializeDocNotElement {
            get {
                return ResourceManager.GetString("inicializeDocNotElement", resourceCulture);
            }
        }

        /// <summary>
        ///   Vyhledá přeložený řetězec, například Node Manifest nebyl nalezen.
        /// </summary>
        internal static string inicializeDocNotManifest {
            get {
                return ResourceManager.GetString("inicializeDocNotManifest", resourceCulture);
            }
        }

        /// <summary>
        ///   Vyhledá přeložený řetězec, například Parametr {0} nemůže být prázdný.
        /// </summary>
        internal static string parametrCantBeEmpty {
            get {
                return ResourceManager.GetString("parametrCantBeEmpty", resourceCulture);
            }
        }

        /// <summary>
        ///   Vyhledá přeložený řetězec, například Parametr {0} není validní.
        /// </summary>
        internal static string parametrCantValid {
            get {
                return ResourceManager.GetString("parametrCantValid", resourceCulture);
            }
        }

        /// <summary>
        ///   Vyhledá přeložený řetězec, například Server není dostupný.
        /// </summary>
        internal static string serverIsNotAvailable {
            get {
                return ResourceManager.GetString("serverIsNotAvailable", resourceCulture);
            }
        }

        internal static string serviceNotAvailable {
            get {
                return ResourceManager.GetString("serviceNotAvailable", resourceCulture);
            }
        }

        /// <summary>
        ///   Vyhledá přeložený řetězec, například Neplatný token.
        /// </summary>
        internal static string tokenIsInvalid {
            get {
                return ResourceManager.GetString("tokenIsInvalid", resourceCulture);
            }
        }

        /// <summary>
        ///   Vyhledá přeložený řetězec, například Unexpected callback.
        /// </summary>
        internal static string unexpectedCallback {
            get {
                return ResourceManager.GetString("unexpectedCallback", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
