/*
 * Result of a submission SOAP call: success and fault details, the message ID, the parse state
 * with any parsing exception, and signature data. VerifySignature reports failure text through
 * errorMessage, and the raw bytes are copied out with CopyRawDataToBuffer.
 */
using System;
using valvivex.lib.Certificates;

namespace ECommunication.VZP
{
	internal interface IPortalVzpSubmissionSoapResponse
	{
		bool Success { get; }
		string ErrorMessage { get; }
		string MessageID { get; }
		int RawDataLength { get; }
		bool IsSigned { get; }
		ICertificateInfo SigningCertificate { get; }
		Exception ResultParsingException { get; }
		SoapIncomingMessageState State { get; }
		string FaultCode { get; }
		string FaultString { get; }
		void CopyRawDataToBuffer(byte[] buffer, int index);
		bool VerifySignature(bool verifySignatureOnly, out string errorMessage);
		SoapSubmissionResponseType SoapResponseType { get; }
	}
}
