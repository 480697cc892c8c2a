/*
 * Builds fixed-width record layouts as HIRecord objects. Each static factory fills a fresh list of
 * HIItemParams and passes it to the HIRecord constructor. Each entry gives a field name, a kind
 * (Character, Numeric or Date), a width, a zero-based start offset and, optionally, allowed
 * values. Create_KDavka_R10 takes a version and picks among several "R" layouts, sending the two
 * newest to private builders. Create_FDavka_K and Create_FDavka_V take no input and return the
 * same layout on every call. No state is shared between calls.
 */
using System;
using System.Collections.Generic;

namespace ECommunication.HIFileObjects
{
    /// <summary>
    /// Specifická implementace položek pro různé soubory zpráv ISPZ
    /// </summary>
    public partial class HIRecord
    {
        #region K-dávka

        /// <summary>
        /// Returns the "R" record layout for the given version. The checks run from newest to
        /// oldest: 6.2.48 and up, then 6.2.46 and up, and only then the inline builder below. The
        /// inline builder covers null and every older version. It splits further at 6.2.34, which
        /// changes the field widths, and at 6.2.38, which widens the allowed reimbursement codes.
        /// For example, version 6.2.47 fails the first test, passes the second, and gets the 6.2.46
        /// layout.
        /// </summary>
        public static HIRecord Create_KDavka_R10(System.Version drVersion)
        {
            // This test must come first, because any version at or above 6.2.48 also passes the
            // 6.2.46 test and would otherwise get the wrong layout. A null version fails both
            // tests and falls through to the inline layout.
            if (drVersion != null && drVersion.CompareTo(new Version(6, 2, 48)) >= 0)
                return Create_KDavka_R10_6_2_48();

            // Covers versions from 6.2.46 up to, but not including, 6.2.48.
            if (drVersion != null && drVersion.CompareTo(new Version(6, 2, 46)) >= 0)
                return Create_KDavka_R10_6_2_46();

            // From here on the version is either null or below 6.2.46. This builder covers two
            // layouts that share the same prefix and the same tail from offset 125, and differ
            // only in between.
            List<HIItemParams> tmpListItemsParms = new List<HIItemParams>();

            // The fourth argument is the start offset and the third is the width. Each offset
            // equals the previous offset plus its width: TYP takes offset 0, so RPOR starts at 1,
            // and 1 + 3 puts RROD at 4. The list passed as the fifth argument limits this field to
            // "R".
            tmpListItemsParms.Add(new HIItemParams("TYP", HIItemTypeEnum.Character, 1, 0, new List<string>() { "R" }) { Description = "Recept" });
            
            // The fields from TYP through RKO1 (offsets 0 to 40) have the same offsets and widths
            // in all three R builders. RHRA's allowed values are the only difference among them.
            tmpListItemsParms.Add(new HIItemParams("RPOR", HIItemTypeEnum.Numeric, 3, 1) { Description = "Pořadové číslo dokladu" });
            tmpListItemsParms.Add(new HIItemParams("RROD", HIItemTypeEnum.Character, 10, 4) { Description = "Číslo pojištěnce" });
            tmpListItemsParms.Add(new HIItemParams("RDAT", HIItemTypeEnum.Date, 8, 14) { Description = "Datum vydání léčivého přípravku" });
            tmpListItemsParms.Add(new HIItemParams("RLEK", HIItemTypeEnum.Character, 8, 22) { Description = "Identifikační číslo pracoviště(IČP)" });
            tmpListItemsParms.Add(new HIItemParams("RPRI", HIItemTypeEnum.Character, 1, 30) { AllowedValues = new List<string>() { " ", "X" }, Description = "Rodinný příslušník" });
            // This builder accepts "X" for RHRA. The 6.2.46 and 6.2.48 builders leave "X" out and
            // keep only space and A to D.
            tmpListItemsParms.Add(new HIItemParams("RHRA", HIItemTypeEnum.Character, 1, 31) { AllowedValues = new List<string>() { " ", "X", "A", "B", "C", "D" }, Description = "Příznak vykázání signálního výkonu 09552" });
            tmpListItemsParms.Add(new HIItemParams("RZVL", HIItemTypeEnum.Character, 1, 32) { AllowedValues = new List<string>() { " ", "X" }, Description = "Zvláštní položka" });
            // RCI1 must be "1" or "2". RCI2 in the second-item group, by contrast, is marked
            // ValueMustBeEntered = false and has no allowed-value list.
            tmpListItemsParms.Add(new HIItemParams("RCI1", HIItemTypeEnum.Character, 1, 33) { AllowedValues = new List<string>() { "1", "2" }, Description = "Skupina 1.vydaného léčivého přípravku" });
            tmpListItemsParms.Add(new HIItemParams("RKO1", HIItemTypeEnum.Character, 7, 34) { Description = "Kód 1.LP" });

            
            // Null also takes this branch, so a missing version gets the oldest layout. Here the
            // quantity fields are five characters wide, and a one-character RKV field follows each
            // RDO amount.
            if (drVersion == null || drVersion < new Version(6, 2, 34))
            {
                // RMN1 covers offsets 41 to 45, so RFI1 starts at 46. In the newer branch it is
                // one character wider.
                tmpListItemsParms.Add(new HIItemParams("RMN1", HIItemTypeEnum.Numeric, 5, 41) { DecimalPlaces = 2, Description = "Množství 1.LP v měrných jednotkách" });
                tmpListItemsParms.Add(new HIItemParams("RFI1", HIItemTypeEnum.Numeric, 10, 46) { DecimalPlaces = 2, Description = "Cena za množství 1.LP" });
                // RDG1 covers offsets 56 to 60 and is optional here.
                tmpListItemsParms.Add(new HIItemParams("RDG1", HIItemTypeEnum.Character, 5, 56) { ValueMustBeEntered = false, Description = "Hlavní diagnóza uvedená na receptu" });
                // This one-character flag sits one position after the five-character diagnosis
                // field and has its own name, RPDO1.
                tmpListItemsParms.Add(new HIItemParams("RPDO1", HIItemTypeEnum.Character, 1, 61, new List<string>() { "R", " " }) { Description = "Uvede se znak „R“ v případě, že lékař trvá na vydání předepsaného 1.LP" });
                // RPZU1 accepts only Z, T, D, C, B or space in this layout. Layouts from 6.2.38
                // onward add E to K.
                tmpListItemsParms.Add(new HIItemParams("RPZU1", HIItemTypeEnum.Character, 1, 62, new List<string>() { "Z", "T", "D", "C", "B", " " }) { Description = "Příznak úhrady" });
                // RDO1 covers offsets 63 to 72, which leaves offset 73 for RKV1.
                tmpListItemsParms.Add(new HIItemParams("RDO1", HIItemTypeEnum.Numeric, 10, 63) { DecimalPlaces = 2, Description = "Započitatelný doplatek do limitu pacienta za množství 1.LP" });
                // This single reserve character exists only in the oldest layout. Dropping it in
                // the newer branch absorbs the extra character that RMN1 gains there, so RDOP1
                // stays at offset 74 in both.
                tmpListItemsParms.Add(new HIItemParams("RKV1", HIItemTypeEnum.Character, 1, 73) { ValueMustBeEntered = false, Description = "Rezerva" });
                tmpListItemsParms.Add(new HIItemParams("RDOP1", HIItemTypeEnum.Character, 1, 74, new List<string>() { "D", " " }) { Description = "" });
                // REZ1 covers offsets 75 to 83, so the second-item group starts at offset 84 in
                // both branches.
                tmpListItemsParms.Add(new HIItemParams("REZ1", HIItemTypeEnum.Character, 9, 75) { ValueMustBeEntered = false, Description = "Rezerva" });
                tmpListItemsParms.Add(new HIItemParams("RCI2", HIItemTypeEnum.Character, 1, 84) { ValueMustBeEntered = false, Description = "Skupina 2.LP" });
                tmpListItemsParms.Add(new HIItemParams("RKO2", HIItemTypeEnum.Character, 7, 85) { ValueMustBeEntered = false, Description = "Kód 2.LP" });
                // The second-item group repeats the first with the same widths. RMN2 is five
                // characters wide at offset 92, so RFI2 starts at 97.
                tmpListItemsParms.Add(new HIItemParams("RMN2", HIItemTypeEnum.Numeric, 5, 92) { DecimalPlaces = 2, ValueMustBeEntered = false, Description = "Množství 2.vydaného léčivého přípravku" });
                tmpListItemsParms.Add(new HIItemParams("RFI2", HIItemTypeEnum.Numeric, 10, 97) { DecimalPlaces = 2, ValueMustBeEntered = false, Description = "Cena za množství 2.LP" });
                tmpListItemsParms.Add(new HIItemParams("RDG2", HIItemTypeEnum.Character, 5, 107) { ValueMustBeEntered = false, Description = "Hlavní diagnóza uvedená na receptu" });
                tmpListItemsParms.Add(new HIItemParams("RPDO2", HIItemTypeEnum.Character, 1, 112, new List<string>() { "R", " " }));
                tmpListItemsParms.Add(new HIItemParams("RPZU2", HIItemTypeEnum.Character, 1, 113, new List<string>() { "Z", "T", "D", "C", "B", " " }));
                tmpListItemsParms.Add(new HIItemParams("RDO2", HIItemTypeEnum.Numeric, 10, 114) { DecimalPlaces = 2, Description = "Započitatelný doplatek do limitu pacienta za množství 2.LP" });
                // RKV2 sits at offset 124 and ends the branch at offset 125, where the shared tail
                // begins.
                tmpListItemsParms.Add(new HIItemParams("RKV2", HIItemTypeEnum.Character, 1, 124) { ValueMustBeEntered = false });
            }
            else
            {
                // This branch covers versions from 6.2.34 up to 6.2.46, so drVersion is never null
                // here. RMN1 grows to six characters, which moves RFI1, RDG1, RPDO1, RPZU1 and
                // RDO1 each one offset later (47, 57, 62, 63, 64) than in the oldest layout.
                tmpListItemsParms.Add(new HIItemParams("RMN1", HIItemTypeEnum.Numeric, 6, 41) { DecimalPlaces = 2, Description = "Množství 1.LP v měrných jednotkách" });
                tmpListItemsParms.Add(new HIItemParams("RFI1", HIItemTypeEnum.Numeric, 10, 47) { DecimalPlaces = 2, Description = "Cena za množství 1.LP předkládaná k úhradě pojišťovně" });
                tmpListItemsParms.Add(new HIItemParams("RDG1", HIItemTypeEnum.Character, 5, 57) { ValueMustBeEntered = false, Description = "Hlavní diagnóza uvedená na receptu" });
                // RDG1 is at 57 and the flag RPDO1 at 62.
                tmpListItemsParms.Add(new HIItemParams("RPDO1", HIItemTypeEnum.Character, 1, 62, new List<string>() { "R", " " }));
                // From 6.2.38 the reimbursement flag accepts the extra codes E to K as well as the
                // earlier five letters and space. Versions 6.2.34 to 6.2.37 keep the short list.
                if(drVersion >= new Version(6, 2, 38))
                {
                    tmpListItemsParms.Add(new HIItemParams("RPZU1", HIItemTypeEnum.Character, 1, 63, new List<string>() { "Z", "T", "D", "C", "B", "E", "F", "G", "H", "I", "J", "K", " " }));
                }
                else
                {
                    tmpListItemsParms.Add(new HIItemParams("RPZU1", HIItemTypeEnum.Character, 1, 63, new List<string>() { "Z", "T", "D", "C", "B", " " }));
                }
                // RDO1 covers offsets 64 to 73. Because no RKV1 follows it here, RDOP1 lands at
                // 74, the same offset as in the oldest layout.
                tmpListItemsParms.Add(new HIItemParams("RDO1", HIItemTypeEnum.Numeric, 10, 64) { DecimalPlaces = 2, Description = "Započitatelný doplatek do limitu pacienta za množství 1.LP" });
                // From RDOP1 to RKO2 the offsets match the oldest layout again.
                tmpListItemsParms.Add(new HIItemParams("RDOP1", HIItemTypeEnum.Character, 1, 74, new List<string>() { "D", " " }));
                tmpListItemsParms.Add(new HIItemParams("REZ1", HIItemTypeEnum.Character, 9, 75) { ValueMustBeEntered= false });
                tmpListItemsParms.Add(new HIItemParams("RCI2", HIItemTypeEnum.Character, 1, 84) { ValueMustBeEntered = false, Description = "Skupina 2.LP" });
                tmpListItemsParms.Add(new HIItemParams("RKO2", HIItemTypeEnum.Character, 7, 85) { ValueMustBeEntered = false, Description = "Kód 2.LP" });
                // RMN2 is also six characters wide here, so RFI2 (98), RDG2 (108), RPDO2 (113),
                // RPZU2 (114) and RDO2 (115) each sit one offset later than in the oldest layout.
                tmpListItemsParms.Add(new HIItemParams("RMN2", HIItemTypeEnum.Numeric, 6, 92) { DecimalPlaces = 2, ValueMustBeEntered = false, Description = "Množství 2.vydaného léčivého přípravku" });
                tmpListItemsParms.Add(new HIItemParams("RFI2", HIItemTypeEnum.Numeric, 10, 98) { DecimalPlaces = 2, ValueMustBeEntered = false, Description = "Cena za množství 2.LP předkládaná k úhradě pojišťovně" });
                tmpListItemsParms.Add(new HIItemParams("RDG2", HIItemTypeEnum.Character, 5, 108) { ValueMustBeEntered = false, Description = "Hlavní diagnóza uvedená na receptu" });
                tmpListItemsParms.Add(new HIItemParams("RPDO2", HIItemTypeEnum.Character, 1, 113, new List<string>() { "R", " " }));
                // Uses the same 6.2.38 threshold as RPZU1, so both items in a record accept the
                // same set of codes.
                if (drVersion >= new Version(6, 2, 38))
                {
                    tmpListItemsParms.Add(new HIItemParams("RPZU2", HIItemTypeEnum.Character, 1, 114, new List<string>() { "Z", "T", "D", "C", "B", "E", "F", "G", "H", "I", "J", "K", " " }));
                }
                else
                {
                    tmpListItemsParms.Add(new HIItemParams("RPZU2", HIItemTypeEnum.Character, 1, 114, new List<string>() { "Z", "T", "D", "C", "B", " " }));
                }
                // RDO2 covers offsets 115 to 124 and ends at 125. That is the same point where
                // RKV2 ends the oldest layout, so both branches can share the tail below.
                tmpListItemsParms.Add(new HIItemParams("RDO2", HIItemTypeEnum.Numeric, 10, 115) { DecimalPlaces = 2, Description = "Započitatelný doplatek do limitu pacienta za množství 2.LP" });
            }
            // The tail is appended for both branches and starts at offset 125. This only holds
            // while each branch ends exactly there; a width change in either branch would need a
            // matching change here.
            tmpListItemsParms.Add(new HIItemParams("RDOP2", HIItemTypeEnum.Character, 1, 125, new List<string>() { "D", " " }));
            // This nine-character field is called REZ2, as the same span is in the newer layouts.
            tmpListItemsParms.Add(new HIItemParams("REZ2", HIItemTypeEnum.Character, 9, 126) { ValueMustBeEntered = false });
            // RDDT follows the nine-character REZ2 and covers offsets 135 to 142.
            tmpListItemsParms.Add(new HIItemParams("RDDT", HIItemTypeEnum.Date, 8, 135) { Description = "Datum vystavení receptu" });
            tmpListItemsParms.Add(new HIItemParams("REZ3", HIItemTypeEnum.Character, 2, 143) { ValueMustBeEntered = false });
            tmpListItemsParms.Add(new HIItemParams("DTYP", HIItemTypeEnum.Character, 1, 145, new List<string>() { "R", " " }) { Description = "Opakovací recept" });
            tmpListItemsParms.Add(new HIItemParams("RLEKD", HIItemTypeEnum.Character, 8, 146) { ValueMustBeEntered = false, Description = "IČP lékaře" });
            // EIDE covers offsets 154 to 189.
            tmpListItemsParms.Add(new HIItemParams("EIDE", HIItemTypeEnum.Character, 36, 154) { ValueMustBeEntered = false, Description = "Elektronický identifikátor receptu" });
            // EIDV is added only from 6.2.34 onward. The oldest layout therefore ends at offset
            // 190, and the 6.2.34 to 6.2.45 layout ends at 226 (190 + 36).
            if (drVersion >= new Version(6, 2, 34))
            {
                tmpListItemsParms.Add(new HIItemParams("EIDV", HIItemTypeEnum.Character, 36, 190) { ValueMustBeEntered = false, Description = "Elektronický identifikátor výdeje realizovaného na elektronický recept" });
            }   

            // The list is in ascending offset order, and the record is built from that list in the
            // same order.
            return new HIRecord(tmpListItemsParms);
        }

        /// <summary>
        /// Builds the R layout for 6.2.48 and later. It has the six-character quantities of the
        /// 6.2.34 layout, but each item's single RDO amount becomes two ten-character amounts, RDPL
        /// and RDZP. Every field after the first pair therefore starts 10 characters later, and
        /// every field after the second pair starts 20 later. The record ends at offset 246. The
        /// reimbursement flags accept only Z, T or space.
        /// </summary>
        private static HIRecord Create_KDavka_R10_6_2_48()
        {
            List<HIItemParams> tmpListItemsParms = new List<HIItemParams>();

            tmpListItemsParms.Add(new HIItemParams("TYP", HIItemTypeEnum.Character, 1, 0, new List<string>() { "R" }) { Description = "Recept" });

            tmpListItemsParms.Add(new HIItemParams("RPOR", HIItemTypeEnum.Numeric, 3, 1) { Description = "Pořadové číslo dokladu" });
            tmpListItemsParms.Add(new HIItemParams("RROD", HIItemTypeEnum.Character, 10, 4) { Description = "Číslo pojištěnce" });
            tmpListItemsParms.Add(new HIItemParams("RDAT", HIItemTypeEnum.Date, 8, 14) { Description = "Datum vydání léčivého přípravku" });
            tmpListItemsParms.Add(new HIItemParams("RLEK", HIItemTypeEnum.Character, 8, 22) { Description = "Identifikační číslo pracoviště(IČP)" });
            tmpListItemsParms.Add(new HIItemParams("RPRI", HIItemTypeEnum.Character, 1, 30) { AllowedValues = new List<string>() { " ", "X" }, Description = "Rodinný příslušník" });
            // As in the 6.2.46 layout, RHRA has no "X" in its allowed values.
            tmpListItemsParms.Add(new HIItemParams("RHRA", HIItemTypeEnum.Character, 1, 31) { AllowedValues = new List<string>() { " ", "A", "B", "C", "D" }, Description = "Příznak vykázání signálního výkonu 09552" });
            tmpListItemsParms.Add(new HIItemParams("RZVL", HIItemTypeEnum.Character, 1, 32) { AllowedValues = new List<string>() { " ", "X" }, Description = "Zvláštní položka" });
            tmpListItemsParms.Add(new HIItemParams("RCI1", HIItemTypeEnum.Character, 1, 33) { AllowedValues = new List<string>() { "1", "2" }, Description = "Skupina 1.vydaného léčivého přípravku" });
            tmpListItemsParms.Add(new HIItemParams("RKO1", HIItemTypeEnum.Character, 7, 34) { Description = "Kód 1.LP" });

            // From RMN1 through RPZU1 the widths and offsets are the same as in the 6.2.34 to
            // 6.2.45 layout.
            tmpListItemsParms.Add(new HIItemParams("RMN1", HIItemTypeEnum.Numeric, 6, 41) { DecimalPlaces = 2, Description = "Množství 1.LP v měrných jednotkách" });
            tmpListItemsParms.Add(new HIItemParams("RFI1", HIItemTypeEnum.Numeric, 10, 47) { DecimalPlaces = 2, Description = "Cena za množství 1.LP předkládaná k úhradě pojišťovně" });
            tmpListItemsParms.Add(new HIItemParams("RDG1", HIItemTypeEnum.Character, 5, 57) { ValueMustBeEntered = false, Description = "Hlavní diagnóza uvedená na receptu" });
            tmpListItemsParms.Add(new HIItemParams("RPDO1", HIItemTypeEnum.Character, 1, 62, new List<string>() { "R", " " }));
            // This flag accepts only Z, T or space, a smaller set than the one the 6.2.46 builder
            // accepts.
            tmpListItemsParms.Add(new HIItemParams("RPZU1", HIItemTypeEnum.Character, 1, 63, new List<string>() { "Z", "T", " " }));
            // RDPL1 (offsets 64 to 73) and RDZP1 (74 to 83) take the place of the single RDO1 at
            // 64. RDOP1 therefore moves from 74 to 84.
            tmpListItemsParms.Add(new HIItemParams("RDPL1", HIItemTypeEnum.Numeric, 10, 64) { DecimalPlaces = 2, Description = "Částka doplatku započitatelného do ochranného limitu pojištěnce...za množství 1.LP" });
            tmpListItemsParms.Add(new HIItemParams("RDZP1", HIItemTypeEnum.Numeric, 10, 74) { DecimalPlaces = 2, Description = "Částka doplatku započitatelného do ochranného limitu pojištěnce...za množství 1.LP" });
            tmpListItemsParms.Add(new HIItemParams("RDOP1", HIItemTypeEnum.Character, 1, 84, new List<string>() { "D", " " }));
            // REZ1 covers offsets 85 to 93, so the second-item group starts at 94 instead of 84.
            tmpListItemsParms.Add(new HIItemParams("REZ1", HIItemTypeEnum.Character, 9, 85) { ValueMustBeEntered = false });
            tmpListItemsParms.Add(new HIItemParams("RCI2", HIItemTypeEnum.Character, 1, 94) { ValueMustBeEntered = false, Description = "Skupina 2.LP" });
            tmpListItemsParms.Add(new HIItemParams("RKO2", HIItemTypeEnum.Character, 7, 95) { ValueMustBeEntered = false, Description = "Kód 2.LP" });
            // RMN2 at 102 is the older offset 92 plus the 10-character shift from the first amount
            // pair.
            tmpListItemsParms.Add(new HIItemParams("RMN2", HIItemTypeEnum.Numeric, 6, 102) { DecimalPlaces = 2, ValueMustBeEntered = false, Description = "Množství 2.vydaného léčivého přípravku" });
            tmpListItemsParms.Add(new HIItemParams("RFI2", HIItemTypeEnum.Numeric, 10, 108) { DecimalPlaces = 2, ValueMustBeEntered = false, Description = "Cena za množství 2.LP předkládaná k úhradě pojišťovně" });
            tmpListItemsParms.Add(new HIItemParams("RDG2", HIItemTypeEnum.Character, 5, 118) { ValueMustBeEntered = false, Description = "Hlavní diagnóza uvedená na receptu" });
            tmpListItemsParms.Add(new HIItemParams("RPDO2", HIItemTypeEnum.Character, 1, 123, new List<string>() { "R", " " }));
            // Same restricted set as RPZU1, so both items follow one rule.
            tmpListItemsParms.Add(new HIItemParams("RPZU2", HIItemTypeEnum.Character, 1, 124, new List<string>() { "Z", "T", " " }));
            // The second amount pair, RDPL2 (125 to 134) and RDZP2 (135 to 144), adds another 10
            // characters. Everything after it is 20 characters later than in the 6.2.34 layout.
            tmpListItemsParms.Add(new HIItemParams("RDPL2", HIItemTypeEnum.Numeric, 10, 125) { DecimalPlaces = 2, Description = "Částka doplatku započitatelného do ochranného limitu pojištěnce...za množství 2.LP" });
            tmpListItemsParms.Add(new HIItemParams("RDZP2", HIItemTypeEnum.Numeric, 10, 135) { DecimalPlaces = 2, Description = "Částka doplatku započitatelného do ochranného limitu pojištěnce...za množství 2.LP" });
            // RDOP2 moves from offset 125 to 145.
            tmpListItemsParms.Add(new HIItemParams("RDOP2", HIItemTypeEnum.Character, 1, 145, new List<string>() { "D", " " }));
            tmpListItemsParms.Add(new HIItemParams("REZ2", HIItemTypeEnum.Character, 9, 146) { ValueMustBeEntered = false, Description = "Rezerva pro údaje 2.LP" });
            // RDDT starts at 155, which is the older offset 135 plus 20.
            tmpListItemsParms.Add(new HIItemParams("RDDT", HIItemTypeEnum.Date, 8, 155) { Description = "Datum vystavení receptu" });
            tmpListItemsParms.Add(new HIItemParams("REZ3", HIItemTypeEnum.Character, 2, 163) { ValueMustBeEntered = false });
            tmpListItemsParms.Add(new HIItemParams("DTYP", HIItemTypeEnum.Character, 1, 165, new List<string>() { "R", " " }) { Description = "Opakovací recept" });
            tmpListItemsParms.Add(new HIItemParams("RLEKD", HIItemTypeEnum.Character, 8, 166) { ValueMustBeEntered = false, Description = "IČP lékaře" });
            tmpListItemsParms.Add(new HIItemParams("EIDE", HIItemTypeEnum.Character, 36, 174) { ValueMustBeEntered = false, Description = "Elektronický identifikátor receptu" });
            // EIDV covers offsets 210 to 245, so the record spans 246 characters.
            tmpListItemsParms.Add(new HIItemParams("EIDV", HIItemTypeEnum.Character, 36, 210) { ValueMustBeEntered = false, Description = "Elektronický identifikátor výdeje realizovaného na elektronický recept" });

            // Reached only through Create_KDavka_R10 within this code, since the method is
            // private.
            return new HIRecord(tmpListItemsParms);
        }

        /// <summary>
        /// Builds the R layout for 6.2.46 up to 6.2.48. Its fields, widths and offsets match the
        /// 6.2.48 builder exactly, ending at offset 246. It differs only in the allowed values of
        /// RPZU1 and RPZU2, which accept the full list from Z to K rather than just Z, T and space.
        /// </summary>
        private static HIRecord Create_KDavka_R10_6_2_46()
        {
            List<HIItemParams> tmpListItemsParms = new List<HIItemParams>();

            tmpListItemsParms.Add(new HIItemParams("TYP", HIItemTypeEnum.Character, 1, 0, new List<string>() { "R" }) { Description = "Recept" });

            tmpListItemsParms.Add(new HIItemParams("RPOR", HIItemTypeEnum.Numeric, 3, 1) { Description = "Pořadové číslo dokladu" });
            tmpListItemsParms.Add(new HIItemParams("RROD", HIItemTypeEnum.Character, 10, 4) { Description = "Číslo pojištěnce" });
            tmpListItemsParms.Add(new HIItemParams("RDAT", HIItemTypeEnum.Date, 8, 14) { Description = "Datum vydání léčivého přípravku" });
            tmpListItemsParms.Add(new HIItemParams("RLEK", HIItemTypeEnum.Character, 8, 22) { Description = "Identifikační číslo pracoviště(IČP)" });
            tmpListItemsParms.Add(new HIItemParams("RPRI", HIItemTypeEnum.Character, 1, 30) { AllowedValues = new List<string>() { " ", "X" }, Description = "Rodinný příslušník" });
            tmpListItemsParms.Add(new HIItemParams("RHRA", HIItemTypeEnum.Character, 1, 31) { AllowedValues = new List<string>() { " ", "A", "B", "C", "D" }, Description = "Příznak vykázání signálního výkonu 09552" });
            tmpListItemsParms.Add(new HIItemParams("RZVL", HIItemTypeEnum.Character, 1, 32) { AllowedValues = new List<string>() { " ", "X" }, Description = "Zvláštní položka" });
            tmpListItemsParms.Add(new HIItemParams("RCI1", HIItemTypeEnum.Character, 1, 33) { AllowedValues = new List<string>() { "1", "2" }, Description = "Skupina 1.vydaného léčivého přípravku" });
            tmpListItemsParms.Add(new HIItemParams("RKO1", HIItemTypeEnum.Character, 7, 34) { Description = "Kód 1.LP" });
             
            tmpListItemsParms.Add(new HIItemParams("RMN1", HIItemTypeEnum.Numeric, 6, 41) { DecimalPlaces = 2, Description = "Množství 1.LP v měrných jednotkách" });
            tmpListItemsParms.Add(new HIItemParams("RFI1", HIItemTypeEnum.Numeric, 10, 47) { DecimalPlaces = 2, Description = "Cena za množství 1.LP předkládaná k úhradě pojišťovně" });
            tmpListItemsParms.Add(new HIItemParams("RDG1", HIItemTypeEnum.Character, 5, 57) { ValueMustBeEntered = false, Description = "Hlavní diagnóza uvedená na receptu" });
            tmpListItemsParms.Add(new HIItemParams("RPDO1", HIItemTypeEnum.Character, 1, 62, new List<string>() { "R", " " }));
            // The extended code list, the same one the older builder uses from 6.2.38.
            tmpListItemsParms.Add(new HIItemParams("RPZU1", HIItemTypeEnum.Character, 1, 63, new List<string>() { "Z", "T", "D", "C", "B", "E", "F", "G", "H", "I", "J", "K", " " }));
            tmpListItemsParms.Add(new HIItemParams("RDPL1", HIItemTypeEnum.Numeric, 10, 64) { DecimalPlaces = 2, Description = "Částka doplatku započitatelného do ochranného limitu pojištěnce...za množství 1.LP" });
            tmpListItemsParms.Add(new HIItemParams("RDZP1", HIItemTypeEnum.Numeric, 10, 74) { DecimalPlaces = 2, Description = "Částka doplatku započitatelného do ochranného limitu pojištěnce...za množství 1.LP" });
            tmpListItemsParms.Add(new HIItemParams("RDOP1", HIItemTypeEnum.Character, 1, 84, new List<string>() { "D", " " }));
            tmpListItemsParms.Add(new HIItemParams("REZ1", HIItemTypeEnum.Character, 9, 85) { ValueMustBeEntered = false });
            tmpListItemsParms.Add(new HIItemParams("RCI2", HIItemTypeEnum.Character, 1, 94) { ValueMustBeEntered = false, Description = "Skupina 2.LP" });
            tmpListItemsParms.Add(new HIItemParams("RKO2", HIItemTypeEnum.Character, 7, 95) { ValueMustBeEntered = false, Description = "Kód 2.LP" });
            tmpListItemsParms.Add(new HIItemParams("RMN2", HIItemTypeEnum.Numeric, 6, 102) { DecimalPlaces = 2, ValueMustBeEntered = false, Description = "Množství 2.vydaného léčivého přípravku" });
            tmpListItemsParms.Add(new HIItemParams("RFI2", HIItemTypeEnum.Numeric, 10, 108) { DecimalPlaces = 2, ValueMustBeEntered = false, Description = "Cena za množství 2.LP předkládaná k úhradě pojišťovně" });
            tmpListItemsParms.Add(new HIItemParams("RDG2", HIItemTypeEnum.Character, 5, 118) { ValueMustBeEntered = false, Description = "Hlavní diagnóza uvedená na receptu" });
            tmpListItemsParms.Add(new HIItemParams("RPDO2", HIItemTypeEnum.Character, 1, 123, new List<string>() { "R", " " }));
            // Uses the same list as RPZU1 in this layout.
            tmpListItemsParms.Add(new HIItemParams("RPZU2", HIItemTypeEnum.Character, 1, 124, new List<string>() { "Z", "T", "D", "C", "B", "E", "F", "G", "H", "I", "J", "K", " " }));
            tmpListItemsParms.Add(new HIItemParams("RDPL2", HIItemTypeEnum.Numeric, 10, 125) { DecimalPlaces = 2, Description = "Částka doplatku započitatelného do ochranného limitu pojištěnce...za množství 2.LP" });
            tmpListItemsParms.Add(new HIItemParams("RDZP2", HIItemTypeEnum.Numeric, 10, 135) { DecimalPlaces = 2, Description = "Částka doplatku započitatelného do ochranného limitu pojištěnce...za množství 2.LP" });
            tmpListItemsParms.Add(new HIItemParams("RDOP2", HIItemTypeEnum.Character, 1, 145, new List<string>() { "D", " " }));
            tmpListItemsParms.Add(new HIItemParams("REZ2", HIItemTypeEnum.Character, 9, 146) { ValueMustBeEntered = false, Description = "Rezerva pro údaje 2.LP" });
            tmpListItemsParms.Add(new HIItemParams("RDDT", HIItemTypeEnum.Date, 8, 155) { Description = "Datum vystavení receptu" });
            tmpListItemsParms.Add(new HIItemParams("REZ3", HIItemTypeEnum.Character, 2, 163) { ValueMustBeEntered = false });
            tmpListItemsParms.Add(new HIItemParams("DTYP", HIItemTypeEnum.Character, 1, 165, new List<string>() { "R", " " }) { Description = "Opakovací recept" });
            tmpListItemsParms.Add(new HIItemParams("RLEKD", HIItemTypeEnum.Character, 8, 166) { ValueMustBeEntered = false, Description = "IČP lékaře" });
            tmpListItemsParms.Add(new HIItemParams("EIDE", HIItemTypeEnum.Character, 36, 174) { ValueMustBeEntered = false, Description = "Elektronický identifikátor receptu" });
            // As in the 6.2.48 layout, the last field ends at offset 246.
            tmpListItemsParms.Add(new HIItemParams("EIDV", HIItemTypeEnum.Character, 36, 210) { ValueMustBeEntered = false, Description = "Elektronický identifikátor výdeje realizovaného na elektronický recept" });
            
            // Reached only through Create_KDavka_R10 within this code.
            return new HIRecord(tmpListItemsParms);
        }


        #endregion


        #region F-dávka

        #region K

        /// <summary>
        /// Returns a fixed "K" record of five fields spanning 44 characters. It takes no version,
        /// so every call returns the same layout.
        /// </summary>
        public static HIRecord Create_FDavka_K()
        {
            List<HIItemParams> tmpListItemsParms = new List<HIItemParams>();

            tmpListItemsParms.Add(new HIItemParams("TYP", HIItemTypeEnum.Character, 1, 0, new List<string>() { "K" }) { Description = "Komunikační rozhraní" });
            tmpListItemsParms.Add(new HIItemParams("KKAN", HIItemTypeEnum.Character, 1, 1, new List<string>() { "F", "M" }) { Description = "Volba použitého kanálu" });
            // A numeric field that also carries an allowed-value list, so only the digits 1, 8 or
            // 9 are accepted at offset 2.
            tmpListItemsParms.Add(new HIItemParams("KZPR", HIItemTypeEnum.Numeric, 1, 2, new List<string>() { "1", "8", "9" }) { Description = "Druh zaslané zprávy" });
            // Numeric at offset 3, limited to 1 or 2.
            tmpListItemsParms.Add(new HIItemParams("KPLA", HIItemTypeEnum.Numeric, 1, 3, new List<string>() { "1", "2" }) { Description = "Platnost specifikace" });
            // KKON covers offsets 4 to 43, which makes it the last field and ends the record at
            // 44.
            tmpListItemsParms.Add(new HIItemParams("KKON", HIItemTypeEnum.Character, 40, 4) { Description = "Kontakt na příjemce" });

            return new HIRecord(tmpListItemsParms);
        }

        #endregion

        #region V

        /// <summary>
        /// Returns a fixed "V" record spanning 168 characters, with dates, counts, two money totals
        /// with two decimal places, and a trailing optional note.
        /// </summary>
        public static HIRecord Create_FDavka_V()
        {
            List<HIItemParams> tmpListItemsParms = new List<HIItemParams>();

            tmpListItemsParms.Add(new HIItemParams("TYP", HIItemTypeEnum.Character, 1, 0, new List<string>() { "V" }) { Description = "Žádost o vyúčtování" });
            // VCIS covers offsets 1 to 10, so the two eight-character dates follow at 11 and 19.
            tmpListItemsParms.Add(new HIItemParams("VCIS", HIItemTypeEnum.Numeric, 10, 1) { Description = "Jednoznačné číslo požadavku v roce" });
            tmpListItemsParms.Add(new HIItemParams("VVYST", HIItemTypeEnum.Date, 8, 11) { Description = "Datum vystavení" });
            tmpListItemsParms.Add(new HIItemParams("VSPLAT", HIItemTypeEnum.Date, 8, 19) { Description = "Datum splatnosti" });
            // Only this field in the file sets CharToFillEmptyPlace, here to '0', for its
            // two-character slot at offsets 27 and 28.
            tmpListItemsParms.Add(new HIItemParams("VMES", HIItemTypeEnum.Numeric, 2, 27) { CharToFillEmptyPlace = '0', Description = "Měsíc, za který je poskytnutá péče účtována" });
            tmpListItemsParms.Add(new HIItemParams("VROK", HIItemTypeEnum.Numeric, 4, 29) { Description = "Rok, za který je poskytnutá péče účtována" });
            // VFINC and VFINKC are 18 characters wide with two decimal places, while VFINBOD in
            // between is 16 characters wide with none. Their offsets are 33, 51 and 67.
            tmpListItemsParms.Add(new HIItemParams("VFINC", HIItemTypeEnum.Numeric, 18, 33) { DecimalPlaces = 2, Description = "Celkem Kč" });
            tmpListItemsParms.Add(new HIItemParams("VFINBOD", HIItemTypeEnum.Numeric, 16, 51) { Description = "Celkem body v příslušných dávkách" });
            tmpListItemsParms.Add(new HIItemParams("VFINKC", HIItemTypeEnum.Numeric, 18, 67) { DecimalPlaces = 2, Description = "Celkem Kč v příslušných dávkách" });
            // VPDAV covers offsets 85 to 90, followed by two two-character codes at 91 and 93.
            tmpListItemsParms.Add(new HIItemParams("VPDAV", HIItemTypeEnum.Numeric, 6, 85) { Description = "Počet dávek v žádosti" });
            tmpListItemsParms.Add(new HIItemParams("VDPOJ", HIItemTypeEnum.Character, 2, 91) { Description = "Druh pojistného vztahu" });
            tmpListItemsParms.Add(new HIItemParams("VDPECE", HIItemTypeEnum.Character, 2, 93) { Description = "Druh péče" });
            // The note covers offsets 95 to 167, so the record ends at 168. ValueMustBeEntered =
            // false makes it the only optional field in this layout.
            tmpListItemsParms.Add(new HIItemParams("VPOZ", HIItemTypeEnum.Character, 73, 95) { ValueMustBeEntered = false, Description = "Poznámka" });

            return new HIRecord(tmpListItemsParms);
        }

        #endregion

        #endregion
    }
}
