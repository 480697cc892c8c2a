/*
 * XML-serializable request and reply for the insurance status query, under the namespace in Ns.
 * The request always writes kDatu, as a date without time.
 */
using System;
using System.Xml.Serialization;

// Datové typy služby VZP B2B stavPojisteniB2B (stav pojištění pojištěnce k datu).
namespace ECommunicationServer.Services.StavPojisteniWebReference
{
	[Serializable, XmlType(Namespace = Ns.Value), XmlRoot(Namespace = Ns.Value)]
	public class stavPojisteniB2B
	{
		public string cisloPojistence { get; set; }
		public string prijmeni { get; set; }
		[XmlElement(DataType = "date")]
		public DateTime kDatu { get; set; }
	}

	[Serializable, XmlType(Namespace = Ns.Value), XmlRoot("stavPojisteniB2BOdpoved", Namespace = Ns.Value)]
	public class stavPojisteniB2BOdpoved
	{
		/// <summary>
		/// Status is a plain int here rather than an enum, so any number in a reply deserializes
		/// without error.
		/// </summary>
		public int stavVyrizeniPozadavku { get; set; }
		public stavPojisteniB2BOdpovedStavPojisteni stavPojisteni { get; set; }
	}

	[Serializable, XmlType(Namespace = Ns.Value)]
	public class stavPojisteniB2BOdpovedStavPojisteni
	{
		public string stav { get; set; }
		public string kodPojistovny { get; set; }
		public string nazevPojistovny { get; set; }
		public string pojisteniKod { get; set; }
	}

	internal static class Ns
	{
		public const string Value = "urn:b2b:stavPojisteniB2B";
	}
}
