using System.Xml;

namespace valvivex.eRecept
{
	/// <summary>
	/// Výsledek, který lze vyhodnotit.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public interface IInterubleResult
	{
		bool IsSuccessful { get; }
		bool NeedFillFailMessage { get; }
	}

	/// <summary>
	/// Výsledek volání SÚKL zapsatelný do XML.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public interface IResult : IInterubleResult
	{
		void ToXml(string elementName, XmlWriter w);
	}

	/// <summary>
	/// Vstupní parametry zapsatelné do XML.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public interface IParams
	{
		void ToXml(string elementName, XmlWriter w);
	}

	/// <summary>
	/// Parametry odesílání.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public interface ISendingParams
	{
	}

	/// <summary>
	/// Údaje o certifikátu a soukromém klíči.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public interface ICertificateInfo
	{
		string Issuer { get; set; }
		string SerialNumber { get; set; }
		string HashString { get; set; }
		string Pin { get; set; }
	}

	/// <summary>
	/// Server, přes který se komunikuje (z initializeDoc).
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public interface IServerIDInitializeDoc
	{
		string ServerName { get; }
		string ServerPort { get; }
	}
}
