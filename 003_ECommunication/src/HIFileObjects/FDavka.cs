using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using ECommunication.HIFileObjects.Exceptions;
using ECommunication.Properties;

namespace ECommunication.HIFileObjects
{
    /// <summary>
    /// FDavka
    /// </summary>
    class FDavka : IFileSource
    {
        /// <summary>
        /// WinPath celeho suboru FDavka
        /// </summary>
        public string FullFileName { get; set; }

        /// <summary>
        /// HL
        /// </summary>
        public string HealthInsuranceCode { get; set; }

        /// <summary>
        /// Riadky
        /// </summary>
        public List<Bill> Rows { get; private set; }


        /// <summary>
        /// Hodnota poziadavky vyuctovania v celej dodavke
        /// </summary>
        /// <returns></returns>
        public decimal GetPrice()
        {
            // The delivery total is the sum of every bill's request price. With no bills it stays
            // zero.
            decimal billPrice = default;
            foreach (var item in Rows)
            {
                billPrice += item.GetBillRequestPrice();
            }
            return billPrice;
        }

        public int GetBillRequestCount()
        {
            int count = 0;
            foreach (var item in Rows)
            {
                // Counts the requests of all bills, not the bills themselves.
                count += item.Rows.Count;
            }
            return count;
        }

        /// <summary>
        /// Vrati zoznam vsetkych vyuctovania v Fdavke
        /// </summary>
        /// <returns></returns>
        public List<BillRequest> GetAllBuillRequests()
        {
            List<BillRequest> all = new List<BillRequest>();
            for (int i = 0; i < Rows.Count; i++)
            {
                var bill = Rows[i];
                for (int j = 0; j < bill.Rows.Count; j++)
                {
                    all.Add(bill.Rows[j]);
                }
            }
            return all;
        }

        /// <summary>
        /// Spracovanie obsahu FDavky
        /// </summary>
        /// <param name="obsahFDavky"></param>
        public void Parse(string obsahFDavky)
        {
            this.Rows = new List<Bill>();

            // kolko riadkov FDavky (riadomk zacinajuci na F) tohto suboru bolo spracovanych
            int parsedFLinesCount = 0;

            // A block starts at a line that begins with F followed by exactly 68 characters and
            // CRLF. It runs lazily to the first CRLF that is followed by the next F or by the end
            // of the input. Lines must end in CRLF, or nothing matches.
            string regexPattern =
                @"^(?<FDAVKA>F[^\r\n]{68}\r\n[\S\s]*?\r\n)(?=(F|$))";
            foreach (Match match in Regex.Matches(obsahFDavky, regexPattern, RegexOptions.Multiline))
            {
                string aktualnyRiadokFDavky = match.Result("${FDAVKA}");

                Bill billRow = new Bill();
                billRow.Parse(aktualnyRiadokFDavky);

                parsedFLinesCount += 1;
                this.Rows.Add(billRow);
            }

            // Input with no matching F block is rejected here. This also keeps GetHIRows below
            // from returning null.
            if (parsedFLinesCount == 0)
            {
                throw new FDavkaParseException();
            }

            //dodavka moze obsahovat riadky, ktore nevieme spracovat napr
            //pretoze nie su popisane v specifikacii. To znamena, ze budu
            //odignorovane pri parse, ale ostanu v suobore. Nasledne, pri generovani
            //bude naozaj vyrgenerovomany subor iba z tych riadkov, ktore maju definovane. Pri vsetkych ostatnych
            //riadkov v subore sa to prejavi tym, ze ich nebude. Preto aj kontrolujem, 
            //ci pri parse boli naozaj spracovane vsetky riadky
            int linesInFileCount = obsahFDavky.Split(new string[] {"\r\n"}, StringSplitOptions.None).Length - 1;
            if (linesInFileCount > this.GetHIRows().Count)
            {
                //nie vsetky riadky suboru boli spracovane
                throw new FDavkaParseException(Resources.SOME_ROWS_IN_FILE_WERE_NOT_PARSED);
            }
        }

        /// <summary>
        /// Validate
        /// </summary>
        /// <returns></returns>
        public void Validate()
        {
            if (this.Rows != null)
            {
                foreach (var row in this.Rows)
                {
                    row.Validate(null);
                }
            }
        }


        /// <summary>
        /// Vrati zoznam vsetkych HIRecordov v FDavka v poradi v akom sa nachadzali v subore
        /// </summary>
        /// <returns></returns>
        public List<HIRecord> GetHIRows()
        {
            if (this.Rows == null || this.Rows.Count == 0)
            {
                return null;
            }

            List<HIRecord> HIRecordsInFile = new List<HIRecord>();

            foreach (var Bill in this.Rows)
            {
                HIRecordsInFile.Add(Bill.Header);
                foreach (var RL in Bill.Rows)
                {
                    HIRecordsInFile.Add(RL.Header);
                    foreach (var SSP in RL.Rows)
                    {
                        HIRecordsInFile.Add(SSP);
                    }
                }
            }

            return HIRecordsInFile;
        }


        public void SetFICOX(string ficox)
        {
            if (!string.IsNullOrEmpty(ficox))
            {
                // Null or empty clears the field. Otherwise the value must be exactly two
                // characters that Char.IsNumber accepts.
                if (ficox.Length != 2 || Array.Exists(ficox.ToCharArray(), X => !Char.IsNumber(X)))
                {
                    throw new ArgumentException("FICOX must contain two numbers.", nameof(ficox));
                }
            }
            // Writes only to the first bill's header, so Rows must hold at least one bill.
            this.Rows[0].Header["FICOX"].SetValue(ficox);
        }



        /// <summary>
        /// Returns content of FDavka file
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns null, not an empty string, when there are no bills.
            string fdavka = null;
            foreach (var Bill in this.Rows)
            {
                fdavka += Bill.ToString();
            }

            return fdavka;
        }

        #region interface IFileSource

        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get
            {
                return "FDAVKA" + (!string.IsNullOrEmpty(this.HealthInsuranceCode) ? ("."+this.HealthInsuranceCode) : string.Empty);
            }
        }

        /// <summary>
        /// Content
        /// </summary>
        public byte[] Content
        {
            get
            {
                // The file is written in code page 852, so characters outside it cannot be kept.
                Encoding czechoEncoding = Encoding.GetEncoding(852);
                return czechoEncoding.GetBytes(this.ToString());
            }
        }

        /// <summary>
        /// Type
        /// </summary>
        public FileType Type
        {
            get { return FileType.FDAVKA; }
        }

        /// <summary>
        /// Date
        /// </summary>
        public DateTime? Date
        {
            get { return null; }
        }
        #endregion

        internal static FDavka CreateFZ()
        {
            Bill bill = new Bill();
            bill.Clear();
            // The new FDavka holds one cleared bill with a single Z request. CreateFV below builds
            // the same shape with a V request.
            bill.Rows.Add(new BillRequest_Z());
            FDavka fDavka = new FDavka();
            fDavka.Rows = new List<Bill>();
            fDavka.Rows.Add(bill);
            return fDavka;
        }

        internal static FDavka CreateFV()
        {
            Bill bill = new Bill();
            bill.Clear();
            bill.Rows.Add(new BillRequest_V());
            FDavka fDavka = new FDavka();
            fDavka.Rows = new List<Bill>();
            fDavka.Rows.Add(bill);
            return fDavka;
        }

        internal static FDavkaType? GetFDavkaType(FDavka fDavka)
        {
            if (fDavka == null)
            {
                return FDavkaType.NO_FDAVKA;
            }
            // The type is read only from the first bill's FPOCV and FPOCZ counts. Non-numeric
            // values throw.
            int pocV = HIItem.GetInteger(fDavka.Rows[0].Header["FPOCV"].Value);
            int pocZ = HIItem.GetInteger(fDavka.Rows[0].Header["FPOCZ"].Value);

            if (pocV > 0 && pocZ == 0)
            {
                return FDavkaType.FDAVKA_FVD;
            }
            if (pocV == 0 && pocZ > 0)
            {
                return FDavkaType.FDAVKA_FZ;
            }
            // The result is null when both counts are zero or both are positive.
            return null;
        }

        /// <summary>
        /// Default ctor
        /// </summary>
        public FDavka()
        {
        }
    }
}
