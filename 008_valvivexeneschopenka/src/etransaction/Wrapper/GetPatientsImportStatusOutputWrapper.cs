/*
 * Reply wrapper exposing the nested "patientsImportStatus" object, or null when it is absent or
 * not an object. The ImportStatus constructor accepts both cases.
 */
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction.Wrapper
{
    public class GetPatientsImportStatusOutputWrapper : BaseWrapper
    {
        public GetPatientsImportStatusOutputWrapper(JObject data) : base(data) { }

        public PatientsImportStatusWrapper PatientsImportStatus => data["patientsImportStatus"] is JObject j ? new PatientsImportStatusWrapper(j) : null;
    }
}
