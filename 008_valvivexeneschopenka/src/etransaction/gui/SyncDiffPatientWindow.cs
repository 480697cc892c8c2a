/*
 * Compares a patient's data held in the local system (the AIS side) with the patient's cloud
 * record, row by row. The user picks which value is correct for each differing row, and the
 * choices are then written out. SyncDiffPatientRow creates one row per FIELDS entry. A row keeps
 * both raw values, formats them for display and switches ResultText through UseCloud and UseAis.
 * SyncDiffPatientWindowModel.Load calls GetPatient and builds the rows from patient and
 * patient.g2patient. Sync turns the choices into an AIS field map and a cloud field map, sends
 * only the cloud map to the service, and describes the outcome in Doc.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using valvivex.eneschopenka.etransaction.Wrapper;
using valvivex.etransaction.Tools;
using valvivex.lib;
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction.gui
{
    /// <summary>
    /// DataModel řádku porovnání údajů pacienta.
    /// </summary>
    public class SyncDiffPatientRow : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// The display getters compare the formatted text with this constant. Any value whose text
        /// equals it is therefore also shown grey and italic.
        /// </summary>
        public const string EMPTY_TEXT = "nevyplněno";

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public System.Windows.FontStyle AisFontStyle
        {
            get => EmptyFontStyle(AisText);
        }

        public System.Windows.Media.Brush AisForeground
        {
            get => EmptyForeground(AisText);
        }

        /// <summary>
        /// Property name used for this field in the AIS-bound map built by Sync; it is the second
        /// column of FIELDS.
        /// </summary>
        public string AisKey { get; private set; }

        /// <summary>
        /// Unformatted value. For street it is composed by ComposeStreet, and a missing key gives
        /// an empty string.
        /// </summary>
        public string AisRaw { get; private set; }

        public string AisText
        {
            get => Format(AisRaw);
        }

        public System.Windows.FontStyle CloudFontStyle
        {
            get => EmptyFontStyle(CloudText);
        }

        public System.Windows.Media.Brush CloudForeground
        {
            get => EmptyForeground(CloudText);
        }

        public string CloudRaw { get; private set; }

        public string CloudText
        {
            get => Format(CloudRaw);
        }

        public System.Windows.Visibility DiffVisibility
        {
            get => IsDiff ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Set only by Create. DiffVisibility and SameVisibility are derived from it.
        /// </summary>
        public bool IsDiff { get; private set; }

        /// <summary>
        /// Cloud-side JSON property name. It also selects the special formatting in Format and
        /// ToAisValue.
        /// </summary>
        public string Key { get; private set; }

        public string Label { get; private set; }

        public System.Windows.FontStyle ResultFontStyle
        {
            get => EmptyFontStyle(ResultText);
        }

        public System.Windows.Media.Brush ResultForeground
        {
            get => EmptyForeground(ResultText);
        }

        public string ResultText
        {
            // A differing row shows the side chosen by useCloud.
            get => (IsDiff == false || useCloud) ? CloudText : AisText; // U údaje bez rozdílu (jen sloupec cloud).
        }

        public System.Windows.Visibility SameVisibility
        {
            get => IsDiff ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Defaults to true, so every differing row starts with the cloud value selected.
        /// </summary>
        private bool useCloud = true;

        public bool UseAis
        {
            get => !useCloud;
            // Routes through UseCloud, so the equality check and the change notifications live in
            // one place.
            set => UseCloud = !value;
        }

        public bool UseCloud
        {
            get => useCloud;
            set
            {
                // Returns early when nothing changes, so no notifications are raised. Otherwise
                // both toggles and the three Result properties are notified, because all of them
                // derive from useCloud.
                if (useCloud == value)
                {
                    return;
                }

                useCloud = value;

                foreach (string property in new string[] { "UseCloud", "UseAis", "ResultText", "ResultFontStyle", "ResultForeground" })
                {
                    PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(property));
                }
            }
        }

        /// <summary>
        /// Ulice s popisným a orientačním číslem.
        /// </summary>
        public static string ComposeStreet(JObject patient)
        {
            string street = ((patient["street"])?.ToString() ?? "").Trim();
            string number = ((patient["descriptiveNumber"])?.ToString() ?? "").Trim();
            string guide = ((patient["guideNumber"])?.ToString() ?? "").Trim();
            // Example: descriptiveNumber "12" and guideNumber "3" give "12/3". With only
            // guideNumber "3" the result is "3", and when both are empty it is "".
            string num = (number.Length > 0 && guide.Length > 0) ? number + "/" + guide : (number.Length > 0 ? number : guide);

            // When the street already ends with the number, for instance "Main 12/3", it is
            // returned as is so the number is not appended twice. An empty street returns the
            // number alone.
            if ((num.Length == 0) || (street.EndsWith(num)))
            {
                return street;
            }

            return (street.Length == 0) ? num : street + " " + num;
        }

        public static List<SyncDiffPatientRow> Create(JObject ais, JObject cloud, string[] diffFields)
        {
            List<SyncDiffPatientRow> rows = new List<SyncDiffPatientRow>();

            // Creates exactly one row per FIELDS entry, in FIELDS order, whether or not the JSON
            // has the key. Both ais and cloud must be non-null.
            foreach (string[] field in FIELDS)
            {
                SyncDiffPatientRow row = new SyncDiffPatientRow()
                {
                    Key = field[0],
                    AisKey = field[1],
                    Label = field[2],
                    AisRaw = "street".Equals(field[0]) ? ComposeStreet(ais) : ((ais[field[0]])?.ToString() ?? ""),
                    CloudRaw = "street".Equals(field[0]) ? ComposeStreet(cloud) : ((cloud[field[0]])?.ToString() ?? ""),
                };

                // A supplied diffFields list decides on its own, even for rows whose values are
                // equal, and an empty array marks no row. Without the list, trimmed raw values are
                // compared ignoring case, so "abc " and "ABC" count as equal.
                row.IsDiff = (diffFields != null)
                    ? diffFields.Contains(row.Key)
                    : !string.Equals(row.AisRaw.Trim(), row.CloudRaw.Trim(), StringComparison.OrdinalIgnoreCase);

                rows.Add(row);
            }

            return rows;
        }

        /// <summary>
        /// Hodnota cloudu převedená do formátu IS (datum narození "yyyyMMdd", rodné číslo bez lomítka).
        /// </summary>
        public string ToAisValue(string cloudValue)
        {
            string value = cloudValue ?? "";

            // TryParse uses the current culture, and a value it cannot parse is returned
            // unchanged. Example: "1980-05-07" becomes "19800507". A birth number "800507/1234"
            // becomes "8005071234".
            if ("birthDate".Equals(Key) && System.DateTime.TryParse(value, out var date))
            {
                value = date.ToString("yyyyMMdd");
            }
            else if ("birthNumber".Equals(Key))
            {
                value = value.Replace("/", "");
            }

            return value;
        }

        /// <summary>
        /// Each entry is a cloud key, then an AIS key, then a label. The "street" entry is
        /// special-cased in Create and in Sync.
        /// </summary>
        private static readonly string[][] FIELDS = new string[][]
        {
            new string[]{"firstName", "firstname", "Jméno"},
            new string[]{"lastName", "lastname", "Příjmení"},
            new string[]{"birthNumber", "birthnumber", "Rodné číslo"},
            new string[]{"birthDate", "dayofbirth", "Datum narození"},
            new string[]{"insuranceCompanyCode", "zp", "Pojišťovna"},
            new string[]{"phone", "mobilenumber", "Telefonní číslo"},
            new string[]{"contactEmail", "emailaddress", "E-mail"},
            new string[]{"street", "street", "Ulice a číslo"},
            new string[]{"city", "city", "Město"},
            new string[]{"postCode", "postcode", "PSČ"},
        };

        private static System.Windows.FontStyle EmptyFontStyle(string text)
        {
            return EMPTY_TEXT.Equals(text) ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;
        }

        private static System.Windows.Media.Brush EmptyForeground(string text)
        {
            return EMPTY_TEXT.Equals(text) ? System.Windows.Media.Brushes.Gray : System.Windows.Media.Brushes.Black;
        }

        /// <summary>
        /// Zobrazovaný tvar hodnoty; prázdná hodnota se zobrazí jako EMPTY_TEXT.
        /// </summary>
        private string Format(string value)
        {
            // Blank values are replaced before any key-specific helper runs, so the helpers never
            // receive empty input.
            if (string.IsNullOrWhiteSpace(value))
            {
                return EMPTY_TEXT;
            }

            if ("birthDate".Equals(Key))
            {
                return Helper.FormatDateToHumanForm(value);
            }

            if ("birthNumber".Equals(Key))
            {
                // Slashes are removed before formatting, so input with or without a slash is
                // handled the same way.
                return Helper.FormatBirthNumber(value.Replace("/", ""));
            }

            if ("postCode".Equals(Key))
            {
                return Helper.FormatPsc(value);
            }

            return value;
        }
    }

    /// <summary>
    /// DataModel okna pro porovnání údajů pacienta. Načte údaje přes GetPatient a zvolené hodnoty
    /// propíše synchronizací.
    /// </summary>
    public class SyncDiffPatientWindowModel : IModel, System.ComponentModel.INotifyPropertyChanged
    {
        public const string TARGET_BOTH = "both";
        public const string TARGET_CANCEL = "cancel";
        public const string TARGET_MEDEVIO = "medevio";
        public const string TARGET_PCDOKTOR = "pcdoktor";
        public interface ISyncDiffIntegrationService
        {
            GetPatientOutputWrapper GetPatient(int hwnd, string integracion, string prac, string zam, string pac, JObject patientJson);

            BaseWrapper SyncDiffPatient(int hwnd, string integracion, string prac, string zam, string pac, JObject patientFields);
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private readonly int hwnd;
        private readonly string integracion;
        private readonly ISyncDiffIntegrationService integrationService;

        /// <summary>
        /// Název produktu IS odvozený z aisType.
        /// </summary>
        private readonly string productName;

        public string AisColumnHeader => $"{productName} (kartotéka)";

        /// <summary>
        /// False after a failed Load, because Load leaves rows empty then.
        /// </summary>
        public bool CanSync => rows.Any(r => r.IsDiff);

        /// <summary>
        /// Dokument odpovědi; výchozí hodnota znamená zrušení, po úspěšné synchronizaci obsahuje její výsledek.
        /// </summary>
        private JObject doc;
        /// <summary>
        /// Replaced only by a successful Sync. If Sync fails or is never called, it keeps the
        /// initial cancel document.
        /// </summary>
        public JObject Doc => doc;
        private string errorText;
        public string ErrorText => errorText;

        private string headerText;
        public string HeaderText => headerText;

        private readonly string pac;

        private readonly JObject patientJson;

        private readonly string prac;

        public string ProductName => productName;

        private readonly string zam;

        private List<SyncDiffPatientRow> rows = new List<SyncDiffPatientRow>();

        public List<SyncDiffPatientRow> Rows => rows;

        public string SyncToAisButtonText => $"Propsat jen do {productName}";

        public string WindowTitle => $"Porovnání údajů pacienta – {productName} × MEDEVIO";

        /// <summary>
        /// Parametry identifikují pacienta v IS, patientJson nese jeho údaje.
        /// </summary>
        public SyncDiffPatientWindowModel(ISyncDiffIntegrationService integrationService, int hwnd, string integracion, string prac, string zam,
            string pac, JObject patientJson) : this(integrationService, hwnd, integracion, prac, zam, pac, patientJson, null)
        {
        }

        public SyncDiffPatientWindowModel(ISyncDiffIntegrationService integrationService, int hwnd, string integracion, string prac, string zam,
            string pac, JObject patientJson, string aisType)
        {
            // aisType is turned into an empty string when null, then trimmed and upper-cased
            // before the product lookup. The shorter constructor passes null.
            productName = LicenceControlHelper.AisTypeToProduct((aisType ?? string.Empty).Trim().ToUpperInvariant());

            this.integrationService = integrationService;
            this.hwnd = hwnd;
            this.integracion = integracion;
            this.prac = prac;
            this.zam = zam;
            this.pac = pac;
            this.patientJson = patientJson;
            // Gives callers a cancel result if the window closes without a successful Sync.
            doc = BuildDoc(TARGET_CANCEL, TARGET_CANCEL, null);
        }

        public void Init(System.Windows.Threading.Dispatcher dispatcher)
        {
            // The dispatcher is not used. Loading runs synchronously on the calling thread.
            Load();
        }

        /// <summary>
        /// Načtení porovnání: GetPatient vrací patient, patient.g2patient a patientdiff.fields (údaje s rozdílem).
        /// </summary>
        public void Load()
        {
            // Reset first, so a failed load leaves no old rows or old error behind.
            errorText = null;
            rows = new List<SyncDiffPatientRow>();

            try
            {
                GetPatientOutputWrapper wrapper = integrationService.GetPatient(hwnd, integracion, prac, zam, pac, patientJson);
                JObject json = wrapper?.Json;
                JObject patient = (json?["patient"] as JObject);
                JObject cloud = (patient?["g2patient"] as JObject);

                // The error flag is a string; only the exact text "true" counts as an error.
                if ("true".Equals(wrapper?.Error) == true)
                {
                    errorText = wrapper.Message;
                }
                else if (patient == null || cloud == null)
                {
                    errorText = "Pacient není propojen s cloudem nebo se nepodařilo načíst jeho údaje.";
                }
                else
                {
                    JArray fields = (json["patientdiff"]?["fields"]) as JArray;
                    // With no patientdiff.fields array the list passed is null, and Create falls
                    // back to comparing the values itself.
                    rows = SyncDiffPatientRow.Create(patient, cloud, fields?.Select(f => f.ToString()).ToArray());
                }

                // Runs after rows are assigned, because the header counts differing rows. It uses
                // the cloud object if present, otherwise the patient object. An exception thrown
                // before this line keeps the previous header.
                headerText = BuildHeaderText(cloud ?? patient);
            }
            catch (Exception e)
            {
                errorText = e.Message;
            }

            // Raised on every path, including after an exception, so the bindings always refresh.
            RaisePropertyChanged("Rows", "HeaderText", "ErrorText", "CanSync");
        }

        public void SelectAll(bool useCloud)
        {
            // Only differing rows are switched. Rows without a difference keep showing the cloud
            // value.
            foreach (SyncDiffPatientRow row in rows.Where(r => r.IsDiff))
            {
                row.UseCloud = useCloud;
            }
        }

        /// <summary>
        /// Propsání zvolených hodnot podle cíle (pcdoktor, medevio nebo oba). Při neúspěšném zápisu do Medevio
        /// vrací false a nastaví chybu.
        /// </summary>
        public bool Sync(string target)
        {
            // A target string outside the three constants sets both flags to false. Sync then
            // still returns true with an "ok" document.
            bool toAis = TARGET_PCDOKTOR.Equals(target) || TARGET_BOTH.Equals(target);
            bool toCloud = TARGET_MEDEVIO.Equals(target) || TARGET_BOTH.Equals(target);

            JObject aisFields = new JObject();
            JObject cloudFields = new JObject();

            foreach (SyncDiffPatientRow row in rows.Where(r => r.IsDiff))
            {
                // Choosing the cloud value puts it, converted by ToAisValue, into the AIS map
                // under AisKey. Choosing the AIS value puts it into the cloud map under Key, with
                // an empty value sent as JSON null.
                if (row.UseCloud)
                {
                    aisFields[row.AisKey] = row.ToAisValue(row.CloudRaw);
                }
                else
                {
                    cloudFields[row.Key] = new JValue(string.IsNullOrEmpty(row.AisRaw) ? null : row.AisRaw);

                    if ("street".Equals(row.Key))
                    {
                        // Ulice obsahuje i číslo, proto se popisné a orientační číslo vymažou
                        cloudFields["descriptiveNumber"] = new JValue((string)null);
                        cloudFields["guideNumber"] = new JValue((string)null);
                    }
                }
            }

            // Rodné číslo se do cloudu posílá spolu s datem narození
            SyncDiffPatientRow birthDateRow = rows.FirstOrDefault(r => "birthDate".Equals(r.Key));
            // The birth date is added only when a birth number is going to the cloud and no birth
            // date is already included. It is the AIS raw value if that row differs and the AIS
            // side was chosen, otherwise the cloud raw value. It is added only when non-empty.
            if (cloudFields["birthNumber"] != null && cloudFields["birthDate"] == null && birthDateRow != null)
            {
                string birthDate = (birthDateRow.IsDiff && birthDateRow.UseCloud == false) ? birthDateRow.AisRaw : birthDateRow.CloudRaw;
                if (string.IsNullOrEmpty(birthDate) == false)
                {
                    cloudFields["birthDate"] = birthDate;
                }
            }

            JObject cloudResult = null;
            // The service is called only when the target includes the cloud and at least one cloud
            // field exists. Otherwise cloudResult stays null and Doc gets no cloud entry.
            if (toCloud && cloudFields.Count > 0)
            {
                BaseWrapper cloudWrapper = integrationService.SyncDiffPatient(hwnd, integracion, prac, zam, pac, cloudFields);
                // A null wrapper is treated as a failure.
                bool cloudError = (cloudWrapper == null || "true".Equals(cloudWrapper.Error));

                cloudResult = new JObject();
                cloudResult["@error"] = cloudError ? "true" : "false";
                cloudResult["@message"] = cloudError ? (cloudWrapper?.Message ?? "Neznámá chyba") : "";
                // Lists every key that was sent, including the cleared number fields and any birth
                // date added above.
                cloudResult["fields"] = new JArray(cloudFields.Properties().Select(p => p.Name));

                if (cloudError)
                {
                    errorText = "Propsání do Medevio se nezdařilo: " + cloudResult["@message"];
                    RaisePropertyChanged("ErrorText");
                    // Returns before Doc is rebuilt, so Doc keeps its previous content and the AIS
                    // choices are not recorded.
                    return false;
                }
            }

            // The AIS map is placed in Doc under the TARGET_PCDOKTOR key even when it is empty.
            // This method does not send the AIS values anywhere else.
            doc = BuildDoc(target, "ok", null);
            doc["pac"] = pac;
            if (toAis)
            {
                doc[TARGET_PCDOKTOR] = aisFields;
            }
            if (cloudResult != null)
            {
                doc["medevio"] = cloudResult;
            }

            return true;
        }

        private static JObject BuildDoc(string target, string result, string message)
        {
            // A null message becomes an empty string, so @message is always a string.
            return new JObject { ["@target"] = target, ["@result"] = result, ["@message"] = message ?? "" };
        }

        private string BuildHeaderText(JObject patient)
        {
            // Last name, then first name, joined with a space and skipping empty parts. A null
            // patient gives an empty name.
            string name = string.Join(" ", new string[] { patient?["lastName"]?.ToString(), patient?["firstName"]?.ToString() }.Where(s => string.IsNullOrEmpty(s) == false));
            string bn = valvivex.etransaction.Tools.Helper.FormatBirthNumber(patient?["birthNumber"]?.ToString());
            SyncDiffPatientRow[] diff = rows.Where(r => r.IsDiff == true).ToArray();

            string text = $"{name} · {bn}";

            // Differing rows add a count and their lower-cased labels. Equal rows add a short note
            // that the data match. With no rows, as after a load error, only the name and birth
            // number remain.
            if (diff.Length > 0)
            {
                text += $" — rozdíl v {diff.Length} údajích: {string.Join(", ", diff.Select(r => r.Label.ToLowerInvariant()))}. U každého vyberte, která hodnota je správná.";
            }
            else if (rows.Count > 0)
            {
                text += $" — údaje v {productName} a Medevio jsou shodné.";
            }

            return text;
        }

        private void RaisePropertyChanged(params string[] names)
        {
            foreach (string propertyName in names)
            {
                // Raises one PropertyChanged event per name, in the order the names are given.
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
