/*
 * An interface nested in the model; its parent only supplies integration system identity.
 */
using valvivex.etransaction.Integration;

namespace valvivex.eneschopenka.etransaction.gui
{
    public partial class UserInvitationDetailControlModel
    {
        public interface IUserInvitationDetailModelParent : IIntegrationSystemAware
        {
        }
    }
}
