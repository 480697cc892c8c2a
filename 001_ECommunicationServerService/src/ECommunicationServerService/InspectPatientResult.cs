/*
 * Carries the outcome of one asynchronous insured-person check back over WCF: the internal patient
 * id, the wrapped insurance-status, capitation and ICP contract query results, and one raw XML
 * element.
 */
using System.Runtime.Serialization;
using ECommunicationServer.Portal.Hosts;

namespace ECommunicationServerService
{
    /// <summary>
    /// Výsledek asynchronní kontroly pojištěnce: stav pojištění, kapitační registrace, smlouva ICP a data MedicalNet.
    /// </summary>
    [DataContract(Namespace = "http://cz.valvivex.com/")]
    public class InspectPatientResult
    {
        [DataMember]
        public string internalPatientId { get; set; }
        [DataMember]
        public stavPojisteniB2BOutputWrapper stavPojisteniB2BOutput { get; set; }
        [DataMember]
        public kapitacniRegistraceOutputWrapper kapitacniRegistraceOutput { get; set; }
        [DataMember]
        public stavSmlouvyICPICPPB2BOutputWrapper stavSmlouvyICPICPPB2BOutput { get; set; }
        /// <summary>
        /// Kept as a bare XmlElement, so its content passes through without any data contract of
        /// its own.
        /// </summary>
        [DataMember]
        public System.Xml.XmlElement MedicalNetParticipant { get; set; }
    }
}
