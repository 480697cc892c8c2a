/*
 * Adds fixed HTTP headers to every request sent through a WCF client endpoint. The endpoint
 * behavior registers the same object as a client message inspector, and the inspector turns each
 * "name: value" string into an entry on an HttpRequestMessageProperty attached to the outgoing
 * message.
 */
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace ECommunicationServerService.Tests
{
	/// <summary>Sends the given HTTP headers ("name: value") with every call, as the AIS modules do (X-VALVIVEX-*).</summary>
	class HeaderBehavior : IEndpointBehavior, IClientMessageInspector
	{
		private readonly string[] headers;

		public HeaderBehavior(string[] headers) { this.headers = headers; }

		/// <summary>
		/// Only the client side takes part; the dispatch, binding and validation hooks below are
		/// left empty.
		/// </summary>
		public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { clientRuntime.MessageInspectors.Add(this); }

		public object BeforeSendRequest(ref Message request, System.ServiceModel.IClientChannel channel)
		{
			var http = new HttpRequestMessageProperty();
			foreach (string header in headers)
			{
				int i = header.IndexOf(':');
				http.Headers[header.Substring(0, i).Trim()] = header.Substring(i + 1).Trim();
			}
			// Setting the property by its well-known name replaces any HTTP request property
			// already on the message. Null is returned because AfterReceiveReply needs no
			// correlation state.
			request.Properties[HttpRequestMessageProperty.Name] = http;
			return null;
		}

		public void AfterReceiveReply(ref Message reply, object correlationState) { }
		public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }
		public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }
		public void Validate(ServiceEndpoint endpoint) { }
	}
}
