/*
 * Exposes one conflicting-patient JSON object as read-only properties. Each getter reads the
 * wrapped JObject again on every access, so nothing is cached and nested wrappers are new objects
 * each time. A missing key gives null, or an empty sequence for Links.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace valvivex.eneschopenka.etransaction.Wrapper
{
    public class ConflictPatientWrapper : BaseWrapper
    {
        public ConflictPatientWrapper(JObject data) : base(data)
        {
        }

        /// <summary>
        /// Lowercased with the invariant culture, so callers can compare against fixed lowercase
        /// text whatever the JSON casing or the current culture.
        /// </summary>
        public string CloudPatientStatus
        {
            get
            {
                return data["cloudPatientStatus"]?.ToString().ToLowerInvariant();
            }
        }

        /// <summary>
        /// Null when the key is missing or holds something other than a JSON object, such as an
        /// array.
        /// </summary>
        public G2PatientWrapper G2patient
        {
            get
            {
                var g2patient = data["g2patient"] as JObject;

                if (g2patient != null)
                {
                    return new G2PatientWrapper(g2patient);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Stays a string rather than a bool. A JSON true prints as "True" and is then lowercased
        /// to "true".
        /// </summary>
        public string IsArchived
        {
            get
            {
                return data["isArchived"]?.ToString().ToLowerInvariant();
            }
        }

        /// <summary>
        /// Array elements that are not objects are skipped. The result is a lazy query that builds
        /// new Link objects on every enumeration. When there is no array, it is an empty array.
        /// </summary>
        public IEnumerable<Link> Links
        {
            get
            {
                return (data["links"] as JArray)?.Where(j => j is JObject).Select(j => new Link((JObject)j)) ?? new Link[] { };
            }
        }

        public string Pac
        {
            get
            {
                return data["pac"]?.ToString();
            }
        }

        public string Url
        {
            get
            {
                // The URL is returned as given, so case-sensitive path and query parts
                // are kept.
                return data["url"]?.ToString();
            }
        }

        public ConflictPatientUserWrapper User
        {
            get
            {
                var user = data["user"] as JObject;

                if (user != null)
                {
                    return new ConflictPatientUserWrapper(user);
                }
                else
                {
                    return null;
                }
            }
        }
    }
}
