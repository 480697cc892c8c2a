/*
 * WCF contract with one operation that takes two strings and returns an XmlElement.
 */
namespace ECommunicationServerService.eMessage.eBooking {
    
    
    [System.ServiceModel.ServiceContract(Namespace="http://cz.valvivex.com/")]
    public interface IeMessageServer {
        
        [System.ServiceModel.OperationContract]
        System.Xml.XmlElement GetSchedulledMessages(string datumOd, string datumDo);
    }
}
