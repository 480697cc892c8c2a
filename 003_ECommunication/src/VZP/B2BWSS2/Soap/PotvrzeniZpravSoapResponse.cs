/*
 * Response to potvrzeniZprav that counts as successful only for a base success with status Item1.
 * Any other status becomes an error text built from its numeric value and the SoapHelper2
 * description.
 */
using ECommunication.VZP.B2BWSS2.XSD;
using ECommunication.Properties;
namespace ECommunication.VZP.B2BWSS2.Soap
{
	internal class potvrzeniZpravSoapResponse: SoapIncomingMessage<PotvrzeniZpravOdpovedTyp>
	{
		/// <summary>
		/// Short-circuit evaluation keeps Result from being read when the base parse failed.
		/// </summary>
		public override bool Success { get { return base.Success && this.Result.stavVyrizeniPozadavku == StavVyrizeniPozadavkuTyp.Item1; } }

		public override string ErrorMessage
		{
			get
			{
				if (this.Result != null && this.Result.stavVyrizeniPozadavku != StavVyrizeniPozadavkuTyp.Item1)
				{
					string serverMessage = SoapHelper2.GetErrorMessage(this.Result.stavVyrizeniPozadavku);
					// A status SoapHelper2 does not map returns null, so only the numeric code is
					// reported. For example, ItemM8 adds the non-downloaded-messages-limit text.
					if (string.IsNullOrWhiteSpace(serverMessage))
					{
						return string.Format(Resources.SERVER_RETURNED_ERROR_0, (int)this.Result.stavVyrizeniPozadavku);
					}
					return string.Format(Resources.SERVER_RETURNED_ERROR_0, (int)this.Result.stavVyrizeniPozadavku) + " " + string.Format(Resources._0_, serverMessage);
				}
				return base.ErrorMessage;
			}
		}

		#region Deserialization

		public potvrzeniZpravSoapResponse() : base() {}
		public potvrzeniZpravSoapResponse(byte[] rawData) : base(rawData) {}

		#endregion
	}
}
