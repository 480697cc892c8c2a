namespace valvivex.interaction
{
    /// <summary>
    ///    Vytvořená třída prostředků se silnou strukturou používaná pro načítání lokalizovaných řetězců atd.
    /// </summary>
    // Třída byla automaticky vygenerována pomocí aplikace StronglyTypedResourceBuilder
    // pro třídu StronglyTypedResourceBuilder z nástroje ResGen nebo pomocí nástroje Visual Studio.
    // Chcete-li přidat nebo odebrat člena, upravte soubor .ResX a pak tento nástroj znovu spusťte bez ResGen
    // nebo znovu vytvořte projekt nástroje Visual Studio.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class LocalizationCzech {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalizationCzech() {
        }
        
        /// <summary>
        ///   Vrací instanci ResourceManager použitou touto třídou.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("valvivex.interaction.LocalizationCzech", typeof(LocalizationCzech).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Přepisuje vlastnost CurrentUICulture aktuálního vlákna pro všechna
        ///   vyhledávání prostředků pomocí této třídy silných typů prostředků.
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
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný Hodnota {0} v parametru nemůže být prázdná.
        /// </summary>
        internal static string argumentCantBeEmpty {
            get {
                return ResourceManager.GetString("argumentCantBeEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný Nelze použít inicializační dokument, je ve špatném formátu v elemntu {0}
        ///Předpokládaný element např. &lt;General&gt;&lt;AISDbid&gt;8b118581-7a96-429b-8731-c31aef52b211&lt;/AISDbid&gt;&lt;/General&gt;.
        /// </summary>
        internal static string inicializeDocBadFormat {
            get {
                return ResourceManager.GetString("inicializeDocBadFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný Nelze použít inicializační dokument, neobsahuje element {0}. Předpokládaný element např. &lt;General&gt;&lt;AISDbid&gt;8b118581-7a96-429b-8731-c31aef52b211&lt;/AISDbid&gt;&lt;/General&gt;.
        /// </summary>
        internal static string inicializeDocNotElement {
            get {
                return ResourceManager.GetString("inicializeDocNotElement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný Nelze použít inicializační dokument, neobsahuje element s aplikačním manifestem. Předpokládaný element např. &lt;AisDb&gt;&lt;Products&gt;&lt;product id=&quot;null&quot; lang=&quot;null&quot;&gt;&lt;name&gt;null&lt;/name&gt;&lt;version&gt;null&lt;/version&gt;&lt;/product&gt;&lt;/Products&gt;&lt;UserContext&gt;&lt;SiteId&gt;null&lt;/SiteId&gt;&lt;UserId&gt;admin&lt;/UserId&gt;&lt;/UserContext&gt;&lt;/AisDb&gt;.
        /// </summary>
        internal static string inicializeDocNotManifest {
            get {
                return ResourceManager.GetString("inicializeDocNotManifest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný Hodnota parametru {0} nemůže být prázdná.
        /// </summary>
        internal static string parametrCantBeEmpty {
            get {
                return ResourceManager.GetString("parametrCantBeEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný Hodnota parametru &quot;{0}&quot; musí obsahovat očekávaný typ {1}{2}.
        /// </summary>
        internal static string parametrCantValid {
            get {
                return ResourceManager.GetString("parametrCantValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný API serveru nereaguje.
        /// </summary>
        internal static string serverIsNotAvailable {
            get {
                return ResourceManager.GetString("serverIsNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný WS služba není dostupná.
        /// </summary>
        internal static string serviceNotAvailable {
            get {
                return ResourceManager.GetString("serviceNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný Token nemá validní tvar.
        /// </summary>
        internal static string tokenIsInvalid {
            get {
                return ResourceManager.GetString("tokenIsInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný Zpětná vazba není z předpokládaného systému..
        /// </summary>
        internal static string unexpectedCallback {
            get {
                return ResourceManager.GetString("unexpectedCallback", resourceCulture);
            }
        }
    }
}
