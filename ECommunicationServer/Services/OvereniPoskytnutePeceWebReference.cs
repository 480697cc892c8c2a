/*
 * XML-serializable request and reply types for the check of whether given care codes were provided
 * to an insured person, all under the namespace in Ns. overeniPoskytnutePeceTyp wraps a body
 * holding the person, a code group, the list of codes and a location given by kodKvadrantu and
 * kodZubu. The reply overeniPoskytnutePeceOdpovedTyp carries a status and a list of care items,
 * each with code, date and ICP.
 */
using System;
using System.Xml.Serialization;

// Datové typy služby VZP B2B overeniPoskytnutePeceB2B (ověření, zda byla pojištěnci poskytnuta péče daných kódů).
namespace ECommunicationServer.Services.OvereniPoskytnutePeceWebReference
{
	[Serializable, XmlType(Namespace = Ns.Value), XmlRoot(Namespace = Ns.Value)]
	public class overeniPoskytnutePeceTyp
	{
		public string idZpravy { get; set; }
		public string idSubjektu { get; set; }
		public TypSubjektuTyp typSubjektu { get; set; }
		/// <summary>
		/// typSubjektu is written only while this flag is true; otherwise the element is left out.
		/// </summary>
		[XmlIgnore]
		public bool typSubjektuSpecified { get; set; }
		public string duvodVolani { get; set; }
		public overeniPoskytnutePeceTeloTyp teloPozadavku { get; set; }
	}

	[Serializable, XmlType(Namespace = Ns.Value)]
	public class overeniPoskytnutePeceTeloTyp
	{
		public string cisloPojistence { get; set; }
		public overeniPoskytnutePeceTeloTypSkupinaKoduPece skupinaKoduPece { get; set; }
		/// <summary>
		/// Each code is written as a "kod" child inside a kodyPece element; a null array writes no
		/// kodyPece element.
		/// </summary>
		[XmlArrayItem("kod")]
		public string[] kodyPece { get; set; }
		public lokalizaceTyp lokalizace { get; set; }
	}

	[Serializable, XmlType(Namespace = Ns.Value)]
	public class lokalizaceTyp
	{
		public lokalizaceTypKodKvadrantu kodKvadrantu { get; set; }
		public lokalizaceTypKodZubu kodZubu { get; set; }
	}

	/// <summary>
	/// Members serialize as the digit text in XmlEnum, e.g. Item3 writes "3"; kodKvadrantu allows 0
	/// to 4 and kodZubu 0 to 8.
	/// </summary>
	[Serializable, XmlType(Namespace = Ns.Value)]
	public enum lokalizaceTypKodKvadrantu { [XmlEnum("0")] Item0, [XmlEnum("1")] Item1, [XmlEnum("2")] Item2, [XmlEnum("3")] Item3, [XmlEnum("4")] Item4 }

	[Serializable, XmlType(Namespace = Ns.Value)]
	public enum lokalizaceTypKodZubu { [XmlEnum("0")] Item0, [XmlEnum("1")] Item1, [XmlEnum("2")] Item2, [XmlEnum("3")] Item3, [XmlEnum("4")] Item4, [XmlEnum("5")] Item5, [XmlEnum("6")] Item6, [XmlEnum("7")] Item7, [XmlEnum("8")] Item8 }

	/// <summary>Skupina kódů péče: výkony.</summary>
	[Serializable, XmlType(Namespace = Ns.Value)]
	public enum overeniPoskytnutePeceTeloTypSkupinaKoduPece { [XmlEnum("V")] Item }

	[Serializable, XmlType(Namespace = Ns.Value)]
	public enum TypSubjektuTyp { [XmlEnum("1")] Item1, [XmlEnum("2")] Item2, [XmlEnum("3")] Item3 }

	/// <summary>
	/// Reply status as digit texts: "-1" maps to Item and "9" to Item9; any text not listed makes
	/// deserialization fail.
	/// </summary>
	[Serializable, XmlType(Namespace = Ns.Value)]
	public enum StavVyrizeniPozadavkuTyp { [XmlEnum("1")] Item1, [XmlEnum("0")] Item0, [XmlEnum("-1")] Item, [XmlEnum("9")] Item9 }

	[Serializable, XmlType(Namespace = Ns.Value), XmlRoot("overeniPoskytnutePeceOdpovedTyp", Namespace = Ns.Value)]
	public class overeniPoskytnutePeceOdpovedTyp
	{
		public string idZpravy { get; set; }
		public StavVyrizeniPozadavkuTyp stavVyrizeniPozadavku { get; set; }
		public overeniPoskytnutePeceOdpovedTeloTyp teloOdpovedi { get; set; }
	}

	[Serializable, XmlType(Namespace = Ns.Value)]
	public class overeniPoskytnutePeceOdpovedTeloTyp
	{
		public string cisloPojistence { get; set; }
		/// <summary>
		/// Items are read from the "polozka" children of poskytnutaPece.
		/// </summary>
		[XmlArrayItem("polozka")]
		public poskytnutaPeceTyp[] poskytnutaPece { get; set; }
	}

	[Serializable, XmlType(Namespace = Ns.Value)]
	public class poskytnutaPeceTyp
	{
		public string kod { get; set; }
		[XmlElement(DataType = "date")]
		public DateTime datumPoskytnuti { get; set; }
		public string ICP { get; set; }
	}

	internal static class Ns
	{
		public const string Value = "urn:b2b:overeniPoskytnutePeceB2B";
	}
}
