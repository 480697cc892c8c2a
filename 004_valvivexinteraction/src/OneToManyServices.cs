/*
 * Builds the one-to-many interactions link and its local-storage XML from the input settings.
 * Build fills Link and LocalStorage. BuildBase64 calls Build and then replaces LocalStorage with a
 * base64-wrapped form, so LocalStorage holds different content depending on which method ran.
 */
using valvivex.interaction.Tools;
using System;

namespace valvivex.interaction
{
    /// <summary>
    /// Create link to WebBrowser control.
    /// </summary>
    internal class OneToManyServices
    {
        static public string serviceUrl(int testServerId)
        {
            if (testServerId == -2) // e-recept-dev
            {
                return "di-dev/one-to-many-interactions";
            }

            return "di/one-to-many-interactions";
        }

        private Xml Input { get; set; }

        public Xml xmlOutput { get; private set; }

        public string Link { get; private set; }

        public Xml LocalStorage { get; private set; }

        public OneToManyServices(Xml xmlInput)
        {
            Input = xmlInput;
        }

        internal string Build()
        {

            using (G3Settings settings = new G3Settings(Input))
            {
                // settings.Url is a format string whose {0} gets the service path; server id -2
                // gives "di-dev/one-to-many-interactions", and the valvivex server adds "?Invoke="
                // plus the id.
                Link = String.Format(settings.Url, serviceUrl(settings.TestServerID));
                if (settings.UseValvivexServer)
                {
                    Link += String.Format("?Invoke={0}", settings.TestServerID);
                }

                using (LocalStorage localStorage = new LocalStorage(Input))
                {
                    LocalStorage = localStorage.CreateLocalStorageOneToMany(settings.TestServerID);
                }


            }
            return Link;
        }

        internal string BuildBase64()
        {
            Build();

            string localStorage = LocalStorage.ToString();
            // Empty storage text becomes "<localStorage />" rather than an element wrapping an
            // empty base64 string.
            if (!String.IsNullOrEmpty(localStorage))
            {
                LocalStorage = new Xml("<localStorage>" + Tool.ToBase64(localStorage) + "</localStorage>");
            }
            else
            {
                LocalStorage = new Xml("<localStorage />");
            }


            return Link;
        }
    }
}
