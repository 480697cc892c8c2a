/*
 * Avizo response that succeeds only when the base parse succeeded and the server status is Item1.
 * Any other status is turned into an error text through SoapHelper2.
 */
using ECommunication.VZP.B2BWSS2.XSD;
using ECommunication.Properties;
namespace ECommunication.VZP.B2BWSS2.Soap
{
	internal class avizoSoapResponse : SoapIncomingMessage<AvizoOdpovedTyp>
	{
		/// <summary>
		/// The &amp;&amp; short-circuits, so Result is read only after the base reports success.
		/// </summary>
		public override bool Success { get { return base.Success && this.Result.stavVyrizeniPozadavku == StavVyrizeniPozadavkuTyp.Item1; } }
		public override string ErrorMessage
		{
			get
			{
				if (this.Result != null && this.Result.stavVyrizeniPozadavku != StavVyrizeniPozadavkuTyp.Item1)
				{
					string serverMessage = SoapHelper2.GetErrorMessage(this.Result.stavVyrizeniPozadavku);
					// The (int) cast prints the enum's numeric value, not its name. For example,
					// status Item0 yields that number plus the DATA_NOT_FOUND text. A status
					// SoapHelper2 does not map returns null and yields the number alone.
					if (string.IsNullOrWhiteSpace(serverMessage))
					{
						return string.Format(Resources.SERVER_RETURNED_ERROR_0, (int)this.Result.stavVyrizeniPozadavku);
					}
					return string.Format(Resources.SERVER_RETURNED_ERROR_0, (int)this.Result.stavVyrizeniPozadavku) + " " + string.Format(Resources._0_, serverMessage);
				}
				// Reached for a missing result or status Item1, so base error handling applies.
				return base.ErrorMessage;
			}
		}

		#region Deserialization

		public avizoSoapResponse() : base() {}
		public avizoSoapResponse(byte[] rawData) : base(rawData) {}

		#endregion
	}
}
