/*
 * Compares the provider and payer header fields of a locally stored invoice with the copy returned
 * by the server, and rates each difference as NoConflict, Solvable or Unsolvable. Each per-field
 * checker takes the database invoice and the server invoice, compares the values through
 * StringsAreEqual or stricter rules, and returns an error text built from resource formats, with
 * the server value on the first line and the database value on the second in most cases.
 * GetPoskytovatelIsInConflict and GetPlatceIsInConflict run their checkers in a fixed order and
 * stop at the first Unsolvable field. GetIsConflict merges those two verdicts. UpdateInvoiceHeader
 * runs the same checkers one field at a time and copies the server value wherever the verdict is
 * Solvable.
 */
using System;
using System.Text.RegularExpressions;

using ECommunication.Properties;

using ECommunication.SOLBEDEX.XML;

namespace ECommunication.SOLBEDEX {
    internal static class ConflictResolver{
        /// <summary>
        /// Unsolvable outranks Solvable, which outranks NoConflict. For example, a Solvable
        /// provider verdict with a NoConflict payer verdict gives Solvable overall. Both sides are
        /// evaluated before the verdicts are combined.
        /// </summary>
        public static Execution.ConflictTypeEnum GetIsConflict(Faktura invoiceInDatabase, Faktura invoiceFromServer){
            Execution.ConflictTypeEnum typPoskytovatele = GetPoskytovatelIsInConflict(invoiceInDatabase,invoiceFromServer);
            Execution.ConflictTypeEnum typPlatce = GetPlatceIsInConflict(invoiceInDatabase,invoiceFromServer);
            if(typPlatce==Execution.ConflictTypeEnum.Unsolvable || typPoskytovatele==Execution.ConflictTypeEnum.Unsolvable)
                return Execution.ConflictTypeEnum.Unsolvable;
            if(typPlatce==Execution.ConflictTypeEnum.Solvable || typPoskytovatele==Execution.ConflictTypeEnum.Solvable)
                return Execution.ConflictTypeEnum.Solvable;
            return Execution.ConflictTypeEnum.NoConflict;
        }
        /// <summary>
        /// Runs the seven provider checks in order and returns as soon as one is Unsolvable, so
        /// later checks are skipped. A Solvable result only sets the flag, and checking goes on.
        /// The per-field error texts are collected into a local variable and dropped, so callers
        /// who need the messages must call the individual checkers.
        /// </summary>
        public static Execution.ConflictTypeEnum GetPoskytovatelIsInConflict(Faktura invoiceInDatabase, Faktura invoiceFromServer){
            string error;
            bool yesSolvableConflict = false;
            Execution.ConflictTypeEnum typ = GetPoskytovatelICZIsInConflict(invoiceInDatabase,invoiceFromServer,out error);
            if(typ==Execution.ConflictTypeEnum.Unsolvable)
                return typ;
            else if(typ==Execution.ConflictTypeEnum.Solvable)
                yesSolvableConflict = true;
            typ = GetPoskytovatelICOIsInConflict(invoiceInDatabase,invoiceFromServer,out error);
            if(typ==Execution.ConflictTypeEnum.Unsolvable)
                return typ;
            else if(typ==Execution.ConflictTypeEnum.Solvable)
                yesSolvableConflict = true;
            typ = GetPoskytovatelJmenoIsInConflict(invoiceInDatabase,invoiceFromServer,out error);
            if(typ==Execution.ConflictTypeEnum.Unsolvable)
                return typ;
            else if(typ==Execution.ConflictTypeEnum.Solvable)
                yesSolvableConflict = true;
            typ = GetPoskytovatelZarizeniIsInConflict(invoiceInDatabase,invoiceFromServer,out error);
            if(typ==Execution.ConflictTypeEnum.Unsolvable)
                return typ;
            else if(typ==Execution.ConflictTypeEnum.Solvable)
                yesSolvableConflict = true;
            typ = GetPoskytovatelUcetIsInConflict(invoiceInDatabase,invoiceFromServer,out error);
            if(typ==Execution.ConflictTypeEnum.Unsolvable)
                return typ;
            else if(typ==Execution.ConflictTypeEnum.Solvable)
                yesSolvableConflict = true;
            typ = GetPoskytovatelSpsymIsInConflict(invoiceInDatabase,invoiceFromServer,out error);
            if(typ==Execution.ConflictTypeEnum.Unsolvable)
                return typ;
            else if(typ==Execution.ConflictTypeEnum.Solvable)
                yesSolvableConflict = true;
            typ = GetPoskytovatelEmailIsInConflict(invoiceInDatabase,invoiceFromServer,out error);
            if(typ==Execution.ConflictTypeEnum.Unsolvable)
                return typ;
            else if(typ==Execution.ConflictTypeEnum.Solvable)
                yesSolvableConflict = true;
            // Reached only when no check was Unsolvable. A single Solvable field is enough to make
            // the whole provider side Solvable.
            if(yesSolvableConflict)
                return Execution.ConflictTypeEnum.Solvable;
            return Execution.ConflictTypeEnum.NoConflict;
        }
        /// <summary>
        /// The ICZ has no tolerant path: any difference after trimming and case folding is
        /// Unsolvable, so this check never returns Solvable.
        /// </summary>
        public static Execution.ConflictTypeEnum GetPoskytovatelICZIsInConflict(Faktura invoiceInDatabase, Faktura invoiceFromServer, out string error){
            string source = invoiceFromServer.PoskytovatelICZ;
            string target = invoiceInDatabase.PoskytovatelICZ;
            if(StringsAreEqual(source,target)){
                error = string.Empty;
                return Execution.ConflictTypeEnum.NoConflict;
            }
            else{
                error = string.Format(Resources.HCP_ID_CONTRACTUAL_0,source) + "\r\n"
                      + string.Format(Resources.HCP_ID_ON_INVOICE_0, target);
                return Execution.ConflictTypeEnum.Unsolvable;
            }
        }
        /// <summary>
        /// Uses a prefix rule. If the first 8 characters match but the full values differ, the
        /// difference is Solvable. For example, server "12345678001" and database "12345678" share
        /// "12345678", so the result is Solvable. Identical values fall through to the
        /// organisational-unit check. Anything else is Unsolvable, including a value shorter than 8
        /// characters after trimming, because BeginningsAreEqual then returns false.
        /// </summary>
        public static Execution.ConflictTypeEnum GetPoskytovatelICOIsInConflict(Faktura invoiceInDatabase, Faktura invoiceFromServer, out string error){
            string source = invoiceFromServer.PoskytovatelICO;
            string target = invoiceInDatabase.PoskytovatelICO;
            if(BeginningsAreEqual(source,target,8) && !StringsAreEqual(source,target)){
                error = string.Format(Resources.HCP_ORG_ID_CONTRACTUAL_0,source) + "\r\n"
                      + string.Format(Resources.HCP_ORG_ID_ON_INVOICE_0, target);
                return Execution.ConflictTypeEnum.Solvable;
            }
            else if(StringsAreEqual(source,target)){
                // Even when the two ICO values are equal, the server invoice may list an
                // organisational unit with the same ICZ as the database invoice and an ICO that
                // shares the 8-character prefix but is not identical. That is reported as Solvable
                // with a single generic message instead of the two-line text.
                if(invoiceFromServer.OrgJednotky.FindAll(J=> StringsAreEqual(J.ICZ,invoiceInDatabase.PoskytovatelICZ)
                                                          && BeginningsAreEqual(J.ICO,invoiceInDatabase.PoskytovatelICO,8)
                                                          && !StringsAreEqual(J.ICO,invoiceInDatabase.PoskytovatelICO)
                                                          ).Count>0){
                    error = Resources.ORG_UNITS_WITH_SIMILAR_HCP_ORG_NUM_FOUND;
                    return Execution.ConflictTypeEnum.Solvable;
                }
                error = string.Empty;
                return Execution.ConflictTypeEnum.NoConflict;
            }
            else{
                // Reached when the first 8 characters differ or either value is too short to
                // compare.
                error = string.Format(Resources.HCP_ORG_ID_CONTRACTUAL_0,source) + "\r\n"
                      + string.Format(Resources.HCP_ORG_ID_ON_INVOICE_0, target);
                return Execution.ConflictTypeEnum.Unsolvable;
            }
        }
        /// <summary>
        /// A name difference is never blocking. Any mismatch is Solvable and lets
        /// UpdateInvoiceHeader overwrite the stored name.
        /// </summary>
        public static Execution.ConflictTypeEnum GetPoskytovatelJmenoIsInConflict(Faktura invoiceInDatabase, Faktura invoiceFromServer, out string error){
            string source = invoiceFromServer.PoskytovatelJmeno;
            string target = invoiceInDatabase.PoskytovatelJmeno;
            if(StringsAreEqual(source,target)){
                error = string.Empty;
                return Execution.ConflictTypeEnum.NoConflict;
            }
            else{
                error = string.Format(Resources.NAME_CONTRACTUAL_0,source) + "\r\n"
                      + string.Format(Resources.NAME_ON_INVOICE_0, target);
                return Execution.ConflictTypeEnum.Solvable;
            }
        }
        /// <summary>
        /// Same pattern as the name check: any difference in the facility field is Solvable.
        /// </summary>
        public static Execution.ConflictTypeEnum GetPoskytovatelZarizeniIsInConflict(Faktura invoiceInDatabase, Faktura invoiceFromServer, out string error){
            string source = invoiceFromServer.PoskytovatelZarizeni;
            string target = invoiceInDatabase.PoskytovatelZarizeni;
            if(StringsAreEqual(source,target)){
                error = string.Empty;
                return Execution.ConflictTypeEnum.NoConflict;
            }
            else{
                error = string.Format(Resources.HCP_CONTRACTUAL_0,source) + "\r\n"
                      + string.Format(Resources.HCP_ON_INVOICE_0, target);
                return Execution.ConflictTypeEnum.Solvable;
            }
        }
        /// <summary>
        /// Both account strings are trimmed and null becomes empty before PorovnajUcty is called.
        /// Note the argument order: the database value goes first and the server value second.
        /// </summary>
        public static Execution.ConflictTypeEnum GetPoskytovatelUcetIsInConflict(Faktura invoiceInDatabase, Faktura invoiceFromServer, out string error){
            string source = invoiceFromServer.PoskytovatelUcet==null? string.Empty : invoiceFromServer.PoskytovatelUcet.Trim();
            string target = invoiceInDatabase.PoskytovatelUcet==null? string.Empty : invoiceInDatabase.PoskytovatelUcet.Trim();
            Execution.ConflictTypeEnum typ = PorovnajUcty(target, source, out error);
            // An Unsolvable account verdict is softened to Solvable only when the database invoice
            // has both an empty TypFaktury and an empty account. UpdateInvoiceHeader can then fill
            // the account from the server.
            if(string.IsNullOrEmpty(invoiceInDatabase.TypFaktury) && string.IsNullOrEmpty(invoiceInDatabase.PoskytovatelUcet) && typ == Execution.ConflictTypeEnum.Unsolvable) {
                // faktura je vystavena klientem a neni prazdna pole kvuli ucetnimu programu pojistovny, ale protoze Bankovni ucet je povinne pole a magistrala nasi fakturu nepropusti
                return Execution.ConflictTypeEnum.Solvable;
            }
            return typ;
        }
        /// <summary>
        /// Decides how two Czech-style account numbers differ. Text that is equal after trimming
        /// and case folding is NoConflict. Otherwise both strings must parse as
        /// [prefix-]number/code, and then the prefix, the number and the bank code are compared in
        /// that order, each with its own message. For example, database "000019-0000123457/1234"
        /// against server "19-123457/1234" gives Solvable: the prefixes and numbers match once
        /// leading zeros are ignored, and the codes are equal.
        /// </summary>
        internal static Execution.ConflictTypeEnum PorovnajUcty(string cisloUctuInDB, string cisloUctuFromServer, out string error) {
            if(StringsAreEqual(cisloUctuFromServer,cisloUctuInDB)){
                error = string.Empty;
                return Execution.ConflictTypeEnum.NoConflict;
            }
            // This generic two-line message stays in place when either string fails to parse,
            // because the final Unsolvable return does not replace it.
            error = string.Format(Resources.ACCOUNT_CONTRACTUAL_0, cisloUctuFromServer) + "\r\n"
                  + string.Format(Resources.ACCOUNT_ON_INVOICE_0, cisloUctuInDB);
            string pre1, pre2;
            string ucet1, ucet2;
            string kod1, kod2;
            // The && short-circuits, so the server string is parsed only when the database string
            // parses. The out values from a failed parse are never read.
            if(BankovyUcetParse(cisloUctuInDB,out pre1,out ucet1,out kod1)
                && BankovyUcetParse(cisloUctuFromServer,out pre2,out ucet2,out kod2)){
                // testovani na predcisli a cisla uctu
                if(ConflictResolver.PredcisliaSaZhoduju(pre1,pre2) == Execution.ConflictTypeEnum.Unsolvable){
                    error = string.Format(Resources.ACCOUNT_PREFIX_CONTRACTUAL_0, cisloUctuFromServer) + "\r\n"
                          + string.Format(Resources.ACCOUNT_ON_INVOICE_0, cisloUctuInDB);
                    return Execution.ConflictTypeEnum.Unsolvable;
                }
                if(ConflictResolver.CislaUctovSaZhoduju(ucet1,ucet2) == Execution.ConflictTypeEnum.Unsolvable){
                    error = string.Format(Resources.ACCOUNT_CONTRACTUAL_0, cisloUctuFromServer) + "\r\n"
                          + string.Format(Resources.ACCOUNT_ON_INVOICE_0, cisloUctuInDB);
                    return Execution.ConflictTypeEnum.Unsolvable;
                }
                // The bank code gets no zero-trimming leniency: any difference is Unsolvable. If
                // the prefix, number and code all pass this point, the texts differed only in
                // padding, so the result is Solvable.
                if(!StringsAreEqual(kod1,kod2)){
                    error = string.Format(Resources.BANK_CODE_CONTRACTUAL_0, cisloUctuFromServer) + "\r\n"
                          + string.Format(Resources.ACCOUNT_ON_INVOICE_0, cisloUctuInDB);
                    return Execution.ConflictTypeEnum.Unsolvable;
                }
                else
                    return Execution.ConflictTypeEnum.Solvable;
            }
            // Either value did not match the account pattern, for example a missing "/code" part
            // or letters in the number. This is treated as a blocking conflict.
            return Execution.ConflictTypeEnum.Unsolvable;
        }
        /// <summary>
        /// The first argument is the database prefix and the second the server prefix. Values equal
        /// as text are NoConflict. Leading-zero variants are Solvable, for example "000019" against
        /// "19". Empty, "0" and "000000" count as the same absent prefix, so "" against "0" is
        /// Solvable.
        /// </summary>
        internal static Execution.ConflictTypeEnum PredcisliaSaZhoduju(string predcislie1, string predcislie2){
            if(StringsAreEqual(predcislie1,predcislie2))
                return Execution.ConflictTypeEnum.NoConflict;

            if(string.IsNullOrEmpty(predcislie1) || predcislie1=="0" || predcislie1=="000000") {
                if(string.IsNullOrEmpty(predcislie2) || predcislie2=="0" || predcislie2=="000000") {
                    return Execution.ConflictTypeEnum.Solvable;
                }
            }
            // The null guards matter because the empty-prefix branch above only returns when both
            // sides are "absent". A null on one side with a real prefix on the other must reach
            // Unsolvable without calling TrimStart.
            if(predcislie1 != null && predcislie2 != null && predcislie1.TrimStart('0') == predcislie2.TrimStart('0'))
                return Execution.ConflictTypeEnum.Solvable;
            return Execution.ConflictTypeEnum.Unsolvable;
        }
        /// <summary>
        /// Number parts compare with leading zeros and spaces ignored, for example "0000123457"
        /// against "123457" is Solvable. Null is treated as empty here, and two all-zero numbers
        /// both reduce to "" and so match.
        /// </summary>
        internal static Execution.ConflictTypeEnum CislaUctovSaZhoduju(string cislo1, string cislo2){
            if(StringsAreEqual(cislo1,cislo2))
                return Execution.ConflictTypeEnum.NoConflict;
            if((cislo1??string.Empty).TrimStart('0',' ') == (cislo2??string.Empty).TrimStart('0',' '))
                return Execution.ConflictTypeEnum.Solvable;
            return Execution.ConflictTypeEnum.Unsolvable;
        }
        /// <summary>
        /// Splits an account into an optional prefix of 1–6 digits followed by "-", a number of
        /// 1–10 digits and a 4-digit bank code after "/". The whole string must match, with no
        /// spaces. For example, "19-123457/1234" gives "19", "123457" and "1234". Without a prefix,
        /// the Predcislie group did not take part in the match, so the prefix comes back empty. On
        /// failure all three outputs are empty.
        /// </summary>
        internal static bool BankovyUcetParse(string cisloUctu, out string predcislie, out string cislo, out string kodBanky){
            string input = cisloUctu??string.Empty;
			Match match = Regex.Match(input, @"^((?<Predcislie>\d{1,6})\-)?(?<Cislo>\d{1,10})\/(?<Kod>\d{4})$");
			if (match.Success) {
				predcislie = match.Result("${Predcislie}");
				cislo = match.Result("${Cislo}");
				kodBanky = match.Result("${Kod}");
				return true;
			} else {
				predcislie = string.Empty;
				cislo = string.Empty;
				kodBanky = string.Empty;
				return false;
			}
        }

        /// <summary>
        /// A specific-symbol difference is normally Unsolvable. The same client-issued-invoice
        /// exception as for the account applies: an empty TypFaktury and an empty stored symbol
        /// make it Solvable.
        /// </summary>
        public static Execution.ConflictTypeEnum GetPoskytovatelSpsymIsInConflict(Faktura invoiceInDatabase, Faktura invoiceFromServer, out string error){
            string source = invoiceFromServer.PoskytovatelSpsym;
            string target = invoiceInDatabase.PoskytovatelSpsym;
            if(StringsAreEqual(source,target)){
                error = string.Empty;
                return Execution.ConflictTypeEnum.NoConflict;
            }
            else{
                error = string.Format(Resources.SPECIFIC_SYMBOL_CONTRACTUAL_0,source) + "\r\n"
                      + string.Format(Resources.SPECIFIC_SYMBOL_ON_INVOICE_0, target);
                if(string.IsNullOrEmpty(invoiceInDatabase.TypFaktury) && string.IsNullOrEmpty(invoiceInDatabase.PoskytovatelSpsym)) {
                    // faktura je vystavena klientem a neni prazdna pole kvuli ucetnimu programu pojistovny, ale protoze Bankovni ucet je povinne pole a magistrala nasi fakturu nepropusti
                    return Execution.ConflictTypeEnum.Solvable;
                }
                return Execution.ConflictTypeEnum.Unsolvable;
            }
        }
        /// <summary>
        /// An email difference is always Solvable.
        /// </summary>
        public static Execution.ConflictTypeEnum GetPoskytovatelEmailIsInConflict(Faktura invoiceInDatabase, Faktura invoiceFromServer, out string error){
            string source = invoiceFromServer.PoskytovatelEmail;
            string target = invoiceInDatabase.PoskytovatelEmail;
            if(StringsAreEqual(source,target)){
                error = string.Empty;
                return Execution.ConflictTypeEnum.NoConflict;
            }
            else{
                error = string.Format(Resources.EMAIL_CONTRACTUAL_0,source) + "\r\n"
                      + string.Format(Resources.EMAIL_ON_INVOICE_0, target);
                return Execution.ConflictTypeEnum.Solvable;
            }
        }
        /// <summary>
        /// Runs the five payer checks in order, with the same short-circuit on Unsolvable and the
        /// same Solvable flag as the provider aggregator.
        /// </summary>
        public static Execution.ConflictTypeEnum GetPlatceIsInConflict(Faktura invoiceInDatabase, Faktura invoiceFromServer){
            string error;
            bool yesSolvableConflict = false;
            Execution.ConflictTypeEnum typ = GetPlatceKodIsInConflict(invoiceInDatabase,invoiceFromServer,out error);
            if(typ==Execution.ConflictTypeEnum.Unsolvable)
                return typ;
            else if(typ==Execution.ConflictTypeEnum.Solvable)
                yesSolvableConflict = true;
            typ = GetPlatceJmenoIsInConflict(invoiceInDatabase,invoiceFromServer,out error);
            if(typ==Execution.ConflictTypeEnum.Unsolvable)
                return typ;
            else if(typ==Execution.ConflictTypeEnum.Solvable)
                yesSolvableConflict = true;
            typ = GetPlatceUliceIsInConflict(invoiceInDatabase,invoiceFromServer,out error);
            if(typ==Execution.ConflictTypeEnum.Unsolvable)
                return typ;
            else if(typ==Execution.ConflictTypeEnum.Solvable)
                yesSolvableConflict = true;
            typ = GetPlatceMestoIsInConflict(invoiceInDatabase,invoiceFromServer,out error);
            if(typ==Execution.ConflictTypeEnum.Unsolvable)
                return typ;
            else if(typ==Execution.ConflictTypeEnum.Solvable)
                yesSolvableConflict = true;
            typ = GetPlatcePscIsInConflict(invoiceInDatabase,invoiceFromServer,out error);
            if(typ==Execution.ConflictTypeEnum.Unsolvable)
                return typ;
            else if(typ==Execution.ConflictTypeEnum.Solvable)
                yesSolvableConflict = true;
            if(yesSolvableConflict)
                return Execution.ConflictTypeEnum.Solvable;
            return Execution.ConflictTypeEnum.NoConflict;
        }
        /// <summary>
        /// The payer code is the only payer field that can block: any difference is Unsolvable.
        /// </summary>
        public static Execution.ConflictTypeEnum GetPlatceKodIsInConflict(Faktura invoiceInDatabase, Faktura invoiceFromServer, out string error){
            string source = invoiceFromServer.PlatceKod;
            string target = invoiceInDatabase.PlatceKod;
            if(StringsAreEqual(source,target)){
                error = string.Empty;
                return Execution.ConflictTypeEnum.NoConflict;
            }
            else{
                error = string.Format(Resources.HIC_CODE_CONTRACTUAL_0, source) + "\r\n"
                      + string.Format(Resources.HIC_CODE_ON_INVOICE_0, target);
                return Execution.ConflictTypeEnum.Unsolvable;
            }
        }
        /// <summary>
        /// Uses the same NAME_* resource formats as the provider name check, so the texts do not
        /// say which party the name belongs to.
        /// </summary>
        public static Execution.ConflictTypeEnum GetPlatceJmenoIsInConflict(Faktura invoiceInDatabase, Faktura invoiceFromServer, out string error){
            string source = invoiceFromServer.PlatceJmeno;
            string target = invoiceInDatabase.PlatceJmeno;
            if(StringsAreEqual(source,target)){
                error = string.Empty;
                return Execution.ConflictTypeEnum.NoConflict;
            }
            else{
                error = string.Format(Resources.NAME_CONTRACTUAL_0,source) + "\r\n"
                      + string.Format(Resources.NAME_ON_INVOICE_0, target);
                return Execution.ConflictTypeEnum.Solvable;
            }
        }
        /// <summary>
        /// Street and city differences below are both Solvable on any mismatch.
        /// </summary>
        public static Execution.ConflictTypeEnum GetPlatceUliceIsInConflict(Faktura invoiceInDatabase, Faktura invoiceFromServer, out string error){
            string source = invoiceFromServer.PlatceAdresaUlice;
            string target = invoiceInDatabase.PlatceAdresaUlice;
            if(StringsAreEqual(source,target)){
                error = string.Empty;
                return Execution.ConflictTypeEnum.NoConflict;
            }
            else{
                error = string.Format(Resources.STREET_CONTRACTUAL_0,source) + "\r\n"
                      + string.Format(Resources.STREET_ON_INVOICE_0, target);
                return Execution.ConflictTypeEnum.Solvable;
            }
        }
        public static Execution.ConflictTypeEnum GetPlatceMestoIsInConflict(Faktura invoiceInDatabase, Faktura invoiceFromServer, out string error){
            string source = invoiceFromServer.PlatceAdresaMesto;
            string target = invoiceInDatabase.PlatceAdresaMesto;
            if(StringsAreEqual(source,target)){
                error = string.Empty;
                return Execution.ConflictTypeEnum.NoConflict;
            }
            else{
                error = string.Format(Resources.CITY_CONTRACTUAL_0,source) + "\r\n"
                      + string.Format(Resources.CITY_ON_INVOICE_0, target);
                return Execution.ConflictTypeEnum.Solvable;
            }
        }
        /// <summary>
        /// Removes only ordinary space characters from both values before comparing, so "110 00"
        /// and "11000" are NoConflict. Any other difference is Solvable. The error text shows the
        /// values with the spaces removed.
        /// </summary>
        public static Execution.ConflictTypeEnum GetPlatcePscIsInConflict(Faktura invoiceInDatabase, Faktura invoiceFromServer, out string error){
            string source = invoiceFromServer.PlatceAdresaPsc;
            if(source!=null)
                source = source.Replace(" ","");
            string target = invoiceInDatabase.PlatceAdresaPsc;
            if(target!=null)
                target = target.Replace(" ","");
            if(StringsAreEqual(source,target)){
                error = string.Empty;
                return Execution.ConflictTypeEnum.NoConflict;
            }
            else{
                error = string.Format(Resources.ZIP_CODE_CONTRACTUAL_0,source) + "\r\n"
                      + string.Format(Resources.ZIP_CODE_ON_INVOICE_0, target);
                return Execution.ConflictTypeEnum.Solvable;
            }
        }

        /// <summary>
        /// Every equality test in this class goes through here. Null counts as empty, surrounding
        /// whitespace is ignored, and letter case is ignored using the current culture. So null, ""
        /// and "  " are all equal.
        /// </summary>
        private static bool StringsAreEqual(string s1, string s2) {
            s1 = s1 == null ? string.Empty : s1.Trim();
            s2 = s2 == null ? string.Empty : s2.Trim();
            return string.Equals(s1, s2, StringComparison.CurrentCultureIgnoreCase);
        }
        /// <summary>
        /// Returns false when either trimmed value is shorter than length, rather than comparing a
        /// shorter prefix.
        /// </summary>
        private static bool BeginningsAreEqual(string s1, string s2, int length) {
            s1 = s1 == null ? string.Empty : s1.Trim();
            s2 = s2 == null ? string.Empty : s2.Trim();
            if(s1.Length < length || s2.Length < length) {
                return false;
            }
            return string.Equals(s1.Substring(0, length), s2.Substring(0, length), StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// The argument order is the reverse of the checkers, which take the database invoice
        /// first. Each field is checked and, if Solvable, overwritten from the server before the
        /// next field is checked. An Unsolvable field throws after the earlier fields have already
        /// been changed, so targetInDatabase can be left partly updated.
        /// </summary>
        public static void UpdateInvoiceHeader(Faktura sourceFromServer, Faktura targetInDatabase){
            if(sourceFromServer==null)
                throw new ArgumentNullException("source");
            if(targetInDatabase==null)
                throw new ArgumentNullException("target");
            // update HCP ID
            string error = string.Empty;
            // The error text is not used here. Only the verdict decides whether the field is
            // copied or the method throws.
            Execution.ConflictTypeEnum typ = GetPoskytovatelICZIsInConflict(targetInDatabase,sourceFromServer,out error);
            if(typ==Execution.ConflictTypeEnum.Unsolvable)
                throw new Exception("ICZ conflict is unresolvable.");
            else if(typ==Execution.ConflictTypeEnum.Solvable)
                targetInDatabase.PoskytovatelICZ = sourceFromServer.PoskytovatelICZ;
            // update HCP Org ID
            typ = GetPoskytovatelICOIsInConflict(targetInDatabase,sourceFromServer,out error);
            if(typ==Execution.ConflictTypeEnum.Unsolvable)
                throw new Exception("ICO conflict is unresolvable.");
            else if(typ==Execution.ConflictTypeEnum.Solvable)
                targetInDatabase.PoskytovatelICO = sourceFromServer.PoskytovatelICO;
            // update HCP name
            typ = GetPoskytovatelJmenoIsInConflict(targetInDatabase,sourceFromServer,out error);
            if(typ==Execution.ConflictTypeEnum.Unsolvable)
                throw new Exception("PoskytovatelJmeno conflict is unresolvable.");
            else if(typ==Execution.ConflictTypeEnum.Solvable)
                targetInDatabase.PoskytovatelJmeno = sourceFromServer.PoskytovatelJmeno;
            // update Place of care
            typ = GetPoskytovatelZarizeniIsInConflict(targetInDatabase,sourceFromServer,out error);
            if(typ==Execution.ConflictTypeEnum.Unsolvable)
                throw new Exception("PoskytovatelZarizeni conflict is unresolvable.");
            else if(typ==Execution.ConflictTypeEnum.Solvable)
                targetInDatabase.PoskytovatelZarizeni = sourceFromServer.PoskytovatelZarizeni;
            // update Provider's account
            typ = GetPoskytovatelUcetIsInConflict(targetInDatabase,sourceFromServer,out error);
            // The untrimmed server account is copied, not the trimmed form used for the
            // comparison. This also applies when the empty-account exception turned an Unsolvable
            // verdict into Solvable.
            if(typ==Execution.ConflictTypeEnum.Unsolvable)
                throw new Exception("PoskytovatelUcet conflict is unresolvable.");
            else if(typ==Execution.ConflictTypeEnum.Solvable)
                targetInDatabase.PoskytovatelUcet = sourceFromServer.PoskytovatelUcet;
            // update Provider's specific symbol
            typ = GetPoskytovatelSpsymIsInConflict(targetInDatabase,sourceFromServer,out error);
            if(typ==Execution.ConflictTypeEnum.Unsolvable)
                throw new Exception("PoskytovatelSpsym conflict is unresolvable.");
            else if(typ==Execution.ConflictTypeEnum.Solvable)
                targetInDatabase.PoskytovatelSpsym = sourceFromServer.PoskytovatelSpsym;
            // update Provider's email
            typ = GetPoskytovatelEmailIsInConflict(targetInDatabase,sourceFromServer,out error);
            if(typ==Execution.ConflictTypeEnum.Unsolvable)
                throw new Exception("PoskytovatelEmail conflict is unresolvable.");
            else if(typ==Execution.ConflictTypeEnum.Solvable)
                targetInDatabase.PoskytovatelEmail = sourceFromServer.PoskytovatelEmail;
            // update Payer's Hic
            typ = GetPlatceKodIsInConflict(targetInDatabase,sourceFromServer,out error);
            if(typ==Execution.ConflictTypeEnum.Unsolvable)
                throw new Exception("PlatceKod conflict is unresolvable.");
            else if(typ==Execution.ConflictTypeEnum.Solvable)
                targetInDatabase.PlatceKod = sourceFromServer.PlatceKod;
            // update Payer's name
            typ = GetPlatceJmenoIsInConflict(targetInDatabase,sourceFromServer,out error);
            if(typ==Execution.ConflictTypeEnum.Unsolvable)
                throw new Exception("PlatceJmeno conflict is unresolvable.");
            else if(typ==Execution.ConflictTypeEnum.Solvable)
                targetInDatabase.PlatceJmeno = sourceFromServer.PlatceJmeno;
            // update Payer's address street
            typ = GetPlatceUliceIsInConflict(targetInDatabase,sourceFromServer,out error);
            if(typ==Execution.ConflictTypeEnum.Unsolvable)
                throw new Exception("PlatceAdresaUlice conflict is unresolvable.");
            else if(typ==Execution.ConflictTypeEnum.Solvable)
                targetInDatabase.PlatceAdresaUlice = sourceFromServer.PlatceAdresaUlice;
            // update Payer's address city
            typ = GetPlatceMestoIsInConflict(targetInDatabase,sourceFromServer,out error);
            if(typ==Execution.ConflictTypeEnum.Unsolvable)
                throw new Exception("PlatceAdresaMesto conflict is unresolvable.");
            else if(typ==Execution.ConflictTypeEnum.Solvable)
                targetInDatabase.PlatceAdresaMesto = sourceFromServer.PlatceAdresaMesto;
            // update Payer's address ZIP code
            typ = GetPlatcePscIsInConflict(targetInDatabase,sourceFromServer,out error);
            // Only the server ZIP code is copied here, with its original spacing, even though the
            // comparison ignored spaces.
            if(typ==Execution.ConflictTypeEnum.Unsolvable)
                throw new Exception("PlatceAdresaPsc conflict is unresolvable.");
            else if(typ==Execution.ConflictTypeEnum.Solvable)
                targetInDatabase.PlatceAdresaPsc = sourceFromServer.PlatceAdresaPsc;
        }
    }
}
