/*
 * Response to prijemZprav, successful only when the base parse succeeded and the status is Item1.
 * Other statuses are described through SoapHelper2.
 */
using ECommunication.VZP.B2BWSS2.XSD;
using ECommunication.Properties;
namespace ECommunication.VZP.B2BWSS2.Soap
{
	internal class prijemZpravSoapResponse : SoapIncomingMessage<PrijemZpravOdpovedTyp>
	{
		/// <summary>
		/// Result is read only after base.Success is true, because &amp;&amp; short-circuits.
		/// </summary>
		public override bool Success { get { return base.Success && this.Result.stavVyrizeniPozadavku == StavVyrizeniPozadavkuTyp.Item1; } }
		public override string ErrorMessage
		{
			get
			{
				if (this.Result != null && this.Result.stavVyrizeniPozadavku != StavVyrizeniPozadavkuTyp.Item1)
				{
					string serverMessage = SoapHelper2.GetErrorMessage(this.Result.stavVyrizeniPozadavku);
					// For example, ItemM3 gives the number followed by the no-permission text. An
					// unmapped status gives the number alone, since the helper returned null.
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

		public prijemZpravSoapResponse() : base() {}
		public prijemZpravSoapResponse(byte[] rawData) : base(rawData) {}

		#endregion
	}
}
