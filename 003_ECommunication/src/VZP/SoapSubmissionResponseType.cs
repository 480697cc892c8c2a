/*
 * Which submission SOAP response a result came from, exposed through SoapResponseType.
 */
namespace ECommunication.VZP
{
	internal enum SoapSubmissionResponseType
	{
		odesliZpravu,
		odeslaniZprav
	}
}
