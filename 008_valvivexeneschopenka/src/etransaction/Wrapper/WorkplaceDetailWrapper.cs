/*
 * Reads a workplace's id, name and type from a JSON object as text. Each property is null when its
 * key is missing, and nothing is cached.
 */
using Newtonsoft.Json.Linq;
using System;

namespace valvivex.eneschopenka.etransaction.Wrapper
{
    public class WorkplaceDetailWrapper : BaseWrapper
    {
        public WorkplaceDetailWrapper(JObject data) : base(data)
        {
        }

        public string Id
        {
            get
            {
                return data["id"]?.ToString();
            }
        }

        public string Name
        {
            get
            {
                return data["name"]?.ToString();
            }
        }

        public string Type
        {
            get
            {
                return data["type"]?.ToString();
            }
        }
    }
}
