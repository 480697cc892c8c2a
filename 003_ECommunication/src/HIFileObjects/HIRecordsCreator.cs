/*
 * Builds fixed-width field layouts for batch message records. Each public factory creates a new
 * ordered list of HIItemParams and wraps it in a new HIRecord; the list is built fresh on every
 * call, so no state is shared between calls. Each HIItemParams gives a field name, type, width and
 * start position, and some also give allowed values. Start positions count from 0 for the
 * one-character record type, and each field begins where the previous one ends. Several factories
 * take the interface Version and pick fields by version thresholds, and a null version gets the
 * older layout.
 */
namespace ECommunication.HIFileObjects
{
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// Trieda vytvarajuca zaznamy pre hromadne spravy
	/// </summary>
	public partial class HIRecord
	{
		#region KDavka

		#region KDavka_H

		/// <summary>
		/// Vytvori zaznam definujuci typ spravy KDavka_H
		/// </summary>
		/// <returns>Novo vytvoreny zaznam KDavka_H</returns>
		public static HIRecord Create_KDavka_H()
		{
			// Layout of the "H" header: 22 contiguous fields whose widths add up to 101 characters
			// (positions 0–100), with DTYP as the last character. TYP accepts only "H" and HTPP
			// only "1" to "4". The fields set to ValueMustBeEntered = false are HDOP, HREZ, HCCEL,
			// HCBOD and DTYP; the rest keep the HIItemParams default. HCCEL has 2 decimal places
			// within its 12 characters.
			List<HIItemParams> parameters = new List<HIItemParams>
			{
				new HIItemParams("TYP", HIItemTypeEnum.Character, 1, 0, new List<string> {"H"}) { Description = "Záhlaví" },
				new HIItemParams("HCID", HIItemTypeEnum.Numeric, 7, 1) { Description = "Číslo dokladu" },
				new HIItemParams("HSTR", HIItemTypeEnum.Numeric, 1, 8) { Description = "Pořadové číslo listu dokladu" },
				new HIItemParams("HPOC", HIItemTypeEnum.Numeric, 1, 9) { Description = "Celkový počet listů dokladu" },
				new HIItemParams("HPOR", HIItemTypeEnum.Numeric, 3, 10) { Description = "Pořadové číslo listu v dávce" },
				new HIItemParams("HCPO", HIItemTypeEnum.Character, 3, 13) { Description = "Číslo pojišťovny" },
				new HIItemParams("HTPP", HIItemTypeEnum.Character, 1, 16, new List<string> {"1", "2", "3", "4"}) { Description = "Typ připojištění" },
				new HIItemParams("HICO", HIItemTypeEnum.Character, 8, 17) { Description = "Identifikační číslo pracoviště (IČP)" },
				new HIItemParams("HVAR", HIItemTypeEnum.Character, 6, 25) { Description = "Variabilní symbol" },
				new HIItemParams("HODB", HIItemTypeEnum.Character, 3, 31) { Description = "Smluvní odbornost pracoviště" },
				new HIItemParams("HROD", HIItemTypeEnum.Character, 10, 34) { Description = "Číslo pojištěnce" },
				new HIItemParams("HZDG", HIItemTypeEnum.Character, 5, 44) { Description = "Číslo základní diagnózy" },
				new HIItemParams("HPOS", HIItemTypeEnum.Character, 1, 49) { Description = "Číselný kód Typu doporučení k hospitalizaci" },
				new HIItemParams("HKON", HIItemTypeEnum.Character, 1, 50) { Description = "Ukončení léčení" },
				new HIItemParams("HDOP", HIItemTypeEnum.Character, 1, 51) { Description = "Indikace, ţe jde o hospitalizaci matky (příbuzného) hospitalizovaného dítěte", ValueMustBeEntered = false },
				new HIItemParams("HREZ", HIItemTypeEnum.Character, 10, 52) { ValueMustBeEntered = false },
				new HIItemParams("HPRI", HIItemTypeEnum.Date, 8, 62) { Description = "Datum přijetí pacienta k hospitalizaci" },
				new HIItemParams("HPRO", HIItemTypeEnum.Date, 8, 70) { Description = "Datum ukončení hospitalizace" },
				new HIItemParams("HKAM", HIItemTypeEnum.Character, 1, 78) { Description = "Indikace, kde pacient pokračuje v hospitalizaci" },
				new HIItemParams("HCCEL", HIItemTypeEnum.Numeric, 12, 79) { DecimalPlaces = 2, Description = "Cena celkem", ValueMustBeEntered = false },
				new HIItemParams("HCBOD", HIItemTypeEnum.Numeric, 9, 91) { ValueMustBeEntered = false, Description = "Body celkem" },
				new HIItemParams("DTYP", HIItemTypeEnum.Character, 1, 100) { Description = "Doplněk typu věty záhlaví", ValueMustBeEntered = false }
			};
			// The list is created inside the method, so each returned record has its own field
			// definitions.
			return new HIRecord(parameters);
		}

		#endregion KDavka_H

		#region KDavka_H80

		/// <summary>
		/// Vytvori zaznam definujuci typ spravy KRegistrace
		/// </summary>
		/// <returns>Novo vytvoreny zaznam KDavka_H80</returns>
		public static HIRecord Create_KDavka_H80()
		{
			// Uses the same type letter "H" as Create_KDavka_H but a different 29-character
			// layout, so the caller must pick the factory. For example, HCID starts at 12 here but
			// at 1 in the 101-character header. HMES is given '0' as its fill character, which no
			// other field in this layout sets.
			List<HIItemParams> parameters = new List<HIItemParams>
			{
				new HIItemParams("TYP", HIItemTypeEnum.Character, 1, 0, new List<string> {"H"}) { Description = "Záhlaví" },
				new HIItemParams("HCPO", HIItemTypeEnum.Character, 3, 1) { Description = "Kód zdravotní pojišťovny" },
				new HIItemParams("HICP", HIItemTypeEnum.Character, 8, 4) { Description = "Přidělené identifikační číslo pracoviště (IČP) lékaře" },
				new HIItemParams("HCID", HIItemTypeEnum.Numeric, 7, 12) { Description = "Jednoznačné číslo dokladu v rámci smluvního zařízení a roku" },
				new HIItemParams("HROK", HIItemTypeEnum.Numeric, 4, 19) { Description = "Rok" },
				new HIItemParams("HMES", HIItemTypeEnum.Numeric, 2, 23) { CharToFillEmptyPlace = '0', Description = "Měsíc, ke kterému je registrace podávána" },
				new HIItemParams("HODB", HIItemTypeEnum.Character, 3, 25) { Description = "Smluvní odbornost pracoviště registrujícího lékaře" },
				new HIItemParams("DTYP", HIItemTypeEnum.Character, 1, 28) { ValueMustBeEntered = false }
			};
			// Returns a new record built from the eight fields above.
			return new HIRecord(parameters);
		}

		#endregion KDavka_H80

		#region KDavka_P

		/// <summary>
		/// Vytvori zaznam definujuci typ spravy KDavka_P
		/// </summary>
		/// <returns>Novo vytvoreny zaznam KDavka_P</returns>
		public static HIRecord Create_KDavka_P()
		{
			// Layout of the "P" record, 49 characters in total. Positions 1–47 (PCID through PPOR)
			// match, by width and start, HCID through HPOR in Create_KDavka_J36, and the two
			// layouts only differ from position 48 on. PHCEL keeps 2 decimal places in 10
			// characters, and PCBOD and DTYP are optional.
			List<HIItemParams> parameters = new List<HIItemParams>
			{
				new HIItemParams("TYP", HIItemTypeEnum.Character, 1, 0, new List<string>() {"P"}) { Description = "Záhlaví" },
				new HIItemParams("PCID", HIItemTypeEnum.Numeric, 7, 1) { Description = "Číslo dokladu" },
				new HIItemParams("PCPO", HIItemTypeEnum.Character, 3, 8) { Description = "Číslo pojišťovny" },
				new HIItemParams("PICO", HIItemTypeEnum.Character, 8, 11) { Description = "Identifikační číslo pracoviště (IČP)" },
				new HIItemParams("PVAR", HIItemTypeEnum.Character, 6, 19) { Description = "Variabilní symbol" },
				new HIItemParams("PODB", HIItemTypeEnum.Character, 3, 25) { Description = "Smluvní odbornost pracoviště" },
				new HIItemParams("PHCEL", HIItemTypeEnum.Numeric, 10, 28) { DecimalPlaces = 2, Description = "Cena celkem", ValueMustBeEntered = false },
				new HIItemParams("PCBOD", HIItemTypeEnum.Numeric, 7, 38) { Description = "Body celkem", ValueMustBeEntered = false },
				new HIItemParams("PPOR", HIItemTypeEnum.Numeric, 3, 45) { Description = "Pořadové číslo listu v dávce" },
				new HIItemParams("DTYP", HIItemTypeEnum.Character, 1, 48) { Description = "Doplněk typu věty záhlaví", ValueMustBeEntered = false }
			};
			// Returns a new record holding the ten fields above.
			return new HIRecord(parameters);
		}

		#endregion KDavka_P

		#region KDavka_B

		/// <summary>
		/// Vytvori zaznam definujuci typ spravy KDavka_B
		/// </summary>
		/// <param name="verziaDR">Verzia DavkaRozhrani. Ak je NULL, vytvori zaznam pre verziu < 6.2.36</param>
		/// <returns>Novo vytvoreny zaznam KDavka_B</returns>
		public static HIRecord Create_KDavka_B(Version verziaDR)
		{
			// These six fields cover positions 0–30 and are the same in every version. The version
			// branches below append fields from position 31 on. BPRI accepts only "X" or a space,
			// and TYP only "B".
			List<HIItemParams> parameters = new List<HIItemParams>
			{
				new HIItemParams("TYP", HIItemTypeEnum.Character, 1, 0, new List<string> {"B"}) { Description = "„B“ – poukaz na optickou pomůcku" },
				new HIItemParams("BPOR", HIItemTypeEnum.Numeric, 3, 1) { Description = "Pořadové číslo dokladu" },
				new HIItemParams("BROD", HIItemTypeEnum.Character, 10, 4) { Description = "Číslo pojištěnce" },
				new HIItemParams("BDAT", HIItemTypeEnum.Date, 8, 14) { Description = "Datum vydání pomůcky" },
				new HIItemParams("BLEK", HIItemTypeEnum.Character, 8, 22) { Description = "Identifikační číslo pracoviště, které doklad vystavilo" },
				new HIItemParams("BPRI", HIItemTypeEnum.Character, 1, 30, new List<string> {"X", " "}) { Description = "Rodinný příslušník – v případě, že jde o rodinného pslušníka, vyplní se „X“" }
			};
			// A null version takes this branch, so it gets the older layout without BVYD. In this
			// branch BHRA is at 31, BZVL at 32, BDG1 at 33–37, DTYP at 38 and BDNE at 39–46, which
			// gives 47 characters in total.
			if (verziaDR == null || verziaDR < new Version(6, 2, 36))
			{
				// The null check runs first, so a null version goes to the else branch and gets
				// the reserve form of BHRA. That is the same result as for versions 6.2.32 to
				// 6.2.35. For example, 6.2.30 gets the restricted BHRA, while both null and 6.2.34
				// get the reserve.
				if (verziaDR != null && verziaDR < new Version(6, 2, 32))
				{
					// Below 6.2.32, BHRA is a required-by-default field restricted to "C" or "I".
					parameters.Add(new HIItemParams("BHRA", HIItemTypeEnum.Character, 1, 31, new List<string> {"C", "I"}) { Description = "Hradí nemocný" });
				}
				else
				{
					// From 6.2.32, or with no version, position 31 keeps the same name and width
					// but becomes an optional reserve with no value list. Keeping it there holds
					// the later fields at their fixed positions.
					parameters.Add(new HIItemParams("BHRA", HIItemTypeEnum.Character, 1, 31) { ValueMustBeEntered = false, Description = "REZERVA" });
				}

				// These fields follow BHRA without gaps (32, 33, 38, 39), so changing a width here
				// would shift every later start position.
				parameters.AddRange(new[]
									{
							  new HIItemParams("BZVL", HIItemTypeEnum.Character, 1, 32, new List<string> {"X", " "}) { Description = "Zvláštní položka" },
							  new HIItemParams("BDG1", HIItemTypeEnum.Character, 5, 33) { Description = "Diagnóza" },
							  new HIItemParams("DTYP", HIItemTypeEnum.Character, 1, 38) { Description = "Doplněk typu věty" },
							  new HIItemParams("BDNE", HIItemTypeEnum.Date, 8, 39) { Description = "Datum vystavení poukazu na brýle" }
						  });
			}
			else
			{
				// From 6.2.36 on, the 8-character BVYD date takes position 31. This pushes BZVL to
				// 39, BDG1 to 40–44 and BDNE to 45–52, and there is no DTYP field. Without the
				// block below, the record is 53 characters long.
				parameters.AddRange(new[]
									{
							  new HIItemParams("BVYD", HIItemTypeEnum.Date, 8, 31) { Description = "Datum vydání optické pomůcky", ValueMustBeEntered = false },
							  new HIItemParams("BZVL", HIItemTypeEnum.Character, 1, 39, new List<string> {"X", " "}) { Description = "Zvláštní položka" },
							  new HIItemParams("BDG1", HIItemTypeEnum.Character, 5, 40) { Description = "Diagnóza" },
							  new HIItemParams("BDNE", HIItemTypeEnum.Date, 8, 45) { Description = "Datum vystavení poukazu na brýle" }
						  });

				// A null version never reaches this branch, because the first test sends null to
				// the older layout. So 6.2.36 to 6.2.41 end at position 52, and 6.2.42 and later
				// get the two identifiers below.
				if (verziaDR >= new Version(6, 2, 42))
				{
					// Two 36-character identifiers start at 53 and 89, which extends the record to
					// 125 characters (53 + 36 + 36).
					parameters.AddRange(new[]
					{
						new HIItemParams("EIDE", HIItemTypeEnum.Character, 36, 53) { Description = "Elektronický identifikátor poukazu v CÚER" },
						new HIItemParams("EIDV", HIItemTypeEnum.Character, 36, 89) { Description = "Elektronický identifikátor výdeje poukazu v CÚER" }
					});
				}
			}

			// Returns a new record built from the list, including whichever fields the version
			// branches appended.
			return new HIRecord(parameters);
		}

		#endregion KDavka_B

		#region KDavka_M

		/// <summary>
		/// Vytvori zaznam definujuci typ spravy KDavka_M
		/// </summary>
		/// <param name="verziaDR">Verzia DavkaRozhrani. Ak je NULL, vytvori zaznam pre verziu < 6.2.33</param>
		/// <returns>Novo vytvoreny zaznam KDavka_M</returns>
		public static HIRecord Create_KDavka_M(Version verziaDR)
		{
			// The first 15 characters are the same in every version: TYP "M", the 7-character
			// MKO1, and MFI1 with 2 decimal places in 7 characters. The branches below append
			// fields from position 15 on.
			List<HIItemParams> parameters = new List<HIItemParams>
			{
				new HIItemParams("TYP", HIItemTypeEnum.Character, 1, 0, new List<string> {"M"}) { Description = "Typ věty „M“ – množství" },
				new HIItemParams("MKO1", HIItemTypeEnum.Character, 7, 1) { Description = "Kód vydané pomůcky" },
				new HIItemParams("MFI1", HIItemTypeEnum.Numeric, 7, 8) { DecimalPlaces = 2, Description = "Cena za vydanou pomůcku" }
			};
			// A null version, or one below 6.2.33, gets a 16-character record that ends with the
			// optional MTYP at 15.
			if (verziaDR == null || verziaDR < new Version(6, 2, 33))
			{
				parameters.Add(new HIItemParams("MTYP", HIItemTypeEnum.Character, 1, 15) { Description = "Doplněk typu věty množství", ValueMustBeEntered = false });
			}
			else if (verziaDR < new Version(6, 2, 36))
			{
				// For 6.2.33 to 6.2.35, MTYP stays at 15 and the optical fields follow from 16,
				// ending with PPAC at 47, for 48 characters in total. PRED values such as "JOP "
				// include a trailing space, so every allowed code fills the full 4 characters. The
				// sign fields accept only "P" or "M".
				parameters.AddRange(new[]
									{
							  new HIItemParams("MTYP", HIItemTypeEnum.Character, 1, 15) { Description = "Doplněk typu věty množství", ValueMustBeEntered = false },
							  new HIItemParams("PRED", HIItemTypeEnum.Character, 4, 16) { ValueMustBeEntered = false, AllowedValues = new List<string>
																										 { "DDPO", "DDLO", "NBPO", "NBLO", "JOP ", "VYKO", "OBRU", "VYMS", "TVTZ", "ABSV", "BIF ", "PAC "} },
							  new HIItemParams("ZSFDI", HIItemTypeEnum.Character, 1, 20) { AllowedValues = new List<string> {"P", "M"}, Description = "Znaménko sféry", ValueMustBeEntered = false },
							  new HIItemParams("SFDI", HIItemTypeEnum.Numeric, 5, 21) { DecimalPlaces = 2, Description = "Sféra dioptrie", ValueMustBeEntered = false },
							  new HIItemParams("ZCYD", HIItemTypeEnum.Character, 1, 26) { AllowedValues = new List<string> {"P", "M"}, Description = "Znaménko cylindru", ValueMustBeEntered = false },
							  new HIItemParams("CYD", HIItemTypeEnum.Numeric, 5, 27) { DecimalPlaces = 2, Description = "Cylindr Dp", ValueMustBeEntered = false },
							  new HIItemParams("CYO", HIItemTypeEnum.Numeric, 3, 32) { Description = "Cylindr Osa", ValueMustBeEntered = false },
							  new HIItemParams("ZPRID", HIItemTypeEnum.Character, 1, 35) { AllowedValues = new List<string> {"P", "M"}, Description = "Znaménko prismy", ValueMustBeEntered = false },
							  new HIItemParams("PRID", HIItemTypeEnum.Numeric, 5, 36) { DecimalPlaces = 2, Description = "Prisma Dp", ValueMustBeEntered = false },
							  new HIItemParams("PRIB", HIItemTypeEnum.Numeric, 3, 41) { Description = "Prisma Basis", ValueMustBeEntered = false },
							  new HIItemParams("ADI", HIItemTypeEnum.Character, 1, 44) { Description = "Addice A/N", ValueMustBeEntered = false },
							  new HIItemParams("MN1", HIItemTypeEnum.Numeric, 2, 45) { Description = "Počet provedení", ValueMustBeEntered = false },
							  new HIItemParams("PPAC", HIItemTypeEnum.Character, 1, 47) { AllowedValues = new List<string> {"A", "B", "C"}, Description = "Potvrzení pacientem", ValueMustBeEntered = false }
						  });
			}
			else
			{
				// From 6.2.36 on, MTYP is dropped and PRED moves to 15, which shifts every later
				// field one place left. ZPRID, ADI, MN1 and PPAC are not included, so the record
				// ends after PRIB at 41, 42 characters in total. The PRED list here lacks "BIF "
				// and "PAC ". For example, SFDI starts at 20 here but at 21 for 6.2.34.
				parameters.AddRange(new[]
									{
							  new HIItemParams("PRED", HIItemTypeEnum.Character, 4, 15) { ValueMustBeEntered = false, AllowedValues = new List<string>
																										 { "DDPO", "DDLO", "NBPO", "NBLO", "JOP ", "VYKO", "OBRU", "VYMS", "TVTZ", "ABSV"} },
							  new HIItemParams("ZSFDI", HIItemTypeEnum.Character, 1, 19) { AllowedValues = new List<string> {"P", "M"}, Description = "Znaménko sféry dioptrie", ValueMustBeEntered = false },
							  new HIItemParams("SFDI", HIItemTypeEnum.Numeric, 5, 20) { DecimalPlaces = 2, Description = "Sféra dioptrie", ValueMustBeEntered = false },
							  new HIItemParams("ZCYD", HIItemTypeEnum.Character, 1, 25) { AllowedValues = new List<string> {"P", "M"}, Description = "Znaménko cylindru", ValueMustBeEntered = false },
							  new HIItemParams("CYD", HIItemTypeEnum.Numeric, 5, 26) { DecimalPlaces = 2, Description = "Cylindr Dp", ValueMustBeEntered = false },
							  new HIItemParams("CYO", HIItemTypeEnum.Numeric, 3, 31) { Description = "Cylindr Osa", ValueMustBeEntered = false },
							  new HIItemParams("PRID", HIItemTypeEnum.Numeric, 5, 34) { DecimalPlaces = 2, Description = "Prisma Dp", ValueMustBeEntered = false },
							  new HIItemParams("PRIB", HIItemTypeEnum.Numeric, 3, 39) { Description = "Prisma Basis", ValueMustBeEntered = false }
						  });

				// A null version cannot reach this point, because null is handled by the first
				// branch.
				if (verziaDR >= new Version(6, 2, 38))
				{
					// From 6.2.38, RPZU1 is appended at 42, right after PRIB (39 + 3), and accepts
					// only "Z" or "T". This gives 43 characters.
					parameters.Add(new HIItemParams("RPZU1", HIItemTypeEnum.Character, 1, 42) { AllowedValues = new List<string> {"Z", "T"}, Description = "„Z“ v případě požadavku UHR2, Písmeno „T“ v případě požadavku UHR3", ValueMustBeEntered = false });
				}
			}

			// Returns a new record built from the list, including whichever fields the version
			// branches appended.
			return new HIRecord(parameters);
		}

		#endregion KDavka_M

		#region KDavka_J

		/// <summary>
		/// Vytvori zaznam definujuci typ spravy KDavka_J
		/// </summary>
		/// <returns>Novo vytvoreny zaznam KDavka_J</returns>
		public static HIRecord Create_KDavka_J36()
		{
			// Layout of the "J" record, 68 characters in total and not version-dependent. It
			// shares its first 48 positions with the "P" layout and then adds HKOD (48–49), DTYP
			// (50), HICP (51–58) and VKC, which has 2 decimal places in 9 characters starting at
			// 59.
			List<HIItemParams> parameters = new List<HIItemParams>
			{
				new HIItemParams("TYP", HIItemTypeEnum.Character, 1, 0, new List<string> {"J"}) { Description = "Typ věty „J“ – záhlaví" },
				new HIItemParams("HCID", HIItemTypeEnum.Numeric, 7, 1) { Description = "Číslo dokladu" },
				new HIItemParams("HCPO", HIItemTypeEnum.Character, 3, 8) { Description = "Číslo pojišťovny" },
				new HIItemParams("HICO", HIItemTypeEnum.Character, 8, 11) { Description = "Identifikační číslo pracoviště (IČP)" },
				new HIItemParams("HVAR", HIItemTypeEnum.Character, 6, 19) { Description = "Variabilní symbol", ValueMustBeEntered = false },
				new HIItemParams("HODB", HIItemTypeEnum.Character, 3, 25) { Description = "Smluvní odbornost pracoviště" },
				new HIItemParams("HCEL", HIItemTypeEnum.Numeric, 10, 28) { DecimalPlaces = 2, Description = "Cena celkem", ValueMustBeEntered = false },
				new HIItemParams("HBOD", HIItemTypeEnum.Numeric, 7, 38) { Description = "Body celkem", ValueMustBeEntered = false },
				new HIItemParams("HPOR", HIItemTypeEnum.Numeric, 3, 45) { Description = "Pořadové číslo listu v dávce" },
				new HIItemParams("HKOD", HIItemTypeEnum.Character, 2, 48) { Description = "Kód druhu dopravy" },
				new HIItemParams("DTYP", HIItemTypeEnum.Character, 1, 50) { ValueMustBeEntered = false },
				new HIItemParams("HICP", HIItemTypeEnum.Character, 8, 51) { Description = "dentifikační číslo pracoviště (IČP) požadující-ho použití vozidla DZS" },
				new HIItemParams("VKC", HIItemTypeEnum.Numeric, 9, 59) { DecimalPlaces = 2, Description = "Množství Kč", ValueMustBeEntered = false }
			};
			
			// Returns a new record holding the thirteen fields above.
			return new HIRecord(parameters);
		}

		#endregion KDavka_J

		#region KDavka_W

		#region KDavka_37W_6.2.47

		/// <summary>
		/// Vytvori zaznam definujuci typ spravy KDavka_W verzie 37 pre rozhranie verzie 6.2.47
		/// </summary>
		/// <returns>Novo vytvoreny zaznam KDavka_W</returns>
		private static HIRecord Create_KDavka_37W_6_2_47()
		{
			// Create_KDavka_W calls this for versions 6.2.47 and later. It adds HICPI (25–32) and
			// HICPO (33–40) after HICO, so every field from HVAR on starts 16 characters later
			// than in the older W layout. For example, HVAR is at 41 instead of 25 and DTYP at 151
			// instead of 135, for 152 characters in total. HSPZ is given a space fill character
			// and right alignment, which no other field here sets.
			List<HIItemParams> parameters = new List<HIItemParams>
			{
				new HIItemParams("TYP", HIItemTypeEnum.Character, 1, 0, new List<string> {"W"}) { Description = "Typ věty „W“ – záhlaví" },
				new HIItemParams("HCID", HIItemTypeEnum.Numeric, 7, 1) { Description = "Číslo dokladu" },
				new HIItemParams("HSTR", HIItemTypeEnum.Numeric, 1, 8) { Description = "Pořadové číslo listu dokladu", ValueMustBeEntered = false },
				new HIItemParams("HPOC", HIItemTypeEnum.Numeric, 1, 9) { Description = "Celkový počet listů dokladu", ValueMustBeEntered = false },
				new HIItemParams("HPOR", HIItemTypeEnum.Numeric, 3, 10) { Description = "Pořadové číslo listu v dávce" },
				new HIItemParams("HCPO", HIItemTypeEnum.Character, 3, 13) { Description = "Číslo pojišťovny" },
				new HIItemParams("HTPP", HIItemTypeEnum.Character, 1, 16) { Description = "Typ připojištění" },
				new HIItemParams("HICO", HIItemTypeEnum.Character, 8, 17) { Description = "Identifikační číslo pracoviště (IČP)" },
				new HIItemParams("HICPI", HIItemTypeEnum.Character, 8, 25) { Description = "Identifikační číslo pracoviště indikujícího lékaře", ValueMustBeEntered = false },
				new HIItemParams("HICPO", HIItemTypeEnum.Character, 8, 33) { Description = "Identifikační číslo pracoviště cílového PZS", ValueMustBeEntered = false },
				new HIItemParams("HVAR", HIItemTypeEnum.Character, 6, 41) { Description = "Variabilní symbol" },
				new HIItemParams("HODB", HIItemTypeEnum.Character, 3, 47) { Description = "Smluvní odbornost pracoviště" },
				new HIItemParams("HROD", HIItemTypeEnum.Character, 10, 50) { Description = "Číslo pojištěnce" },
				new HIItemParams("HZDG", HIItemTypeEnum.Character, 5, 60) { Description = "Číslo základní diagnózy" },
				new HIItemParams("HCCEL", HIItemTypeEnum.Numeric, 10, 65) { DecimalPlaces = 2, Description = "Cena celkem", ValueMustBeEntered = false },
				new HIItemParams("HCBOD", HIItemTypeEnum.Numeric, 7, 75) { Description = "Body celkem" },
				new HIItemParams("HSPZ", HIItemTypeEnum.Character, 7, 82) { CharToFillEmptyPlace = ' ', TextAlign = TextAlignmentEnum.Right, Description = "SPZ vozidla" },
				new HIItemParams("HDAT", HIItemTypeEnum.Date, 8, 89) { Description = "Datum provedení zásahu" },
				new HIItemParams("HZCAS", HIItemTypeEnum.Numeric, 4, 97) { Description = "Čas začátku zásahu ve tvaru HHMM" },
				new HIItemParams("HKCAS", HIItemTypeEnum.Numeric, 4, 101) { Description = "Čas konce zásahu ve tvaru HHMM" },
				new HIItemParams("HPRJ", HIItemTypeEnum.Character, 25, 105) { Description = "Příjmení pojištěnce", ValueMustBeEntered = false },
				new HIItemParams("HJME", HIItemTypeEnum.Character, 20, 130) { Description = "Jméno pojištěnce", ValueMustBeEntered = false },
				new HIItemParams("HPRL", HIItemTypeEnum.Character, 1, 150) { Description = "Potvrzení revizního lékaře pojišťovny" },
				new HIItemParams("DTYP", HIItemTypeEnum.Character, 1, 151) { Description = "Rezerva" }
			};

			// Returns a new record holding the 24 fields above.
			return new HIRecord(parameters);
		}

		#endregion KDavka_37W_6.2.47

		/// <summary>
		/// Vytvori zaznam definujuci typ spravy KDavka_W
		/// </summary>
		/// <param name="verziaDR">Verzia DavkaRozhrani. Ak je NULL, vytvori zaznam pre verziu < 6.2.47</param>
		/// <returns>Novo vytvoreny zaznam KDavka_W</returns>
		public static HIRecord Create_KDavka_W(Version verziaDR)
		{
			// The null check comes first, so a missing version gets the older layout below. For
			// example, 6.2.47 or 6.2.50 returns the 152-character layout, while 6.2.46 or null
			// falls through.
			if (verziaDR != null && verziaDR >= new Version(6, 2, 47))
			{
				// Delegates to the private builder instead of adding the two extra fields to the
				// list below. That is needed because their insertion shifts the start position of
				// every later field.
				return Create_KDavka_37W_6_2_47();
			}

			// The older W layout is 136 characters long, positions 0–135. It has the same fields
			// and widths as the 6.2.47 layout except for HICPI and HICPO, so HVAR directly follows
			// HICO at 25. HTPP here has no allowed-value list, unlike in the "H" header.
			List<HIItemParams> parameters = new List<HIItemParams>
			{
				new HIItemParams("TYP", HIItemTypeEnum.Character, 1, 0, new List<string> {"W"}) { Description = "Typ věty „W“ – záhlaví" },
				new HIItemParams("HCID", HIItemTypeEnum.Numeric, 7, 1) { Description = "Číslo dokladu" },
				new HIItemParams("HSTR", HIItemTypeEnum.Numeric, 1, 8) { Description = "Pořadové číslo listu dokladu", ValueMustBeEntered = false },
				new HIItemParams("HPOC", HIItemTypeEnum.Numeric, 1, 9) { Description = "Celkový počet listů dokladu", ValueMustBeEntered = false },
				new HIItemParams("HPOR", HIItemTypeEnum.Numeric, 3, 10) { Description = "Pořadové číslo listu v dávce" },
				new HIItemParams("HCPO", HIItemTypeEnum.Character, 3, 13) { Description = "Číslo pojišťovny" },
				new HIItemParams("HTPP", HIItemTypeEnum.Character, 1, 16) { Description = "Typ připojištění" },
				new HIItemParams("HICO", HIItemTypeEnum.Character, 8, 17) { Description = "Identifikační číslo pracoviště (IČP)" },
				new HIItemParams("HVAR", HIItemTypeEnum.Character, 6, 25) { Description = "Variabilní symbol" },
				new HIItemParams("HODB", HIItemTypeEnum.Character, 3, 31) { Description = "Smluvní odbornost pracoviště" },
				new HIItemParams("HROD", HIItemTypeEnum.Character, 10, 34) { Description = "Číslo pojištěnce" },
				new HIItemParams("HZDG", HIItemTypeEnum.Character, 5, 44) { Description = "Číslo základní diagnózy" },
				new HIItemParams("HCCEL", HIItemTypeEnum.Numeric, 10, 49) { DecimalPlaces = 2, Description = "Cena celkem", ValueMustBeEntered = false },
				new HIItemParams("HCBOD", HIItemTypeEnum.Numeric, 7, 59) { Description = "Body celkem" },
				new HIItemParams("HSPZ", HIItemTypeEnum.Character, 7, 66) { CharToFillEmptyPlace = ' ', TextAlign = TextAlignmentEnum.Right, Description = "SPZ vozidla" },
				new HIItemParams("HDAT", HIItemTypeEnum.Date, 8, 73) { Description = "Datum provedení zásahu" },
				new HIItemParams("HZCAS", HIItemTypeEnum.Numeric, 4, 81) { Description = "Čas začátku zásahu ve tvaru HHMM" },
				new HIItemParams("HKCAS", HIItemTypeEnum.Numeric, 4, 85) { Description = "Čas konce zásahu ve tvaru HHMM" },
				new HIItemParams("HPRJ", HIItemTypeEnum.Character, 25, 89) { Description = "Příjmení pojištěnce", ValueMustBeEntered = false },
				new HIItemParams("HJME", HIItemTypeEnum.Character, 20, 114) { Description = "Jméno pojištěnce", ValueMustBeEntered = false },
				new HIItemParams("HPRL", HIItemTypeEnum.Character, 1, 134) { Description = "Potvrzení revizního lékaře pojišťovny" },
				new HIItemParams("DTYP", HIItemTypeEnum.Character, 1, 135) { Description = "Rezerva" }
			};

			// Returns a new record for the older layout; versions from 6.2.47 on have already
			// returned above.
			return new HIRecord(parameters);
		}

		#endregion KDavka_W

		#endregion KDavka
	}
}
