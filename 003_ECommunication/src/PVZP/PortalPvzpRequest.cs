/*
 * Builds a billing request for one insurer code in sections (General, Faktura, a list of Soubor,
 * Uzivatel). The request is packed as a zip archive holding an ini-style .fak file plus numbered
 * data files. Callers fill it through FillFromSubmissionRequest or the section properties, and may
 * call Validate. CreateZipFile then produces the archive name and bytes. Reset is shared by the
 * constructor and the fill step, so each fill starts from fresh sections.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ECommunication.PVZP.IniSections;
using System.IO;
using VALVIVEX.Tools.Helpers;
using System.Reflection;

namespace ECommunication.PVZP
{
  class PortalPvzpRequest
  {
    private string _hicCode;
    private IniSections.General _general;
    private IniSections.Faktura _invoice;
    private List<Soubor> _files;
    private Uzivatel _user;

    public PortalPvzpRequest(string hicCode)
    {
      if (String.IsNullOrWhiteSpace(hicCode))
        throw new ArgumentNullException(nameof(hicCode));

      _hicCode = hicCode.Trim();

      this.Reset();
    }

    #region Properties

    /// <summary>
    /// Replaces all four sections, so any files or user data added earlier are dropped. Buyer
    /// (Odb_) fields are prefilled from the configured defaults for HicCode. Without such defaults
    /// they become null.
    /// </summary>
    private void Reset()
    {
      // inicializuju sekce a nahodnych par hodnot v nich

      _general = new IniSections.General();
      this.General.verze = Assembly.GetExecutingAssembly().GetName().Version.ToString();

      _invoice = new IniSections.Faktura();
      string ico, name, street, zipCode, city;
      Defaults.GetDefaultHicAddress(this.HicCode, out ico, out name, out street, out zipCode, out city);
      this.Invoice.Odb_ICO = ico;
      this.Invoice.Odb_Nazev = name;
      this.Invoice.Odb_Ulice = street;
      this.Invoice.Odb_Psc = zipCode;
      this.Invoice.Odb_Obec = city;

      _files = new List<Soubor>();

      _user = new Uzivatel();
    }

    public string HicCode { get { return _hicCode; } }

    public IniSections.General General { get { return _general; } }

    public IniSections.Faktura Invoice { get { return _invoice; } }

    public IList<IniSections.Soubor> Files { get { return _files; } }

    public IniSections.Uzivatel User { get { return _user; } }

    #endregion Properties

    /// <summary>
    /// Every required input is checked before any state changes, so a rejected request leaves this
    /// object untouched. HicCode is replaced before Reset so the default buyer address follows the
    /// request's insurer.
    /// </summary>
    public void FillFromSubmissionRequest(SubmissionRequest sr)
    {
      if (sr == null)
        throw new ArgumentNullException(nameof(sr));

      if (String.IsNullOrWhiteSpace(sr.HicCode))
        throw new ArgumentNullException("sr.HicCode");

      if (String.IsNullOrWhiteSpace(sr.Kdavka))
        throw new ArgumentException("No KDAVKA is present in the submission request.");

      if (String.IsNullOrWhiteSpace(sr.HcpCode))
        throw new ArgumentException("No HcpCode is present in the submission request.");

      if (String.IsNullOrWhiteSpace(sr.HcpOrgNum))
        throw new ArgumentException("No HcpOrgNum is present in the submission request.");

      if ((!sr.DateOfSupply.HasValue) && (!sr.PeriodTo.HasValue))
        throw new ArgumentException("No DateOfSupply nor PeriodTo is present in the submission request.");

      if (String.IsNullOrWhiteSpace(sr.InvoiceNumber))
        throw new ArgumentException("No InvoiceNumber is present in the submission request.");

      if (!sr.DateOfIssue.HasValue)
        throw new ArgumentException("No DateOfIssue is present in the submission request.");

      if (!sr.DateOfMaturity.HasValue)
        throw new ArgumentException("No DateOfMaturity is present in the submission request.");

      if (!sr.TotalSum.HasValue)
        throw new ArgumentException("No TotalSum is present in the submission request.");

      _hicCode = sr.HicCode;

      this.Reset();

      this.Invoice.ICZ = sr.HcpCode;
      this.Invoice.ICO = sr.HcpOrgNum;
      this.Invoice.Cislo_faktury = sr.InvoiceNumber;

      // The invoice year comes from DateOfSupply when present, otherwise from PeriodTo. The checks
      // above guarantee one of them exists.
      if (sr.DateOfSupply.HasValue)
        this.Invoice.Rok_faktury = sr.DateOfSupply.Value.Year;
      else
        this.Invoice.Rok_faktury = sr.PeriodTo.Value.Year;
      this.Invoice.Datum_vystaveni = sr.DateOfIssue.Value;
      // Without a dispatch date, today's date (time cleared) is used, and the receipt date copies
      // it.
      this.Invoice.Datum_odeslani = sr.DateOfDispatch ?? DateTime.Now.Date;
      this.Invoice.Datum_prijeti = this.Invoice.Datum_odeslani;
      this.Invoice.Datum_splatnosti = sr.DateOfMaturity.Value;
      this.Invoice.Castka = sr.TotalSum.Value;
      // A prefix is joined with a hyphen. Example: prefix "19" and number "123456" give
      // "19-123456". A blank prefix leaves the number alone.
      this.Invoice.Cislo_uctu = String.IsNullOrWhiteSpace(sr.HcpAccountPrefix) ? sr.HcpAccountNumber : (sr.HcpAccountPrefix + "-" + sr.HcpAccountNumber);
      this.Invoice.Kod_banky = sr.HcpAccountBankCode;
      this.Invoice.Var_symbol = sr.InvoiceNumber;

      // Request values override the configured buyer address only when non-blank. Supplier (Dod_)
      // fields below are copied even when null.
      if (!String.IsNullOrWhiteSpace(sr.HicName))
        this.Invoice.Odb_Nazev = sr.HicName;
      if (!String.IsNullOrWhiteSpace(sr.HicStreet))
        this.Invoice.Odb_Ulice = sr.HicStreet;
      if (!String.IsNullOrWhiteSpace(sr.HicZipCode))
        this.Invoice.Odb_Psc = sr.HicZipCode;
      if (!String.IsNullOrWhiteSpace(sr.HicCity))
        this.Invoice.Odb_Obec = sr.HicCity;

      this.Invoice.Dod_Nazev = sr.HcpName;
      this.Invoice.Dod_Ulice = sr.HcpStreet;
      this.Invoice.Dod_Psc = sr.HcpZipCode;
      this.Invoice.Dod_Obec = sr.HcpCity;

      if (!String.IsNullOrWhiteSpace(sr.Kdavka))
      {
        Soubor souborKdavka = new Soubor();

        souborKdavka.Zdroj = "KDAVKA." + this.HicCode;
        // Velikost is the string length in characters, not the encoded byte count.
        souborKdavka.Velikost = sr.Kdavka.Length;
        souborKdavka.Datum_zdroje = DateTime.Now;
        souborKdavka.Type = FileType.KDAVKA;
        souborKdavka.Content = sr.Kdavka;

        // Each invoice item becomes one Davka entry, and a missing Price counts as 0.
        foreach (InvoiceItem invi in sr.Items)
        {
          Davka davka = new Davka()
          {
            Cislo = invi.BatchNumber,
            Rok = invi.Year,
            Mesic = invi.Month,
            Body = invi.DBODY,
            Suma = invi.Price ?? 0,
          };

          souborKdavka.Davky.Add(davka);
        }

        this.Files.Add(souborKdavka);
        this.Invoice.Pocet_souboru = this.Files.Count;
      }

      this.User.Jmeno = sr.HcpPersonName;
      this.User.Datum = DateTime.Now;
    }

    /// <summary>
    /// FillFromSubmissionRequest never sets User.Pracoviste, so the caller must set it before this
    /// call.
    /// </summary>
    public FileDescriptor CreateZipFile() // returns zip file name and content
    {
      // validate fields that are required for the name

      if (String.IsNullOrWhiteSpace(this.User.Pracoviste))
        throw new InvalidOperationException("Missing value for 'User.Pracoviste'.");

      if (String.IsNullOrWhiteSpace(this.Invoice.ICZ))
        throw new InvalidOperationException("Missing value for 'Invoice.ICZ'.");

      if (String.IsNullOrWhiteSpace(this.Invoice.ICO))
        throw new InvalidOperationException("Missing value for 'Invoice.ICO'.");

      if (this.Invoice.Rok_faktury < 2000 || this.Invoice.Rok_faktury > 9999)
        throw new InvalidOperationException(String.Format("Invalid value '{0}' for 'Invoice.Rok_faktury'.", this.Invoice.Rok_faktury));

      if (String.IsNullOrWhiteSpace(this.Invoice.Cislo_faktury))
        throw new InvalidOperationException("Missing value for 'Invoice.Cislo_faktury'.");

      // Example: invoice number "123" becomes "xxxxxxx123". PadLeft never shortens, so numbers
      // longer than 10 characters stay as they are.
      string baseName = String.Format("{0}_{1}_{2}_{3}_{4}_{5:yyyyMMdd}",
        this.User.Pracoviste, this.Invoice.ICZ, this.Invoice.ICO, this.Invoice.Rok_faktury, this.Invoice.Cislo_faktury.PadLeft(10, 'x'), this.Invoice.Datum_vystaveni);

      // create ini file content

      string iniFileContent = this.CreateIniFile();
      // The ini text is written in code page 1250, while the data files below use code page 852.
      byte[] iniFileBytes = System.Text.Encoding.GetEncoding(1250).GetBytes(iniFileContent);

      // create zip order

      byte[] zipBytes;

      using (MemoryStream zipStream = new MemoryStream())
      {
        using (ZipOutputStream zipOS = new ZipOutputStream(zipStream))
        {
          zipOS.PutNextEntry(baseName + ".fak");
          zipOS.Write(iniFileBytes, 0, iniFileBytes.Length);

          System.Text.Encoding enc852 = System.Text.Encoding.GetEncoding(852);

          for (int ifi = 0; ifi < this.Files.Count; ++ifi)
          {
            // Data entries are numbered from 1 with three digits (.001, .002, ...), matching the
            // 1-based index CreateIniFile passes to each Soubor.
            zipOS.PutNextEntry(baseName + "." + (ifi + 1).ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(3, '0'));
            byte[] fileBytes = enc852.GetBytes(this.Files[ifi].Content);

            zipOS.Write(fileBytes, 0, fileBytes.Length);
          }
        }

        // The copy starts only after the zip writer's using block has ended, so anything it writes
        // on disposal is already in the buffer. Read may return fewer bytes than asked, so the
        // loop runs until it returns 0.
        zipStream.Position = 0;
        zipBytes = new byte[zipStream.Length];
        int zipBytesRead = 0;
        int cnt;

        while ((cnt = zipStream.Read(zipBytes, zipBytesRead, zipBytes.Length - zipBytesRead)) > 0)
          zipBytesRead += cnt;
      }

      return new FileDescriptor()
      {
        Name = baseName + ".zip",
        Content = zipBytes,
      };
    }

    /// <summary>
    /// Pocet_souboru is recomputed here so files added directly through Files are counted too.
    /// Sections are written in fixed order (General, Faktura, each Soubor, Uzivatel), separated by
    /// blank lines.
    /// </summary>
    internal string CreateIniFile()
    {
      this.Invoice.Pocet_souboru = this.Files.Count;

      StringBuilder sb = new StringBuilder();

      this.General.Save(sb);
      sb.AppendLine();

      this.Invoice.Save(sb);
      sb.AppendLine();

      for (int i = 0; i < this.Files.Count; ++i)
      {
        this.Files[i].Save(sb, i + 1);
        sb.AppendLine();
      }

      this.User.Save(sb);

      return sb.ToString();
    }

    /// <summary>
    /// Validate checks the invoice fields but not User.Pracoviste, which CreateZipFile checks on
    /// its own.
    /// </summary>
    internal void Validate()
    {
      var requirementMsg = "At least these properties are required for billing request: HicCode, HcpCode, DateOfIssue, PeriodFrom, PeriodTo, DateOfMaturity, TotalSum, InvoiceNumber";

      if (String.IsNullOrWhiteSpace(this.HicCode))
        throw new InvalidOperationException("No health insurance company code specified. " + requirementMsg);

      if (String.IsNullOrWhiteSpace(this.Invoice.ICZ))
        throw new InvalidOperationException("No health care provider code specified. " + requirementMsg);

      if (String.IsNullOrWhiteSpace(this.Invoice.ICO))
        throw new InvalidOperationException("Missing value for 'Invoice.ICO'.");

      // Any date at or before the OLE Automation zero fails, including an unset default(DateTime).
      if (this.Invoice.Datum_vystaveni <= DateTime.FromOADate(0))
        throw new InvalidOperationException($"invalid date of issue '{this.Invoice.Datum_vystaveni}' specified. {requirementMsg}");

      if (this.Invoice.Rok_faktury < 2000 || this.Invoice.Rok_faktury > 9999)
        throw new InvalidOperationException($"Invalid invoice year '{this.Invoice.Rok_faktury}' is specified. {requirementMsg}");

      if (this.Invoice.Datum_splatnosti <= DateTime.FromOADate(0))
        throw new InvalidOperationException($"Invalid date of maturity '{this.Invoice.Datum_splatnosti}' specified. {requirementMsg}");

      // A zero sum is accepted; only negative sums are rejected.
      if (this.Invoice.Castka < 0m)
        throw new InvalidOperationException($"Invalid total sum '{this.Invoice.Castka}' specified. {requirementMsg}");

      if (String.IsNullOrWhiteSpace(this.Invoice.Cislo_faktury))
        throw new InvalidOperationException("No invoice number specified. " + requirementMsg);
    }
  }
}
