/*
 * XML-serializable request and reply types for the capitation registration query, all bound to the
 * one XML namespace kept in Ns. The request kapitacniRegistrace is sent, and the reply is read
 * into kapitacniRegistraceResponse under the root element name set in its XmlRoot.
 */
using System;
using System.Xml.Serialization;

// Datové typy služby VZP B2B infoRegPojKeKapitaciB2B (kapitační registrace pojištěnce k datu).
namespace ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference
{
	[Serializable, XmlType(Namespace = Ns.Value), XmlRoot(Namespace = Ns.Value)]
	public class kapitacniRegistrace
	{
		public string cisloPojistence { get; set; }
		[XmlElement(DataType = "date")]
		public DateTime kDatu { get; set; }
		/// <summary>
		/// XmlSerializer writes kDatu only while this flag is true, so a request left at false goes
		/// out without a date.
		/// </summary>
		[XmlIgnore]
		public bool kDatuSpecified { get; set; }
	}

	[Serializable, XmlType(Namespace = Ns.Value), XmlRoot("infoRegPojKeKapitaciB2BOdpoved", Namespace = Ns.Value)]
	public class kapitacniRegistraceResponse
	{
		public StavVyrizeniPozadavkuTyp stavVyrizeniPozadavku { get; set; }
		public kapitaceTyp kapitace { get; set; }
	}

	[Serializable, XmlType(Namespace = Ns.Value)]
	public class kapitaceTyp
	{
		public string ICZ { get; set; }
		public string ICP { get; set; }
		public string nazevSZZ { get; set; }
		public ciselnikTyp zdravotniPojistovna { get; set; }
		public ciselnikTyp odbornost { get; set; }
		[XmlElement(DataType = "date")]
		public DateTime datumRegistrace { get; set; }
	}

	[Serializable, XmlType(Namespace = Ns.Value)]
	public class ciselnikTyp
	{
		public string kod { get; set; }
		public string nazev { get; set; }
	}

	[Serializable, XmlType(Namespace = Ns.Value)]
	public enum StavVyrizeniPozadavkuTyp
	{
		/// <summary>
		/// Statuses travel as the numeric texts in XmlEnum, so "-1" in a reply reads as
		/// TechnickaChyba_1 and "7" as DatanalezenVice_7.
		/// </summary>
		[XmlEnum("1")] OK,
		[XmlEnum("0")] ZaznamNenalezenCR_0,
		[XmlEnum("-1")] TechnickaChyba_1,
		[XmlEnum("-2")] ChybaZadaniDatAdresata_2,
		[XmlEnum("7")] DatanalezenVice_7
	}

	internal static class Ns
	{
		public const string Value = "urn:b2b:infoRegPojKeKapitaciB2B";
	}
}
