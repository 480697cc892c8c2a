/*
 * Submission response that accepts status Item1 or Item2 as success and turns any other status
 * into a refusal message via SoapHelper2. It also exposes the identifier of the first returned
 * request entry through IPortalVzpSubmissionSoapResponse.
 */
using ECommunication.VZP.B2BWSS2.XSD;
using ECommunication.Properties;

namespace ECommunication.VZP.B2BWSS2.Soap
{
	internal class odeslaniZpravSoapResponse : SoapIncomingMessage<OdeslaniZpravOdpovedTyp>,
		IPortalVzpSubmissionSoapResponse
	{
		/// <summary>
		/// SoapHelper2 maps Item2 to a request received whose processing will continue. So here,
		/// unlike the other responses, a submission still being processed also counts as success.
		/// </summary>
		public override bool Success { get { return base.Success && (this.Result.stavVyrizeniPozadavku == StavVyrizeniPozadavkuTyp.Item1 || this.Result.stavVyrizeniPozadavku == StavVyrizeniPozadavkuTyp.Item2); } }
		public override string ErrorMessage
		{
			get
			{
				// This condition mirrors Success, so a status accepted there never produces a
				// refusal text here. For example, ItemM4 gives the number plus the
				// duplicate-request text.
				if (this.Result != null && this.Result.stavVyrizeniPozadavku != StavVyrizeniPozadavkuTyp.Item1 && this.Result.stavVyrizeniPozadavku != StavVyrizeniPozadavkuTyp.Item2)
				{
					string serverMessage = SoapHelper2.GetErrorMessage(this.Result.stavVyrizeniPozadavku);
					if (string.IsNullOrWhiteSpace(serverMessage))
					{
						return string.Format(Resources.SERVER_REFUSED_SUBMISSION_0, (int)this.Result.stavVyrizeniPozadavku);
					}
					return string.Format(Resources.SERVER_REFUSED_SUBMISSION_0, (int)this.Result.stavVyrizeniPozadavku) + " " + string.Format(Resources._0_, serverMessage);
				}
				return base.ErrorMessage;
			}
		}
		
		public string MessageID
		{
			get
			{
				// Returns null when there is no result or the entry array is null or empty.
				// Entries after the first are ignored.
				if (this.Result != null && this.Result.pozadavek != null && this.Result.pozadavek.Length >= 1) return this.Result.pozadavek[0].idPozadavku;
				return null;
			}
		}

		/// <summary>
		/// Fixed tag that tells callers which kind of submission response this is.
		/// </summary>
		public SoapSubmissionResponseType SoapResponseType { get { return SoapSubmissionResponseType.odeslaniZprav; } }

		#region Deserialization

		public odeslaniZpravSoapResponse() : base() {}
		public odeslaniZpravSoapResponse(byte[] rawData) : base(rawData) {}

		#endregion
	}
}
