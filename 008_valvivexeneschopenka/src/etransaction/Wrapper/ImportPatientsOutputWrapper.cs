/*
 * Holds the import-patients reply and several small read-only views over JSON objects used by the
 * other reply types. Only ImportPatientsOutputWrapper derives from BaseWrapper; the other four
 * hold a private JObject and have no error or licence fields.
 */
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction.Wrapper
{
    public class ImportPatientsOutputWrapper : BaseWrapper
    {
        public ImportPatientsOutputWrapper(JObject data) : base(data) { }

        /// <summary>
        /// Same keys and wrapper types as the matching GetDoctorOutputWrapper members, but without
        /// its workplace lists or import status.
        /// </summary>
        public InvitationStatusWrapper InvitationStatus => data["invitationstatus"] is JObject j ? new InvitationStatusWrapper(j) : null;
        public UserDetailWrapper UserDetail => data["userdetail"] is JObject j ? new UserDetailWrapper(j) : null;
        public string UserStatus => data["userstatus"]?.ToString();
        public WorkplaceDetailWrapper WorkplaceDetail => data["workplacedetail"] is JObject j ? new WorkplaceDetailWrapper(j) : null;
        public string WorkplaceMappingStatus => data["workplacemappingstatus"]?.ToString();

        /// <summary>
        /// Duplicates the GetDoctorOutputWrapper constants with identical values. Changing one set
        /// leaves the other unchanged.
        /// </summary>
        public const string USER_STATUS_APICODEKNOWN = "tokenknown";
        public const string WORKPLACE_MAPPING_MAPPED = "mapped";
        public const string WORKPLACE_MAPPING_NEEDED = "needed";
        public const string WORKPLACE_MAPPING_NOTALLOWED = "notallowed";
    }

    public class G2DoctorWrapper
    {
        private readonly JObject data;

        public G2DoctorWrapper(JObject j)
        {
            this.data = j;
        }

        public string FullName => data["fullName"]?.ToString();
        public string Icp => data["icp"]?.ToString();
        public string Odbornost => data["odbornost"]?.ToString();
        public string Role => data["role"]?.ToString();
        public string UserId => data["userId"]?.ToString();
    }

    public class RoleWrapper
    {
        private readonly JObject data;

        public RoleWrapper(JObject j)
        {
            this.data = j;
        }

        public string Key => data["key"]?.ToString();
        public string Name => data["name"]?.ToString();
    }

    /// <summary>
    /// Element type of LicenceStatusWrapper.UsedDoctors. Its nested "g2doctor" object is wrapped on
    /// each read, and is null if absent or not an object.
    /// </summary>
    public class UsedDoctor
    {
        private readonly JObject data;

        public UsedDoctor(JObject j)
        {
            this.data = j;
        }

        public G2DoctorWrapper G2Doctor => data["g2doctor"] is JObject j ? new G2DoctorWrapper(j) : null;
        public string TokenHash => data["tokenhash"]?.ToString();
        /// <summary>
        /// Returned as raw text, not parsed as a date.
        /// </summary>
        public string Updated => data["updated"]?.ToString();
        public string Zam => data["zam"]?.ToString();
    }

    /// <summary>
    /// Exposes a link object's href, method and rel as text, each null when absent.
    /// </summary>
    public class Link
    {
        private readonly JObject data;

        public Link(JObject j)
        {
            this.data = j;
        }

        public string Href => data["href"]?.ToString();
        public string Method => data["method"]?.ToString();
        public string Rel => data["rel"]?.ToString();
    }
}
