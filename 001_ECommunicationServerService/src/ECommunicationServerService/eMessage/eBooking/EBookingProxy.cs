/*
 * Typed WCF client for the eBooking contract; GetSchedulledMessages forwards straight to the
 * channel.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using ECommunicationServerService.service;

namespace cz.valvivex.com.EBooking
{
    /// <summary>
    /// Klient serveru eBooking; hlavičky volajícího přidává HeaderAddingClientBehavior.
    /// </summary>
    public class EBookingProxy : ClientBase<IeMessageServer>, IeMessageServer
    {
        public EBookingProxy(Binding binding, EndpointAddress remoteAddress, ILoginInfoClientSide securityBehaviour)
            : base(binding, remoteAddress)
        {
            // With null, no behavior is added and calls go out without the caller's headers.
            if (securityBehaviour != null)
            {
                // Added in the constructor, before first use of Channel creates the channel,
                // because endpoint behaviors are applied when the channel factory opens.
                Endpoint.Behaviors.Add(new HeaderAddingClientBehavior(securityBehaviour));
            }
        }

        public XmlElement GetSchedulledMessages(string datumOd, string datumDo)
        {
            return Channel.GetSchedulledMessages(datumOd, datumDo);
        }
    }
}
