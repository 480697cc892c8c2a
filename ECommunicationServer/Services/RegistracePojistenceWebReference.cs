/*
 * XML-serializable types for the query on an insured person's registration with providers by
 * specialty, under the namespace in Ns. registracePojistenceTyp carries the person, an optional
 * date and the requested specialty codes. registracePojistenceResponse returns a status and a list
 * of polozkaOdbornostiTyp, each with the provider and its registration, start and end dates.
 */
using System;
using System.Xml.Serialization;

// Datové typy služby VZP B2B registracePojistencePZSB2B (registrace pojištěnce u poskytovatele podle odbornosti).
namespace ECommunicationServer.Services.RegistracePojistenceWebReference
{
	[Serializable, XmlType(Namespace = Ns.Value), XmlRoot(Namespace = Ns.Value)]
	public class registracePojistenceTyp
	{
		public string cisloPojistence { get; set; }
		[XmlElement(DataType = "date")]
		public DateTime kDatu { get; set; }
		/// <summary>
		/// kDatu is written only while this flag is true.
		/// </summary>
		[XmlIgnore]
		public bool kDatuSpecified { get; set; }
		/// <summary>
		/// Specialty codes go out as kodOdbornosti elements with three-digit texts, e.g. Item014
		/// writes "014"; only the six listed codes can be sent.
		/// </summary>
		[XmlArrayItem("kodOdbornosti")]
		public registracePojistenceTypKodOdbornosti[] seznamOdbornosti { get; set; }
	}

	[Serializable, XmlType(Namespace = Ns.Value)]
	public enum registracePojistenceTypKodOdbornosti
	{
		[XmlEnum("001")] Item001,
		[XmlEnum("002")] Item002,
		[XmlEnum("014")] Item014,
		[XmlEnum("019")] Item019,
		[XmlEnum("603")] Item603,
		[XmlEnum("604")] Item604
	}

	[Serializable, XmlType(Namespace = Ns.Value), XmlRoot("registracePojistencePZSB2BOdpoved", Namespace = Ns.Value)]
	public class registracePojistenceResponse
	{
		public StavVyrizeniPozadavkuTyp stavVyrizeniPozadavku { get; set; }
		[XmlArrayItem("polozkaOdbornosti")]
		public polozkaOdbornostiTyp[] seznamOdbornosti { get; set; }
	}

	[Serializable, XmlType(Namespace = Ns.Value)]
	public class polozkaOdbornostiTyp
	{
		public ciselnikTyp odbornost { get; set; }
		public string ICZ { get; set; }
		public string nazevSZZ { get; set; }
		public string ICP { get; set; }
		public string nazevICP { get; set; }
		[XmlElement(DataType = "date")]
		public DateTime datumRegistrace { get; set; }
		[XmlElement(DataType = "date")]
		public DateTime datumZahajeni { get; set; }
		[XmlElement(DataType = "date")]
		public DateTime datumUkonceni { get; set; }
	}

	[Serializable, XmlType(Namespace = Ns.Value)]
	public class ciselnikTyp
	{
		public string kod { get; set; }
		public string nazev { get; set; }
	}

	/// <summary>
	/// Unlike the capitation service's set, this one also has "-3", read as
	/// ChybaOsvedcOprOdesilatele_3.
	/// </summary>
	[Serializable, XmlType(Namespace = Ns.Value)]
	public enum StavVyrizeniPozadavkuTyp
	{
		[XmlEnum("1")] OK,
		[XmlEnum("0")] DataNenalezena_0,
		[XmlEnum("-1")] TechnickaChyba_1,
		[XmlEnum("-2")] ChybaZadaniDatAdresata_2,
		[XmlEnum("-3")] ChybaOsvedcOprOdesilatele_3,
		[XmlEnum("7")] DatanalezenVice_7
	}

	internal static class Ns
	{
		public const string Value = "urn:b2b:registracePojistencePZSB2B";
	}
}
