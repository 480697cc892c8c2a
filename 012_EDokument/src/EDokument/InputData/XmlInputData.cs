using System;
using System.IO;
using System.Xml.Serialization;

namespace EDokument.InputData
{
    /// <summary>
    /// Vstup podpisu: zdrojové a cílové PDF, pacient, druh a datum dokumentu, uživatel.
    /// </summary>
    [XmlRoot("InputData")]
    public class XmlInputData
    {
        public string Input = "";
        public string Output = "";
        public DateTime Create = DateTime.Now;
        public int IdPac = 0;
        public string InsurancePac = "";
        public string SurNamePac = "";
        public string ForeNamePac = "";
        /// <summary>VY dekurz, LZ zpráva, VL výměnný list, LV konzilium.</summary>
        public string DocType = "LZ";
        public string IdUser = "";
        public string NameUser = "";

        /// <summary>
        /// Kontrola vstupu před podpisem; pro zápis do registru (databáze připojena) jsou povinné údaje pacienta.
        /// </summary>
        internal void DataCheck(bool dbConnected)
        {
            if (string.IsNullOrEmpty(Input) || !File.Exists(Input))
            {
                throw new ArgumentException(string.Format("Vstupní PDF soubor '{0}' neexistuje.", Input));
            }
            if (dbConnected)
            {
                if (IdPac <= 0)
                {
                    throw new ArgumentException("Není vyplněn identifikátor pacienta (IdPac).");
                }
                if (!Enum.IsDefined(typeof(EDokument.Tools.EDokumentSQL.EnumDocType), DocType ?? ""))
                {
                    throw new ArgumentException(string.Format("Neznámý druh dokumentu '{0}'.", DocType));
                }
                InsurancePac = InsurancePac ?? "";
                SurNamePac = SurNamePac ?? "";
                ForeNamePac = ForeNamePac ?? "";
            }
        }
    }
}
