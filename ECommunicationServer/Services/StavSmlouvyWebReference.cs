/*
 * XML-serializable request and reply for the contract status of a workplace given by its ICP at a
 * date, under the namespace in Ns. The reply holds a status number and one stavSmlouvyPZP block
 * with the specialty, the validity range, names and the address.
 */
using System;
using System.Xml.Serialization;

// Datové typy služby VZP B2B stavSmlouvyICPICPPB2B (smluvní stav pracoviště podle IČP k datu).
namespace ECommunicationServer.Services.StavSmlouvyWebReference
{
	[Serializable, XmlType(Namespace = Ns.Value), XmlRoot(Namespace = Ns.Value)]
	public class stavSmlouvyICPICPPB2BZadost
	{
		/// <summary>
		/// Held as an int, so any leading zeros in the code text are not kept.
		/// </summary>
		public int ICP_ICPP { get; set; }
		[XmlElement(DataType = "date")]
		public DateTime kDatu { get; set; }
	}

	[Serializable, XmlType(Namespace = Ns.Value), XmlRoot("stavSmlouvyICPICPPB2BOdpoved", Namespace = Ns.Value)]
	public class stavSmlouvyICPICPPB2BOdpoved
	{
		public int stavVyrizeniPozadavku { get; set; }
		public stavSmlouvyICPICPPB2BOdpovedStavSmlouvyPZP stavSmlouvyPZP { get; set; }
	}

	[Serializable, XmlType(Namespace = Ns.Value)]
	public class stavSmlouvyICPICPPB2BOdpovedStavSmlouvyPZP
	{
		public string odbornost { get; set; }
		[XmlElement(DataType = "date")]
		public DateTime datumOd { get; set; }
		[XmlElement(DataType = "date")]
		public DateTime datumDo { get; set; }
		public string nazevZZ { get; set; }
		public string nazevP { get; set; }
		public string ulice { get; set; }
		public string misto { get; set; }
		public int psc { get; set; }
		public string prijmeniJmeno { get; set; }
	}

	internal static class Ns
	{
		public const string Value = "urn:b2b:stavSmlouvyICPICPPB2B";
	}
}
