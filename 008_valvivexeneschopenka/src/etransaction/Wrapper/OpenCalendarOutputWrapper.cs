/*
 * Exposes the "url" value from a calendar-opening response, or null when absent.
 */
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction.Wrapper
{
    public class OpenCalendarOutputWrapper : BaseWrapper
    {

        public OpenCalendarOutputWrapper(JObject data) : base(data)
        {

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
