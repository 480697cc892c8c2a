/*
 * Builds a browser link and its local-storage XML from the input settings, all inside the
 * constructor. It also keeps a base64-wrapped copy of that XML for hand-over as a string or COM
 * stream. The input is held in a static field, so all instances share it and each new instance
 * replaces the value earlier ones see. Constructor failures are only logged, leaving Link and the
 * storage values unset.
 */
using valvivex.interaction.Tools;
using System;
using System.Xml;

namespace valvivex.interaction
{
    /// <summary>
    /// Create link to WebBrowser control.
    /// </summary>
    internal class LinkInteractionService : IDisposable
    {
        private Xml Input
        {
            get
            {
                return xmlInput;
            }
            set
            {
                xmlInput = value;
            }
        }

        public string Link { get; private set; }

        private static Xml xmlInput;

        Xml _localStorage { get; set; }

        private Xml LocalStorage
        {
            get
            {
                return _localStorage;
            }
            set
            {
                _localStorage = value;

                // Assigning through this setter keeps localStorageAsBase64 in step: a non-empty
                // XML text becomes "<localStorage>" + base64 of that text + "</localStorage>", and
                // an empty one becomes "<localStorage />". A null value throws inside the try, is
                // logged, and leaves the previous base64 text in place.
                try
                {
                    if (Tool.IsNotNullOrEmpty(value.ToString()))
                    {
                        localStorageAsBase64 = "<localStorage>" + Tool.ToBase64(value.ToString()) + "</localStorage>";
                    }
                    else
                    {
                        localStorageAsBase64 = "<localStorage />";
                    }
                }
                catch (System.Exception ex)
                {
                    logger.Logger.Exception(ex, showError: true);
                }
            }
        }


        private string localStorageAsBase64 { get; set; }

        public static string serviceUrl(int testServerId)
        {
            // Id -2 picks the dev path, any other id the production one.
            if (testServerId == -2) // e-recept-dev
            {
                return "di-dev/";
            }

            return "di/";
        }

        public LinkInteractionService(Xml input)
        {
            logger.Logger.Method();

            try
            {
                Input = input;
                Run();
            }
            catch (Exception ex)
            {
                // Any exception from Run is shown through the logger and swallowed, so the object
                // is still created.
                logger.Logger.Exception(ex, showError: true);
            }
        }

        public void Dispose()
        {
            _localStorage?.Dispose();
            LocalStorage?.Dispose();
            Input.Dispose();
            logger.Logger.Result();
        }

        /// <summary>
        /// Hoty LIO pro browser přebytni do streamu parametru.
        /// </summary>
        /// <param name="output">bufer na LIO</param>
        internal void LocalStorageToIStream(System.Runtime.InteropServices.ComTypes.IStream output)
        {
            try
            {
                // Writes the plain XML text; LocalStorageBase64ToIStream writes the wrapped base64
                // form instead.
                Tools.StreamConventor.StringToIStream(output, LocalStorage?.ToString());
            }
            catch (Exception ex)
            {
                logger.Logger.Exception(ex, showError: true);
            }
        }

        /// <summary>
        /// Hoty LIO bse64 pro browser přebytni do streamu parametru.
        /// </summary>
        /// <param name="output">bufer na LIO</param>
        internal void LocalStorageBase64ToIStream(System.Runtime.InteropServices.ComTypes.IStream output)
        {
            try
            {
                Tools.StreamConventor.StringToIStream(output, localStorageAsBase64);
            }
            catch (Exception ex)
            {
                logger.Logger.Exception(ex, showError: true);
            }
        }

        /// <summary>
        /// Vrací LIO.
        /// </summary>
        internal string LocalStorageToString()
        {
            return LocalStorage?.ToString();
        }

        /// <summary>
        /// Vrací LIO Base64.
        /// </summary>
        internal string LocalStorageBase64ToString()
        {
            return localStorageAsBase64;
        }

        private void Run()
        {
            using (G3Settings settings = new G3Settings(Input))
            {
                // settings.Url acts as a format string whose {0} receives the service path; with
                // the valvivex server the id is added, e.g. "?Invoke=-2".
                Link = string.Format(settings.Url, serviceUrl(settings.TestServerID));
                if (settings.UseValvivexServer)
                {
                    Link += string.Format("?Invoke={0}", settings.TestServerID);
                }

                using (LocalStorage localStorage = new LocalStorage(Input))
                {
                    // Set through the property so the base64 form is computed at the same time.
                    LocalStorage = localStorage.CreateLocalStorageLIO(settings.TestServerID);
                }
            }
        }
    }
}
