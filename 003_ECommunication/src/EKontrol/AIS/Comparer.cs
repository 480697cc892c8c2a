/*
 * Compares the AIS records with the matching records returned by the B2B web services and turns
 * each mismatch into a Difference with a property key and a severity. Each public Compare overload
 * handles one record kind: insurance status, contract status, capitation or PZS registration. Most
 * fields are checked only when the AIS side carries a value, so a field the AIS record leaves null
 * produces no difference. Strings are trimmed and compared case-insensitively, with null treated
 * as empty. Dates are compared by day, and several sentinel values count as no date.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference;
using ECommunicationServer.Services.RegistracePojistenceWebReference;
using ECommunicationServer.Services.StavPojisteniWebReference;
using ECommunicationServer.Services.StavSmlouvyWebReference;

namespace ECommunication.EKontrol.AIS
{
	/// <summary>
	/// Komparator pro jednotlive typy casti stavu.
	/// </summary>
	internal static class Comparer
	{
		#region Konstanty

		// Stav pojisteni
		public const string PROP_STAVPOJISTENI_KODPOJISTOVNY = "stavPojisteni.kodPojistovny";
		/// <summary>
		/// Each key is the record prefix plus the field name, and it becomes Difference.Property,
		/// so it is the only link from a reported difference back to its field.
		/// </summary>
		public const string PROP_STAVPOJISTENI_POJISTENIKOD = "stavPojisteni.pojisteniKod";
		public const string PROP_STAVPOJISTENI_STAV = "stavPojisteni.stav";

		// Stav smlouvy
		public const string PROP_STAVSMLOUVY_ODBORNOST = "stavSmlouvy.odbornost";
		public const string PROP_STAVSMLOUVY_DATUMOD = "stavSmlouvy.datumOd";
		public const string PROP_STAVSMLOUVY_DATUMDO = "stavSmlouvy.datumDo";
		public const string PROP_STAVSMLOUVY_NAZEVZZ = "stavSmlouvy.nazevZZ";
		public const string PROP_STAVSMLOUVY_NAZEVP = "stavSmlouvy.nazevP";
		public const string PROP_STAVSMLOUVY_ULICE = "stavSmlouvy.ulice";
		public const string PROP_STAVSMLOUVY_MISTO = "stavSmlouvy.misto";
		public const string PROP_STAVSMLOUVY_PSC = "stavSmlouvy.psc";
		public const string PROP_STAVSMLOUVY_PRIJMENIJMENO = "stavSmlouvy.prijmeniJmeno";

		// Stav kapitace
		public const string PROP_KAPITACE_ICZ = "kapitace.ICZ";
		public const string PROP_KAPITACE_ICP = "kapitace.ICP";
		public const string PROP_KAPITACE_NAZEVSZZ = "kapitace.nazevSZZ";
		public const string PROP_KAPITACE_ZDRAVOTNIPOJISTOVNA_KOD = "kapitace.zdravotniPojistovna_kod";
		/// <summary>
		/// The _kod keys name the kod child of a nested B2B object, which the AIS side stores as a
		/// flat string property.
		/// </summary>
		public const string PROP_KAPITACE_ODBORNOST_KOD = "kapitace.odbornost_kod";
		public const string PROP_KAPITACE_DATUMREGISTRACE = "kapitace.datumRegistrace";

		// Stav registrace zdravotnich praci
		public const string PROP_REGISTRACEPZS_ICZ = "registracePZS.ICZ";
		public const string PROP_REGISTRACEPZS_ICP = "registracePZS.ICP";
		public const string PROP_REGISTRACEPZS_NAZEVICP = "registracePZS.nazevICP";
		public const string PROP_REGISTRACEPZS_NAZEVSZZ = "registracePZS.nazevSZZ";
		public const string PROP_REGISTRACEPZS_ODBORNOST_KOD = "registracePZS.odbornost_kod";
		public const string PROP_REGISTRACEPZS_DATUMREGISTRACE = "registracePZS.datumRegistrace";
		public const string PROP_REGISTRACEPZS_DATUMZAHAJENI = "registracePZS.datumZahajeni";
		public const string PROP_REGISTRACEPZS_DATUMUKONCENI = "registracePZS.datumUkonceni";

		#endregion #region Konstanty

		#region Porovnavani

		/// <summary>
		/// Checks the three insurance status fields, and every mismatch here uses the default Error
		/// severity. Both arguments are required. The result is an empty array when nothing
		/// differs.
		/// </summary>
		public static Difference[] Compare(stavPojisteniAIS dataAIS, stavPojisteniB2BOdpovedStavPojisteni dataZP)
		{
			if (dataAIS == null)
			{
				throw new ArgumentNullException(nameof(dataAIS));
			}

			if (dataZP == null)
			{
				throw new ArgumentNullException(nameof(dataZP));
			}

			var difs = new List<Difference>();

			// Compare kodPojistovny
			if (dataAIS.kodPojistovny != null && !StringsAreEqual(dataAIS.kodPojistovny, dataZP.kodPojistovny))
			{
				// For example, AIS " 111" against B2B "111" matches after trimming. AIS "111"
				// against a null B2B value is reported, with an empty ZP value.
				difs.Add(new Difference(PROP_STAVPOJISTENI_KODPOJISTOVNY, dataAIS.kodPojistovny, dataZP.kodPojistovny));
			}

			// Compare pojisteniKod
			if (dataAIS.pojisteniKod != null && !StringsAreEqual(dataAIS.pojisteniKod, dataZP.pojisteniKod))
			{
				difs.Add(new Difference(PROP_STAVPOJISTENI_POJISTENIKOD, dataAIS.pojisteniKod, dataZP.pojisteniKod));
			}

			// Compare stav
			if (dataAIS.stav != null && !StringsAreEqual(dataAIS.stav, dataZP.stav))
			{
				difs.Add(new Difference(PROP_STAVPOJISTENI_STAV, dataAIS.stav, dataZP.stav));
			}

			return difs.ToArray();
		}

		/// <summary>
		/// Severity depends on the field. A different specialty is an Error, dates, names and the
		/// person name are Warnings, and street, place and zip code are Info.
		/// </summary>
		public static Difference[] Compare(stavSmlouvyAIS dataAIS, stavSmlouvyICPICPPB2BOdpovedStavSmlouvyPZP dataZP)
		{
			if (dataAIS == null)
			{
				throw new ArgumentNullException(nameof(dataAIS));
			}

			if (dataZP == null)
			{
				throw new ArgumentNullException(nameof(dataZP));
			}


			var difs = new List<Difference>();

			// Compare odbornost
			if (dataAIS.odbornost != null && !StringsAreEqual(dataAIS.odbornost, dataZP.odbornost))
			{
				difs.Add(new Difference(PROP_STAVSMLOUVY_ODBORNOST, dataAIS.odbornost, dataZP.odbornost));
			}

			// Compare datumOd
			if (dataAIS.datumOd != null && !DatesAreEqual(dataAIS.datumOd, dataZP.datumOd))
			{
				// DatesAreEqual ignores the time of day, but a B2B sentinel date counts as
				// missing, so a real AIS date against such a sentinel is reported.
				difs.Add(new Difference(PROP_STAVSMLOUVY_DATUMOD, dataAIS.datumOd, dataZP.datumOd, DifferenceType.Warning));
			}

			// Compare datumDo
			if (dataAIS.datumDo != null && !DatesAreEqual(dataAIS.datumDo, dataZP.datumDo))
			{
				difs.Add(new Difference(PROP_STAVSMLOUVY_DATUMDO, dataAIS.datumDo, dataZP.datumDo, DifferenceType.Warning));
			}

			// Compare nazevZZ
			if (dataAIS.nazevZZ != null && !StringsAreEqual(dataAIS.nazevZZ, dataZP.nazevZZ))
			{
				difs.Add(new Difference(PROP_STAVSMLOUVY_NAZEVZZ, dataAIS.nazevZZ, dataZP.nazevZZ, DifferenceType.Warning));
			}

			// Compare nazevP
			if (dataAIS.nazevP != null && !StringsAreEqual(dataAIS.nazevP, dataZP.nazevP))
			{
				difs.Add(new Difference(PROP_STAVSMLOUVY_NAZEVP, dataAIS.nazevP, dataZP.nazevP, DifferenceType.Warning));
			}

			// Compare ulice
			if (dataAIS.ulice != null && !StringsAreEqual(dataAIS.ulice, dataZP.ulice))
			{
				difs.Add(new Difference(PROP_STAVSMLOUVY_ULICE, dataAIS.ulice, dataZP.ulice, DifferenceType.Info));
			}

			// ompare misto
			if (dataAIS.misto != null && !StringsAreEqual(dataAIS.misto, dataZP.misto))
			{
				difs.Add(new Difference(PROP_STAVSMLOUVY_MISTO, dataAIS.misto, dataZP.misto, DifferenceType.Info));
			}

			// Compare psc
			if (dataAIS.psc != null
				&& !ZipCodesAreEqual(dataAIS.psc, dataZP.psc.ToString(CultureInfo.InvariantCulture)))
			{
				// The B2B zip code is turned into text with the invariant culture before the
				// comparison. ZipCodesAreEqual removes all spaces, so "110 00" and "11000" are
				// equal.
				difs.Add(new Difference(PROP_STAVSMLOUVY_PSC, dataAIS.psc, dataZP.psc.ToString(CultureInfo.InvariantCulture), DifferenceType.Info));
			}

			// Compare prijmeniJmeno
			if (dataAIS.prijmeniJmeno != null && !StringsAreEqual(dataAIS.prijmeniJmeno, dataZP.prijmeniJmeno))
			{
				difs.Add(new Difference(PROP_STAVSMLOUVY_PRIJMENIJMENO, dataAIS.prijmeniJmeno, dataZP.prijmeniJmeno, DifferenceType.Warning));
			}

			return difs.ToArray();
		}

		/// <summary>
		/// Compares capitation. The identifiers and codes default to Error, and the facility name
		/// is only a Warning.
		/// </summary>
		public static Difference[] Compare(kapitaceAIS dataAIS, kapitaceTyp dataZP)
		{
			if (dataAIS == null)
			{
				throw new ArgumentNullException(nameof(dataAIS));
			}

			if (dataZP == null)
			{
				throw new ArgumentNullException(nameof(dataZP));
			}

			var difs = new List<Difference>();

			// Compare ICZ
			if (dataAIS.ICZ != null && !StringsAreEqual(dataAIS.ICZ, dataZP.ICZ))
			{
				difs.Add(new Difference(PROP_KAPITACE_ICZ, dataAIS.ICZ, dataZP.ICZ));
			}

			// Compare ICP
			if (dataAIS.ICP != null && !StringsAreEqual(dataAIS.ICP, dataZP.ICP))
			{
				difs.Add(new Difference(PROP_KAPITACE_ICP, dataAIS.ICP, dataZP.ICP));
			}

			// Compare nazevSZZ
			if (dataAIS.nazevSZZ != null && !StringsAreEqual(dataAIS.nazevSZZ, dataZP.nazevSZZ))
			{
				difs.Add(new Difference(PROP_KAPITACE_NAZEVSZZ, dataAIS.nazevSZZ, dataZP.nazevSZZ, DifferenceType.Warning));
			}

			// Compare zdravotniPojistovna_kod
			if (dataAIS.zdravotniPojistovna_kod != null)
			{
				// On the B2B side the code is nested in an object that may be absent. A missing
				// object counts as an empty code, so any non-blank AIS code is then reported.
				if (!StringsAreEqual(dataAIS.zdravotniPojistovna_kod, dataZP.zdravotniPojistovna?.kod))
				{
					difs.Add(new Difference(PROP_KAPITACE_ZDRAVOTNIPOJISTOVNA_KOD, dataAIS.zdravotniPojistovna_kod, dataZP.zdravotniPojistovna?.kod));
				}
			}

			// Compare odbornost_kod
			if (dataAIS.odbornost_kod != null)
			{
				if (!StringsAreEqual(dataAIS.odbornost_kod, dataZP.odbornost?.kod))
				{
					difs.Add(new Difference(PROP_KAPITACE_ODBORNOST_KOD, dataAIS.odbornost_kod, dataZP.odbornost?.kod));
				}
			}

			// Compare datumRegistrace
			if (dataAIS.datumRegistrace != null && !DatesAreEqual(dataAIS.datumRegistrace, dataZP.datumRegistrace))
			{
				difs.Add(new Difference(PROP_KAPITACE_DATUMREGISTRACE, dataAIS.datumRegistrace, dataZP.datumRegistrace));
			}

			return difs.ToArray();
		}

		/// <summary>
		/// Compares one registration item. currentICZ and kDatu decide whether a mismatch is an
		/// Error or only Info, and upozornitNaRozdielneICP decides whether an ICP mismatch is
		/// raised to a Warning.
		/// </summary>
		public static Difference[] Compare(registracePZSAIS dataAIS, polozkaOdbornostiTyp dataZP, string currentICZ, DateTime kDatu, bool upozornitNaRozdielneICP)
		{
			if (dataAIS == null)
			{
				throw new ArgumentNullException(nameof(dataAIS));
			}

			if (dataZP == null)
			{
				throw new ArgumentNullException(nameof(dataZP));
			}

			// True when currentICZ is given and equals the ICZ on either side, using the same
			// trimmed, case-insensitive test. Most of the Error severities below depend on it.
			var oznamovatelPZSSouhlasi = currentICZ != null && (StringsAreEqual(dataZP.ICZ, currentICZ) || StringsAreEqual(dataAIS.ICZ, currentICZ));

			var difs = new List<Difference>();

			// Compare ICZ
			if (dataAIS.ICZ != null && !StringsAreEqual(dataAIS.ICZ, dataZP.ICZ))
			{
				// The ICZ and the facility name exclude each other. The name is compared only when
				// the ICZ matches or AIS has no ICZ, so a changed ICZ yields one difference rather
				// than two.
				difs.Add(new Difference(PROP_REGISTRACEPZS_ICZ, dataAIS.ICZ, dataZP.ICZ, oznamovatelPZSSouhlasi ? DifferenceType.Error : DifferenceType.Info));
			}
			else if (dataAIS.nazevSZZ != null && !StringsAreEqual(dataAIS.nazevSZZ, dataZP.nazevSZZ))
			{
				difs.Add(new Difference(PROP_REGISTRACEPZS_NAZEVSZZ, dataAIS.nazevSZZ, dataZP.nazevSZZ, DifferenceType.Info));
			}

			// Compare ICP
			if (dataAIS.ICP != null && !StringsAreEqual(dataAIS.ICP, dataZP.ICP))
			{
				// An ICP mismatch becomes a Warning only when the ICZ matches and the caller asks
				// for it. Otherwise it is Info, and as with the ICZ the name is checked only when
				// the ICP is not reported.
				difs.Add(new Difference(PROP_REGISTRACEPZS_ICP, dataAIS.ICP, dataZP.ICP, (oznamovatelPZSSouhlasi && upozornitNaRozdielneICP) ? DifferenceType.Warning : DifferenceType.Info));
			}
			else if (dataAIS.nazevICP != null && !StringsAreEqual(dataAIS.nazevICP, dataZP.nazevICP))
			{
				difs.Add(new Difference(PROP_REGISTRACEPZS_NAZEVICP, dataAIS.nazevICP, dataZP.nazevICP, DifferenceType.Info));
			}

			// Compare odbornost_kod
			if (dataAIS.odbornost_kod != null)
			{
				if (!StringsAreEqual(dataAIS.odbornost_kod, dataZP.odbornost?.kod))
				{
					difs.Add(new Difference(PROP_REGISTRACEPZS_ODBORNOST_KOD, dataAIS.odbornost_kod, dataZP.odbornost?.kod));
				}
			}

			// Compare datumRegistrace
			if (!IsNullAisDate(dataAIS.datumRegistrace) && !DatesAreEqual(dataAIS.datumRegistrace, dataZP.datumRegistrace))
			{
				// The registration and start dates are tested with IsNullAisDate rather than a
				// plain null check, so an AIS MinValue or OLE zero date skips the comparison
				// entirely.
				difs.Add(new Difference(PROP_REGISTRACEPZS_DATUMREGISTRACE, dataAIS.datumRegistrace, dataZP.datumRegistrace, DifferenceType.Info));
			}

			// Compare datumZahajeni
			if (!IsNullAisDate(dataAIS.datumZahajeni) && !DatesAreEqual(dataAIS.datumZahajeni, dataZP.datumZahajeni))
			{
				difs.Add(new Difference(PROP_REGISTRACEPZS_DATUMZAHAJENI, dataAIS.datumZahajeni, dataZP.datumZahajeni, oznamovatelPZSSouhlasi ? DifferenceType.Error : DifferenceType.Info));
			}

			// Compare datumUkonceni
			if (!IsNullAisDate(dataAIS.datumUkonceni) || !IsNullB2bDate(dataZP.datumUkonceni))
			{
				// Unlike the other fields, the end date is checked when either side has a real
				// date, so an end date known only to the B2B side is still reported.
				if (!DatesAreEqual(dataAIS.datumUkonceni, dataZP.datumUkonceni))
				{
					// Severity starts as Info and can rise to Error only when the ICZ matches.
					var dt = DifferenceType.Info;

					if (oznamovatelPZSSouhlasi)
					{
						// Error when AIS still treats the registration as running at kDatu, with
						// no end or an end on or after it, while B2B ended it before kDatu.
						// Example: AIS has no end and B2B ends the day before kDatu, which gives
						// Error.
						if (IsNullAisDate(dataAIS.datumUkonceni) || dataAIS.datumUkonceni >= kDatu)
						{
							if (!IsNullB2bDate(dataZP.datumUkonceni) && dataZP.datumUkonceni < kDatu)
							{
								dt = DifferenceType.Error;
							}
						}

						// This is the reverse case: B2B has no end or ends on or after kDatu, but
						// AIS ends before kDatu. Example: B2B holds 3000-01-01, which counts as no
						// end, and AIS ends a week before kDatu, which gives Error.
						if (IsNullB2bDate(dataZP.datumUkonceni) || dataZP.datumUkonceni >= kDatu)
						{
							// Datum ukončení, které je větší nebo rovno než k datu?
							if (dataAIS.datumUkonceni != null)
							{
								if (dataAIS.datumUkonceni.Value < kDatu)
								{
									dt = DifferenceType.Error;
								}
							}
						}
					}

					// This uses the DateTime overload of Difference, so both end dates are stored
					// as formatted text.
					difs.Add(new Difference(PROP_REGISTRACEPZS_DATUMUKONCENI, dataAIS.datumUkonceni, dataZP.datumUkonceni, dt));
				}
			}

			return difs.ToArray();
		}

		#endregion

		#region Utility

		/// <summary>
		/// Null becomes empty and both sides are trimmed. The comparison ignores case under the
		/// current culture, so null, "" and "   " all equal each other.
		/// </summary>
		private static bool StringsAreEqual(string a, string b)
		{
			a = (a == null) ? string.Empty : a.Trim();
			b = (b == null) ? string.Empty : b.Trim();

			return a.Equals(b, StringComparison.CurrentCultureIgnoreCase);
		}

		/// <summary>
		/// Both sides missing counts as equal, and exactly one side missing counts as different.
		/// Otherwise only the calendar day is compared, so 08:00 and 17:30 on the same day are
		/// equal.
		/// </summary>
		private static bool DatesAreEqual(DateTime? aisDate, DateTime b2bDate)
		{
			if (IsNullAisDate(aisDate)) // Is true also for default(DateTime?) which is equal to null
			{
				return IsNullB2bDate(b2bDate);
			}

			// Now we are sure that a (AIS) is not null
			if (IsNullB2bDate(b2bDate))
			{
				return false;
			}

			// Now we are also sure, that b (B2B) is not null
			return aisDate.Value.Date == b2bDate.Date;
		}

		/// <summary>
		/// Null, DateTime.MinValue and the OLE Automation zero date all count as no date.
		/// </summary>
		private static bool IsNullAisDate(DateTime? date)
		{
			return (date == null) || (date == default(DateTime)) || (date == DateTime.FromOADate(0));
		}

		private static bool IsNullB2bDate(DateTime date)
		{
			// The B2B side uses a non-nullable DateTime, so 1 January 3000 also counts as no date,
			// in addition to the AIS sentinels.
			return IsNullAisDate(date) || date == new DateTime(3000, 1, 1);
		}

		/// <summary>
		/// Same as StringsAreEqual, except that every space is removed, not only the ones at the
		/// ends.
		/// </summary>
		private static bool ZipCodesAreEqual(string a, string b)
		{
			a = (a == null) ? string.Empty : a.Trim().Replace(" ", "");
			b = (b == null) ? string.Empty : b.Trim().Replace(" ", "");

			return a.Equals(b, StringComparison.CurrentCultureIgnoreCase);
		}

		#endregion
	}
}
