using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;

namespace valvivex.interaction
{
    /// <summary>                               
    /// Parametry pro realizaci požadavku // Request Settings
    /// </summary>
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    public class RequestSettings : IDisposable
    {
        /// <summary>
        /// Api metoda // Jméno metody služby
        /// </summary>
        public string ApiMethod
        {
            get
            {
                // Checked when the value is read, not when it is set, so an empty method name
                // fails only when the request is built.
                if (string.IsNullOrWhiteSpace(apiMethod))
                    throw new ArgumentException(Localization.GetResource("argumentCantBeEmpty", "RequestSettings.ApiMethod"));
                return apiMethod;
            }
            set => apiMethod = value;
        }
        private string apiMethod { get; set; } = string.Empty;

        /// <summary>
        /// Http metoda pro odeslání požadavku
        /// </summary>
        public RequestMethod RequestMethod { get; set; } = RequestMethod.POST;

        /// <summary>
        /// Content type
        /// </summary>
        public string ContentType { get; set; } = "application/json";

        /// <summary>
        /// Odesilana data, je pole?
        /// </summary>
        public bool DataIsJArray { get; set; }= false;

        /// <summary>
        /// Odesílaný JObject
        /// </summary>
        private JObject json { get; set; } = null;
        public JObject Json { get { return json; } set { json = value; } }

        /// <summary>
        /// Čas pro timeout // TimeOut Period
        /// </summary>
        public int TimeOut { get; set; } = 30000;

        public void Dispose()
        {
            json = null;
            Json = null;
            // Forces a full garbage collection on every dispose, and each request disposes one of
            // these objects.
            GC.Collect();
        }
    }
}
