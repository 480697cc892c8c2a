namespace ECommunication.VZP
{
	/// <summary>
	/// Prichozi odpoved SOAP bez typu vysledku, jak ji zna CommunicationSession a stahovani zprav:
	/// naplni se surovymi daty a hlasi uspech nebo text chyby.
	/// </summary>
	internal abstract class SoapIncomingMessage
	{
		public void Initialize(byte[] rawData)
		{
			InitializeInternal(rawData);
		}

		protected abstract void InitializeInternal(byte[] rawData);

		public abstract bool Success { get; }

		public abstract string ErrorMessage { get; }
	}
}
