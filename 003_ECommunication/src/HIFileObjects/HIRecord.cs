/*
 * Defines fixed-width record layouts for HI files and maps a file type plus a one-letter record
 * code to a layout. GetRecordType turns the file type and the code read for a line into an
 * HIRecordTypeEnum. Create then turns that enum, with the drVersion given, into a new HIRecord by
 * calling a per-type builder. Each builder fills a list of HIItemParams, each with a name, item
 * type, length, start offset and sometimes a list of allowed values, and passes it to the private
 * list constructor, which sets Order to 0 and then calls CreateItems. Builders that read
 * drVersion, such as Z21 and V21 here, compare it against version thresholds to add, drop or
 * resize fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ECommunication.HIFileObjects
{
    /// <summary>
    /// Root record of HI file
    /// </summary>
    public partial class HIRecord
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        private HIRecord()
        {
            // Order starts at 0 for a record built by either constructor, because the list
            // constructor chains to this one first.
            Order = 0;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        private HIRecord(List<HIItemParams> hiParams): this()
        {
            // Chained through this(), so Order is already 0 when CreateItems receives the
            // builder's field list.
            CreateItems(hiParams);
        }

        #endregion

        #region Static method implementation

        /// <summary>
        /// Test create
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static HIRecord Test_CreateInstance()
        {
            // Uses the parameterless constructor, so the record has Order 0 and CreateItems never
            // runs. EditorBrowsableState.Never hides it from IntelliSense, but it stays callable
            // from inside the assembly.
            return new HIRecord();
        }

        /// <summary>
        /// Create record
        /// </summary>
        /// <param name="recordType"></param>
        /// <returns></returns>
        public static HIRecord Create(HIRecordTypeEnum recordType,Version drVersion)
        {
            // Dispatches on recordType to the matching builder, and only builders whose signature
            // takes drVersion receive it. Several enum values share one builder: KDavka_G,
            // KDavka_G06, KDavka_G01 and KDavka_G02 all yield the Create_KDavka_G layout. The
            // suffixed values therefore differ only in which file type produced them through
            // GetRecordType.
            switch (recordType)
            {
                case HIRecordTypeEnum.KDavka_D: return Create_KDavka_D(); //D
                case HIRecordTypeEnum.KDavka_A: return Create_KDavka_A(); //A
                case HIRecordTypeEnum.KDavka_Z: return Create_KDavka_Z(); //Z
                case HIRecordTypeEnum.KDavka_Va: return Create_KDavka_Va(drVersion); //V
                case HIRecordTypeEnum.KDavka_Vas: return Create_KDavka_Vas(drVersion); //V
                case HIRecordTypeEnum.KDavka_Vh: return Create_KDavka_Vh(drVersion); //V
                case HIRecordTypeEnum.KDavka_Vhs: return Create_KDavka_Vhs(drVersion); //V
                case HIRecordTypeEnum.KDavka_Vp: return Create_KDavka_Vp(); //V
                case HIRecordTypeEnum.KDavka_Ve: return Create_KDavka_Ve(); //V
                case HIRecordTypeEnum.KDavka_Vt: return Create_KDavka_Vt(); //V
                case HIRecordTypeEnum.KDavka_Vj: return Create_KDavka_Vj(drVersion); //V
                case HIRecordTypeEnum.KDavka_Vw: return Create_KDavka_Vw(drVersion); //V
                case HIRecordTypeEnum.KDavka_Lw: return Create_KDavka_Lw(); //L
                case HIRecordTypeEnum.KDavka_Ls: return Create_KDavka_Ls(); //L
                case HIRecordTypeEnum.KDavka_Lz: return Create_KDavka_Lz(drVersion); //L
                case HIRecordTypeEnum.KDavka_Le: return Create_KDavka_Le(drVersion); //L
                case HIRecordTypeEnum.KDavka_Lh: return Create_KDavka_Lh(drVersion); //L
                case HIRecordTypeEnum.KDavka_G:
                case HIRecordTypeEnum.KDavka_G06:
                case HIRecordTypeEnum.KDavka_G01:
                case HIRecordTypeEnum.KDavka_G02: return Create_KDavka_G(); //G
                case HIRecordTypeEnum.KDavka_J02: return Create_KDavka_J02(); //J
                case HIRecordTypeEnum.KDavka_N:
                case HIRecordTypeEnum.KDavka_N06:
                case HIRecordTypeEnum.KDavka_N01:
                case HIRecordTypeEnum.KDavka_N02: return Create_KDavka_N(); //N
                case HIRecordTypeEnum.KDavka_K06: return Create_KDavka_K06(drVersion); //K
                case HIRecordTypeEnum.KDavka_I06:
                case HIRecordTypeEnum.KDavka_I01:
                case HIRecordTypeEnum.KDavka_I02: return Create_KDavka_I06(); //I
                case HIRecordTypeEnum.KDavka_Np: return Create_KDavka_Np(); //N
                case HIRecordTypeEnum.KDavka_E: return Create_KDavka_E(); //E
                case HIRecordTypeEnum.FDavka_F: return Create_FDavka_F(); //F
                case HIRecordTypeEnum.FDavka_V: return Create_FDavka_V(); //V
                case HIRecordTypeEnum.FDavka_Z: return Create_FDavka_Z(); //Z
                case HIRecordTypeEnum.FDavka_D: return Create_FDavka_D(); //D
                case HIRecordTypeEnum.FDavka_K: return Create_FDavka_K(); //K
                case HIRecordTypeEnum.KDavka_H80: return Create_KDavka_H80(); //H
                case HIRecordTypeEnum.KDavka_I: return Create_KDavka_I(); //I
                case HIRecordTypeEnum.KDavka_P: return Create_KDavka_P(); //P
                case HIRecordTypeEnum.KDavka_T: return Create_KDavka_T(drVersion); //T
                case HIRecordTypeEnum.KDavka_B: return Create_KDavka_B(drVersion); //B
                case HIRecordTypeEnum.KDavka_M: return Create_KDavka_M(drVersion); //M
                case HIRecordTypeEnum.KDavka_Mf: return Create_KDavka_Mf(drVersion); //M
                case HIRecordTypeEnum.KDavka_F: return Create_KDavka_F(drVersion); //F
                // KDavka_J, which GetRecordType returns for "J" in KDavka36, is built by
                // Create_KDavka_J36, while KDavka_J02 from KDavka99 has its own builder.
                case HIRecordTypeEnum.KDavka_J: return Create_KDavka_J36(); //J
                case HIRecordTypeEnum.KDavka_W: return Create_KDavka_W(drVersion); //W
                case HIRecordTypeEnum.KDavka_K: return Create_KDavka_K(); //K
                case HIRecordTypeEnum.KDavka_H: return Create_KDavka_H(); //H
                case HIRecordTypeEnum.KDavka_O: return Create_KDavka_O(drVersion); //O
                case HIRecordTypeEnum.KDavka_L16: return Create_KDavka_L16(drVersion); //L
                case HIRecordTypeEnum.KDavka_U16: return Create_KDavka_U16(drVersion); //U
                case HIRecordTypeEnum.KDavka_S16: return Create_KDavka_S16(drVersion); //S
                case HIRecordTypeEnum.KDavka_L23: return Create_KDavka_L23(drVersion);//L
                case HIRecordTypeEnum.KDavka_U23: return Create_KDavka_U23(drVersion); //U
                case HIRecordTypeEnum.KDavka_S23: return Create_KDavka_S23(drVersion);//S
                case HIRecordTypeEnum.KDavka_Z21: return Create_KDavka_Z21(drVersion);//Z
                case HIRecordTypeEnum.KDavka_S21: return Create_KDavka_S21(drVersion);//S
                case HIRecordTypeEnum.KDavka_X21: return Create_KDavka_X21(drVersion);//X
                case HIRecordTypeEnum.KDavka_G21: return Create_KDavka_G21(drVersion);//G
                case HIRecordTypeEnum.KDavka_V21: return Create_KDavka_V21(drVersion);//V
                case HIRecordTypeEnum.KDavka_R21: return Create_KDavka_R21(drVersion);//R
                case HIRecordTypeEnum.KDavka_R10: return Create_KDavka_R10(drVersion);//R
                // Any enum value without a case, including values GetRecordType never returns,
                // ends here with NotImplementedException carrying the value's name.
                default:
                    throw new NotImplementedException(String.Format("Non supported recordType='{0}'", recordType.ToString()));
            }
        }

        /// <summary>
        /// Get record type
        /// </summary>
        /// <param name="davkaType"></param>
        /// <param name="recordType"></param>
        /// <returns></returns>
        internal static HIRecordTypeEnum GetRecordType(HIFileTypeEnum davkaType, string recordType)
        {

            // Checks the file type first, then matches the record code as an exact, case-sensitive
            // string, so "d", "D " or a null code fall to the default branch and throw. The same
            // letter maps differently per file type: "V" becomes KDavka_Vp in KDavka05, KDavka_Vt
            // in KDavka34 and KDavka_Vh in KDavka99, and Create sends each of these to a different
            // builder.
            if (davkaType == HIFileTypeEnum.KDavka05)
            {
                switch (recordType)
                {
                    // Code "D" maps to the shared KDavka_D type in every K file type handled here;
                    // only FDavka maps "D" to its own FDavka_D.
                    case "D": return HIRecordTypeEnum.KDavka_D;
                    case "P": return HIRecordTypeEnum.KDavka_P;
                    case "V": return HIRecordTypeEnum.KDavka_Vp;
                    case "N": return HIRecordTypeEnum.KDavka_Np;
                    default:
                        throw new NotImplementedException(String.Format("Invalid recordtype='{0}' for davka type '{1}'", recordType, davkaType));
                }
            }

            // Each file-type block returns from every case or throws, so control reaches the next
            // check only when davkaType differs, and the order of the blocks has no effect on the
            // result.
            if (davkaType == HIFileTypeEnum.KDavka10)
            {
                switch (recordType)
                {
                    case "D": return HIRecordTypeEnum.KDavka_D;
                    // R10 and R21 share code "R" and are told apart only by file type: KDavka10
                    // gives KDavka_R10 and KDavka21 gives KDavka_R21.
                    case "R": return HIRecordTypeEnum.KDavka_R10;
                    default:
                        throw new NotImplementedException(String.Format("Invalid recordtype='{0}' for davka type '{1}'", recordType, davkaType));
                }
            }

            if (davkaType == HIFileTypeEnum.KDavka12)
            {
                switch (recordType)
                {
                    case "D": return HIRecordTypeEnum.KDavka_D;
                    case "B": return HIRecordTypeEnum.KDavka_B;
                    case "M": return HIRecordTypeEnum.KDavka_M;
                    default:
                        throw new NotImplementedException(String.Format("Invalid recordtype='{0}' for davka type '{1}'", recordType, davkaType));
                }
            }

            if (davkaType == HIFileTypeEnum.KDavka13)
            {
                switch (recordType)
                {
                    case "D": return HIRecordTypeEnum.KDavka_D;
                    case "O": return HIRecordTypeEnum.KDavka_O;
                    default:
                        throw new NotImplementedException(String.Format("Invalid recordtype='{0}' for davka type '{1}'", recordType, davkaType));
                }
            }

            if (davkaType == HIFileTypeEnum.KDavka14)
            {
                switch (recordType)
                {
                    case "D": return HIRecordTypeEnum.KDavka_D;
                    case "F": return HIRecordTypeEnum.KDavka_F;
                    // Code "M" means KDavka_Mf here but KDavka_M under KDavka12, so the two file
                    // types build their M lines with different builders, Create_KDavka_Mf and
                    // Create_KDavka_M.
                    case "M": return HIRecordTypeEnum.KDavka_Mf;
                    default:
                        throw new NotImplementedException(String.Format("Invalid recordtype='{0}' for davka type '{1}'", recordType, davkaType));
                }
            }

            if (davkaType == HIFileTypeEnum.KDavka16)
            {
                switch (recordType)
                {
                    case "D": return HIRecordTypeEnum.KDavka_D;
                    case "L": return HIRecordTypeEnum.KDavka_L16;
                    case "U": return HIRecordTypeEnum.KDavka_U16;
                    case "S": return HIRecordTypeEnum.KDavka_S16;
                    default:
                        throw new NotImplementedException(String.Format("Invalid recordtype='{0}' for davka type '{1}'", recordType, davkaType));
                }
            }

            // KDavka21 is the only file type whose codes lead to Z21, S21, X21, G21, V21 and R21,
            // the builders defined further down.
            if (davkaType == HIFileTypeEnum.KDavka21)
            {
                switch (recordType)
                {
                    case "D": return HIRecordTypeEnum.KDavka_D;
                    case "Z": return HIRecordTypeEnum.KDavka_Z21;
                    case "S": return HIRecordTypeEnum.KDavka_S21;
                    case "X": return HIRecordTypeEnum.KDavka_X21;
                    case "G": return HIRecordTypeEnum.KDavka_G21;
                    case "V": return HIRecordTypeEnum.KDavka_V21;
                    case "R": return HIRecordTypeEnum.KDavka_R21;
                    default:
                        throw new NotImplementedException(String.Format("Invalid recordtype='{0}' for davka type '{1}'", recordType, davkaType));
                }
            }

            if (davkaType == HIFileTypeEnum.KDavka23)
            {
                switch (recordType)
                {
                    case "D": return HIRecordTypeEnum.KDavka_D;
                    case "L": return HIRecordTypeEnum.KDavka_L23;
                    case "U": return HIRecordTypeEnum.KDavka_U23;
                    case "S": return HIRecordTypeEnum.KDavka_S23;
                    default:
                        throw new NotImplementedException(String.Format("Invalid recordtype='{0}' for davka type '{1}'", recordType, davkaType));
                }
            }

            if (davkaType == HIFileTypeEnum.KDavka34)
            {
                switch (recordType)
                {
                    case "D": return HIRecordTypeEnum.KDavka_D;
                    case "T": return HIRecordTypeEnum.KDavka_T;
                    case "V": return HIRecordTypeEnum.KDavka_Vt;
                    case "G": return HIRecordTypeEnum.KDavka_G;
                    case "N": return HIRecordTypeEnum.KDavka_N;
                    default:
                        throw new NotImplementedException(String.Format("Invalid recordtype='{0}' for davka type '{1}'", recordType, davkaType));
                }
            }

            if (davkaType == HIFileTypeEnum.KDavka36)
            {
                switch (recordType)
                {
                    case "D": return HIRecordTypeEnum.KDavka_D;
                    case "J": return HIRecordTypeEnum.KDavka_J;
                    case "V": return HIRecordTypeEnum.KDavka_Vj;
                    default:
                        throw new NotImplementedException(String.Format("Invalid recordtype='{0}' for davka type '{1}'", recordType, davkaType));
                }
            }

            if (davkaType == HIFileTypeEnum.KDavka37)
            {
                switch (recordType)
                {
                    case "D": return HIRecordTypeEnum.KDavka_D;
                    case "W": return HIRecordTypeEnum.KDavka_W;
                    case "V": return HIRecordTypeEnum.KDavka_Vw;
                    case "L": return HIRecordTypeEnum.KDavka_Lw;
                    case "G": return HIRecordTypeEnum.KDavka_G;
                    case "N": return HIRecordTypeEnum.KDavka_N;
                    default:
                        throw new NotImplementedException(String.Format("Invalid recordtype='{0}' for davka type '{1}'", recordType, davkaType));
                }
            }

            if (davkaType == HIFileTypeEnum.KDavka80)
            {
                switch (recordType)
                {
                    case "D": return HIRecordTypeEnum.KDavka_D;
                    case "H": return HIRecordTypeEnum.KDavka_H80;
                    case "I": return HIRecordTypeEnum.KDavka_I;
                    default:
                        throw new NotImplementedException(String.Format("Invalid recordtype='{0}' for davka type '{1}'", recordType, davkaType));
                }
            }

            if (davkaType == HIFileTypeEnum.KDavka81)
            {
                switch (recordType)
                {
                    case "D": return HIRecordTypeEnum.KDavka_D;
                    case "A": return HIRecordTypeEnum.KDavka_A;
                    case "Z": return HIRecordTypeEnum.KDavka_Z;
                    // Under KDavka81, "V" gives KDavka_Vas, which Create builds with drVersion,
                    // whereas KDavka05's "V" gives KDavka_Vp, whose builder takes no version.
                    case "V": return HIRecordTypeEnum.KDavka_Vas;
                    case "L": return HIRecordTypeEnum.KDavka_Ls;
                    case "G": return HIRecordTypeEnum.KDavka_G;
                    case "N": return HIRecordTypeEnum.KDavka_N;
                    default:
                        throw new NotImplementedException(String.Format("Invalid recordtype='{0}' for davka type '{1}'", recordType, davkaType));
                }
            }

            if (davkaType == HIFileTypeEnum.KDavka90)
            {
                switch (recordType)
                {
                    case "D": return HIRecordTypeEnum.KDavka_D;
                    case "E": return HIRecordTypeEnum.KDavka_E;
                    case "Z": return HIRecordTypeEnum.KDavka_Z;
                    case "V": return HIRecordTypeEnum.KDavka_Ve;
                    case "L": return HIRecordTypeEnum.KDavka_Le;
                    // KDavka90 returns the 06-suffixed values for G, N and I. Create folds these
                    // into the same G, N and I06 builders used for the 01 and 02 variants from
                    // KDavka98 and KDavka99, while K06 keeps a builder of its own.
                    case "G": return HIRecordTypeEnum.KDavka_G06;
                    case "N": return HIRecordTypeEnum.KDavka_N06;
                    case "K": return HIRecordTypeEnum.KDavka_K06;
                    case "I": return HIRecordTypeEnum.KDavka_I06;
                    default:
                        throw new NotImplementedException(String.Format("Invalid recordtype='{0}' for davka type '{1}'", recordType, davkaType));
                }
            }

            if (davkaType == HIFileTypeEnum.KDavka98)
            {
                switch (recordType)
                {
                    case "D": return HIRecordTypeEnum.KDavka_D;
                    case "A": return HIRecordTypeEnum.KDavka_A;
                    case "V": return HIRecordTypeEnum.KDavka_Va;
                    case "N": return HIRecordTypeEnum.KDavka_N01;
                    case "G": return HIRecordTypeEnum.KDavka_G01;
                    case "I": return HIRecordTypeEnum.KDavka_I01;
                    case "Z": return HIRecordTypeEnum.KDavka_Z;
                    case "L": return HIRecordTypeEnum.KDavka_Lz;
                    default:
                        throw new NotImplementedException(String.Format("Invalid recordtype='{0}' for davka type '{1}'", recordType, davkaType));
                }
            }

            if (davkaType == HIFileTypeEnum.KDavka99)
            {
                switch (recordType)
                {
                    case "D": return HIRecordTypeEnum.KDavka_D;
                    case "H": return HIRecordTypeEnum.KDavka_H;
                    case "V": return HIRecordTypeEnum.KDavka_Vh;
                    case "N": return HIRecordTypeEnum.KDavka_N02;
                    case "G": return HIRecordTypeEnum.KDavka_G02;
                    case "J": return HIRecordTypeEnum.KDavka_J02;
                    case "I": return HIRecordTypeEnum.KDavka_I02;
                    case "K": return HIRecordTypeEnum.KDavka_K;
                    case "Z": return HIRecordTypeEnum.KDavka_Z;
                    case "L": return HIRecordTypeEnum.KDavka_Lh;
                    default:
                        throw new NotImplementedException(String.Format("Invalid recordtype='{0}' for davka type '{1}'", recordType, davkaType));
                }
            }

            // All of FDavka's codes map to FDavka_ values, so its "D", "V", "Z" and "K" lines use
            // different builders from the same letters in the K file types.
            if (davkaType == HIFileTypeEnum.FDavka)
            {
                switch (recordType)
                {
                    case "F": return HIRecordTypeEnum.FDavka_F;
                    case "V": return HIRecordTypeEnum.FDavka_V;
                    case "Z": return HIRecordTypeEnum.FDavka_Z;
                    case "D": return HIRecordTypeEnum.FDavka_D;
                    case "K": return HIRecordTypeEnum.FDavka_K;
                    default:
                        throw new NotImplementedException(String.Format("Invalid recordtype='{0}' for davka type '{1}'", recordType, davkaType));
                }
            }

            // Reached only when davkaType matches none of the checks above, so a file type without
            // its own block cannot be mapped at all.
            throw new NotImplementedException(String.Format("Invalid davka type '{0}'",davkaType));
        }


        #endregion

        #region Create records S21

        /// <summary>
        /// Create Z21
        /// </summary>
        /// <returns></returns>
        public static HIRecord Create_KDavka_Z21(Version drVersion)
        {
            // startPosition is a running cursor: each "startPosition += n" advances it and passes
            // the new value as the field's start. So n must equal the length of the field added
            // just before it; for example, ZTYPZAD with length 2 at offset 1 puts ZZP at 1 + 2 =
            // 3.
            var startPosition = 0;
            var hip = new List<HIItemParams>();
            // The allowed-values list pins TYP to "Z", the code that GetRecordType maps to
            // KDavka_Z21 for KDavka21.
            hip.Add(new HIItemParams("TYP", HIItemTypeEnum.Character, 1, startPosition, new List<String>() { "Z" }) { Description = "Záhlaví žádanky" });
            // Allowed values are space-padded to the field width of 2, so the accepted texts are "
            // 1" and " 2", not "1" and "2".
            hip.Add(new HIItemParams("ZTYPZAD", HIItemTypeEnum.Numeric, 2, startPosition += 1, new List<String>() { " 1", " 2" }) { Description = "Typ žádanky" });
            hip.Add(new HIItemParams("ZZP", HIItemTypeEnum.Character, 3, startPosition += 2) { Description = "Číslo pojišťovny" });
            // ZCISLOZZ and ZICP set ValueMustBeEntered to false, while the neighbouring identifier
            // fields keep the HIItemParams default.
            hip.Add(new HIItemParams("ZCISLOZZ", HIItemTypeEnum.Numeric, 7, startPosition += 3) { ValueMustBeEntered = false, Description = "Číslo žádanky PZS" });
            hip.Add(new HIItemParams("ZCISLOZP", HIItemTypeEnum.Numeric, 7, startPosition += 7) { Description = "Číslo žádanky pojišťovny" });
            hip.Add(new HIItemParams("ZICZ", HIItemTypeEnum.Character, 8, startPosition += 7) { Description = "IČZ žadatele" });
            hip.Add(new HIItemParams("ZICP", HIItemTypeEnum.Character, 8, startPosition += 8) { ValueMustBeEntered = false, Description = "IČP" });
            hip.Add(new HIItemParams("ZTYPS", HIItemTypeEnum.Character, 1, startPosition += 8, new List<String>() { "P", "Z" }) { Description = "Typ subjektu" });
            // Tracing the cursor, the shared fields fill offsets 0 to 46, ending with ZČS at 37
            // with length 10. That is why the first field in both branches below starts at
            // startPosition += 10, which is 47.
            hip.Add(new HIItemParams("ZČS", HIItemTypeEnum.Character, 10, startPosition += 1) { Description = "Identifikační číslo pojištěnce pro ZTYP–P IČZ PZS pro ZTYP – Z" });


            // A null drVersion fails this check and takes the else layout. From 6.2.39 on, ZDG is
            // inserted at 47 and shifts every later field 5 characters right, so ZDATZAD moves
            // from 47 to 52.
            if (drVersion != null && drVersion >= new Version("6.2.39"))
            {
                hip.Add(new HIItemParams("ZDG", HIItemTypeEnum.Character, 5, startPosition += 10) { Description = "Číslo základní diagnózy, pro kterou je péče požadována" });
                hip.Add(new HIItemParams("ZDATZAD", HIItemTypeEnum.Date, 8, startPosition += 5) {Description="Datum podání žádosti" });
                hip.Add(new HIItemParams("ZDATPS", HIItemTypeEnum.Date, 8, startPosition += 8) { Description = "Datum předběžného schválení RL" });
                hip.Add(new HIItemParams("ZDATPOV", HIItemTypeEnum.Date, 8, startPosition += 8) { Description = "Datum označující omezení povolení na určité časové období" });
                hip.Add(new HIItemParams("ZPOV", HIItemTypeEnum.Character, 3, startPosition += 8) { ValueMustBeEntered = false , Description = "Schváleno ANO / NE"});
                // From 6.2.44, ZICZVYD (length 8) and ZEVC (length 12) are inserted after ZPOV at
                // 76. ZDATVYJ then moves from 79 to 99, and the record grows from 217 to 237
                // characters.
                if(drVersion >= new Version("6.2.44"))
                { 
                    hip.Add(new HIItemParams("ZICZVYD", HIItemTypeEnum.Character, 8, startPosition += 3) { ValueMustBeEntered = false, Description = "IČZ výdejce" });
                    hip.Add(new HIItemParams("ZEVC", HIItemTypeEnum.Character, 12, startPosition += 8) { ValueMustBeEntered = false, Description = "Evidenční číslo schváleného zdravotnického prostředku" });
                    hip.Add(new HIItemParams("ZDATVYJ", HIItemTypeEnum.Date, 8, startPosition += 12) { ValueMustBeEntered = false, Description = "Datum vyjádření RL" });
                    hip.Add(new HIItemParams("ZRL", HIItemTypeEnum.Character, 100, startPosition += 8) { ValueMustBeEntered = false, Description = "Jméno schvalujícího RL" });
                    // PRILOHY is the last field in every Z21 layout, so its offset plus 30 gives
                    // the record size: 207 + 30 = 237 here, 187 + 30 = 217 below 6.2.44, 182 + 30
                    // = 212 without ZDG, and 82 + 30 = 112 below 6.2.36.
                    hip.Add(new HIItemParams("PRILOHY", HIItemTypeEnum.Character, 30, startPosition += 100) { ValueMustBeEntered = false, Description = "Název souboru tvořícího přílohu" });
                }
                else
                {
                    // Here ZDATVYJ follows ZPOV directly, so the += 3 is ZPOV's length and gives
                    // 79. ZRL then sits at 87 and PRILOHY at 187.
                    hip.Add(new HIItemParams("ZDATVYJ", HIItemTypeEnum.Date, 8, startPosition += 3) { ValueMustBeEntered = false, Description = "Datum vyjádření RL" });
                    hip.Add(new HIItemParams("ZRL", HIItemTypeEnum.Character, 100, startPosition += 8) { ValueMustBeEntered = false, Description = "Jméno schvalujícího RL" });
                    hip.Add(new HIItemParams("PRILOHY", HIItemTypeEnum.Character, 30, startPosition += 100) { ValueMustBeEntered = false, Description = "Název souboru tvořícího přílohu" });
                }
            }
            else
            {
                // Older layout without ZDG: ZDATZAD at 47, ZDATPS at 55, ZDATPOV at 63, ZPOV at 71
                // and ZDATVYJ at 74.
                hip.Add(new HIItemParams("ZDATZAD", HIItemTypeEnum.Date, 8, startPosition += 10) { Description = "Datum podání žádosti" });
                hip.Add(new HIItemParams("ZDATPS", HIItemTypeEnum.Date, 8, startPosition += 8) { Description = "Datum předběžného schválení RL" });
                hip.Add(new HIItemParams("ZDATPOV", HIItemTypeEnum.Date, 8, startPosition += 8) { Description = "Datum označující omezení povolení na určité časové období" });
                hip.Add(new HIItemParams("ZPOV", HIItemTypeEnum.Character, 3, startPosition += 8) { ValueMustBeEntered = false, Description = "Schváleno ANO / NE" });
                hip.Add(new HIItemParams("ZDATVYJ", HIItemTypeEnum.Date, 8, startPosition += 3) { ValueMustBeEntered = false, Description = "Datum vyjádření RL" });
                // drVersion can still be null here. A >= comparison with a null Version on the
                // left yields false, so null takes the shortest layout, as does any version below
                // 6.2.36.
                if (drVersion >= new Version("6.2.36"))
                {   
                    hip.Add(new HIItemParams("ZRL", HIItemTypeEnum.Character, 100, startPosition += 8) { ValueMustBeEntered = false, Description = "Jméno schvalujícího RL" });
                    hip.Add(new HIItemParams("PRILOHY", HIItemTypeEnum.Character, 30, startPosition += 100) { ValueMustBeEntered = false, Description = "Název souboru tvořícího přílohu" });
                }
                else
                {
                    // Without ZRL the cursor still advances by 8, the length of ZDATVYJ, so
                    // PRILOHY starts at 82, the offset where ZRL would otherwise begin.
                    hip.Add(new HIItemParams("PRILOHY", HIItemTypeEnum.Character, 30, startPosition += 8) { ValueMustBeEntered = false, Description = "Název souboru tvořícího přílohu" });
                }
            }

            return new HIRecord(hip);
        }

        /// <summary>
        /// Create S21
        /// </summary>
        /// <returns></returns>
        public static HIRecord Create_KDavka_S21(Version drVersion)
        {
            // Fixed layout with literal offsets: TYP "S" at 0 and a 200-character SSPECIFIKACE
            // from 1, giving a 201-character record.
            var hip = new List<HIItemParams>();
            hip.Add(new HIItemParams("TYP", HIItemTypeEnum.Character, 1, 0, new List<String>() { "S" }) {Description="Specifikace požadavku" });
            hip.Add(new HIItemParams("SSPECIFIKACE", HIItemTypeEnum.Character, 200, 1) { Description = "Důvod, pro který je posouzení RL vyžádáno" });
            return new HIRecord(hip);
        }

        /// <summary>
        /// Create X21
        /// </summary>
        /// <returns></returns>
        public static HIRecord Create_KDavka_X21(Version drVersion)
        {
            // Same shape as S21 but with code "X": TYP at 0, then 200 characters of XZDUVODNENI
            // from offset 1.
            var hip = new List<HIItemParams>();
            hip.Add(new HIItemParams("TYP", HIItemTypeEnum.Character, 1, 0, new List<String>() { "X" }) { Description = "Zdůvodnění žádanky" });
            hip.Add(new HIItemParams("XZDUVODNENI", HIItemTypeEnum.Character, 200, 1) { Description = "Text zdůvodnění PZS" });
            return new HIRecord(hip);
        }

        /// <summary>
        /// Create G21
        /// </summary>
        /// <returns></returns>
        public static HIRecord Create_KDavka_G21(Version drVersion)
        {
            // GCIS occupies offsets 1 to 5, so GTYP starts at the literal 6. Changing GCIS's
            // length means moving GTYP's offset by hand.
            var hip = new List<HIItemParams>();
            hip.Add(new HIItemParams("TYP", HIItemTypeEnum.Character, 1, 0, new List<String>() { "G" }) { Description = "Ostatní diagnózy" });
            hip.Add(new HIItemParams("GCIS", HIItemTypeEnum.Character, 5, 1) { Description = "Číslo další vyskytující se diagnózy související s poskytovanou péčí" });
            hip.Add(new HIItemParams("GTYP", HIItemTypeEnum.Character, 1, 6) { Description = "Doplněk typu věty ostatní diagnózy" });
            return new HIRecord(hip);
        }

        /// <summary>
        /// Create V21
        /// </summary>
        /// <returns></returns>
        public static HIRecord Create_KDavka_V21(Version drVersion)
        {
            // Offsets here are literals, so both branches must end at 17 for VPOCETPOZ to line up.
            // The newer layout uses two 7-character codes at 3 and 10 (3 + 7 + 7 = 17). The older
            // one splits each code into a 2-character prefix and a 5-character rest at 3/5 and
            // 10/12 (3 + 2 + 5 + 2 + 5 = 17).
            var hip = new List<HIItemParams>();
            hip.Add(new HIItemParams("TYP", HIItemTypeEnum.Character, 1, 0, new List<String>() { "V" }) { Description = "Péče žádanky" });
            // Allowed values are two characters wide, so the single-digit groups carry a leading
            // space, while "98" and "99" fill the width.
            hip.Add(new HIItemParams("VSKUPINA", HIItemTypeEnum.Numeric, 2, 1, new List<String>() { " 1", " 2", " 3", " 4", "98", "99" }) { Description = "Skupina výkonů" });
            // A null drVersion fails this check and takes the older split-code layout.
            if(drVersion != null && drVersion >= new Version("6.2.39"))
            {
                hip.Add(new HIItemParams("VVYKONPOZ", HIItemTypeEnum.Character, 7, 3) { Description = "Kód LP a ZP nebo výkonový kód péče" });
                hip.Add(new HIItemParams("VVYKONPOV", HIItemTypeEnum.Character, 7, 10) { Description = "Kód LP a ZP nebo výkonový kód péče" });
            }
            else
            {
                hip.Add(new HIItemParams("VZACKODUPOZ", HIItemTypeEnum.Character, 2, 3) { Description = "První dva znaky požadovaného kódu zleva"});
                hip.Add(new HIItemParams("VVYKONPOZ", HIItemTypeEnum.Character, 5, 5) { Description = "Pokračování požadovaného kódu LP a ZP nebo výkonový kód péče" });
                hip.Add(new HIItemParams("VZACKODUPOV", HIItemTypeEnum.Character, 2, 10) { Description = "První dva znaky povoleného kódu zleva" });
                hip.Add(new HIItemParams("VVYKONPOV", HIItemTypeEnum.Character, 5, 12) { Description = "Pokračování povoleného kódu" });
            }
            // From 17 the fields run VPOCETPOZ 17–27, VPOCETPOV 28–38, VCENA 39–48, VPROVEDENI
            // 49–56 and VNAZEV 57–206, each start being the previous start plus its length (for
            // example 17 + 11 = 28). DecimalPlaces is set on the three numeric amounts only: 3 for
            // both quantities and 2 for VCENA.
            hip.Add(new HIItemParams("VPOCETPOZ", HIItemTypeEnum.Numeric, 11, 17) { DecimalPlaces=3,Description = "Požadované množství péče" });
            hip.Add(new HIItemParams("VPOCETPOV", HIItemTypeEnum.Numeric, 11, 28) { DecimalPlaces=3, Description = "Množství schválené RL" });
            hip.Add(new HIItemParams("VCENA", HIItemTypeEnum.Numeric, 10, 39) { DecimalPlaces=2, ValueMustBeEntered = false, Description = "Jednotková cena" });
            hip.Add(new HIItemParams("VPROVEDENI", HIItemTypeEnum.Character, 8, 49) { ValueMustBeEntered = false, Description = "V jakém provedení je kód výkonu (ks,bal,mg…)" });
            hip.Add(new HIItemParams("VNAZEV", HIItemTypeEnum.Character, 150, 57) { ValueMustBeEntered = false, Description = "Název zdravotní péče" });
            return new HIRecord(hip);
        }

        #endregion

        #region Create records R21

        /// <summary>
        /// Create R21
        /// </summary>
        /// <returns></returns>
        static private HIRecord Create_KDavka_R21(Version drVersion)
        {
            // Private, so R21 records come only through Create with KDavka_R21, which
            // GetRecordType returns for code "R" in KDavka21. The layout is TYP "R" at 0 and 200
            // characters of DZDUVODNENI from offset 1.
            var hip = new List<HIItemParams>();
            hip.Add(new HIItemParams("TYP", HIItemTypeEnum.Character, 1, 0, new List<String>() { "R" }) { Description = "Stanovisko RL" });
            hip.Add(new HIItemParams("DZDUVODNENI", HIItemTypeEnum.Character, 200, 1) { Description = "Text stanoviska RL" });
            return new HIRecord(hip);
        }

        #endregion
    }
}
