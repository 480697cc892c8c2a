/*
 * Provides localized strings from the Czech or Slovak resource set through one lazily created,
 * lock-guarded instance. The chosen language sets both which resource set is read and the culture
 * used for lookup. GetResource looks a string up by name and fills in any arguments with
 * string.Format.
 */
using System.Globalization;
using System.Linq;
using System.Resources;
using valvivex.interaction.Tools;

namespace valvivex.interaction
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class Localization
    {
        /// <summary>
        /// Nastavení jazyk lokalizace
        /// </summary>
        public enum SupportLocalize
        {
            CZ = 0,
            SK = 1
        }

        private SupportLocalize _supportLocalize { get; set; }
        /// <summary>
        /// Atribute pro volbu lokalizace
        /// </summary>
        public SupportLocalize supportLocalize
        {
            get { return _supportLocalize; }
            // Keeps the lookup culture in step with the language; the default CZ pairs with the
            // initial cs-CZ culture.
            set
            {
                _supportLocalize = value;
                if (value == SupportLocalize.SK)
                {
                    currentCultureInfo = new CultureInfo("sk-SK");
                }
                if (value == SupportLocalize.CZ)
                {
                    currentCultureInfo = new CultureInfo("cs-CZ");
                }
            }
        }

        private static Localization instance = null;
        private static readonly object padlock = new object();
        private CultureInfo currentCultureInfo { get; set; } = new CultureInfo("cs-CZ");

        private Localization()
        {
        }


        public static Localization Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new Localization();
                    }
                    return instance;
                }
            }
        }

        public static string GetResource(string resourceName, params object[] args)
        {
            return Instance.GetString(resourceName, args);
        }

        public string GetString(string resourceName, params object[] args)
        {

            return Format(GetString(resourceName), args);
        }


        public string GetString(string resourceName)
        {
            ResourceManager resourceManager;

            // Any value other than SK reads the Czech resources; a new ResourceManager is created
            // on every lookup.
            if (supportLocalize == SupportLocalize.SK)
            {
                resourceManager = new ResourceManager("valvivex.interaction.LocalizationSlovak", typeof(LocalizationSlovak).Assembly);
            }
            else
            {
                resourceManager = new ResourceManager("valvivex.interaction.LocalizationCzech", typeof(LocalizationCzech).Assembly);
            }

            string result = string.Empty;
            try
            {
                // Stored "\n" sequences become real line breaks. A missing name yields null, whose
                // Replace call throws, so the catch returns an ERROR_RESOURCE_STRING text naming
                // the resource instead of failing.
                result = resourceManager.GetString(resourceName, this.currentCultureInfo).Replace("\\n", "\n");
            }
            catch (System.Exception ex)
            {
                result = Format("ERROR_RESOURCE_STRING {0}, {1}", resourceName, ex);
            }
            return result;
        }

        public string Format(string resourceString, params object[] args)
        {
            // string.Format runs only when arguments are given, so a resource containing braces is
            // returned unchanged without them; GetResource("parametrCantBeEmpty", "xmlInput") puts
            // "xmlInput" into its {0}.
            if (args.Count() > 0)
            {
                return string.Format(resourceString, args);
            }
            return resourceString;
        }

    }
}
