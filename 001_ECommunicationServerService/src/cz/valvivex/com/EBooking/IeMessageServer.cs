/*
 * Partial WCF contract declaring the same operation signature and namespace as the eBooking
 * IeMessageServer contract.
 */
namespace cz.valvivex.com.EBooking {
    
    
    [System.ServiceModel.ServiceContract(Namespace="http://cz.valvivex.com/")]
    public partial interface IeMessageServer {
        
        [System.ServiceModel.OperationContract]
        System.Xml.XmlElement GetSchedulledMessages(string datumOd, string datumDo);
    }
}
