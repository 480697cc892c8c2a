/*
 * Reads a licence status object: demo mode text, a licensed flag, a licence count and a lazily
 * built list of used doctors.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace valvivex.eneschopenka.etransaction.Wrapper
{
    public class LicenceStatusWrapper : BaseWrapper
    {
        public LicenceStatusWrapper(JObject data) : base(data)
        { }

        public string DemoMode => data["demoMode"]?.ToString();
        /// <summary>
        /// Missing or blank gives false. Otherwise Convert.ToBoolean accepts "true" or "false" in
        /// any case and throws FormatException on other text, such as "1".
        /// </summary>
        public bool IsLicenced
        {
            get
            {
                bool isLicenced = false;
                string s = data["isLicenced"]?.ToString();
                if (!string.IsNullOrWhiteSpace(s))
                {
                    isLicenced = Convert.ToBoolean(s);
                }
                return isLicenced;
            }
        }
        /// <summary>
        /// Missing or blank gives 0, and "3" gives 3. Non-numeric text throws FormatException, and
        /// values beyond int range throw OverflowException.
        /// </summary>
        public int LicenceCount
        {
            get
            {
                int count = 0;
                string s = data["licenceCount"]?.ToString();
                if (!string.IsNullOrWhiteSpace(s))
                {
                    count = Convert.ToInt32(s);
                }
                return count;
            }
        }

        /// <summary>
        /// Skips non-object elements, and is empty when the key is missing.
        /// </summary>
        public IEnumerable<UsedDoctor> UsedDoctors
        {
            get
            {
                if (data["usedDoctors"] is JArray items)
                {
                    return items.Where(j => j is JObject).Select(j => new UsedDoctor((JObject)j));
                }
                else
                {
                    return new UsedDoctor[0];
                }
            }
        }
    }
}
