/*
 * Reads a case-detail reply: its plain summary text and a list of attachment records, each
 * exposing content type, description and download URL.
 */
using Newtonsoft.Json.Linq;
using System.Linq;

namespace valvivex.eneschopenka.etransaction.Wrapper
{
    public class DetailCaseOutputWrapper : BaseWrapper
    {
        public DetailCaseOutputWrapper(JObject data) : base(data) { }

        /// <summary>
        /// Built eagerly on each read. Elements of "attachment" that are not JSON objects are
        /// skipped, and a missing or non-array value gives an empty array, never null.
        /// </summary>
        public MedicalRecordWrapper[] MedicalRecords
        {
            get
            {
                if (data["attachment"] is JArray items)
                {
                    MedicalRecordWrapper[] medicalRecords =
                        items
                        .Where(j => j is JObject)
                        .Select(j => new MedicalRecordWrapper((JObject)j))
                        .ToArray();
                    return medicalRecords;
                }
                else
                {
                    return new MedicalRecordWrapper[] { };
                }
            }
        }

        public string SummaryPlain => data["summaryPlain"]?.ToString();

        /// <summary>
        /// Not a BaseWrapper, so attachments carry no error or licence fields.
        /// </summary>
        public class MedicalRecordWrapper
        {
            private readonly JObject data;
            public MedicalRecordWrapper(JObject data)
            {
                this.data = data;
            }

            public string ContentType => data["contentType"]?.ToString();
            public string Description => data["description"]?.ToString();
            public string DownloadUrl => data["downloadUrl"]?.ToString();
        }
    }
}
