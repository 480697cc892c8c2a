/*
 * Reads a patient lookup result: a status string and a list of cases. Each case exposes pac, prac,
 * title and url from its own JSON object.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction.Wrapper
{
    public class GetPatientOutputWrapper : BaseWrapper
    {
        public GetPatientOutputWrapper(JObject data)
            : base(data)
        {
        }

        /// <summary>
        /// Non-object elements are dropped. The query is lazy, so each enumeration creates new Case
        /// objects. A missing array gives an empty array.
        /// </summary>
        public IEnumerable<Case> Cases
        {
            get
            {
                return (data["cases"] as JArray)?.Where(j => j is JObject).Select(j => new Case((JObject)j)) ?? new Case[] { };
            }
        }

        public string Status
        {
            get
            {
                return data["status"]?.ToString();
            }
        }

        /// <summary>
        /// Holds its JObject directly instead of deriving from BaseWrapper, so it carries only
        /// these four properties.
        /// </summary>
        public class Case
        {
            private readonly JObject data;

            public Case(JObject j)
            {
                data = j;
            }

            public string Pac
            {
                get
                {
                    return data["pac"]?.ToString();
                }
            }

            public string Prac
            {
                get
                {
                    return data["prac"]?.ToString();
                }
            }

            public string Title
            {
                get
                {
                    return data["title"]?.ToString();
                }
            }

            public string Url
            {
                get
                {
                    return data["url"]?.ToString();
                }
            }
        }
    }
}
