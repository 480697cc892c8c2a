/*
 * WCF client-side message inspector that moves identity data through HTTP headers, using one
 * shared parent object in both directions. Before each request it writes user, client, computer,
 * version and AIS values from the parent into the request's HTTP property, percent-encoding each
 * one. After each reply it reads the service instance ID and server version headers, unescapes
 * them and stores them back on the same parent.
 */
namespace ECommunicationServerService.eMessage.eBooking
{
    using System;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Dispatcher;
    using valvivex.lib.service;
    using valvivex.lib.cgmserver;
    using System.Globalization;

    public class HeaderAddingMessageInspector : IClientMessageInspector
    {
        /// <summary>
        /// The parent supplies the outgoing header values and is also written with reply values, so
        /// the latest reply's data is visible to anything else holding the same object.
        /// </summary>
        private ILoginInfoClientSide parent;

        public HeaderAddingMessageInspector(ILoginInfoClientSide parent)
        {
            this.parent = parent;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            if (reply.Properties != null && reply.Properties.ContainsKey(HttpResponseMessageProperty.Name))
            {
                var prop = (HttpResponseMessageProperty)reply.Properties[HttpResponseMessageProperty.Name];
                if (prop != null)
                {
                    // Both properties are assigned on every reply that has an HTTP property, so a
                    // reply without one of these headers resets the stored value to null.
                    this.parent.ServiceInstanceID = getValueFromHeaderSafe(prop, "X-VALVIVEX-SERVICEID");
                    this.parent.ServerVersion = getValueFromHeaderSafe(prop, "X-VALVIVEX-SERVERVER");
                }
            }
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            HttpRequestMessageProperty prop;
            // An HTTP property already on the message is reused so headers set elsewhere are kept.
            // Otherwise a new one is attached.
            if (request.Properties.ContainsKey(HttpRequestMessageProperty.Name))
            {
                prop = (HttpRequestMessageProperty)request.Properties[HttpRequestMessageProperty.Name];
            }
            else
            {
                prop = new HttpRequestMessageProperty();
                request.Properties.Add(HttpRequestMessageProperty.Name, prop);
            }

            // The invariant culture keeps the header text independent of the current thread's
            // culture settings.
            string userId = parent.AisUserId.ToString(CultureInfo.InvariantCulture);
            headersAddSafe(prop, "X-VALVIVEX-USERID", userId);
            headersAddSafe(prop, "X-VALVIVEX-AUTHUSERID", parent.AisAuthUserId);
            headersAddSafe(prop, "X-VALVIVEX-CLIENTID", parent.ClientId);
            headersAddSafe(prop, "X-VALVIVEX-COMPNAME", parent.CompName);
            headersAddSafe(prop, "X-VALVIVEX-G2EXTENDEDINFO", parent.G2ExtendedInfo);
            headersAddSafe(prop, "X-VALVIVEX-CLIENTVER", parent.ClientVer);
            // A new GUID is generated for each request, so every call carries a distinct value.
            headersAddSafe(prop, "X-VALVIVEX-CON", GuidEncoder.Encode(Guid.NewGuid()));
            // The cast through object compiles for any type but throws InvalidCastException at run
            // time unless parent also implements ICgmserverInvokerCore2.
            headersAddSafe(prop, "X-VALVIVEX-AISTYPE", ((ICgmserverInvokerCore2)(object)parent).AisType);
            headersAddSafe(prop, "X-VALVIVEX-AISURL", ((ICgmserverInvokerCore2)(object)parent).AisUrl);

            // Return value is passed to method AfterReceiveReply as correlationState.
            return null;
        }

        private static string getValueFromHeaderSafe(HttpResponseMessageProperty prop, string headerName)
        {

            var headerValue = prop.Headers[headerName];
            string result = null;
            try
            {
                // An absent header gives null. A decoding error is traced and also gives null, so
                // the reply is not failed.
                result = headerValue == null ? null : Uri.UnescapeDataString(headerValue);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
            return result;
        }

        private static void headersAddSafe(HttpRequestMessageProperty prop, string headerName, string headerValue)
        {
            // Percent-encoding keeps the value header-safe, for example "a b" becomes "a%20b". A
            // null value is passed to Headers.Add unencoded.
            var headerValue2 = headerValue == null ? null : Uri.EscapeDataString(headerValue);
            prop.Headers.Add(headerName, headerValue2);
        }
    }
}
