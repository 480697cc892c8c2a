/*
 * Attaches HTTP headers describing the logged-in client to every outgoing WCF call, and reads two
 * server headers from each reply. HeaderAddingClientBehavior is added to an endpoint's behaviors.
 * WCF calls its ApplyClientBehavior when building the client runtime, and that registers a
 * HeaderAddingMessageInspector sharing the same ILoginInfoClientSide. The inspector reads identity
 * values from that object before each send and writes ServiceInstanceID and ServerVersion back
 * into it after each reply, so the object carries state between calls. Values are percent-encoded
 * going out and decoded coming in.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Description;

namespace ECommunicationServerService.service
{
	public class HeaderAddingClientBehavior : IEndpointBehavior
	{
		private ILoginInfoClientSide parent;

		public HeaderAddingClientBehavior(ILoginInfoClientSide parent)
		{
			this.parent = parent;
		}

		#region IEndpointBehavior Members

		public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
		{
		}

		/// <summary>
		/// This is the only member here that does anything; the other IEndpointBehavior members are
		/// left empty on purpose.
		/// </summary>
		public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
		{
			clientRuntime.MessageInspectors.Add(new HeaderAddingMessageInspector(parent));
		}

		public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
		{
		}

		public void Validate(ServiceEndpoint endpoint)
		{
		}

		#endregion
	}
	public class HeaderAddingMessageInspector : IClientMessageInspector
	{
		/// <summary>
		/// This is the same object the behavior was built with; the inspector both reads it and
		/// mutates it.
		/// </summary>
		private ILoginInfoClientSide parent;

		public HeaderAddingMessageInspector(ILoginInfoClientSide parent)
		{
			this.parent = parent;
		}

		#region IClientMessageInspector Members

		public void AfterReceiveReply(ref Message reply, object correlationState)
		{
			// Replies without an HTTP response property, for example over non-HTTP bindings, leave
			// parent untouched.
			if(reply.Properties != null && reply.Properties.ContainsKey(HttpResponseMessageProperty.Name))
			{
				HttpResponseMessageProperty property = (HttpResponseMessageProperty)reply.Properties[HttpResponseMessageProperty.Name];
				if (property != null)
				{
					string serviceId = getValueFromHeaderSafe(property, "X-VALVIVEX-SERVICEID");
					// Assigned even when the header is absent, so a reply without it resets the
					// value to null.
					parent.ServiceInstanceID = serviceId;

					string serverVersion = getValueFromHeaderSafe(property, "X-VALVIVEX-SERVERVER");
					parent.ServerVersion = serverVersion;
				}
			}
		}

		public object BeforeSendRequest(ref Message request, IClientChannel channel)
		{
			HttpRequestMessageProperty httpRequestProperty;
			// An existing HTTP property is reused so that headers added by other code survive;
			// otherwise a new one is attached to the message.
			if (request.Properties.ContainsKey(HttpRequestMessageProperty.Name))
			{
				httpRequestProperty = (HttpRequestMessageProperty)request.Properties[HttpRequestMessageProperty.Name];
			}
			else
			{
				httpRequestProperty = new HttpRequestMessageProperty();
				request.Properties.Add(HttpRequestMessageProperty.Name, httpRequestProperty);
			}

			string usr = parent.AisUserId.ToString(CultureInfo.InvariantCulture);
			HttpRequestMessageProperty headers = httpRequestProperty;
			headersAddSafe(headers, "X-VALVIVEX-USERID", usr);
			headersAddSafe(headers, "X-VALVIVEX-AUTHUSERID", parent.AisAuthUserId);
			headersAddSafe(headers, "X-VALVIVEX-CLIENTID", parent.ClientId);
			headersAddSafe(headers, "X-VALVIVEX-COMPNAME", parent.CompName);
			headersAddSafe(headers, "X-VALVIVEX-G2EXTENDEDINFO", parent.G2ExtendedInfo);
			headersAddSafe(headers, "X-VALVIVEX-CLIENTVER", parent.ClientVer);
			// This header set matches the one MsqlSupport sends on its raw HTTP call, including a
			// fresh encoded GUID on every request.
			headersAddSafe(headers, "X-VALVIVEX-CON", global::GuidEncoder.Encode(Guid.NewGuid()));

			//dle specifikace muze info chybet
			string aisType = parent.GetType()?.GetProperty("AisType")?.GetValue(parent)?.ToString();
			headersAddSafe(headers, "X-VALVIVEX-AISTYPE", aisType);

			//dle specifikace muze info chybet
			string aisUrl = parent.GetType()?.GetProperty("AisUrl")?.GetValue(parent)?.ToString();
			headersAddSafe(headers, "X-VALVIVEX-AISURL", aisUrl);

			// No correlation state is needed, so AfterReceiveReply gets null.
			return null;
		}

		private static string getValueFromHeaderSafe(HttpResponseMessageProperty prop, string headerName)
		{
			var headerValueEncoded = prop.Headers[headerName];
			string headerValue = null;
			try
			{
				// Reverses the percent-encoding used on outgoing headers, so "a%20b" becomes "a
				// b".
				headerValue = headerValueEncoded == null ? null : Uri.UnescapeDataString(headerValueEncoded);
			}
			catch(Exception e)
			{
				// Decoding errors are only traced, and the caller then receives null.
				Trace.WriteLine(e.ToString());
			}

			return headerValue;
		}

		private static void headersAddSafe(HttpRequestMessageProperty prop, string headerName, string headerValue)
		{
			string headerValueEncoded = (headerValue != null) ? Uri.EscapeDataString(headerValue) : null;
			prop.Headers.Add(headerName, headerValueEncoded);
		}
		#endregion
	}
}
