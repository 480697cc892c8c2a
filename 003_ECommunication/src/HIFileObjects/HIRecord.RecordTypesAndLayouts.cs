/*
 * Part of HIRecord that defines record type letters and item names, writes a record back to its
 * fixed-width text form, gathers item validation into the record's codes and builds record
 * layouts. The private Layout builder places each item directly after the previous one, starting
 * with a one-character TYP item, so a layout's columns follow only from the order and lengths of
 * its calls. Many Create_KDavka factories only forward to another factory and so share its layout.
 * The ordering checks at the end test this record's own TYP letter against a fixed set and set
 * InvalidRecordTypeSequence when it is missing.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ECommunication.HIFileObjects
{
  /// <summary>
  /// Typy vet, nazvy polozek, zapis vety, kontrola polozek, rozlozeni vet, ktera jinde nejsou, a
  /// pravidla poradi vet (ktera veta smi nasledovat). Veta V ma u vsech dokladu stejne polozky;
  /// vety L, G, U, S a M dokladu, kde jinde jiz rozlozeni je, jej sdileji.
  /// </summary>
  public partial class HIRecord
  {
    /// <summary>
    /// Record type letters, matching the single-character TYP item that every Layout puts at column
    /// 0.
    /// </summary>
    public const string TYP_A = "A";
    public const string TYP_B = "B";
    public const string TYP_D = "D";
    public const string TYP_E = "E";
    public const string TYP_F = "F";
    public const string TYP_G = "G";
    public const string TYP_H = "H";
    public const string TYP_I = "I";
    public const string TYP_J = "J";
    public const string TYP_K = "K";
    public const string TYP_L = "L";
    public const string TYP_M = "M";
    public const string TYP_N = "N";
    public const string TYP_O = "O";
    public const string TYP_P = "P";
    public const string TYP_R = "R";
    public const string TYP_S = "S";
    public const string TYP_T = "T";
    public const string TYP_U = "U";
    public const string TYP_V = "V";
    public const string TYP_W = "W";
    public const string TYP_X = "X";
    public const string TYP_Z = "Z";

    /// <summary>
    /// Item names usable with the record's string indexer, as this["TYP"] is used below.
    /// </summary>
    public const string C_TYP = "TYP";
    public const string C_MFI1 = "MFI1";
    public const string C_OFI1 = "OFI1";
    public const string C_CENA_POB = "CENA_POB";

    /// <summary>
    /// Veta ve tvaru souboru: hodnoty polozek za sebou, kazda na svou delku.
    /// </summary>
    public override string ToString()
    {
      var sb = new StringBuilder();
      // A record with no Items writes as an empty string; otherwise each value is padded with
      // spaces and cut to its item length, so a 5-character item holding AB writes "AB   ", one
      // holding ABCDEFG writes "ABCDE", and a null value writes as spaces.
      if (Items != null)
        foreach (HIItem item in Items)
          sb.Append((item.Value ?? string.Empty).PadRight(item.Length).Substring(0, item.Length));
      return sb.ToString();
    }

    private void ValidateItems()
    {
      // Every item is checked even after one fails; any item error sets ItemError, warnings add
      // the ItemWarning flag, and neither code is cleared here, so earlier codes survive.
      foreach (HIItem item in Items)
      {
        item.Validate();
        if (item.ErrorCode > 0)
          ErrorCode = HIRecordErrorCodeEnum.ItemError;
        if (item.WarningCode > 0)
          WarningCode |= HIRecordWarningCodeEnum.ItemWarning;
      }
    }

    /// <summary>
    /// Sklada rozlozeni vety polozku za polozkou (kazda zacina, kde predchozi skoncila).
    /// </summary>
    private sealed class Layout
    {
      /// <summary>
      /// Item definitions in file order; each factory call builds a new Layout, so every record
      /// gets its own list.
      /// </summary>
      private readonly List<HIItemParams> _items = new List<HIItemParams>();
      /// <summary>
      /// Start column for the next item, the sum of all lengths added so far.
      /// </summary>
      private int _position;

      internal Layout(string typ, string description)
      {
        // TYP takes column 0 with length 1 and a list holding only the record's letter, so the
        // next item starts at column 1.
        Add(new HIItemParams("TYP", HIItemTypeEnum.Character, 1, 0, new List<string>() { typ }) { Description = description });
      }

      private Layout Add(HIItemParams p)
      {
        _items.Add(p);
        _position += p.Length;
        return this;
      }

      internal Layout C(string name, int length, string description, bool mustBeEntered = true)
      {
        return Add(new HIItemParams(name, HIItemTypeEnum.Character, length, _position) { ValueMustBeEntered = mustBeEntered, Description = description });
      }

      internal Layout N(string name, int length, string description, int decimalPlaces = 0, bool mustBeEntered = true)
      {
        return Add(new HIItemParams(name, HIItemTypeEnum.Numeric, length, _position) { DecimalPlaces = decimalPlaces, ValueMustBeEntered = mustBeEntered, Description = description });
      }

      internal Layout D(string name, string description, bool mustBeEntered = true)
      {
        // Dates always take 8 characters.
        return Add(new HIItemParams(name, HIItemTypeEnum.Date, 8, _position) { ValueMustBeEntered = mustBeEntered, Description = description });
      }

      internal HIRecord Create()
      {
        // The record is built from the items added so far, so every C, N or D call must come
        // before Create.
        return new HIRecord(_items);
      }
    }

    #region Vety V (vykony)

    private static HIRecord CreateVykon(string description)
    {
      // Columns traced from the calls: TYP 0, VDAT 1 to 8, VKOD 9, VPOC 14, VODB 15, VDIA 18, VBOD
      // 23, VTYP 30, giving 31 characters; every V factory below shares this layout and differs
      // only in its description.
      return new Layout("V", description)
        .D("VDAT", "Datum provedení výkonu")
        .C("VKOD", 5, "Kód výkonu")
        .N("VPOC", 1, "Počet provedení výkonu")
        .C("VODB", 3, "Odbornost nositele výkonu", false)
        .C("VDIA", 5, "Diagnóza, pro kterou byl výkon proveden", false)
        .N("VBOD", 7, "Body za výkony celkem", 0, false)
        .C("VTYP", 1, "Doplněk typu věty výkony", false)
        .Create();
    }

    /// <summary>
    /// Vh and Vhs below produce identical records, description included.
    /// </summary>
    public static HIRecord Create_KDavka_Va(Version drVersion) { return CreateVykon("Typ věty „V“ – výkony ambulantního dokladu"); }
    public static HIRecord Create_KDavka_Vas(Version drVersion) { return CreateVykon("Typ věty „V“ – výkony dokladu dávky 81"); }
    public static HIRecord Create_KDavka_Vh(Version drVersion) { return CreateVykon("Typ věty „V“ – výkony dokladu hospitalizace"); }
    public static HIRecord Create_KDavka_Vhs(Version drVersion) { return CreateVykon("Typ věty „V“ – výkony dokladu hospitalizace"); }
    public static HIRecord Create_KDavka_Vp() { return CreateVykon("Typ věty „V“ – výkony dokladu P"); }
    public static HIRecord Create_KDavka_Ve() { return CreateVykon("Typ věty „V“ – výkony dokladu E"); }
    public static HIRecord Create_KDavka_Vt() { return CreateVykon("Typ věty „V“ – výkony dokladu dopravy"); }
    public static HIRecord Create_KDavka_Vj(Version drVersion) { return CreateVykon("Typ věty „V“ – výkony dokladu J"); }
    public static HIRecord Create_KDavka_Vw(Version drVersion) { return CreateVykon("Typ věty „V“ – výkony dokladu W"); }

    #endregion

    #region Vety L, G, N, I, K, J (pripravky, diagnozy, material, doplnky)

    /// <summary>
    /// Each of the four L variants returns whatever layout Create_KDavka_Lz builds, so a change
    /// there changes all four; Ls and Lw pass a null version.
    /// </summary>
    public static HIRecord Create_KDavka_Le(Version drVersion) { return Create_KDavka_Lz(drVersion); }
    public static HIRecord Create_KDavka_Lh(Version drVersion) { return Create_KDavka_Lz(drVersion); }
    public static HIRecord Create_KDavka_Ls() { return Create_KDavka_Lz(null); }
    public static HIRecord Create_KDavka_Lw() { return Create_KDavka_Lz(null); }

    /// <summary>
    /// G uses the G21 layout with a null version.
    /// </summary>
    public static HIRecord Create_KDavka_G() { return Create_KDavka_G21(null); }

    public static HIRecord Create_KDavka_N()
    {
      // Columns: TYP 0, NDAT 1, NKOD 9, NMNO 16 with 3 decimal places, NFIN 27 with 2, NDG 37,
      // NTYP 42, 43 characters in all.
      return new Layout("N", "Typ věty „N“ – zvlášť účtovaný materiál")
        .D("NDAT", "Datum použití")
        .C("NKOD", 7, "Kód zvlášť účtovaného materiálu")
        .N("NMNO", 11, "Množství", 3)
        .N("NFIN", 10, "Cena za množství", 2)
        .C("NDG", 5, "Diagnóza", false)
        .C("NTYP", 1, "Doplněk typu věty", false)
        .Create();
    }

    public static HIRecord Create_KDavka_Np() { return Create_KDavka_N(); }

    public static HIRecord Create_KDavka_I06() { return Create_KDavka_I(); }

    public static HIRecord Create_KDavka_K()
    {
      // Columns: TYP 0, KDAT 1, KKOD 9, KPOC 14, KTYP 17, 18 characters; the J02 layout below has
      // the same shape with J names.
      return new Layout("K", "Typ věty „K“ – doplňující údaje dokladu")
        .D("KDAT", "Datum")
        .C("KKOD", 5, "Kód")
        .N("KPOC", 3, "Počet")
        .C("KTYP", 1, "Doplněk typu věty", false)
        .Create();
    }

    public static HIRecord Create_KDavka_K06(Version drVersion) { return Create_KDavka_K(); }

    public static HIRecord Create_KDavka_J02()
    {
      return new Layout("J", "Typ věty „J“ – pobyt dokladu hospitalizace")
        .D("JDAT", "Datum přijetí")
        .C("JKOD", 5, "Kód")
        .N("JPOC", 3, "Počet dnů")
        .C("JTYP", 1, "Doplněk typu věty", false)
        .Create();
    }

    #endregion

    #region Zahlavi a vety dokladu dávek 13, 14, 16

    public static HIRecord Create_KDavka_O(Version drVersion)
    {
      // Columns: OCID 1, OICO 8, OODB 16, OROD 19, ODAT 29, OKOD 37, OPOC 42, OFI1 45, OTYP 55, 56
      // characters; OFI1 is the optional price with 2 decimal places.
      return new Layout("O", "Typ věty „O“ – doklad")
        .N("OCID", 7, "Číslo dokladu")
        .C("OICO", 8, "Identifikační číslo pracoviště (IČP)")
        .C("OODB", 3, "Smluvní odbornost pracoviště")
        .C("OROD", 10, "Číslo pojištěnce")
        .D("ODAT", "Datum")
        .C("OKOD", 5, "Kód")
        .N("OPOC", 3, "Počet")
        .N("OFI1", 10, "Cena", 2, false)
        .C("OTYP", 1, "Doplněk typu věty", false)
        .Create();
    }

    public static HIRecord Create_KDavka_F(Version drVersion)
    {
      // Columns: FCID 1, FICO 8, FROD 16, FDAT 26, FTYP 34, 35 characters.
      return new Layout("F", "Typ věty „F“ – záhlaví dokladu")
        .N("FCID", 7, "Číslo dokladu")
        .C("FICO", 8, "Identifikační číslo pracoviště (IČP)")
        .C("FROD", 10, "Číslo pojištěnce")
        .D("FDAT", "Datum vystavení")
        .C("FTYP", 1, "Doplněk typu věty záhlaví", false)
        .Create();
    }

    /// <summary>
    /// Mf, L16, U16 and S16 forward to the M, L23, U23 and S23 layouts, so each 16 variant is
    /// identical to its 23 counterpart.
    /// </summary>
    public static HIRecord Create_KDavka_Mf(Version drVersion) { return Create_KDavka_M(drVersion); }

    public static HIRecord Create_KDavka_L16(Version drVersion) { return Create_KDavka_L23(drVersion); }
    public static HIRecord Create_KDavka_U16(Version drVersion) { return Create_KDavka_U23(drVersion); }
    public static HIRecord Create_KDavka_S16(Version drVersion) { return Create_KDavka_S23(drVersion); }

    #endregion

    #region Poradi vet

    private void Validate_PreviousRecordTypeIsKDavkaA()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "N":
        case "G":
        case "I":
        case "L":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// Accepts exactly the thirteen letters Doklad.Create can open a document with, so a record of
    /// any other type here is a sequence error.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaD()
    {
      switch (this["TYP"].Value)
      {
        case "A":
        case "Z":
        case "E":
        case "H":
        case "P":
        case "R":
        case "B":
        case "O":
        case "F":
        case "L":
        case "T":
        case "J":
        case "W":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// The widest set: record letters V, N, G, L, I, K and J, document letters A, Z, E, H, T and W,
    /// and D.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaG()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "N":
        case "G":
        case "L":
        case "I":
        case "K":
        case "J":
        case "A":
        case "Z":
        case "E":
        case "H":
        case "T":
        case "W":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// G01, N01 and I01 hold the same eight letters: V, N, G, I, L, A, Z and D.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaG01()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "N":
        case "G":
        case "I":
        case "L":
        case "A":
        case "Z":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    private void Validate_PreviousRecordTypeIsKDavkaN01()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "N":
        case "G":
        case "I":
        case "L":
        case "A":
        case "Z":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    private void Validate_PreviousRecordTypeIsKDavkaI01()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "N":
        case "G":
        case "I":
        case "L":
        case "A":
        case "Z":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// G02, N02, I02, J02 and K share one ten-letter set: V, N, G, J, I, K, L, H, Z and D.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaG02()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "N":
        case "G":
        case "J":
        case "I":
        case "K":
        case "L":
        case "H":
        case "Z":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    private void Validate_PreviousRecordTypeIsKDavkaN02()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "N":
        case "G":
        case "J":
        case "I":
        case "K":
        case "L":
        case "H":
        case "Z":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    private void Validate_PreviousRecordTypeIsKDavkaI02()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "N":
        case "G":
        case "J":
        case "I":
        case "K":
        case "L":
        case "H":
        case "Z":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    private void Validate_PreviousRecordTypeIsKDavkaJ02()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "N":
        case "G":
        case "J":
        case "I":
        case "K":
        case "L":
        case "H":
        case "Z":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    private void Validate_PreviousRecordTypeIsKDavkaK()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "N":
        case "G":
        case "J":
        case "I":
        case "K":
        case "L":
        case "H":
        case "Z":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// G06, N06, I06 and K06 share one nine-letter set: V, L, G, N, K, I, E, Z and D.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaG06()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "L":
        case "G":
        case "N":
        case "K":
        case "I":
        case "E":
        case "Z":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    private void Validate_PreviousRecordTypeIsKDavkaN06()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "L":
        case "G":
        case "N":
        case "K":
        case "I":
        case "E":
        case "Z":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    private void Validate_PreviousRecordTypeIsKDavkaI06()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "L":
        case "G":
        case "N":
        case "K":
        case "I":
        case "E":
        case "Z":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    private void Validate_PreviousRecordTypeIsKDavkaK06()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "L":
        case "G":
        case "N":
        case "K":
        case "I":
        case "E":
        case "Z":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// Like the A check, this one admits no D and no document-opening letter, only V, N, G, J, I, K
    /// and L.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaH()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "N":
        case "G":
        case "J":
        case "I":
        case "K":
        case "L":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// The six L, U and S checks for 16 and 23 all accept exactly U, S, L and D.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaL16()
    {
      switch (this["TYP"].Value)
      {
        case "U":
        case "S":
        case "L":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    private void Validate_PreviousRecordTypeIsKDavkaU16()
    {
      switch (this["TYP"].Value)
      {
        case "U":
        case "S":
        case "L":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    private void Validate_PreviousRecordTypeIsKDavkaS16()
    {
      switch (this["TYP"].Value)
      {
        case "U":
        case "S":
        case "L":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    private void Validate_PreviousRecordTypeIsKDavkaL23()
    {
      switch (this["TYP"].Value)
      {
        case "U":
        case "S":
        case "L":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    private void Validate_PreviousRecordTypeIsKDavkaU23()
    {
      switch (this["TYP"].Value)
      {
        case "U":
        case "S":
        case "L":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    private void Validate_PreviousRecordTypeIsKDavkaS23()
    {
      switch (this["TYP"].Value)
      {
        case "U":
        case "S":
        case "L":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// Ls accepts V, L, G, N, A, Z and D, the 01 set without I.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaLs()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "L":
        case "G":
        case "N":
        case "A":
        case "Z":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// Apart from the D check, only this one accepts P; its full set is V, N, P and D.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaNp()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "N":
        case "P":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// The narrowest set: only O and D pass.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaO()
    {
      switch (this["TYP"].Value)
      {
        case "O":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    #endregion
  }
}
