/*
 * Typed view of the import status object that ImportStatus turns into UI text. Numbers, dates and
 * flags are parsed leniently and fall back to null or false.
 */
using Newtonsoft.Json.Linq;
using System;

namespace valvivex.eneschopenka.etransaction.Wrapper
{
    public class PatientsImportStatusWrapper : BaseWrapper
    {
        public PatientsImportStatusWrapper(JObject data) : base(data)
        { }

        public string AutoUpdateStatus => data["autoUpdateStatus"]?.ToString();

        /// <summary>
        /// Null when the key is missing or int.TryParse fails, as with "abc"; "5" gives 5.
        /// ImportStatus treats null and 0 differently: only 0 allows import.
        /// </summary>
        public int? CountNotImportedJobs
        {
            get
            {
                int? count = null;
                string s = data["countNotImportedJobs"]?.ToString();
                if (s != null && int.TryParse(s, out int i))
                {
                    count = i;
                }
                return count;
            }
        }

        /// <summary>
        /// Only a token that Json.NET already typed as Date yields text. It is formatted with "O"
        /// so that ImportStatus can parse it back with RoundtripKind; a date left as a plain string
        /// gives null.
        /// </summary>
        public string DateLastImportedJobs
        {
            get
            {
                string date = null;
                if (data["dateLastImportedJobs"] is JValue dateItem && dateItem.Type == JTokenType.Date && dateItem.Value != null)
                {
                    date = ((DateTime)dateItem.Value).ToString("O");
                }
                return date;
            }
        }

        /// <summary>
        /// Only text that bool.TryParse reads as true, such as "True" or "true", gives true. A
        /// missing key, "1" or any other text gives false.
        /// </summary>
        public bool InProgress
        {
            get
            {
                bool inProgress = false;
                string b = data["inProgress"]?.ToString();
                if (!string.IsNullOrEmpty(b) && bool.TryParse(b, out bool inProgressValue1) && inProgressValue1)
                {
                    inProgress = true;
                }
                return inProgress;
            }
        }
        public string LastException => data["lastException"]?.ToString();
        public string LastImportRange => data["lastImportRange"]?.ToString();
        public string NewRequestLastException => data["newRequestLastException"]?.ToString();
        public string NewRequestProgressMessage => data["newRequestProgressMessage"]?.ToString();
        public string ProgressMessage => data["progressMessage"]?.ToString();
        public string RequestPhaseDescription => data["requestPhaseDescription"]?.ToString();
    }
}
