/*
 * Wraps an error JSON object and exposes only its type text.
 */
using Newtonsoft.Json.Linq;
using System;

namespace valvivex.eneschopenka.etransaction.Wrapper
{
    public class ExceptionWrapper : BaseWrapper
    {
        public ExceptionWrapper(JObject data) : base(data)
        {
        }

        /// <summary>
        /// Null when the key is missing.
        /// </summary>
        public string Type
        {
            get
            {
                return data["type"]?.ToString();
            }
        }
    }
}
