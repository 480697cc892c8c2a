/*
 * Builds, parses and checks one fixed-width record of a batch file. The static factories describe
 * a layout as a list of HIItemParams, each with a name, type, length and start position.
 * CreateItems sorts such a list, requires the fields to cover the row from position 0 with no gaps
 * or overlaps, and makes one HIItem per entry. Parse gives the whole row to each item, and the
 * name indexer and GetPrice then read item values. Validate first checks that this record's TYP
 * may follow the previous record type, and runs item checks only if that passes, leaving the
 * outcome in ErrorCode and WarningCode.
 */
using VALVIVEX.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ECommunication.HIFileObjects
{
  public partial class HIRecord
  {
    /// <summary>
    /// Layout of an L record. Each start position equals the previous start plus its length, so the
    /// list passes the contiguity check in CreateItems. The last field, CENA_POB, starts at 137
    /// with length 10, so a full row is 147 characters. The version argument is not read.
    /// </summary>
    public static HIRecord Create_KDavka_L23(Version drVersion)
    {
      List<HIItemParams> lstItemParams = new List<HIItemParams>();
      // The list given with TYP holds only the single letter "L". TYP is the field that GetPrice
      // and the sequence checks switch on.
      lstItemParams.Add(new HIItemParams("TYP", HIItemTypeEnum.Character, 1, 0, new List<string> { "L" }) { Description = "Typ věty „L“ – doklad za lázeňského klienta (pacienta)" });
      // DTYP is the only field in this layout with ValueMustBeEntered set to false, so it may stay
      // blank.
      lstItemParams.Add(new HIItemParams("DTYP", HIItemTypeEnum.Character, 1, 1) { ValueMustBeEntered = false, Description = "Doplněk typu věty doklad" });
      lstItemParams.Add(new HIItemParams("ICOL", HIItemTypeEnum.Numeric, 3, 2) { Description = "Identifikační číslo zařízení v rámci IČZ", });
      lstItemParams.Add(new HIItemParams("CDOK", HIItemTypeEnum.Numeric, 7, 5) { Description = "Číslo dokladu", });
      lstItemParams.Add(new HIItemParams("CNAVRH", HIItemTypeEnum.Numeric, 7, 12) { Description = "Číslo návrhu", });
      lstItemParams.Add(new HIItemParams("RNAVRH", HIItemTypeEnum.Numeric, 4, 19) { Description = "Rok návrhu", });
      lstItemParams.Add(new HIItemParams("COP", HIItemTypeEnum.Character, 4, 23) { Description = "Číslo vysílajícího ÚP", });
      lstItemParams.Add(new HIItemParams("OPLAN", HIItemTypeEnum.Character, 4, 27) { Description = "Ozdravný program", });
      lstItemParams.Add(new HIItemParams("JMENO", HIItemTypeEnum.Character, 30, 31) { Description = "Příjmení a jméno klienta/pacienta" });
      lstItemParams.Add(new HIItemParams("CP", HIItemTypeEnum.Character, 10, 61) { Description = "Číslo klienta/pacienta" });
      lstItemParams.Add(new HIItemParams("DNAST", HIItemTypeEnum.Date, 8, 71) { Description = "Datum nástupu" });
      lstItemParams.Add(new HIItemParams("DUKON", HIItemTypeEnum.Date, 8, 79) { Description = "Datum ukončení" });
      lstItemParams.Add(new HIItemParams("DODJ", HIItemTypeEnum.Date, 8, 87) { Description = "Datum odjezdu" });
      lstItemParams.Add(new HIItemParams("JMEVYST", HIItemTypeEnum.Character, 30, 95) { Description = "Příjmení a jméno toho,kdo vystavil doklad" });
      lstItemParams.Add(new HIItemParams("DVYST", HIItemTypeEnum.Date, 8, 125) { Description = "Datum vystavení dokladu" });
      lstItemParams.Add(new HIItemParams("PROD", HIItemTypeEnum.Numeric, 3, 133) { Description = "Prodlužky ze dnů pobytu celkem" });
      lstItemParams.Add(new HIItemParams("KOD_UKO", HIItemTypeEnum.Character, 1, 136) { Description = "Kód ukončení pobytu" });
      // CENA_POB is the only field in this layout with two decimal places. GetPrice reads it for
      // an L record when the layout has no LFIN item, which is the case for this layout.
      lstItemParams.Add(new HIItemParams("CENA_POB", HIItemTypeEnum.Numeric, 10, 137) { DecimalPlaces = 2, Description = "Cena za pobyt " });
      return new HIRecord(lstItemParams);
    }

    /// <summary>
    /// Layout of a U record: nine fields from position 0 to KOD_PRERUS at 33, so a full row is 34
    /// characters. Both DTYP and CENA may be left blank, while SAZBA and CENA carry two decimal
    /// places.
    /// </summary>
    public static HIRecord Create_KDavka_U23(Version drVersion)
    {
      List<HIItemParams> lstItemParams = new List<HIItemParams>();
      lstItemParams.Add(new HIItemParams("TYP", HIItemTypeEnum.Character, 1, 0, new List<string> { "U" }) { Description = "Typ věty „U“ – „nákladová“ položka" });
      lstItemParams.Add(new HIItemParams("DTYP", HIItemTypeEnum.Character, 1, 1) { ValueMustBeEntered = false, Description = "Doplněk typu věty nákladová položka" });
      lstItemParams.Add(new HIItemParams("RADEK", HIItemTypeEnum.Numeric, 2, 2) { Description = "Číslo řádku dokladu" });
      lstItemParams.Add(new HIItemParams("DATOD", HIItemTypeEnum.Date, 8, 4) { Description = "Datum od kdy vznikl „druh nákladu“" });
      lstItemParams.Add(new HIItemParams("KOD_NAK", HIItemTypeEnum.Character, 2, 12) { Description = "Kód „druhu nákladu“" });
      lstItemParams.Add(new HIItemParams("DOBA", HIItemTypeEnum.Numeric, 3, 14) { Description = "Délka trvání „druhu nákladu“ ve dnech" });
      lstItemParams.Add(new HIItemParams("SAZBA", HIItemTypeEnum.Numeric, 7, 17) { DecimalPlaces = 2, Description = "Sazba „druhu nákladu“ za den" });
      lstItemParams.Add(new HIItemParams("CENA", HIItemTypeEnum.Numeric, 9, 24) { DecimalPlaces = 2, ValueMustBeEntered = false, Description = "Celková cena za „druh nákladu“" });
      lstItemParams.Add(new HIItemParams("KOD_PRERUS", HIItemTypeEnum.Character, 1, 33) { Description = "Kód přerušení pobytu" });
      return new HIRecord(lstItemParams);
    }

    /// <summary>
    /// Layout of an S record: type, type supplement, line number and an 80-character text starting
    /// at 4, so a full row is 84 characters.
    /// </summary>
    public static HIRecord Create_KDavka_S23(Version drVersion)
    {
      List<HIItemParams> lstItemParams = new List<HIItemParams>();
      lstItemParams.Add(new HIItemParams("TYP", HIItemTypeEnum.Character, 1, 0, new List<string> { "S" }) { Description = "Typ věty „S“ – sdělení" });
      lstItemParams.Add(new HIItemParams("DTYP", HIItemTypeEnum.Character, 1, 1) { ValueMustBeEntered = false, Description = "Doplněk typu věty sdělení" });
      lstItemParams.Add(new HIItemParams("RADEK", HIItemTypeEnum.Numeric, 2, 2) { Description = "Číslo řádku dokladu" });
      lstItemParams.Add(new HIItemParams("TEXT", HIItemTypeEnum.Character, 80, 4) { Description = "Text sdělení" });
      return new HIRecord(lstItemParams);
    }

    /// <summary>
    /// The position in Items matches the position in the sorted parameter list, so index 0 is the
    /// field at start position 0. An index outside the list throws the List indexer's
    /// ArgumentOutOfRangeException.
    /// </summary>
    internal HIItem this[int index]
    {
      get { return Items[index]; }
    }
    public HIItem this[string name]
    {
      // List.Find returns the first item with the exact name, or null when no item has that name.
      // Calling .Value on a name this layout lacks therefore fails, which is why GetPrice tests
      // Items.Exists before some reads.
      get { return Items.Find(X => X.Name == name); }
    }
    public int ItemsCount
    {
      // Reports zero rather than throwing when no items have been built yet.
      get { return Items == null ? 0 : Items.Count; }
    }
    private List<HIItemParams> ItemParams { get; set; }
    public int Order { get; set; }
    private List<HIItem> Items { get; set; }
    /// <summary>
    /// Set only by Validate and the sequence checks it calls, and read by GetErrorMessage.
    /// </summary>
    internal HIRecordErrorCodeEnum ErrorCode { get; private set; }
    internal HIRecordWarningCodeEnum WarningCode { get; private set; }

    public decimal? TotalPrice { get; set; }

    /// <summary>
    /// Returns the price field that belongs to this record's TYP. A blank field gives zero, and any
    /// TYP not listed here also gives zero. For D, Z, L and H the field name depends on which layout
    /// was loaded, so item existence is tested before the field is read.
    /// </summary>
    public decimal GetPrice()
    {
      // With no items there is no TYP to switch on, so the method falls through to zero.
      if (Items != null && Items.Count > 0)
      {
        // Any TYP value without a case here falls out of the switch and returns zero at the end.
        switch (this["TYP"].Value)
        {
          case "D":
            // D layouts differ: a layout with DFIN is read from DFIN, and otherwise DKC is read.
            if (Items.Exists(X => X.Name == "DFIN"))
            {
              // Trim first so that a field of only spaces counts as blank and GetDecimal is not
              // called on it.
              if (!string.IsNullOrEmpty(this["DFIN"].Value.Trim()))
                return HIItem.GetDecimal(this["DFIN"].Value);
              else
                return decimal.Zero;
            }
            else
            {
              if (!string.IsNullOrEmpty(this["DKC"].Value.Trim()))
                return HIItem.GetDecimal(this["DKC"].Value);
              else
                return decimal.Zero;
            }
          // The A, E, P, M and J branches read their field without an existence check. They rely
          // on the layout for that TYP to define HCCEL, ECCEL, PHCEL, MFI1 or HCEL.
          case "A":
            if (!string.IsNullOrEmpty(this["HCCEL"].Value.Trim()))
              return HIItem.GetDecimal(this["HCCEL"].Value);
            else
              return decimal.Zero;
          case "E":
            if (!string.IsNullOrEmpty(this["ECCEL"].Value.Trim()))
              return HIItem.GetDecimal(this["ECCEL"].Value);
            else
              return decimal.Zero;
          case "Z":
            // Z prefers HCCEL when the layout has it and otherwise reads ZFINC.
            if (Items.Exists(X => X.Name == "HCCEL"))
            {
              if (!string.IsNullOrEmpty(this["HCCEL"].Value.Trim()))
                return HIItem.GetDecimal(this["HCCEL"].Value);
              else
                return decimal.Zero;
            }
            else
            {
              if (!string.IsNullOrEmpty(this["ZFINC"].Value.Trim()))
                return HIItem.GetDecimal(this["ZFINC"].Value);
              else
                return decimal.Zero;
            }
          case "L":
            // With the L23 layout built above there is no LFIN item, so this test is false and the
            // price comes from CENA_POB.
            if (Items.Exists(X => X.Name == "LFIN"))
            {
              if (!string.IsNullOrEmpty(this["LFIN"].Value.Trim()))
                return HIItem.GetDecimal(this["LFIN"].Value);
              else
                return decimal.Zero;
            }
            else
            {
              // Reached only when the layout has no LFIN item, so this layout must define CENA_POB.
              if (!string.IsNullOrEmpty(this["CENA_POB"].Value.Trim()))
                return HIItem.GetDecimal(this["CENA_POB"].Value);
              else
                return decimal.Zero;
            }
          case "P":
            if (!string.IsNullOrEmpty(this["PHCEL"].Value.Trim()))
              return HIItem.GetDecimal(this["PHCEL"].Value);
            else
              return decimal.Zero;
          case "M":
            if (!string.IsNullOrEmpty(this["MFI1"].Value.Trim()))
              return HIItem.GetDecimal(this["MFI1"].Value);
            else
              return decimal.Zero;
          case "J":
            if (!string.IsNullOrEmpty(this["HCEL"].Value.Trim()))
              return HIItem.GetDecimal(this["HCEL"].Value);
            else
              return decimal.Zero;
          case "H":
            // H returns zero, instead of failing, when the layout has no HCCEL item.
            if (Items.Exists(X => X.Name == "HCCEL"))
            {
              if (!string.IsNullOrEmpty(this["HCCEL"].Value.Trim()))
                return HIItem.GetDecimal(this["HCCEL"].Value);
              else
                return decimal.Zero;
            }
            else return decimal.Zero;
        }
      }
      return decimal.Zero;
    }

    /// <summary>
    /// Three codes map to resource strings. Any other code falls back to the enum member's name
    /// from ToString, so new codes still give readable text without a resource.
    /// </summary>
    public string GetErrorMessage()
    {
      switch (ErrorCode)
      {
        case HIRecordErrorCodeEnum.NoError:
          return Properties.Resources.NO_ERROR_MESSAGE;
        case HIRecordErrorCodeEnum.ItemError:
          return Properties.Resources.ITEM_ERROR_MESSAGE;
        case HIRecordErrorCodeEnum.InvalidRecordTypeSequence:
          return Properties.Resources.INVALID_RECORD_TYPE_SEQUENCE_MESSAGE;
        default:
          return ErrorCode.ToString();
      }
    }

    /// <summary>
    /// Builds the item list for a layout and rejects any layout whose fields leave a gap or
    /// overlap. An empty list passes the check and leaves Items empty.
    /// </summary>
    private void CreateItems(List<HIItemParams> itemParams)
    {
      // Sorts in place, so the caller's list is reordered. The contiguity check below depends on
      // walking the fields in position order.
      itemParams.Sort((X, Y) => { return X.StartPosition.CompareTo(Y.StartPosition); });
      int startPositionForValidate = 0;
      foreach (HIItemParams pih in itemParams)
      {
        // For example, TYP (0, length 1) sets the expected start to 1, DTYP (1, 1) sets it to 2,
        // and ICOL (2, 3) sets it to 5. A field starting at 6 would throw here, and so would a
        // second field sharing a start position.
        if (pih.StartPosition != startPositionForValidate)
          throw new ArgumentException(string.Format("ItemParam '{0}', StartPosition is '{1}' but must by '{2}'", pih.Name, pih.StartPosition, startPositionForValidate));
        startPositionForValidate = pih.StartPosition + pih.Length;
      }

      // Stores the same list instance that was just sorted, not a copy.
      ItemParams = itemParams;
      Items = new List<HIItem>();
      // Items follow the same order as ItemParams, so Items[i] was created from ItemParams[i].
      for (int i = 0; i < ItemParams.Count; i++)
        Items.Add(new HIItem(itemParams[i]));
    }

    /// <summary>
    /// Hidden from editor completion. It copies the array into a new list so that the sort inside
    /// CreateItems cannot reorder the caller's array.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal void Test_CreateItems(HIItemParams[] itemParams)
    {
      List<HIItemParams> lstItemParams = new List<HIItemParams>(itemParams);
      CreateItems(lstItemParams);
    }

    /// <summary>
    /// Needs Items to be built first. Every item receives the full row rather than a substring, and
    /// a null or empty row raises ArgumentNullException in both cases.
    /// </summary>
    public void Parse(string row)
    {
      if (string.IsNullOrEmpty(row))
        throw new ArgumentNullException("row");
      // Items are parsed in start-position order, one after another, and stop at the first item
      // that throws.
      foreach (HIItem item in Items)
        item.Parse(row);
    }

    public void Validate(HIRecordTypeEnum? previousRecordType)
    {
      // Both codes are reset on each call because the sequence checks only ever set an error and
      // never clear one, so a result from an earlier call would otherwise persist.
      ErrorCode = HIRecordErrorCodeEnum.NoError;
      WarningCode = HIRecordWarningCodeEnum.NoWarning;
      ValidateRecordType(previousRecordType);
      // A sequence error stops validation before item checks, so ErrorCode reports the sequence
      // problem and not any field errors.
      if (ErrorCode > 0)
        return;
      ValidateItems();
    }

    /// <summary>
    /// Sets ErrorCode when this record's TYP may not follow the given previous record type, and
    /// otherwise leaves it unchanged. TYP is compared by exact string equality.
    /// </summary>
    private void ValidateRecordType(HIRecordTypeEnum? previousRecordType)
    {
      // With no previous record, this is the first record of the batch, and it must have TYP D or
      // F.
      if (previousRecordType == null)
      {
        if (this["TYP"].Value != "D" && this["TYP"].Value != "F")
        {
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
        }
      }
      else
      {
        // Each previous type has its own list of allowed successors. Most cases call the method
        // named after the previous type.
        switch (previousRecordType)
        {
          case HIRecordTypeEnum.KDavka_J:
            Validate_PreviousRecordTypeIsKDavkaJ();
            break;
          case HIRecordTypeEnum.KDavka_F:
            Validate_PreviousRecordTypeIsKDavkaF();
            break;
          case HIRecordTypeEnum.KDavka_Mf:
            Validate_PreviousRecordTypeIsKDavkaMf();
            break;
          case HIRecordTypeEnum.KDavka_B:
            Validate_PreviousRecordTypeIsKDavkaB();
            break;
          case HIRecordTypeEnum.KDavka_M:
            Validate_PreviousRecordTypeIsKDavkaM();
            break;
          case HIRecordTypeEnum.KDavka_P:
            Validate_PreviousRecordTypeIsKDavkaP();
            break;
          case HIRecordTypeEnum.KDavka_Np:
            Validate_PreviousRecordTypeIsKDavkaNp();
            break;
          case HIRecordTypeEnum.KDavka_A:
            Validate_PreviousRecordTypeIsKDavkaA();
            break;
          case HIRecordTypeEnum.KDavka_D:
            Validate_PreviousRecordTypeIsKDavkaD();
            break;
          case HIRecordTypeEnum.KDavka_G:
            Validate_PreviousRecordTypeIsKDavkaG();
            break;
          case HIRecordTypeEnum.KDavka_N:
            Validate_PreviousRecordTypeIsKDavkaN();
            break;
          case HIRecordTypeEnum.KDavka_K06:
            Validate_PreviousRecordTypeIsKDavkaK06();
            break;
          case HIRecordTypeEnum.KDavka_I06:
            Validate_PreviousRecordTypeIsKDavkaI06();
            break;
          case HIRecordTypeEnum.KDavka_G06:
            Validate_PreviousRecordTypeIsKDavkaG06();
            break;
          case HIRecordTypeEnum.KDavka_N06:
            Validate_PreviousRecordTypeIsKDavkaN06();
            break;
          case HIRecordTypeEnum.KDavka_I01:
            Validate_PreviousRecordTypeIsKDavkaI01();
            break;
          case HIRecordTypeEnum.KDavka_G01:
            Validate_PreviousRecordTypeIsKDavkaG01();
            break;
          case HIRecordTypeEnum.KDavka_N01:
            Validate_PreviousRecordTypeIsKDavkaN01();
            break;
          case HIRecordTypeEnum.KDavka_I02:
            Validate_PreviousRecordTypeIsKDavkaI02();
            break;
          case HIRecordTypeEnum.KDavka_G02:
            Validate_PreviousRecordTypeIsKDavkaG02();
            break;
          case HIRecordTypeEnum.KDavka_J02:
            Validate_PreviousRecordTypeIsKDavkaJ02();
            break;
          case HIRecordTypeEnum.KDavka_N02:
            Validate_PreviousRecordTypeIsKDavkaN02();
            break;
          case HIRecordTypeEnum.KDavka_Va:
            Validate_PreviousRecordTypeIsKDavkaVa();
            break;
          case HIRecordTypeEnum.KDavka_Vas:
            Validate_PreviousRecordTypeIsKDavkaVas();
            break;
          case HIRecordTypeEnum.KDavka_Vh:
            Validate_PreviousRecordTypeIsKDavkaVh();
            break;
          case HIRecordTypeEnum.KDavka_Vhs:
            Validate_PreviousRecordTypeIsKDavkaVhs();
            break;
          case HIRecordTypeEnum.KDavka_Vp:
            Validate_PreviousRecordTypeIsKDavkaVp();
            break;
          case HIRecordTypeEnum.KDavka_Ve:
            Validate_PreviousRecordTypeIsKDavkaVe();
            break;
          case HIRecordTypeEnum.KDavka_Vt:
            Validate_PreviousRecordTypeIsKDavkaVt();
            break;
          case HIRecordTypeEnum.KDavka_Vj:
            Validate_PreviousRecordTypeIsKDavkaVj();
            break;
          case HIRecordTypeEnum.KDavka_Vw:
            Validate_PreviousRecordTypeIsKDavkaVw();
            break;
          case HIRecordTypeEnum.KDavka_Z:
            Validate_PreviousRecordTypeIsKDavkaZ();
            break;
          case HIRecordTypeEnum.FDavka_F:
            Validate_PreviousRecordTypeIsFDavkaF();
            break;
          case HIRecordTypeEnum.FDavka_V:
            Validate_PreviousRecordTypeIsFDavkaV();
            break;
          case HIRecordTypeEnum.FDavka_Z:
            Validate_PreviousRecordTypeIsFDavkaZ();
            break;
          case HIRecordTypeEnum.FDavka_D:
            Validate_PreviousRecordTypeIsFDavkaD();
            break;
          case HIRecordTypeEnum.FDavka_K:
            Validate_PreviousRecordTypeIsFDavkaK();
            break;
          case HIRecordTypeEnum.KDavka_H80:
            Validate_PreviousRecordTypeIsKDavkaH80();
            break;
          case HIRecordTypeEnum.KDavka_I:
            Validate_PreviousRecordTypeIsKDavkaI();
            break;
          case HIRecordTypeEnum.KDavka_E:
            Validate_PreviousRecordTypeIsKDavkaE();
            break;
          case HIRecordTypeEnum.KDavka_Lz:
            Validate_PreviousRecordTypeIsKDavkaLz();
            break;
          case HIRecordTypeEnum.KDavka_Le:
            Validate_PreviousRecordTypeIsKDavkaLe();
            break;
          case HIRecordTypeEnum.KDavka_Ls:
            Validate_PreviousRecordTypeIsKDavkaLs();
            break;
          case HIRecordTypeEnum.KDavka_Lw:
            Validate_PreviousRecordTypeIsKDavkaLw();
            break;
          case HIRecordTypeEnum.KDavka_Lh:
            Validate_PreviousRecordTypeIsKDavkaLh();
            break;
          case HIRecordTypeEnum.KDavka_H:
            Validate_PreviousRecordTypeIsKDavkaH();
            break;
          case HIRecordTypeEnum.KDavka_K:
            Validate_PreviousRecordTypeIsKDavkaK();
            break;
          case HIRecordTypeEnum.KDavka_O:
            Validate_PreviousRecordTypeIsKDavkaO();
            break;
          case HIRecordTypeEnum.KDavka_L16:
            Validate_PreviousRecordTypeIsKDavkaL16();
            break;
          case HIRecordTypeEnum.KDavka_U16:
            Validate_PreviousRecordTypeIsKDavkaU16();
            break;
          case HIRecordTypeEnum.KDavka_S16:
            Validate_PreviousRecordTypeIsKDavkaS16();
            break;
          case HIRecordTypeEnum.KDavka_L23:
            Validate_PreviousRecordTypeIsKDavkaL23();
            break;
          case HIRecordTypeEnum.KDavka_U23:
            Validate_PreviousRecordTypeIsKDavkaU23();
            break;
          case HIRecordTypeEnum.KDavka_S23:
            Validate_PreviousRecordTypeIsKDavkaS23();
            break;
          case HIRecordTypeEnum.KDavka_Z21:
            Validate_PreviousRecordTypeIsKDavkaZ21();
            break;
          case HIRecordTypeEnum.KDavka_S21:
            Validate_PreviousRecordTypeIsKDavkaS21();
            break;
          case HIRecordTypeEnum.KDavka_X21:
            Validate_PreviousRecordTypeIsKDavkaX21();
            break;
          case HIRecordTypeEnum.KDavka_G21:
            Validate_PreviousRecordTypeIsKDavkaG21();
            break;
          case HIRecordTypeEnum.KDavka_V21:
            Validate_PreviousRecordTypeIsKDavkaV21();
            break;
          case HIRecordTypeEnum.KDavka_R21:
            Validate_PreviousRecordTypeIsKDavkaR21();
            break;
          // The KDavka_T case calls the check named T34. The name differs from the enum member, so
          // keep the pairing if either one is renamed.
          case HIRecordTypeEnum.KDavka_T:
            Validate_PreviousRecordTypeIsKDavkaT34();
            break;
          case HIRecordTypeEnum.KDavka_R10:
            Validate_PreviousRecordTypeIsKDavkaR10();
            break;
          case HIRecordTypeEnum.KDavka_W:
            Validate_PreviousRecordTypeIsKDavkaW();
            break;
          // A previous type with no case here throws NotImplementedException rather than passing.
          // A new record type therefore needs its own case before a batch containing it can be
          // validated.
          default:
            throw new NotImplementedException(string.Format("PreviousRecordType='{0}'", previousRecordType));
        }
      }
    }

    /// <summary>
    /// After the record type handled by the T case, only V or D may come next.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaT34()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After a V21 record, R, Z or D may come next. This is the same set as after R21.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaV21()
    {
      switch (this["TYP"].Value)
      {
        case "R":
        case "Z":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After an R21 record, another R, or a Z or D, may follow.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaR21()
    {
      switch (this["TYP"].Value)
      {
        case "R":
        case "Z":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After an R10 record, only R or D is accepted. Unlike after R21, Z is rejected.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaR10()
    {
      switch (this["TYP"].Value)
      {
        case "R":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After a W record, only V or G is accepted.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaW()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "G":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After an X21 record, X, G or V may follow.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaX21()
    {
      switch (this["TYP"].Value)
      {
        case "X":
        case "G":
        case "V":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After a G21 record, G or V may follow.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaG21()
    {
      switch (this["TYP"].Value)
      {
        case "G":
        case "V":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After an S21 record, S, X or V may follow.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaS21()
    {
      switch (this["TYP"].Value)
      {
        case "S":
        case "X":
        case "V":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After a Z21 record, the allowed set is the same as after S21: S, X or V.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaZ21()
    {
      switch (this["TYP"].Value)
      {
        case "S":
        case "X":
        case "V":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After an Le record, L, Z, E or D may follow.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaLe()
    {
      switch (this["TYP"].Value)
      {
        case "L":
        case "Z":
        case "E":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After an Lw record, L, W or D may follow.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaLw()
    {
      switch (this["TYP"].Value)
      {
        case "L":
        case "W":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After an Lz record, L, Z, A or D may follow.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaLz()
    {
      switch (this["TYP"].Value)
      {
        case "L":
        case "Z":
        case "A":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After an Lh record, L, Z, H or D may follow.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaLh()
    {
      switch (this["TYP"].Value)
      {
        case "L":
        case "Z":
        case "H":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After an E record, only V is accepted.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaE()
    {
      switch (this["TYP"].Value)
      {
        case "V":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After a Vw record, V, N, G, L, W or D may follow.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaVw()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "N":
        case "G":
        case "L":
        case "W":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After a Vt record, V, N, G, T or D may follow.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaVt()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "N":
        case "G":
        case "T":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After a Ve record, eight types are accepted: V, N, G, D, E, I, K and Z.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaVe()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "N":
        case "G":
        case "D":
        case "E":
        case "I":
        case "K":
        case "Z":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    private void Validate_PreviousRecordTypeIsKDavkaVhs()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "N":
        case "G":
        case "D":
        case "H":
        case "K":
        case "Z":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After a Vh record, nine types are accepted: V, N, G, D, H, I, J, K and Z.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaVh()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "N":
        case "G":
        case "D":
        case "H":
        case "I":
        case "J":
        case "K":
        case "Z":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    private void Validate_PreviousRecordTypeIsKDavkaVa()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "N":
        case "G":
        case "D":
        case "A":
        case "I":
        case "Z":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After a Vj record, V, J or D may follow.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaVj()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "J":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After a J record, only V is accepted.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaJ()
    {
      switch (this["TYP"].Value)
      {
        case "V":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After an Mf record, M, F or D may follow.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaMf()
    {
      switch (this["TYP"].Value)
      {
        case "M":
        case "F":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After an F record of the K batch, only M is accepted.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaF()
    {
      switch (this["TYP"].Value)
      {
        case "M":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After a B record, only M is accepted.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaB()
    {
      switch (this["TYP"].Value)
      {
        case "M":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After an M record, M, B or D may follow.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaM()
    {
      switch (this["TYP"].Value)
      {
        case "M":
        case "B":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    private void Validate_PreviousRecordTypeIsKDavkaI()
    {
      switch (this["TYP"].Value)
      {
        case "I":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    private void Validate_PreviousRecordTypeIsKDavkaH80()
    {
      switch (this["TYP"].Value)
      {
        case "I":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After an F record of the F batch, V, Z or K may follow, and D is rejected.
    /// </summary>
    private void Validate_PreviousRecordTypeIsFDavkaF()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "Z":
        case "K":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After a V record of the F batch, only D is accepted.
    /// </summary>
    private void Validate_PreviousRecordTypeIsFDavkaV()
    {
      switch (this["TYP"].Value)
      {
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After a Z record of the F batch, V or Z may follow.
    /// </summary>
    private void Validate_PreviousRecordTypeIsFDavkaZ()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "Z":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After a D record of the F batch, V, Z or D may follow.
    /// </summary>
    private void Validate_PreviousRecordTypeIsFDavkaD()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "Z":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After a K record of the F batch, V, Z or K may follow.
    /// </summary>
    private void Validate_PreviousRecordTypeIsFDavkaK()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "Z":
        case "K":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After a Z record of the K batch, only L is accepted.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaZ()
    {
      switch (this["TYP"].Value)
      {
        case "L":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After a P record, only V is accepted.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaP()
    {
      switch (this["TYP"].Value)
      {
        case "V":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After a Vas record, V, N, G, Z, A or D may follow.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaVas()
    {
      switch (this["TYP"].Value)
      {
        case "V":
        case "N":
        case "G":
        case "Z":
        case "A":
        case "D":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }

    /// <summary>
    /// After a Vp record, V, N, P or D may follow.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaVp()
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
    /// After an N record, N, G, A, D, H, K or Z may follow, and V is rejected.
    /// </summary>
    private void Validate_PreviousRecordTypeIsKDavkaN()
    {
      switch (this["TYP"].Value)
      {
        case "N":
        case "G":
        case "A":
        case "D":
        case "H":
        case "K":
        case "Z":
          break;
        default:
          ErrorCode = HIRecordErrorCodeEnum.InvalidRecordTypeSequence;
          break;
      }
    }
  
    /// <summary>
    /// Polozka, do ktere patri znak na dane pozici vety; null za koncem vety.
    /// </summary>
    public HIItem GetItemByCharIndex(int index)
    {
      // A field covers the indexes from StartPosition up to, but not including, StartPosition plus
      // Length. In the L23 layout, index 5 gives CDOK (5 to 11), index 146 gives CENA_POB, and
      // index 147 or a negative index gives null.
      return Items == null ? null : Items.Find(X => index >= X.StartPosition && index < X.StartPosition + X.Length);
    }
  }
}
