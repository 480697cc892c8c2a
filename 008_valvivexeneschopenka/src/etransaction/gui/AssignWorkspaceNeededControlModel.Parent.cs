/*
 * An interface nested in the model, whose parent exposes only the integration system code and
 * name.
 */
using valvivex.etransaction.Integration;

namespace valvivex.eneschopenka.etransaction.gui
{
    public partial class AssignWorkspaceNeededControlModel
    {
        public interface AssignWorkspaceNeededControlModelParent : IIntegrationSystemAware
        {
        }
    }
}
