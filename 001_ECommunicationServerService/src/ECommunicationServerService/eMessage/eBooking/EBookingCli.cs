/*
 * Builds a WCF SOAP client for an eBooking endpoint on port 12382 and fetches scheduled messages
 * for a date range. The appSettings "proxy" value chooses the host and the proxy mode, and
 * "keepalive" turns HTTP keep-alive on or off. The constructor changes process-wide
 * ServicePointManager settings every time it runs. HeaderAddingClientBehavior installs a message
 * inspector that carries the caller's login info on outgoing requests.
 */
using valvivex.lib;
using valvivex.lib.service;
using cgmserverlib;
using cz.valvivex.com.EBooking;
using ECommunicationServerService.eMessage.eBooking;
using ECommunicationServerService.service;
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.Xml;
using ECommunicationServerNpgsqlPersistor;
using Npgsql;
using valvivex.lib.cgmserver;

namespace ECommunicationServerService.eMessage.eBooking
{
    class EBookingCli
    {
        private EBookingProxy ebServer;
        public EBookingCli(ECommunicationServerService.service.ILoginInfoClientSide loginInfo)
        {
            var proxySettings = System.Configuration.ConfigurationManager.AppSettings["proxy"];
            string eBookingHostName;
            if ("2".Equals(proxySettings))
            {
                eBookingHostName = System.Environment.MachineName;
            }
            else
            {
                eBookingHostName = "127.0.0.1";
            }
            var eBookingPort = "12382";
            // These static settings apply to every HTTP connection in the process, not only to
            // this client.
            System.Net.ServicePointManager.Expect100Continue = false;
            System.Net.ServicePointManager.CheckCertificateRevocationList = false;
            System.Net.ServicePointManager.DefaultConnectionLimit = int.MaxValue;
            System.Net.ServicePointManager.UseNagleAlgorithm = false;
            var binding = new System.ServiceModel.BasicHttpBinding();
            binding.TransferMode = System.ServiceModel.TransferMode.Buffered;
            if (string.IsNullOrWhiteSpace(proxySettings) || "0".Equals(proxySettings))
            {
                binding.UseDefaultWebProxy = false;
                binding.BypassProxyOnLocal = true;
            }
            else if ("2".Equals(proxySettings))
            {
                binding.ProxyAddress = new System.Uri("http://127.0.0.1:8888");
                binding.BypassProxyOnLocal = false;
                binding.UseDefaultWebProxy = false;
            }
            else
            {
                binding.UseDefaultWebProxy = true;
                binding.BypassProxyOnLocal = false;
            }
            binding.Security.Mode = System.ServiceModel.BasicHttpSecurityMode.None;
            // With buffered transfer, WCF requires MaxBufferSize to equal MaxReceivedMessageSize,
            // so both are set to 500,000,000.
            binding.MaxReceivedMessageSize = 500000000L;
            binding.MaxBufferSize = 500000000;
            binding.MaxBufferPoolSize = 524288L;
            // A 3-second open timeout and 6-second send and receive timeouts make a slow eBooking
            // service fail with a timeout rather than block the merge.
            binding.OpenTimeout = new TimeSpan(0, 0, 3);
            binding.ReceiveTimeout = new TimeSpan(0, 0, 6);
            binding.SendTimeout = new TimeSpan(0, 0, 6);
            
            // Every reader quota is raised to int.MaxValue, so response size is bounded only by
            // the message size limits above.
            var ebReaderQuotas = new System.Xml.XmlDictionaryReaderQuotas();
            ebReaderQuotas.MaxStringContentLength = int.MaxValue;
            ebReaderQuotas.MaxArrayLength = int.MaxValue;
            ebReaderQuotas.MaxBytesPerRead = int.MaxValue;
            ebReaderQuotas.MaxDepth = int.MaxValue;
            ebReaderQuotas.MaxNameTableCharCount = int.MaxValue;
            binding.ReaderQuotas = ebReaderQuotas;
            // Converting to a CustomBinding exposes the HTTP transport element, whose keep-alive
            // flag BasicHttpBinding does not offer.
            var customBinding = new System.ServiceModel.Channels.CustomBinding(binding);
            var httpTransport = customBinding.Elements.Find<System.ServiceModel.Channels.HttpTransportBindingElement>();
            var keepaliveSettings = System.Configuration.ConfigurationManager.AppSettings["keepalive"];
            // Keep-alive stays off unless the setting is present and not "0".
            if ("0".Equals(keepaliveSettings) || string.IsNullOrWhiteSpace(keepaliveSettings))
            {
                httpTransport.KeepAliveEnabled = false;
            }
            else
            {
                httpTransport.KeepAliveEnabled = true;
            }
            var eBookingUrl = string.Format("http://{0}:{1}/ebooking/ebooking-1", eBookingHostName, eBookingPort);
            Trace.WriteLine(string.Format("ebookingUrl: {0}", eBookingUrl));
            var eBookingEndpoint = new System.ServiceModel.EndpointAddress(new System.Uri(eBookingUrl));
            // The login info is handed to the proxy together with the binding and endpoint.
            ebServer = new EBookingProxy(customBinding, eBookingEndpoint, loginInfo);
            var serviceChannelFactory = ebServer.ChannelFactory;
            try // Mono has no SslCertificateAuthentication (NotImplementedException); the http endpoint uses none
            {
            if (serviceChannelFactory.Credentials.ServiceCertificate.SslCertificateAuthentication == null)
            {
                serviceChannelFactory.Credentials.ServiceCertificate.SslCertificateAuthentication = new System.ServiceModel.Security.X509ServiceCertificateAuthentication();
            }
            serviceChannelFactory.Credentials.ServiceCertificate.SslCertificateAuthentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.ChainTrust;
            }
            catch (NotImplementedException) { }
        }

        /// <summary>
        /// Only the date part of each bound is sent, formatted as yyyy-MM-dd, so any time of day is
        /// dropped.
        /// </summary>
        public XmlElement GetSchedulledMessages(DateTime scheduledOd, DateTime scheduledDo)
        {
            var schMsgXml = ebServer.GetSchedulledMessages(scheduledOd.Date.ToString("yyyy-MM-dd"), scheduledDo.Date.ToString("yyyy-MM-dd"));
            Trace.WriteLine(schMsgXml.OuterXml);
            return schMsgXml;
        }
    }

    /// <summary>
    /// A client-side endpoint behavior that attaches a HeaderAddingMessageInspector built from the
    /// given login info. Its other hooks do nothing.
    /// </summary>
    public class HeaderAddingClientBehavior : System.ServiceModel.Description.IEndpointBehavior
    {
        private ILoginInfoClientSide parent;
        public HeaderAddingClientBehavior(ILoginInfoClientSide parent)
        {
            this.parent = parent;
        }

        public void AddBindingParameters(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.ClientRuntime clientRuntime)
        {
            clientRuntime.MessageInspectors.Add(new HeaderAddingMessageInspector(parent));
        }

        public void ApplyDispatchBehavior(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(System.ServiceModel.Description.ServiceEndpoint endpoint)
        {
        }
    }
}
