/*
 * Declares a builder that adds no fields of its own to GenericBuilder.
 */
namespace valvivex.eneschopenka.etransaction.Builder
{
    internal class DisconnectCurrentUserInputBuilder : GenericBuilder
    {
    }
}
