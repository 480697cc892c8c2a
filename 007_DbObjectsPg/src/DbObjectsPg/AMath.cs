/*
 * Static helpers that turn loosely typed values, often read from data rows where null and DBNull
 * mean "no value", into numbers, booleans, dates and strings, and that spell out a money amount in
 * words. Each IsConvertibleTo* check follows the same steps as the matching Object2* converter: an
 * exact type match first, then null or DBNull, then Convert for IConvertible values, and last a
 * parse of the trimmed ToString() text. The spelling path runs from Suma2Slovo to
 * SpracujPoStovkach, which cuts the integer part into three-digit groups. Each group goes to
 * SpracujStovku, which takes its words from N2W; the code "CZK" switches N2W to the N2W_CZ word
 * table.
 */
using System;
using Zalnerix.Text;

namespace DbObjectsPg
{
	public class AMath
	{
		/// <summary>
		/// Returns the later of two optional dates; when only one has a value that one is returned.
		/// </summary>
		public static DateTime? GetMaxDatum(DateTime? dat1, DateTime? dat2) 
		{
			if (dat1.HasValue && dat2.HasValue )
			{
				return Max(dat1.Value, dat2.Value);
			}
			else if (dat1.HasValue)
			{
				return dat1.Value;
			}
			else
			{
				// Reached when dat1 is null, so dat2 is returned as it is, which gives null when
				// neither date has a value.
				return dat2;
			}
		}

		#region Convert

		public static bool IsConvertibleToDecimal(object o)
		{
			if (o is decimal)
			{
				return true;
			}

			if (o == null || o is DBNull)
			{
				return false;
			}

			// A value that Convert rejects with an invalid-cast or format error falls through to
			// the text parse below instead of throwing.
			if (o is IConvertible)
			{
				try
				{
					Convert.ToDecimal(o);
					return true;
				}
				catch (InvalidCastException)
				{
				}
				catch (FormatException)
				{
				}
			}

			decimal result;
			// Last resort for non-convertible objects: the trimmed text, e.g. " 12.5 " becomes
			// "12.5", parsed with the current culture's rules.
			return decimal.TryParse(o.ToString().Trim(), out result);
		}

		public static bool IsConvertibleToDouble(object o)
		{
			if (o is double)
			{
				return true;
			}

			if (o == null || o is DBNull)
			{
				return false;
			}

			if (o is IConvertible)
			{
				try
				{
					Convert.ToDouble(o);
					return true;
				}
				catch (InvalidCastException)
				{
				}
				catch (FormatException)
				{
				}
			}

			double result;
			return double.TryParse(o.ToString().Trim(), out result);
		}

		public static bool IsConvertibleToInt(object o)
		{
			if (o is int)
			{
				return true;
			}

			if (o == null || o is DBNull)
			{
				return false;
			}

			// Unlike the decimal and double checks, this one also catches OverflowException, so a
			// long such as 3000000000 goes on to int.TryParse("3000000000"), which returns false.
			if (o is IConvertible) 
			{
				try
				{
					Convert.ToInt32(o);
					return true;
				}
				catch (InvalidCastException)
				{
				}
				catch (FormatException)
				{
				}
				catch (OverflowException)
				{
				}
			}

			int result;
			return int.TryParse(o.ToString().Trim(), out result);
		}

		public static bool IsConvertibleToLong(object o)
		{
			if (o is long)
			{
				return true;
			}

			if (o == null || o is DBNull)
			{
				return false;
			}

			long result;

			// Strings skip Convert.ToInt64 and go straight to long.TryParse on the trimmed text.
			if (o is string)
			{
				return long.TryParse(o.ToString().Trim(), out result);
			}
			else if (o is IConvertible)
			{
				try
				{
					Convert.ToInt64(o);
					return true;
				}
				catch (InvalidCastException)
				{
				}
				catch (FormatException)
				{
				}
			}

			return long.TryParse(o.ToString().Trim(), out result);
		}

		/// <summary>
		/// Throws ArgumentException for text that is not a long, null included; otherwise returns
		/// true when the value divides by 11, e.g. "121" gives 121 % 11 = 0 and so true.
		/// </summary>
		public static bool IsModulo11(string s)
		{
			if (!IsConvertibleToLong(s))
			{
				throw new ArgumentException((string)(NoLoc)"Input value is not numeric type.");
			}

			return Object2Long(s) % 11 == 0;
		}

		/// <summary>
		/// On equal values both Max and Min return val2.
		/// </summary>
		public static DateTime Max (DateTime val1, DateTime val2)
		{
			return (val1 > val2) ? val1 : val2;
		}

		public static DateTime Min(DateTime val1, DateTime val2)
		{
			return (val1 < val2) ? val1 : val2;
		}

		/// <summary>
		/// Null or DBNull yields defaultValue, but text that bool.TryParse rejects yields false
		/// rather than the default.
		/// </summary>
		public static bool Object2Bool(object o, bool defaultValue)
		{
			if (o is bool)
			{
				return (bool)o;
			}

			if (o == null || o is DBNull)
			{
				return defaultValue;
			}

			// Only an invalid cast falls through to parsing here; other exceptions from
			// Convert.ToBoolean reach the caller.
			if (o is IConvertible)
			{
				try
				{
					return Convert.ToBoolean(o);
				}
				catch (InvalidCastException)
				{
				}
			}

			bool result;
			bool.TryParse(o.ToString().Trim(), out result);
			return result;
		}

		/// <summary>
		/// Formats with two decimals and the current culture's group separator, then appends a
		/// space and mena if mena is non-empty, e.g. 1234.5 with "EUR" gives "1,234.50 EUR" under
		/// en-US.
		/// </summary>
		public static string Object2CurrencyString(object o, string mena)
		{
			decimal hodnota = Object2Decimal(o);
			string s = String.Format("{0:N2}", hodnota);

			if (mena.Length > 0)
			{
				s = s + ' ' + mena;
			}

			return s;
		}

		/// <summary>
		/// Any value that is not a DateTime, null and DBNull included, gives an empty string.
		/// </summary>
		public static string Object2DateString(object o)
		{
			string result = string.Empty;

			if(o is DateTime)
			{
				result = ((DateTime)o).ToShortDateString();
			}

			return result;
		}

		public static decimal Object2Decimal(object o)
		{
			if (o is decimal)
			{
				return (decimal)o;
			}

			// Null and DBNull give 0, and so does text that fails to parse, because TryParse
			// leaves result at 0.
			if (o == null || o is DBNull)
			{
				return 0.0m;
			}

			if (o is IConvertible)
			{
				try
				{
					return Convert.ToDecimal(o);
				}
				catch (InvalidCastException)
				{
				}
				catch (FormatException)
				{
				}
			}

			decimal result;
			decimal.TryParse(o.ToString().Trim(), out result);
			return result;
		}

		public static double Object2Double(object o)
		{
			if (o is double)
			{
				return (double)o;
			}

			if (o == null || o is DBNull)
			{
				return 0.0;
			}

			// Only InvalidCastException is caught in this and the int and long converters, so a
			// FormatException from Convert on bad text reaches the caller.
			if (o is IConvertible)
			{
				try
				{
					return Convert.ToDouble(o);
				}
				catch (InvalidCastException)
				{
				}
			}

			double result;
			double.TryParse(o.ToString().Trim(), out result);
			return result;
		}

		public static int Object2Int(object o)
		{
			if (o is int)
			{
				return (int)o;
			}

			if (o == null || o is DBNull)
			{
				return 0;
			}

			if (o is IConvertible)
			{
				try
				{
					return Convert.ToInt32(o);
				}
				catch (InvalidCastException)
				{
				}
			}

			int result;
			int.TryParse(o.ToString().Trim(), out result);
			return result;
		}

		public static long Object2Long(object o)
		{
			if (o is long)
			{
				return (long)o;
			}

			if (o == null || o is DBNull)
			{
				return (long)0;
			}

			if (o is IConvertible)
			{
				try
				{
					return Convert.ToInt64(o);
				}
				catch (InvalidCastException)
				{
				}
			}

			long result;
			long.TryParse(o.ToString().Trim(), out result);
			return result;
		}

		#endregion

		#region Power

		/// <summary>
		/// Raises x to y by repeated multiplication; y = 0 gives 1. The checked product throws
		/// OverflowException when it leaves int range: Pow(1000, 3) = 1000000000 fits, Pow(1000, 4)
		/// throws.
		/// </summary>
		public static int Pow(int x, int y)
		{
			if (y < 0)
				throw new ArgumentOutOfRangeException("y", y, (string)(NoLoc)"Power must be >= 0");

			int rv = 1;

			for (int i = 0; i < y; i++)
			{
				rv = checked(rv * x);
			}

			return rv;
		}

		#endregion

		#region Suma na slova

		/// <summary>
		/// convert numeric value into its text representation
		/// http://www.codeproject.com/KB/string/convento_2word.aspx
		/// </summary>
		public static string Suma2Slovo(decimal dCislo, string sMena)
		{
			string sRet = string.Empty;

			//limit na prevod je 999 999 999 999
			if (dCislo > Convert.ToDecimal(999999999999))
				return sRet;

			// Convert.ToString uses the current culture, so both '.' and ',' are split on; e.g.
			// 1234.50m gives ["1234", "50"]. A decimal keeps its scale, so 1234.5m gives ["1234",
			// "5"].
			string[] sFormat = Convert.ToString(dCislo).Trim().Split(new char[] { '.', ',' });


			// pro tyhle uz mame jmena vyjimek
			string sMena2 = sMena;
			// Only the suffix shown after the words changes; the original sMena still picks the
			// word table in the calls below.
			switch (sMena)
			{
				case "CZK":
					sMena2 = "Kč";
					break;
				case "SKK":
					sMena2 = "SK";
					break;
			}

			string sText = string.Empty;
			if (sFormat[0] == "1")
			{
				sText = "Jadna, " + sMena2;
			}
			else
			{
				// sMena, not sMena2, is passed on, so "CZK" still selects the N2W_CZ words.
				sText = SpracujPoStovkach(sFormat[0], sMena) + ", " + sMena2;
			}

			{
				// Corrects word forms on the joined text: "jednatisíc" becomes "jedentisíc"
				// anywhere, and a leading "jednasto" becomes "jednosto".
				sText = sText.Replace("jednatisíc", "jedentisíc");

				string stema = "jednasto";
				if (sText.StartsWith(stema))
				{
					sText = "jednosto" + sText.Substring(stema.Length);
				}
			}

			//desatinne miesta
			string sCenti = string.Empty;
			if (sFormat.Length == 2 && sFormat[1] != "00")
			{
				// Padding with "00" and keeping two characters turns "5" into "50", keeps "05" as
				// "05", and cuts "505" to "50".
				sCenti = sFormat[1] + "00";
				sCenti = " " + sCenti.Substring(0, 2) + " Hal";
			}


			// Capitalizes the first letter and wraps the whole in parentheses; e.g. 1234 with
			// "CZK" ends as "(Jedentisícdvěstětřicetčtyři, Kč)".
			sRet = "(" + sText.Substring(0, 1).ToUpper() + sText.Substring(1) + sCenti + ")";

			return sRet;
		}

		/// <summary>
		/// return text representation for number
		/// </summary>
		private static string N2W(int i, string sMena)
		{
			// Returns the word for 0–20, whole tens, 100, 1000, 10^6 and 10^9; any other value
			// gives an empty string, which SpracujStovku uses to tell that 21–99 must be split
			// into tens and units.
			if (sMena == "CZK")
				return N2W_CZ(i);

			string w = string.Empty;
			switch (i)
			{
				case 0: break;
				case 1: w = "jeden"; break;
				case 2: w = "dve"; break;
				case 3: w = "tri"; break;
				case 4: w = "štyri"; break;
				case 5: w = "päť"; break;
				case 6: w = "šesť"; break;
				case 7: w = "sedem"; break;
				case 8: w = "osem"; break;
				case 9: w = "deväť"; break;
				case 10: w = "desať"; break;
				case 11: w = "jedenásť"; break;
				case 12: w = "dvanásť"; break;
				case 13: w = "trinásť"; break;
				case 14: w = "štrnásť"; break;
				case 15: w = "pätnásť"; break;
				case 16: w = "šestnásť"; break;
				case 17: w = "sedemnásť"; break;
				case 18: w = "osemnásť"; break;
				case 19: w = "devätnásť"; break;
				case 20: w = "dvadsať"; break;
				case 30: w = "tridsať"; break;
				case 40: w = "štyridsať"; break;
				case 50: w = "päťdesiat"; break;
				case 60: w = "šesťdesiat"; break;
				case 70: w = "sedemdesiat"; break;
				case 80: w = "osemdesiat"; break;
				case 90: w = "deväťdesiat"; break;
				case 100: w = "sto"; break;
				case 1000: w = "tisíc"; break;
				case 1000000: w = "milión"; break;
				case 1000000000: w = "miliarda"; break;
			}

			return w;
		}

		/// <summary>
		/// return text representation for number
		/// </summary>
		private static string N2W_CZ(int i)
		{
			// Same keys as N2W, with the Czech word forms.
			string w = string.Empty;
			switch (i)
			{
				case 0: break;
				case 1: w = "jedna"; break;
				case 2: w = "dvě"; break;
				case 3: w = "tři"; break;
				case 4: w = "čtyři"; break;
				case 5: w = "pět"; break;
				case 6: w = "šest"; break;
				case 7: w = "sedm"; break;
				case 8: w = "osm"; break;
				case 9: w = "devět"; break;
				case 10: w = "deset"; break;
				case 11: w = "jedenáct"; break;
				case 12: w = "dvanáct"; break;
				case 13: w = "třináct"; break;
				case 14: w = "čtrnáct"; break;
				case 15: w = "patnáct"; break;
				case 16: w = "šestnáct"; break;
				case 17: w = "sedmnáct"; break;
				case 18: w = "osmnáct"; break;
				case 19: w = "devatenáct"; break;
				case 20: w = "dvacet"; break;
				case 30: w = "třicet"; break;
				case 40: w = "čtyřicet"; break;
				case 50: w = "padesát"; break;
				case 60: w = "šedesát"; break;
				case 70: w = "sedmdesát"; break;
				case 80: w = "osmdesát"; break;
				case 90: w = "devadesát"; break;
				case 100: w = "sto"; break;
				case 1000: w = "tisíc"; break;
				case 1000000: w = "milión"; break;
				case 1000000000: w = "miliarda"; break;
			}

			return w;
		}

		/// <summary>
		/// convert numeric value into its text representation
		/// possible just for 3-digit numbers
		/// </summary>
		private static string SpracujPoStovkach(string sCislo, string sMena)
		{
			// Left-pads with zeros to a multiple of three digits, e.g. "1234" becomes "001234", so
			// iDivider is 2 groups.
			int iOstatok = sCislo.Length;

			while (iOstatok % 3 != 0)
			{
				sCislo = "0" + sCislo;
				iOstatok = sCislo.Length;
			}

			int iDivider = iOstatok / 3;

			string sText = string.Empty;
			int currIndex = 0;
			int val = 0;

			while (true)
			{
				// Reads the groups from most significant to least: for "001234" currIndex is 0,
				// giving 1, then 3, giving 234.
				currIndex = iOstatok - iDivider * 3;
				val = Convert.ToInt32(sCislo.Substring(currIndex, 3));
				sText += SpracujStovku(val, sMena);
				iDivider--;
				// No scale word follows the last group.
				if (iDivider == 0)
				{
					break;
				}

				// A zero group adds neither words nor a scale word, so 1000234 reads as millions
				// followed directly by the last group.
				if (val != 0)
				{
					// iDivider is already decremented, so 2 means the group just read was millions
					// and 3 means billions; values above 1 take the plural forms.
					if (iDivider == 2 && val > 1)
					{
						if (sMena == "CZK")
						{
							sText += "miliónů";
						}
						else
						{
							sText += "miliónov";
						}
					}
					else if (iDivider == 3 && val > 4)
					{
						sText += "miliard";
					}
					else if (iDivider == 3 && val > 1)
					{
						sText += "miliard";
					}
					else
					{
						// Otherwise the scale word comes from the table, e.g. iDivider 1 gives
						// 1000 and "tisíc", so "001234" starts "jednatisíc" under "CZK". With at
						// most four groups iDivider here is at most 3, which keeps Pow(1000,
						// iDivider) within int.
						sText += N2W(Pow(1000, iDivider), sMena);
					}
				}
			}

			// A text that starts with a bare hundred gets the word for one in front, e.g. 100
			// gives "jedensto", or "jednasto" under "CZK", which Suma2Slovo then turns into
			// "jednosto".
			if (sText.Length >= 3 && sText.Substring(0, 3).ToLower() == "sto")
			{
				sText = N2W(1, sMena) + sText;
			}

			return sText;
		}

		/// <summary>
		/// convert numeric value into its text representation
		/// </summary>
		private static string SpracujStovku(int iCislo, string sMena)
		{
			string sCiselko = string.Empty;
			// Each group must be 0–999; a zero group returns an empty string so it adds nothing.
			if (iCislo < 0 || iCislo > 999)
				throw new ArgumentOutOfRangeException();

			if (iCislo == 0)
				return "";

			string sReturn = string.Empty;

			// The hundreds digit: 1 gives a bare "sto". Under "CZK", 2, 3–4 and 5–9 take different
			// hundred endings, e.g. 2 gives "dvěstě". Other currencies join the digit word and
			// "sto".
			int iZvysok = iCislo / 100;
			if (iZvysok > 0 && iZvysok < 10)
			{
				if (iZvysok == 1)
				{
					sReturn += N2W(100, sMena);
				}
				else
				{
					if (sMena == "CZK")
					{
						switch (iZvysok)
						{
							case 2:
								sReturn += N2W(iZvysok, sMena) + "stě";
								break;
							case 3:
							case 4:
								sReturn += N2W(iZvysok, sMena) + "sta";
								break;
							case 5:
							case 6:
							case 7:
							case 8:
							case 9:
								sReturn += N2W(iZvysok, sMena) + "set";
								break;
						}
					}
					else
					{
						sReturn += N2W(iZvysok, sMena) + N2W(100, sMena);
					}
				}
			}

			iCislo -= iZvysok * 100;

			// 0–20 and whole tens come straight from the table; anything else is split, e.g. 34
			// gives "třicet" + "čtyři" under "CZK", while a remainder of 0 adds nothing.
			sCiselko = N2W(iCislo, sMena);
			if (sCiselko.Length > 0)
			{
				sReturn += sCiselko;
			}
			else
			{
				iZvysok = iCislo - iCislo % 10;
				sReturn += N2W(iZvysok, sMena);
				iZvysok = iCislo % 10;
				sReturn += N2W(iZvysok, sMena);
			}

			return sReturn;
		}

		#endregion
	}
}
