/*
 * Holds the endpoint settings for two variants of the qualified timestamp service: license-key
 * access in Parametry and token access in ParametryQtsWithToken. Each class appends the same fixed
 * paths to its base URL, so the base must end with a slash; a base B/ gives the timestamp endpoint
 * B/cgmtscom/qts.
 */
namespace EDokument.Configuration
{
    /// <summary>
    /// Parametry pro VALVIVEX QTS
    /// </summary>
    public class Parametry
    {
        /// <summary>
        /// When true, SetEnabled in ConfControlTimeStamp forces the service checkbox on and locks
        /// it, provided a license key or a token license exists.
        /// </summary>
        internal bool AutoValvivexTS = false;

        internal string SapID = "";
        /// <summary>
        /// An empty value means no license key is configured; the checkbox handler and SetEnabled
        /// test it with IsNullOrEmpty, and a successful activation copies it alongside SapID.
        /// </summary>
        internal string LicenseKeyQTS = "";
        internal string UrlValvivexTS = "https://qts.timestamp-cloud.example:10443/";
        
        internal string UrlQTS
        {
            get 
            {
                return this.UrlValvivexTS + "cgmtscom/qts";
            }
        }
        internal string UrlQTSCheck
        {
            get
            {
                return this.UrlValvivexTS + "cgmtscom/qtscheck";
            }
        }

        internal string UrlActivateSN
        {
            get 
            {
                return this.UrlValvivexTS + "cgmtscom/activate";
            }
        }

        internal string UrlDeactivateSN
        {
            get
            {
                return this.UrlValvivexTS + "cgmtscom/deactivate";
            }
        }

    }

    /// <summary>
    /// Parametry pro VALVIVEX QTS with token
    /// </summary>
    public class ParametryQtsWithToken
    {
        /// <summary>
        /// Read once when the instance is created; if the setting is absent, Get returns null and
        /// the built-in default base is used.
        /// </summary>
        internal string UrlQtsWithToken = Settings.Get("EDokument.UrlQtsWithToken") ?? "https://qts.token-timestamp.example/";

        internal string UrlQTS
        {
            get
            {
                return this.UrlQtsWithToken + "cgmtscom/qts";
            }
        }
        internal string UrlQTSCheck
        {
            get
            {
                return this.UrlQtsWithToken + "cgmtscom/qtscheck";
            }
        }

        internal string UrlActivateSN
        {
            get
            {
                return this.UrlQtsWithToken + "cgmtscom/activate";
            }
        }

        internal string UrlDeactivateSN
        {
            get
            {
                return this.UrlQtsWithToken + "cgmtscom/deactivate";
            }
        }
    }

}
