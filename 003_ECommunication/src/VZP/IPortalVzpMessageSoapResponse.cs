/*
 * Result of a message SOAP call: a success flag and error text, the service name, and the payload
 * as raw bytes, text or a deserialized object.
 */
namespace ECommunication.VZP
{
	internal interface IPortalVzpMessageSoapResponse
	{
		bool Success { get; }
		string ErrorMessage { get; }
		AsyncServiceName ServiceName { get; }
		byte[] RawPayload{ get;}
		object DeserializedPayload { get; }
		string GetRawPayloadText();
		string RawText { get; }
	}
}
