/*
 * WCF contract with two operations: a request taking a call context and four patient strings and
 * returning a string, and a response taking a string cookie and returning an int plus an out
 * InspectPatientResult.
 */
namespace ECommunicationServerService {
    
    
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://cz.valvivex.com/")]
    public interface IEKontrolAsyncService {
        
        [System.ServiceModel.OperationContractAttribute()]
        string EkrInspectPatientRequest(ECommunicationServer.Portal.Hosts.CallContextWrapper context, string internalPatientId, string cisloPojistence, string prijmeni, string kDatu);
        
        [System.ServiceModel.OperationContractAttribute()]
        int EkrInspectPatientResponse(string cookie, out InspectPatientResult patientInfo);
    }
}
