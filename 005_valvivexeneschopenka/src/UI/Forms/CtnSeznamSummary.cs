/*
 * Shows one grid record as read-only text in a label. Three fixed lines come from the record's
 * fields, then one line is added for each simple top-level property of its JSON detail.
 */
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace valvivex.eNeschopenka.UI.Forms
{
    /// <summary>
    /// Souhrn vybraného podání v knize podání: údaje řádku a jednoduché hodnoty z detailu podání
    /// </summary>
    public class CtnSeznamSummary : UserControl
    {
        private readonly Label lblSouhrn = new Label { Dock = DockStyle.Fill, AutoSize = false };

        public CtnSeznamSummary()
        {
            Controls.Add(lblSouhrn);
        }

        public void ReadFromJson(SeznamGridRecord record)
        {
            var text = new StringBuilder();
            text.AppendLine($"Podání: {record.typPodani}   Stav: {record.stav}   Číslo DPN: {record.cisloDPN}");
            text.AppendLine($"Pacient: {record.pacient}   RČ: {record.rc}   IČPE: {record.icpe}");
            text.AppendLine($"Podáno: {record.datumPodani}   Odesláno: {record.datumOdeslani}   Uživatel: {record.uzivatel}");
            if (record.detailJson != null)
            {
                // Objects, arrays and "xmlais" are skipped. For example, {"a":1,"b":{}} adds only
                // "a: 1".
                foreach (JProperty p in record.detailJson.Properties().Where(p => p.Value.Type != JTokenType.Object && p.Value.Type != JTokenType.Array && p.Name != "xmlais"))
                    text.AppendLine($"{p.Name}: {p.Value}");
            }
            // Each call replaces the whole text, so the summary shows only the latest record.
            lblSouhrn.Text = text.ToString();
        }
    }
}
