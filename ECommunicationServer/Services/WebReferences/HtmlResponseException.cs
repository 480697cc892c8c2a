using System;

namespace ECommunicationServer.Services.WebReferences
{
	/// <summary>
	/// Služba odpověděla stránkou HTML místo SOAP (chybová stránka proxy, přihlášení apod.); tělo odpovědi je v ResponseBody.
	/// </summary>
	[Serializable]
	public class HtmlResponseException : Exception
	{
		public HtmlResponseException(string message, string responseBody)
			: base(message)
		{
			ResponseBody = responseBody;
		}

		public string ResponseBody { get; private set; }
	}
}
