/*
 * Login details that the client side exposes as read-only values, and two server-side values that
 * can only be set.
 */
using System.Windows.Forms;

namespace ECommunicationServerService.service
{
    public interface ILoginInfoClientSide
    {
        string AisAuthUserId { get; }

        int AisUserId { get; }

        string ClientId { get; }

        string ClientVer { get; }

        string CompName { get; }

        string G2ExtendedInfo { get; }

        string ServerVersion { set; }

        string ServiceInstanceID { set; }
    }
}
