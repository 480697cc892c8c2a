/*
 * Reads the doctor reply: two workplace lists tagged as available or used, the invitation and
 * patient-import status objects, user and workplace details, and the user and mapping status
 * strings. All keys are lowercase except "patientsImportStatus".
 */
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction.Wrapper
{
    public class GetDoctorOutputWrapper : BaseWrapper
    {
        public GetDoctorOutputWrapper(JObject data) : base(data) { }

        /// <summary>
        /// Builds a fresh array on each read, and a missing or non-array key gives an empty array.
        /// Each element is cast to JObject, so a non-object element throws InvalidCastException,
        /// unlike the filtered lists in the other wrappers.
        /// </summary>
        public WorkplaceItemWrapper[] AvailableWorkplacesForAssign
        {
            get
            {
                if (data["availableworkplacesforassign"] is JArray items)
                {
                    WorkplaceItemWrapper[] workplaceItems = new WorkplaceItemWrapper[items.Count];
                    for (int i = 0; i < items.Count; i++)
                    {
                        workplaceItems[i] = new WorkplaceItemWrapper((JObject)items[i], WorkplaceItemWrapper.UsageType.Available);
                    }
                    return workplaceItems;
                }
                else
                {
                    return new WorkplaceItemWrapper[] { };
                }
            }
        }

        public InvitationStatusWrapper InvitationStatus => data["invitationstatus"] is JObject j ? new InvitationStatusWrapper(j) : null;

        /// <summary>
        /// Reads the same key and wrapper type as
        /// GetPatientsImportStatusOutputWrapper.PatientsImportStatus.
        /// </summary>
        public PatientsImportStatusWrapper PatientsImportStatus => data["patientsImportStatus"] is JObject j ? new PatientsImportStatusWrapper(j) : null;

        /// <summary>
        /// Same shape as AvailableWorkplacesForAssign, but read from "usedworkplaceforassign" and
        /// tagged UsageType.Used.
        /// </summary>
        public WorkplaceItemWrapper[] UsedWorkplaceForAssign
        {
            get
            {
                if (data["usedworkplaceforassign"] is JArray items)
                {
                    WorkplaceItemWrapper[] workplaceItems = new WorkplaceItemWrapper[items.Count];
                    for (int i = 0; i < items.Count; i++)
                    {
                        workplaceItems[i] = new WorkplaceItemWrapper((JObject)items[i], WorkplaceItemWrapper.UsageType.Used);
                    }
                    return workplaceItems;
                }
                else
                {
                    return new WorkplaceItemWrapper[] { };
                }
            }
        }
        public UserDetailWrapper UserDetail => data["userdetail"] is JObject j ? new UserDetailWrapper(j) : null;
        public string UserStatus => data["userstatus"]?.ToString();
        public WorkplaceDetailWrapper WorkplaceDetail => data["workplacedetail"] is JObject j ? new WorkplaceDetailWrapper(j) : null;
        public string WorkplaceMappingStatus => data["workplacemappingstatus"]?.ToString();

        /// <summary>
        /// Literal values that callers can compare UserStatus and WorkplaceMappingStatus with.
        /// Neither getter lowercases its text, unlike Error.
        /// </summary>
        public const string USER_STATUS_APICODEKNOWN = "tokenknown";
        public const string WORKPLACE_MAPPING_MAPPED = "mapped";
        public const string WORKPLACE_MAPPING_NEEDED = "needed";
        public const string WORKPLACE_MAPPING_NOTALLOWED = "notallowed";
    }
}
