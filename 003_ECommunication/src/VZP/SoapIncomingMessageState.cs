/*
 * Parse outcome of an incoming SOAP document, exposed by submission responses through State;
 * NotParsed is the default.
 */
namespace ECommunication.VZP
{
	internal enum SoapIncomingMessageState
	{
		NotParsed,
		DocumentIsEmpty,
		DocumentIsHtml,
		DocumentIsSoapMessage,
		DocumentIsSoapFaultResponse,
		DocumentParsingError
	}
}
