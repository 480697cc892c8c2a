/*
 * WCF contract with one operation that takes an array of GUIDs and returns an array of
 * EmessageEventDoc objects.
 */
namespace ECommunicationServerService.eMessage {
    
    
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://cz.valvivex.com/")]
    public interface IeMessageForEbookingServer {
        
        [System.ServiceModel.OperationContractAttribute()]
        EmessageEventDoc[] GetEventsSmsTrueStatus(System.Guid[] previewStateItems);
    }
}
