/*
 * Builds the fixed-width field layouts for the record types of the HI batch files. Each static
 * factory fills a list of HIItemParams, one per field, with a name, a value type, a width and a
 * zero-based start offset. Some fields also get a list of accepted values or extra settings such
 * as decimals, alignment or a fill character. The list is then passed to the HIRecord constructor.
 * The offsets are contiguous: each field starts where the one before it ends, so a record's total
 * width is its last offset plus that field's width. The factories share no state, each call
 * returns a new HIRecord, and the T and L factories pick some fields or accepted values from the
 * data-interface version they are given.
 */
using System;
using System.Collections.Generic;

namespace ECommunication.HIFileObjects
{
  /// <summary>
  /// Zaznam v HI subore
  /// </summary>
  public partial class HIRecord
  {
    /// <summary>
    /// Nastavi parametre polozky pre zaznam Kv-T
    /// </summary>
    public static HIRecord Create_KDavka_T(Version verziaDR)
    {
      // The fields must be listed in offset order. The offsets chain from 0 (1+7=8, 8+1=9, 9+1=10
      // and so on), so inserting a field or changing a width means moving every later offset by
      // hand. This T layout ends at offset 254, which gives a 255-character line.
      List<HIItemParams> itemParams = new List<HIItemParams>();
      // The fifth argument is the list of accepted values. Only "T" is listed, so this layout
      // applies only to lines whose first character is T.
      itemParams.Add(new HIItemParams("TYP" , HIItemTypeEnum.Character,  1, 0,  new List<string>() { "T" }) { Description = "Typ věty „T“ – záhlaví dokladu (dílu A i dílu B)"});
      // TCID takes offsets 1 to 7, which is why TSTR starts at 8.
      itemParams.Add(new HIItemParams("TCID" , HIItemTypeEnum.Numeric ,  7, 1) { Description = "Číslo dokladu"}); // o1 - KDAT
      // TSTR and TPOC are one digit each and are marked as not required. In the A and E layouts
      // the same two positions are required.
      itemParams.Add(new HIItemParams("TSTR" , HIItemTypeEnum.Numeric ,  1, 8) { ValueMustBeEntered = false, Description = "Pořadové číslo listu dokladu" });
      itemParams.Add(new HIItemParams("TPOC" , HIItemTypeEnum.Numeric ,  1, 9) { ValueMustBeEntered = false, Description = "Celkový počet listů dokladu" });  // Poèet listù dokladu se v pøenositelném souboru neuvádí (výjimkou je žádost o pøedbì¾nou úhradu na speciální péèi, kdy je nutné uvádìt hodnotu 1.)
      itemParams.Add(new HIItemParams("TPOR" , HIItemTypeEnum.Numeric ,  3, 10) { Description = "Pořadové číslo dokladu v dávce" }); // o2
      itemParams.Add(new HIItemParams("TCPO" , HIItemTypeEnum.Character,  3, 13) { Description = "Číslo pojišťovny" });
      // Unlike HTPP and ETPP in the A and E layouts, TTPP at offset 16 has no list of accepted
      // values.
      itemParams.Add(new HIItemParams("TTPP" , HIItemTypeEnum.Character,  1, 16) { Description = "Typ připojištění" }); // Hodnota "U" se nepovažuje za tohle.TYPPOJ a dává se do nepovinného pole.
      itemParams.Add(new HIItemParams("TICO" , HIItemTypeEnum.Character,  8, 17) { Description = "Identifikační číslo pracoviště poskytovatele vyžádané péče" }); // posielajuci lekar
      // TVAR is 6 characters wide, offsets 25 to 30, so a longer value cannot fit in this
      // position.
      itemParams.Add(new HIItemParams("TVAR" , HIItemTypeEnum.Character,  6, 25) { Description = "Variabilní symbol" }); // tfile KDAVKA_HVAR, len tam je max 8 znakov a VARSYM len max 6 znakov,
      itemParams.Add(new HIItemParams("TODB" , HIItemTypeEnum.Character,  3, 31) { Description = "Smluvní odbornost pracoviště žadatele" }); // prednastavena odbornost
      itemParams.Add(new HIItemParams("TROD" , HIItemTypeEnum.Character, 10, 34) { Description = "Číslo pojištěnce" }); 
      itemParams.Add(new HIItemParams("TZDG" , HIItemTypeEnum.Character,  5, 44) { Description = "Číslo základní diagnózy" }); 
      itemParams.Add(new HIItemParams("TKON" , HIItemTypeEnum.Character,  1, 49) { ValueMustBeEntered = false }); 
      // Offsets 0 to 64 of the T, A and E layouts use the same widths and start points: number,
      // sheet, count, order, insurer, IČP, symbol, specialty, insured number, diagnosis, one
      // reserve character, requester IČP and requester document. Changing one of them here without
      // the others breaks that match.
      itemParams.Add(new HIItemParams("TICZ" , HIItemTypeEnum.Character,  8, 50) { Description = "Identifikační číslo pracoviště žadatele" }); // tfile KDAVKA_TICZ, len tam su 4 bodkovane bajty predtym
      itemParams.Add(new HIItemParams("TCDZ" , HIItemTypeEnum.Numeric ,  7, 58) { ValueMustBeEntered = false, Description = "Číslo jednoho z individuálních výkonových dokladů" });
      // TCCEL is a 10-character numeric field with DecimalPlaces set to 2. It covers offsets 65 to
      // 74, and TCBOD then starts at 75.
      itemParams.Add(new HIItemParams("TCCEL", HIItemTypeEnum.Numeric , 10, 65) { DecimalPlaces = 2, ValueMustBeEntered = false, Description = "Cena celkem" });
      itemParams.Add(new HIItemParams("TCBOD", HIItemTypeEnum.Numeric ,  7, 75) { ValueMustBeEntered = false, Description = "Body celkem" });
      // TSPZ is right-aligned with a space as its fill character. A 5-character value would
      // therefore take offsets 84 to 88 and leave 82 and 83 as spaces.
      itemParams.Add(new HIItemParams("TSPZ" , HIItemTypeEnum.Character       , 7, 82) { TextAlign = TextAlignmentEnum.Right, CharToFillEmptyPlace = ' ', Description = "SPZ vozidla" });
      // TDUT uses the Date type with width 8 and covers offsets 89 to 96.
      itemParams.Add(new HIItemParams("TDUT" , HIItemTypeEnum.Date            , 8, 89) { Description = "Datum uskutečnění transportu" });  // KDavka_TDTR, format DDMMYYYY
      // Both times are Numeric fields of width 4 (HHMM). TODJ covers 97 to 100 and TPRI covers 101
      // to 104.
      itemParams.Add(new HIItemParams("TODJ" , HIItemTypeEnum.Numeric         , 4, 97) { Description = "Čas odjezdu ve tvaru HHMM" }); // format HH:MM
      itemParams.Add(new HIItemParams("TPRI" , HIItemTypeEnum.Numeric         , 4,101) { Description = "Čas příjezdu ve tvaru HHMM" }); // format HH:MM
      // OIDADR is an optional 8-character field at offsets 105 to 112.
      itemParams.Add(new HIItemParams("OIDADR", HIItemTypeEnum.Character      , 8,105) { ValueMustBeEntered = false, Description = "Číselná identifikace místa" }); // zadruhov polozeniek sa bud toto alebo obec a adresa !!!
      // OTYPADR is Numeric, but its accepted values include a space next to 0 to 4, so a blank
      // position at 113 passes the list.
      itemParams.Add(new HIItemParams( "OTYPADR", HIItemTypeEnum.Numeric      , 1,113, new List<string>() { "0","1","2","3","4"," " } ));
      // The two 30-character address lines cover offsets 114 to 143 and 144 to 173, and the
      // 5-character OPSC follows at 174.
      itemParams.Add(new HIItemParams("ODK1" , HIItemTypeEnum.Character       ,30,114) { ValueMustBeEntered = false, Description = "Odkud – místo (obec, část obce)" }); // adresa lekara obec
      itemParams.Add(new HIItemParams("ODK2" , HIItemTypeEnum.Character       ,30,144) { ValueMustBeEntered = false, Description = "Odkud – ulice a číslo" }); // adresa lekara ulica
      itemParams.Add(new HIItemParams("OPSC" , HIItemTypeEnum.Character       , 5,174) { Description = "PSČ místa odkud se transport provádí" });  // adr lekara psc
      // The second place block repeats the shape of the first: an 8-character identifier, a
      // one-digit address type, two 30-character lines and a 5-character postcode. It spans
      // offsets 179 to 252.
      itemParams.Add(new HIItemParams("TIDADR" , HIItemTypeEnum.Character     , 8,179) { ValueMustBeEntered = false , Description = "Číselná identifikace místa nároku na hrazení transportu zdr. poj."});
      itemParams.Add(new HIItemParams( "TYPADR", HIItemTypeEnum.Numeric       , 1,187, new List<string>() { "0","1","2","3","4"," " } ));
      itemParams.Add(new HIItemParams("TADR1"  , HIItemTypeEnum.Character     ,30,188) { ValueMustBeEntered = false, Description = "Místo nároku na hrazení transportu zdr. poj." });
      itemParams.Add(new HIItemParams("TADR2"  , HIItemTypeEnum.Character     ,30,218) { ValueMustBeEntered = false, Description = "Pokračování adresy místa nároku na hrazení transportu zdr. poj." });
      itemParams.Add(new HIItemParams("TPSC" , HIItemTypeEnum.Character       , 5,248) { Description = "PSČ místa nároku na hrazení transportu" });
      // TDOPR accepts only "X" or a space, so it acts as a one-character yes/blank flag.
      itemParams.Add(new HIItemParams( "TDOPR" , HIItemTypeEnum.Character     , 1,253, new List<string>() { "X"," " } ) { Description = "Doprovod" });
      // The last position, 254, depends on the version. From 6.2.35 on it is IPAC, which accepts
      // "X" or a space; before that it is DTYP with no value list. Either way the record stays 255
      // characters wide. For example, 6.2.34 gives DTYP, while 6.2.35 and 6.3.0 give IPAC.
      if (verziaDR >= new Version(6, 2, 35))
        itemParams.Add(new HIItemParams( "IPAC" , HIItemTypeEnum.Character      , 1,254, new List<string>() { "X"," " } ));
      else
        itemParams.Add(new HIItemParams( "DTYP" , HIItemTypeEnum.Character      , 1,254));

      // The new HIRecord receives this list. Each call builds a separate list.
      return new HIRecord(itemParams);
    }



    /// <summary>
    /// Nastavi parametre polozky pre zaznam Kv-I
    /// </summary>
    public static HIRecord Create_KDavka_I()
    {
      List<HIItemParams> itemParams = new List<HIItemParams>();
      // Only "I" is accepted as the type letter.
      itemParams.Add(new HIItemParams("TYP" , HIItemTypeEnum.Character, 1,  0,  new List<string>() { "I" }) { Description = "Typ věty „I“ – registrace" });
      // IPOR is a 4-digit number at offsets 1 to 4.
      itemParams.Add(new HIItemParams("IPOR" , HIItemTypeEnum.Numeric    , 4,  1) { Description = "Pořadové číslo řádku" });
      // The surname takes 30 characters at offsets 5 to 34, and the first name takes 24 at 35 to
      // 58.
      itemParams.Add(new HIItemParams("IPRI" , HIItemTypeEnum.Character  , 30,  5) { Description = "Příjmení pojištěnce" });
      itemParams.Add(new HIItemParams("IJME" , HIItemTypeEnum.Character  , 24, 35) { Description = "Jméno pojištěnce" });
      // ICIP has the same 10-character width as the insured-number fields in the T, A, E and Z
      // layouts, but it sits at offset 59 here.
      itemParams.Add(new HIItemParams("ICIP" , HIItemTypeEnum.Character  , 10, 59) { Description = "Číslo pojištěnce" });
      // IDAT is an 8-character Date field at offsets 69 to 76.
      itemParams.Add(new HIItemParams("IDAT" , HIItemTypeEnum.Date       ,  8, 69) { Description = "Datum registrace pojištěnce u lékaře ve tvaru DDMMRRRR" });
      // ITYP is the only field in this layout marked as not required.
      itemParams.Add(new HIItemParams("ITYP" , HIItemTypeEnum.Character  , 1, 77) { ValueMustBeEntered = false} );
      return new HIRecord(itemParams);
    }


    /// <summary>
    /// Nastavi parametre polozky pre zaznam F-Z
    /// </summary>
    public static HIRecord Create_FDavka_Z()
    {
      // The F-batch Z layout is 128 characters wide, and the free-text ZPOZ fills the last 71 of
      // them.
      List<HIItemParams> itemParams = new List<HIItemParams>();
      // "Z" is also the type letter in Create_KDavka_Z. The letter alone therefore cannot tell the
      // two layouts apart; the caller must already know which batch it is building.
      itemParams.Add(new HIItemParams("TYP",     HIItemTypeEnum.Character,  1,  0, new List<string>() { "Z" }) { Description = "Typ věty předběžná úhrada" }); // "Z"
      itemParams.Add(new HIItemParams("ZCIS"   , HIItemTypeEnum.Numeric     , 10,  1) { Description = "Jednoznačné číslo požadavku v roce" });
      // ZVYST and ZSPLAT are consecutive 8-character Date fields at offsets 11 to 18 and 19 to 26.
      itemParams.Add(new HIItemParams("ZVYST"  , HIItemTypeEnum.Date        ,  8, 11) { Description = "Datum vystavení požadavku" });
      itemParams.Add(new HIItemParams("ZSPLAT" , HIItemTypeEnum.Date        ,  8, 19) { Description = "Datum splatnosti" });
      // ZMES is 2 characters wide and gets '0' as its fill character, as do the other month
      // fields, DMES, in the F-D and K-D layouts.
      itemParams.Add(new HIItemParams("ZMES"   , HIItemTypeEnum.Numeric     ,  2, 27) { CharToFillEmptyPlace = '0', Description = "Měsíc, za který je předběžná úhrada účtována" });
      // ZROK is a 4-digit year at offsets 29 to 32.
      itemParams.Add(new HIItemParams("ZROK"   , HIItemTypeEnum.Numeric     ,  4, 29) { Description = "Rok, za který je předběžná úhrada účtována" });
      // ZFINC is the widest numeric field here: 18 characters with two decimal places, at offsets
      // 33 to 50.
      itemParams.Add(new HIItemParams("ZFINC"  , HIItemTypeEnum.Numeric     , 18, 33) { DecimalPlaces = 2 , Description = "Celkem Kč"}); 
      // ZPOJ is a 2-character text field with no value list, unlike the 1-character DDPP in the
      // K-D layout, which only accepts 1 to 4.
      itemParams.Add(new HIItemParams("ZPOJ"   , HIItemTypeEnum.Character   ,  2, 51) { Description = "Druh pojistného vztahu" }); // "zamestnancu" stavajici osoba omezující  svobodu(policajti atd ) je uvedeno vynechano??? V podstate je to jediny pojistny vzta { ktery nebyl v definiciach spominany ako hodnota atributu } PJ.TYPPOJ
      itemParams.Add(new HIItemParams("ZUHR"   , HIItemTypeEnum.Character   ,  1, 53) { Description = "Druh úhrady" });
      // ZTPECE accepts only "M", "Q" or "J".
      itemParams.Add(new HIItemParams("ZTPECE" , HIItemTypeEnum.Character   ,  1, 54, new List<string>() { "M", "Q", "J" }) { Description = "Časové období" });
      itemParams.Add(new HIItemParams("ZPECE"  , HIItemTypeEnum.Character   ,  2, 55) { Description = "Druh péče" }); // fdavky_zpece podle tfile predb dokladu
      // ZPOZ is not required and covers offsets 57 to 127, the end of the line.
      itemParams.Add(new HIItemParams("ZPOZ"   , HIItemTypeEnum.Character   , 71, 57) { ValueMustBeEntered = false, Description = "Poznámka" });
      return new HIRecord(itemParams);
    }

    
    /// <summary>
    /// Nastavi parametre polozky pre zaznam F-D
    /// </summary>
    public static HIRecord Create_FDavka_D()
    {
      // The F-D layout is 48 characters wide, ending with DKC at offsets 30 to 47.
      List<HIItemParams> itemParams = new List<HIItemParams>();
      // "D" is also the type letter of the K-D layout built by Create_KDavka_D, which has a
      // different field set and a width of 88.
      itemParams.Add(new HIItemParams("TYP",    HIItemTypeEnum.Character,  1,  0, new List<string>() { "D" }) { Description = "Typ věty - Dávka zahrnutá do žádosti o vyúčtování" }); // "D"
      itemParams.Add(new HIItemParams("DCIS"  , HIItemTypeEnum.Numeric ,  6,  1) { Description = "Číslo dávky" }); 
      // DMES gets '0' as its fill character, and DROK follows at offsets 9 to 12.
      itemParams.Add(new HIItemParams("DMES"  , HIItemTypeEnum.Numeric ,  2,  7) { CharToFillEmptyPlace = '0', Description = "Měsíc dávky, za který je poskytnutá péče účtována" });
      itemParams.Add(new HIItemParams("DROK"  , HIItemTypeEnum.Numeric ,  4,  9) { Description = "Rok dávky, za který je poskytnutá péče účtována" }); // targetDate.Year
      itemParams.Add(new HIItemParams("DUHR"  , HIItemTypeEnum.Character  ,  1, 13) { Description = "Druh úhrady" }); // rezua na dve D
      // DBODY is a 16-character number at offsets 14 to 29 with no DecimalPlaces set, while DKC
      // next to it is set to two decimals.
      itemParams.Add(new HIItemParams("DBODY" , HIItemTypeEnum.Numeric ,  16, 14) { Description = "Hodnota dávky v bodech" });
      itemParams.Add(new HIItemParams("DKC"   , HIItemTypeEnum.Numeric ,  18, 30) { DecimalPlaces = 2, Description = "Hodnota dávky v Kč" });
      return new HIRecord(itemParams);
    }


    /// <summary>
    /// Nastavi parametre polozky pre zaznam F-F
    /// </summary>
    public static HIRecord Create_FDavka_F()
    {
      // The F-F layout is 69 characters wide and ends with the optional NTYP at offsets 65 to 68.
      List<HIItemParams> itemParams = new List<HIItemParams>();
      itemParams.Add(new HIItemParams("TYP",    HIItemTypeEnum.Character,  1,  0, new List<string>() { "F" }) { Description = "Typ věty 'F' – úvodní věta dávky" }); // "F"
      // FVERZE is only 4 characters wide but is set to two decimal places.
      itemParams.Add(new HIItemParams("FVERZE",   HIItemTypeEnum.Numeric  ,  4,  1) { DecimalPlaces = 2, Description = "Číslo verze" });
      itemParams.Add(new HIItemParams("FICZ"   ,  HIItemTypeEnum.Character,  8,  5) { Description = "Identifikační číslo zařízení" }); 
      itemParams.Add(new HIItemParams("FICO"   ,  HIItemTypeEnum.Character,  8, 13) { Description = "IČ – identifikační číslo organizace" });
      // FICOX is a 2-character field at offsets 21 and 22, between FICO and the 3-character
      // FPLATCE.
      itemParams.Add(new HIItemParams("FICOX"  ,  HIItemTypeEnum.Character,  2, 21) { Description = "Číslo pobočky pokud existuje" });
      itemParams.Add(new HIItemParams("FPLATCE",  HIItemTypeEnum.Character,  3, 23) { Description = "Kód zdravotní pojišťovny" });
      itemParams.Add(new HIItemParams("FPOB"   ,  HIItemTypeEnum.Character,  4, 26) { Description = "Územní pracoviště VZP" });
      // FPOCV and FPOCZ are 2-digit counts at offsets 30 to 31 and 32 to 33.
      itemParams.Add(new HIItemParams("FPOCV"  ,  HIItemTypeEnum.Numeric  ,  2, 30) { Description = "Počet žádostí o vyúčtování" });
      itemParams.Add(new HIItemParams("FPOCZ"  ,  HIItemTypeEnum.Numeric  ,  2, 32) { Description = "Počet žádostí o předběžnou úhradu" });
      itemParams.Add(new HIItemParams("FBNKOD" ,  HIItemTypeEnum.Character,  4, 34) { Description = "Kód peněžního ústavu" });
      // FSPEC is a 10-character text field at offsets 38 to 47.
      itemParams.Add(new HIItemParams("FSPEC"  ,  HIItemTypeEnum.Character, 10, 38) { Description = "Specifický symbol" });
      // The bank prefix (offsets 48 to 53) and the account number (54 to 63) are right-aligned.
      // Unlike TSPZ, no fill character is set here.
      itemParams.Add(new HIItemParams("FBNPRED",  HIItemTypeEnum.Character,  6, 48) { TextAlign = TextAlignmentEnum.Right, Description = "Číslo předčíslí bankovního účtu zdravotnického zařízení" });
      itemParams.Add(new HIItemParams("FBNUCET",  HIItemTypeEnum.Character, 10, 54) { TextAlign = TextAlignmentEnum.Right, Description = "Číslo bankovního účtu zdravotnického zařízení" });
      // RTYP and NTYP are both marked as not required and close the record.
      itemParams.Add(new HIItemParams("RTYP",     HIItemTypeEnum.Character,  1, 64) { ValueMustBeEntered = false, Description = "Nepovinná bližší specifikace typu" });
      itemParams.Add(new HIItemParams("NTYP",     HIItemTypeEnum.Character,  4, 65) { ValueMustBeEntered = false } );
      return new HIRecord(itemParams);
    }

    
    /// <summary>
    /// Nastavi parametre polozky pre zaznam Kv-D
    /// </summary>
    public static HIRecord Create_KDavka_D()
    {
      // The K-D layout is 88 characters wide, and every position except DDTYP is required.
      List<HIItemParams> itemParams = new List<HIItemParams>();
      itemParams.Add(new HIItemParams("TYP", HIItemTypeEnum.Character, 1,  0,  new List<string>() { "D" }) { Description = "Typ věty „D“ – úvodní věta dávky" }); // "D"
      // CHAR accepts ten letters. The list checks only this one position; no rule between CHAR and
      // DTYP is set up here.
      itemParams.Add(new HIItemParams("CHAR",  HIItemTypeEnum.Character,  1,  1,  new List<string>() { "P","O","Y","F","N","R","U","X","V","Z" }) { Description = "Charakter dávky" }); // Charakter dávky Hodnota Údaj "Z" může být uvedena pouze v případě, že je položka DTYP rovna hodnotě „45“, „46“ nebo „47“. Je to způsob, jakým se sdělí pojišťovně, že dávka je závěrečná.
      // DTYP is a 2-character text field with 24 accepted codes. Because it is Character typed,
      // codes such as "04" are matched as text with their leading zero.
      itemParams.Add(new HIItemParams("DTYP",  HIItemTypeEnum.Character,  2,  2,  new List<string>() { "04", "05", "06", "10", "12", "13", "14", "15", "16", "17", "18", "19", "21", "22", "23", "34", "36", "37", "80", "81", "82", "90", "98", "99" }) { Description = "Typ dávky" });
      itemParams.Add(new HIItemParams("DICO",  HIItemTypeEnum.Character,  8,  4) { Description = "Identifikační číslo smluvního zařízení (IČZ)" });
      itemParams.Add(new HIItemParams("DPOB",  HIItemTypeEnum.Character,  4, 12) { Description = "Územní pracoviště VZP" });
      // DROK covers offsets 16 to 19, and DMES at 20 to 21 gets '0' as its fill character.
      itemParams.Add(new HIItemParams("DROK",  HIItemTypeEnum.Numeric,  4, 16) { Description = "Rok, ve kterém byly předkládané doklady uzavřeny" });
      itemParams.Add(new HIItemParams("DMES",  HIItemTypeEnum.Numeric,  2, 20) { CharToFillEmptyPlace = '0', Description = "Měsíc, ve kterém byly předkládané doklady uzavřeny" });
      // DCID is a 6-digit batch number at offsets 22 to 27, followed by the 3-digit DPOC at 28 to
      // 30.
      itemParams.Add(new HIItemParams("DCID",  HIItemTypeEnum.Numeric,  6, 22) { Description = "Číslo dávky – jednoznačné číslo dávky v rámci smluvního zařízení a roku" });
      itemParams.Add(new HIItemParams("DPOC",  HIItemTypeEnum.Numeric,  3, 28) { Description = "Počet dokladů v dávce" });
      // DBODY is 11 characters at offsets 31 to 41, and DFIN is 18 characters with two decimals at
      // 42 to 59.
      itemParams.Add(new HIItemParams("DBODY", HIItemTypeEnum.Numeric , 11, 31) { Description = "Počet bodů za doklady v dávce" });
      itemParams.Add(new HIItemParams("DFIN",  HIItemTypeEnum.Numeric , 18, 42) { DecimalPlaces = 2, Description = "Celkem Kč za doklady v dávce" });
      // DDPP accepts only "1" to "4".
      itemParams.Add(new HIItemParams("DDPP",  HIItemTypeEnum.Character,  1, 60,  new List<string>() { "1", "2", "3", "4" }) { Description = "Druh pojistného vztahu" } ); // Tato položka je nepovinná v případě dávek typu „33“ a „98“. Druh pojistného vztahu
      // The two version strings are 13 characters each, at offsets 61 to 73 and 74 to 86.
      itemParams.Add(new HIItemParams("DVDR1", HIItemTypeEnum.Character  , 13, 61) { Description = "Verze datového rozhraní 1" });
      itemParams.Add(new HIItemParams("DVDR2", HIItemTypeEnum.Character  , 13, 74) { Description = "Verze datového rozhraní 2" });
      // DDTYP, at the last offset 87, is the only field here marked as not required.
      itemParams.Add(new HIItemParams("DDTYP", HIItemTypeEnum.Character  ,  1, 87) { ValueMustBeEntered = false, Description = "Doplněk typu věty záhlaví" });
      return new HIRecord(itemParams);
    }


    /// <summary>
    /// Nastavi parametre polozky pre zaznam Kv-A
    /// </summary>
    public static HIRecord Create_KDavka_A()
    {
      // The A layout is 93 characters wide. Offsets 0 to 64 match the T and E layouts, and from 65
      // on it holds a reserve, a price and points.
      List<HIItemParams> itemParams = new List<HIItemParams>();
      itemParams.Add(new HIItemParams("TYP" , HIItemTypeEnum.Character        ,  1,  0,  new List<string>() { "A" }) {Description = "Typ věty „A“ – záhlaví"});
      itemParams.Add(new HIItemParams("HCID", HIItemTypeEnum.Numeric          ,  7,  1) { Description = "Číslo dokladu" });
      // Here HSTR and HPOC are required, while the matching TSTR and TPOC in the T layout are not.
      itemParams.Add(new HIItemParams("HSTR", HIItemTypeEnum.Numeric          ,  1,  8) { Description = "Pořadové číslo listu dokladu"});
      itemParams.Add(new HIItemParams("HPOC", HIItemTypeEnum.Numeric          ,  1,  9) { Description = "Celkový počet listů dokladu" });
      itemParams.Add(new HIItemParams("HPOR", HIItemTypeEnum.Numeric          ,  3, 10) { Description = "Pořadové číslo listu v dávce" }); // o1
      itemParams.Add(new HIItemParams("HCPO", HIItemTypeEnum.Character        ,  3, 13) { Description = "Číslo pojišťovny" });
      // HTPP accepts only "1" to "4".
      itemParams.Add(new HIItemParams("HTPP", HIItemTypeEnum.Character ,  1, 16,  new List<string>() { "1", "2", "3", "4" } )  { Description = "Typ připojištění" });
      itemParams.Add(new HIItemParams("HICO", HIItemTypeEnum.Character        ,  8, 17) { Description = "Identifikační číslo pracoviště (IČP)" });
      itemParams.Add(new HIItemParams("HVAR", HIItemTypeEnum.Character        ,  6, 25) { Description = "Variabilní symbol" });
      itemParams.Add(new HIItemParams("HODB", HIItemTypeEnum.Character        ,  3, 31) { Description = "Smluvní odbornost pracoviště" });
      itemParams.Add(new HIItemParams("HROD", HIItemTypeEnum.Character        , 10, 34) { Description = "Číslo pojištěnce" });
      itemParams.Add(new HIItemParams("HZDG", HIItemTypeEnum.Character        ,  5, 44) { Description = "Číslo základní diagnózy" });
      // HKON is a single optional character at offset 49, the same reserve position as TKON and
      // EKON.
      itemParams.Add(new HIItemParams("HKON", HIItemTypeEnum.Character        ,  1, 49) { ValueMustBeEntered = false });
      itemParams.Add(new HIItemParams("HICZ", HIItemTypeEnum.Character        ,  8, 50) { Description = "IČP žadatele" });  // Blankové při standardní péči
      itemParams.Add(new HIItemParams("HCDZ", HIItemTypeEnum.Numeric          ,  7, 58) { ValueMustBeEntered = false, Description = "Číslo dokladu žadatele" });
      // HREZ is a 10-character optional field at offsets 65 to 74, which moves HCCEL to 75 to 84
      // and HCBOD to 85 to 91.
      itemParams.Add(new HIItemParams("HREZ", HIItemTypeEnum.Character        , 10, 65) { ValueMustBeEntered = false } );
      itemParams.Add(new HIItemParams("HCCEL",HIItemTypeEnum.Numeric          , 10, 75) { ValueMustBeEntered = false, DecimalPlaces = 2, Description = "Cena celkem" });
      itemParams.Add(new HIItemParams("HCBOD",HIItemTypeEnum.Numeric          ,  7, 85) { ValueMustBeEntered = false, Description = "Body celkem" });
      // Field names are unique only within one layout. DTYP here is one character at offset 92,
      // while the K-D layout has a 2-character DTYP at offset 2.
      itemParams.Add(new HIItemParams("DTYP",HIItemTypeEnum.Character         ,  1, 92) { ValueMustBeEntered = false} );
      return new HIRecord(itemParams);
    }


    /// <summary>
    /// Nastavi parametre polozky pre zaznam Kv-E
    /// </summary>
    public static HIRecord Create_KDavka_E()
    {
      // The E layout is 100 characters wide. Offsets 0 to 64 match the T and A layouts, and from
      // 65 on it holds a date, a price and points, and requester data.
      List<HIItemParams> itemParams = new List<HIItemParams>();
      itemParams.Add(new HIItemParams("TYP", HIItemTypeEnum.Character        ,  1,  0, new List<string>() { "E" }) {Description = "Typ věty „E“ – záhlaví" });
      itemParams.Add(new HIItemParams("ECID", HIItemTypeEnum.Numeric         ,  7,  1) { Description = "Číslo dokladu" });
      itemParams.Add(new HIItemParams("ESTR", HIItemTypeEnum.Numeric         ,  1,  8) { Description = "Pořadové číslo listu dokladu" });
      itemParams.Add(new HIItemParams("EPOC", HIItemTypeEnum.Numeric         ,  1,  9) { Description = "Celkový počet listů dokladu" });
      itemParams.Add(new HIItemParams("EPOR", HIItemTypeEnum.Numeric         ,  3, 10) { Description = "Pořadové číslo listu v dávce" });
      itemParams.Add(new HIItemParams("ECPO", HIItemTypeEnum.Character       ,  3, 13) { Description = "Číslo pojišťovny" });
      // ETPP accepts only "1" to "4", like HTPP in the A layout.
      itemParams.Add(new HIItemParams("ETPP", HIItemTypeEnum.Character       ,  1, 16, new List<string>() { "1", "2", "3", "4" }) { Description = "Typ připojištění" });
      itemParams.Add(new HIItemParams("EICO", HIItemTypeEnum.Character       ,  8, 17) { Description = "Identifikační číslo pracoviště (IČP)" });
      itemParams.Add(new HIItemParams("EVAR", HIItemTypeEnum.Character       ,  6, 25) { Description = "Variabilní symbol" }); 
      itemParams.Add(new HIItemParams("EODB", HIItemTypeEnum.Character       ,  3, 31) { Description = "Smluvní odbornost pracoviště" });
      itemParams.Add(new HIItemParams("EROD", HIItemTypeEnum.Character       , 10, 34) { Description = "Číslo pojištěnce" });
      itemParams.Add(new HIItemParams("EZDG", HIItemTypeEnum.Character       ,  5, 44) { Description = "Číslo základní diagnózy" }); // ho._pzpz._zzpz
      // EKON is marked as not required, but EICZ at offsets 50 to 57 is required here.
      itemParams.Add(new HIItemParams("EKON", HIItemTypeEnum.Character       ,  1, 49) { ValueMustBeEntered = false, Description = "Údaj se nevyplňuje" });
      itemParams.Add(new HIItemParams("EICZ", HIItemTypeEnum.Character       ,  8, 50) { Description = "IČP žadatele – nevyplňuje se" });
      itemParams.Add(new HIItemParams("ECDZ", HIItemTypeEnum.Numeric         ,  7, 58) { ValueMustBeEntered = false, Description = "Číslo dokladu žadatele" });
      // EDAT is an 8-character Date field at offsets 65 to 72, where the A layout has its reserve.
      itemParams.Add(new HIItemParams("EDAT", HIItemTypeEnum.Date            ,  8, 65) { Description = "Datum vystavení požadavku ošetřujícím lékařem" });
      // ECCEL (73 to 82, two decimals) and ECBOD (83 to 89) are the same widths as in the A
      // layout, but they start 8 positions later.
      itemParams.Add(new HIItemParams("ECCEL",HIItemTypeEnum.Numeric         , 10, 73) { ValueMustBeEntered = false, DecimalPlaces = 2, Description = "Cena celkem" });
      itemParams.Add(new HIItemParams("ECBOD",HIItemTypeEnum.Numeric         ,  7, 83) { ValueMustBeEntered = false, Description = "Body celkem" });
      // EODZ (90 to 92) and EVARZ (93 to 98) have the same widths as EODB and EVAR.
      itemParams.Add(new HIItemParams("EODZ", HIItemTypeEnum.Character       ,  3, 90) { Description = "Smluvní odbornost pracoviště žadatele" });
      itemParams.Add(new HIItemParams("EVARZ", HIItemTypeEnum.Character      ,  6, 93) { Description = "Variabilní symbol žadatele" });
      // DTYP is optional and ends the record at offset 99.
      itemParams.Add(new HIItemParams("DTYP", HIItemTypeEnum.Character       ,  1, 99) { ValueMustBeEntered = false, Description = "Doplněk typu věty záhlaví" });
      return new HIRecord(itemParams);
    }



    /// <summary>
    /// Nastavi parametre polozky pre zaznam Kv-Z
    /// </summary>
    public static HIRecord Create_KDavka_Z()
    {
      // The K-Z layout is 67 characters wide. It reuses the H names of the A layout but has no
      // HCPO or HTPP, so HICO starts at 13 instead of 17 and every later field shifts 4 to the
      // left.
      List<HIItemParams> itemParams = new List<HIItemParams>();
      itemParams.Add(new HIItemParams("TYP" , HIItemTypeEnum.Character        ,  1,  0, new List<string>() { "Z" }) { Description = "Typ věty „Z“ – záhlaví" });
      itemParams.Add(new HIItemParams("HCID", HIItemTypeEnum.Numeric          ,  7,  1) { Description = "Číslo dokladu" });
      itemParams.Add(new HIItemParams("HSTR", HIItemTypeEnum.Numeric          ,  1,  8) { Description = "Pořadové číslo listu dokladu" });
      itemParams.Add(new HIItemParams("HPOC", HIItemTypeEnum.Numeric          ,  1,  9) { Description = "Celkový počet listů dokladu" });
      itemParams.Add(new HIItemParams("HPOR", HIItemTypeEnum.Numeric          ,  3, 10) { Description = "Pořadové číslo listu v dávce" });
      itemParams.Add(new HIItemParams("HICO", HIItemTypeEnum.Character        ,  8, 13) { Description = "Identifikační číslo pracoviště (IČP)" });
      // HVAR covers offsets 21 to 26 and HODB covers 27 to 29, each 4 lower than in the A layout.
      itemParams.Add(new HIItemParams("HVAR", HIItemTypeEnum.Character        ,  6, 21) { Description = "Variabilní symbol" });
      itemParams.Add(new HIItemParams("HODB", HIItemTypeEnum.Character        ,  3, 27) { Description = "Smluvní odbornost pracoviště" });
      // HROD covers offsets 30 to 39, and HZDG follows at 40 to 44.
      itemParams.Add(new HIItemParams("HROD", HIItemTypeEnum.Character        , 10, 30) { Description = "Číslo pojištěnce" });
      // HZDG is optional here, while it is required in the A layout.
      itemParams.Add(new HIItemParams("HZDG", HIItemTypeEnum.Character        ,  5, 40) { ValueMustBeEntered = false, Description = "Číslo základní diagnózy" });  // "0" ma spolo s ZPOZ v TFILE
      // HREZ keeps its 10-character width, at offsets 45 to 54.
      itemParams.Add(new HIItemParams("HREZ", HIItemTypeEnum.Character        , 10, 45) { ValueMustBeEntered = false, Description = "Rezerva" });
      // HCCEL is 11 characters wide here instead of 10, at offsets 55 to 65 with two decimals.
      itemParams.Add(new HIItemParams("HCCEL",HIItemTypeEnum.Numeric          , 11, 55) { ValueMustBeEntered = false, DecimalPlaces = 2, Description = "Cena celkem" });
      // HTYP takes the last offset, 66, and is not required.
      itemParams.Add(new HIItemParams("HTYP",HIItemTypeEnum.Character         ,  1, 66) { ValueMustBeEntered = false, Description = "Rezerva, nevyplňuje se" } );
      return new HIRecord(itemParams);
    }


    /// <summary>
    /// Nastavi parametre polozky pre zaznam Kv-Lz
    /// </summary>
    public static HIRecord Create_KDavka_Lz(Version verziaDR)
    {
      // The L layout is 45 characters wide from version 6.2.20 on, and 40 characters for earlier
      // versions or when verziaDR is null.
      List<HIItemParams> itemParams = new List<HIItemParams>();
      itemParams.Add(new HIItemParams("TYP" , HIItemTypeEnum.Character        ,  1,  0, new List<string>() { "L" }) { Description = "Typ věty „L“ – léčivé přípravky a ZP" });
      // LDAT is an 8-character Date field at offsets 1 to 8.
      itemParams.Add(new HIItemParams("LDAT"  , HIItemTypeEnum.Date           ,  8,  1) { Description = "Datum podání" });
      // LTPR accepts only "1" to "4".
      itemParams.Add(new HIItemParams("LTPR"  , HIItemTypeEnum.Character      ,  1,  9, new List<string>() { "1", "2", "3", "4" }) { Description = "Skupina podaného léčivého přípravku nebo ZP" });
      // LZVL always sits at offset 10. Only its accepted values change with the version, and the
      // tests run from the highest version down so the first match wins. A null verziaDR fails all
      // three tests and gets the Z-or-space list. For example, 6.2.50 gets the 30-value list,
      // 6.2.40 the 14-value list, 6.2.33 the 7-value list and 6.2.30 only "Z" or a space.
      if (verziaDR != null && verziaDR.CompareTo(new Version(6,2,48)) >= 0)
        itemParams.Add(new HIItemParams("LZVL", HIItemTypeEnum.Character      ,  1, 10, new List<string>() { "Z", "T", "4", "5", "6", "7", "8", "9", "D", "C", "B", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "U", "V", "X", " " }) { Description = "Příznak zvýšené úhrady" });
      else if (verziaDR != null && verziaDR.CompareTo(new Version(6, 2, 38)) >= 0)
        itemParams.Add(new HIItemParams("LZVL", HIItemTypeEnum.Character      ,  1, 10, new List<string>() { "Z", "T", "D", "C", "B", "E", "F", "G", "H", "I", "J", "K", "X", " " }) { Description = "Příznak zvýšené úhrady" });
      else if (verziaDR != null && verziaDR.CompareTo(new Version(6, 2, 31)) >= 0)
        itemParams.Add(new HIItemParams("LZVL", HIItemTypeEnum.Character      ,  1, 10, new List<string>() { "Z", "T", "D", "C", "B", "X", " " } ) { Description = "Příznak zvýšené úhrady" }); // kody z TFILE TLEK
      else
        itemParams.Add(new HIItemParams("LZVL", HIItemTypeEnum.Character      ,  1, 10, new List<string>() { "Z"," " }) { Description = "V případě zvýšené úhrady se uvede písmeno „Z“" }); // Povoleny je len hodnota "Z"
      // LKOD is a 7-character code at offsets 11 to 17.
      itemParams.Add(new HIItemParams("LKOD", HIItemTypeEnum.Character      ,  7, 11) { Description = "Kód podaného léčivého přípravku nebo ZP" }); // z TFILE
      // LMNO is the only field in this file set to three decimal places. It is 11 characters wide
      // at offsets 18 to 28.
      itemParams.Add(new HIItemParams("LMNO", HIItemTypeEnum.Numeric        , 11, 18) { DecimalPlaces = 3, Description = "Množství podaného léčivého přípravku a ZP" });
      // LFIN is 10 characters with two decimals, at offsets 29 to 38.
      itemParams.Add(new HIItemParams("LFIN", HIItemTypeEnum.Numeric        , 10, 29) { DecimalPlaces = 2, Description = "Cena za množství podaného léčivého přípravku a ZP" });
      // From 6.2.31 on, LVDG takes offsets 39 to 43 and LTYP moves to 44. For versions before
      // 6.2.20, or a null version, LTYP sits directly at 39.
      if (verziaDR != null && verziaDR.CompareTo(new Version(6, 2, 31)) >= 0)
      {
        // LVDG is an optional 5-character diagnosis code.
        itemParams.Add(new HIItemParams("LVDG", HIItemTypeEnum.Character    , 5, 39) { ValueMustBeEntered = false, Description = "Číslo diagnózy" });
        itemParams.Add(new HIItemParams("LTYP", HIItemTypeEnum.Character      ,  1, 44) { ValueMustBeEntered = false, Description = "Doplněk typu věty léčiva a ZP" }); // TFILE KDAVKA_LTYP z TFILE LSL doklad, len ze ho neviem nejako napojit na zdrojovy typ dokladu
      }
      else if (verziaDR != null && verziaDR.CompareTo(new Version(6, 2, 20)) >= 0)
      {
        // For versions from 6.2.20 up to, but not including, 6.2.31, LVDG and LTYP use the same
        // offsets as in the branch above.
        itemParams.Add(new HIItemParams("LVDG", HIItemTypeEnum.Character    , 5, 39) { ValueMustBeEntered = false, Description = "Číslo diagnózy" });
        itemParams.Add(new HIItemParams("LTYP", HIItemTypeEnum.Character      ,  1, 44) { ValueMustBeEntered = false, Description = "Doplněk typu věty léčiva a ZP" }); // TFILE KDAVKA_LTYP z TFILE LSL doklad, len ze ho neviem nejako napojit na zdrojovy typ dokladu
      }
      else
        itemParams.Add(new HIItemParams("LTYP", HIItemTypeEnum.Character      ,  1, 39) { ValueMustBeEntered = false, Description = "Doplněk typu věty léčiva a ZP" }); // TFILE KDAVKA_LTYP z TFILE LSL doklad, len ze ho neviem nejako napojit na zdrojovy typ dokladu
      // The returned record is 45 or 40 characters wide, depending on which LTYP offset was chosen
      // above.
      return new HIRecord(itemParams);
    }
  }
}
