/*
 * A WinForms control that lists the sick-leave queue in a read-only grid and runs two gateway
 * actions over it. Odeslat signs each eligible record with the user's certificate, compresses it
 * and encrypts it for a CSSZ certificate downloaded once per run. It then submits the record and
 * writes each state change to the database. StahniDorucenky polls each sent record by its
 * correlation ID, marks it accepted or rejected from the processing protocol, then asks the
 * gateway to delete the submission. Both actions run through akce, which reloads the grid
 * afterwards; EpnSqlClient, UserProperties and Confuser are read by every action, and the
 * Synchronizer sr is shared by all transfers and aborted from OnFormClosed.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Xml;
using valvivex.eneschopenka.Persistor;
using valvivex.eneschopenka.Tools.UI.Common;
using valvivex.eneschopenka.UI.ConfigurationUser;
using VALVIVEX.Tools.Certificates;

namespace valvivex.eneschopenka.UI.Fronta
{
    /// <summary>
    /// Fronta neschopenek k odeslání na ČSSZ: odešle připravené (podepsané certifikátem uživatele, komprimované
    /// a zašifrované pro certifikát ČSSZ) podáním GovTalk na bránu podle ServerId uživatele, stáhne doručenky
    /// (protokol zpracování) odeslaných a podání na bráně smaže.
    /// Adresy z appSettings: "eNeschopenka.Brana.&lt;ServerId&gt;" (URL brány GovTalk) a
    /// "eNeschopenka.Certifikat.&lt;ServerId&gt;" (URL, odkud se stáhne šifrovací certifikát ČSSZ).
    /// </summary>
    public class CtrFronta : UserControl
    {
        /// <summary>
        /// Namespace of the processing protocol; StahniDorucenky binds it to the prefix ns0 to look
        /// for error elements.
        /// </summary>
        private const string NAMESPACEPROTOKOL = "http://schemas.cssz.cz/epodani/protokol/1.0.0";
        /// <summary>
        /// Preference key under which the column widths are stored as one comma-separated string.
        /// </summary>
        private const string _ENESCHOPENKA_FRONTA_COLUMN_WIDTHS = "EneschopenkaFrontaColumnWidths";

        private UserProperties userProperties;
        internal ConfUser Confuser;
        private EpnSqlClient epnSqlClient;
        /// <summary>
        /// Receives the SQL client and user properties through the property setters below; LoadData
        /// fills dsNeschopenka through it.
        /// </summary>
        private readonly DataRetriever dataRetriever = new DataRetriever();
        private readonly DsNeschopenka dsNeschopenka = new DsNeschopenka();
        /// <summary>
        /// Shared by every gateway call made here; OnFormClosed sets its Terminated flag and runs
        /// its queued abort delegates.
        /// </summary>
        private readonly Synchronizer sr = new Synchronizer();

        private DataGridView dataGridView;
        private Button btnOdeslat;
        private Button btnDorucenky;
        private Button btnObnovit;
        private Button btnZalozkaSklad;
        private Label lblStav;

        /// <summary>
        /// Tlačítko záložky Odeslané: hostitel přepne na sklad.
        /// </summary>
        public event EventHandler OnCtrFronta_ChangeTabToSklad;

        public CtrFronta()
        {
            dataGridView = new DataGridView();
            dataGridView.Name = "dataGridView";
            dataGridView.Dock = DockStyle.Fill;
            dataGridView.ReadOnly = true;
            dataGridView.AllowUserToAddRows = false;
            dataGridView.AutoGenerateColumns = false;
            dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // Column names equal the bound property names; the order of these calls is the order
            // in which widths are saved and restored by index.
            sloupec("PacientPrijmeniJmeno", "Pacient", 180);
            sloupec("PacientRC", "Rodné číslo", 100);
            sloupec("Typ", "Díl", 60);
            sloupec("GridCisloPn", "Číslo PN", 120);
            sloupec("Vznik", "Vznik", 130);
            sloupec("StavCssz", "Stav", 90);
            sloupec("PrijetiCssz", "ČSSZ", 90);
            // With AutoGenerateColumns off, only the seven columns added above are shown, whatever
            // properties the records expose.
            dataGridView.DataSource = dsNeschopenka;

            // The null check lets the button do nothing when the host has not subscribed.
            btnZalozkaSklad = tlacitko("btnZalozkaSklad", "Odeslané", (s, e) => { if (OnCtrFronta_ChangeTabToSklad != null) OnCtrFronta_ChangeTabToSklad(s, e); });
            btnObnovit = tlacitko("btnObnovit", "Obnovit", (s, e) => LoadData());
            // Both network actions go through akce, which shows the returned count and catches
            // their exceptions.
            btnDorucenky = tlacitko("btnDorucenky", "Stáhnout doručenky", (s, e) => akce(StahniDorucenky));
            btnOdeslat = tlacitko("btnOdeslat", "Odeslat", (s, e) => akce(Odeslat));
            lblStav = new Label();
            lblStav.Name = "lblStav";
            lblStav.AutoSize = true;
            lblStav.Dock = DockStyle.Left;

            Panel pnlTlacitka = new Panel();
            pnlTlacitka.Dock = DockStyle.Bottom;
            pnlTlacitka.Height = 34;
            pnlTlacitka.Controls.AddRange(new Control[] { lblStav, btnZalozkaSklad, btnObnovit, btnDorucenky, btnOdeslat });
            Controls.Add(dataGridView);
            Controls.Add(pnlTlacitka);
            // Reloads on becoming visible only once a SQL client has been assigned, so showing the
            // control earlier does not query the database.
            VisibleChanged += (s, e) => { if (Visible && epnSqlClient != null) LoadData(); };
        }

        private void sloupec(string property, string header, int width)
        {
            DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();
            c.Name = property;
            c.DataPropertyName = property;
            c.HeaderText = header;
            // The scaling factor is applied as a percentage: a factor of 125 and a width of 180
            // give (int)(125 * 0.01 * 180) = 225 pixels; fractions are truncated.
            c.Width = (int)(UIHelper.FormScalingFactor * 0.01 * width);
            dataGridView.Columns.Add(c);
        }

        private Button tlacitko(string name, string text, EventHandler click)
        {
            Button b = new Button();
            b.Name = name;
            b.Text = text;
            b.AutoSize = true;
            b.Dock = DockStyle.Right;
            b.Click += click;
            return b;
        }

        /// <summary>
        /// The setter passes the same client to dataRetriever, so it must be set before LoadData or
        /// any action runs.
        /// </summary>
        internal EpnSqlClient EpnSqlClient
        {
            get { return epnSqlClient; }
            set
            {
                epnSqlClient = value;
                dataRetriever.EpnSqlClient = value;
            }
        }

        /// <summary>
        /// Also passed to dataRetriever; Odeslat reads its Icpe to decide which records this user
        /// may send.
        /// </summary>
        internal UserProperties UserProperties
        {
            get { return userProperties; }
            set
            {
                userProperties = value;
                dataRetriever.UserPropertiesFrontaSklad = value;
            }
        }

        /// <summary>
        /// Načte frontu (aktivní neschopenky) z databáze.
        /// </summary>
        internal void LoadData()
        {
            TraceHelper.WriteLine(this, "+", "LoadData");
            dataRetriever.LoadDataFronta(dsNeschopenka);
            TraceHelper.WriteLine(this, "-", "LoadData", dsNeschopenka.Count.ToString());
        }

        /// <summary>
        /// Exceptions from the action are logged and shown in the status label instead of
        /// propagating. The finally block reloads the grid even after a failure, so state changes
        /// already written for earlier records become visible.
        /// </summary>
        private void akce(Func<int> akce)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                lblStav.Text = string.Format("Zpracováno neschopenek: {0}", akce());
            }
            catch (Exception ex)
            {
                TraceHelper.WriteLine(this, "x", "akce", ex);
                lblStav.Text = ex.Message;
            }
            finally
            {
                Cursor = Cursors.Default;
                LoadData();
            }
        }

        /// <summary>
        /// Adresa z appSettings pro ServerId uživatele.
        /// </summary>
        private string adresa(string druh)
        {
            // For example, druh "Brana" and ServerId 2 give the key "eNeschopenka.Brana.2".
            string klic = "eNeschopenka." + druh + "." + Confuser.ServerId;
            string url = ConfigurationManager.AppSettings[klic];
            // A missing or blank address throws, which akce shows as the status text.
            if (string.IsNullOrWhiteSpace(url))
            {
                throw new ConfigurationErrorsException(string.Format("V nastavení aplikace chybí adresa {0}.", klic));
            }
            return url;
        }

        /// <summary>
        /// Odešle všechny neschopenky fronty připravené k odeslání z ICPE uživatele; vrátí počet odeslaných.
        /// </summary>
        internal int Odeslat()
        {
            TraceHelper.WriteLine(this, "+", "Odeslat");
            // Without a configured certificate, or one lacking a private key, the run stops here
            // before any record is touched.
            Certificate podpisovy = Confuser.Certificate == null ? null : new CertificateTools().FindCertificateInPersonalStore(Confuser.Certificate);
            if (podpisovy == null || !podpisovy.InnerCertificate.HasPrivateKey)
            {
                throw new ApplicationException("V konfiguraci není vybrán certifikát s privátním klíčem pro podpis neschopenek.");
            }
            IResult certCssz = null;
            X509Certificate2[] prijemci = null;
            int pocet = 0;
            // Iterates a copy of the loaded queue; each record is reloaded from the database by Id
            // before it is sent.
            foreach (INeschopenkaGridRecord zaznam in dsNeschopenka.ToList())
            {
                // Skips records that fail the send condition or belong to a different ICPE than
                // the user's.
                if (!Neschopenka.PodminkaOdeslani(zaznam.Aktivni, zaznam.StavCssz) || !Neschopenka.EnabledForIcpeStatic(zaznam.OdesilaIcpe, userProperties.Icpe))
                {
                    continue;
                }
                // The CSSZ certificate is fetched lazily, only when a first eligible record
                // appears. A failed download throws and ends the run, while records already sent
                // keep their new state.
                if (prijemci == null)
                {
                    certCssz = down.ENeschopenka.DownTrans(sr, new down.Params(adresa("Certifikat")));
                    if (!(certCssz is down.Result))
                    {
                        throw new ApplicationException("Nepodařilo se stáhnout šifrovací certifikát ČSSZ.");
                    }
                    prijemci = new X509Certificate2[] { new X509Certificate2(((down.Result)certCssz).Data) };
                }
                Neschopenka neschopenka = new Neschopenka();
                // The branch code is written before the content is serialized, so it is part of
                // the signed content.
                neschopenka.LoadFromDb(epnSqlClient, zaznam.Id);
                neschopenka.SetSSZKod(epnSqlClient, Confuser.PobockaCsszKod);
                byte[] obsah;
                using (MemoryStream ms = new MemoryStream())
                {
                    neschopenka.SaveCSSZContent(ms, false);
                    obsah = ms.ToArray();
                }
                // The signature is detached: it covers the uncompressed content but does not embed
                // it, and it is sent next to the encrypted data in CsszMessageSigned.
                SignedCms podpis = new SignedCms(new ContentInfo(obsah), true);
                podpis.ComputeSignature(new CmsSigner(podpisovy.InnerCertificate));
                byte[] komprimovano = CsszToolbox.Compress(obsah);
                byte[] zasifrovano = CsszToolbox.Encrypt(ref komprimovano, ref prijemci);

                // SendBegin is stored before the transfer, so a record interrupted mid-call is
                // left in that state.
                neschopenka.SetStavCssz(epnSqlClient, DataTableNeschopenkyStavCssz.SendBegin);
                IResult vysledek = cssz.ENeschopenka.CsszTrans(sr, new cssz.Params(adresa("Brana"), "", "request", "submit",
                    new CsszMessageSigned(zasifrovano, podpis.Encode()), UIHelper.HostProduct,
                    typeof(CtrFronta).Assembly.GetName().Version.ToString(), Confuser.NoticeMail, ""));
                // Any result other than cssz.Result leaves odpoved null, and the record takes the
                // failure branch.
                XmlDocument odpoved = vysledek is cssz.Result ? ((cssz.Result)vysledek).XmlResult.XmlDocument : null;
                // Only the qualifier "acknowledgement" counts as accepted by the gateway.
                if (odpoved != null && CsszToolbox.GovTalkSelectString(odpoved, "/g:GovTalkMessage/g:Header/g:MessageDetails/g:Qualifier/text()") == "acknowledgement")
                {
                    int interval;
                    // If PollInterval is missing or not a number, interval stays 0, and the next
                    // poll time is set to now.
                    int.TryParse(CsszToolbox.GovTalkSelectString(odpoved, "/g:GovTalkMessage/g:Header/g:MessageDetails/g:ResponseEndPoint/@PollInterval"), out interval);
                    // StahniDorucenky later polls and deletes the submission with this correlation
                    // ID.
                    neschopenka.SetCorrelationId(epnSqlClient, CsszToolbox.GovTalkSelectString(odpoved, "/g:GovTalkMessage/g:Header/g:MessageDetails/g:CorrelationID/text()"));
                    neschopenka.SetOdeslani(epnSqlClient, DateTime.Now);
                    neschopenka.SetNextPool(epnSqlClient, DateTime.Now.AddSeconds(interval), interval);
                    neschopenka.SetStavCssz(epnSqlClient, DataTableNeschopenkyStavCssz.SendFinish);
                    neschopenka.SetHistorie(epnSqlClient, "Odesláno");
                    pocet++;
                }
                else
                {
                    // Neodeslaná zůstává připravená; chyba se uloží k záznamu.
                    neschopenka.SetChyby(epnSqlClient, chyby(vysledek, odpoved));
                    // Returning the record to Pripraveno makes it eligible again on the next
                    // Odeslat run.
                    neschopenka.SetStavCssz(epnSqlClient, DataTableNeschopenkyStavCssz.Pripraveno);
                    neschopenka.SetHistorie(epnSqlClient, "Odeslání selhalo");
                }
            }
            TraceHelper.WriteLine(this, "-", "Odeslat", pocet.ToString());
            return pocet;
        }

        /// <summary>
        /// Stáhne doručenky odeslaných neschopenek fronty (dotazem poll na bránu podle CorrelationID): podle protokolu
        /// zpracování je označí přijaté nebo odmítnuté, podání na bráně smaže a neschopenku dokončí; vrátí počet doručenek.
        /// </summary>
        internal int StahniDorucenky()
        {
            TraceHelper.WriteLine(this, "+", "StahniDorucenky");
            int pocet = 0;
            foreach (INeschopenkaGridRecord zaznam in dsNeschopenka.ToList())
            {
                // Only records that were sent, or are already being polled, are polled.
                if (zaznam.StavCssz != DataTableNeschopenkyStavCssz.SendFinish && zaznam.StavCssz != DataTableNeschopenkyStavCssz.Poll)
                {
                    continue;
                }
                Neschopenka neschopenka = new Neschopenka();
                neschopenka.LoadFromDb(epnSqlClient, zaznam.Id);
                // The address is read for each record, so a missing setting throws on the first
                // eligible record.
                string brana = adresa("Brana");
                IResult vysledek = cssz.ENeschopenka.CsszTransNasty(sr, new cssz.NastyParams(brana, neschopenka.CorrelationId, "poll", "submit"));
                cssz.Result r = vysledek as cssz.Result;
                string qualifier = r == null ? null : CsszToolbox.GovTalkSelectString(r.XmlResult.XmlDocument, "/g:GovTalkMessage/g:Header/g:MessageDetails/g:Qualifier/text()");
                // A plain acknowledgement means the receipt is not ready yet; the record is left
                // as it is and polled again next time.
                if (qualifier == "acknowledgement")
                {
                    continue;
                }
                // Poll is stored before the reply is evaluated, so a failed poll leaves the record
                // in Poll for the next attempt.
                neschopenka.SetStavCssz(epnSqlClient, DataTableNeschopenkyStavCssz.Poll);
                // When r is null, qualifier is null too, so the first test is true and
                // r.ZpracovaniProtokolXml is not read.
                if (qualifier != "response" || r.ZpracovaniProtokolXml == null)
                {
                    neschopenka.SetChyby(epnSqlClient, chyby(vysledek, r == null ? null : r.XmlResult.XmlDocument));
                    neschopenka.SetHistorie(epnSqlClient, "Stažení doručenky selhalo");
                    continue;
                }
                XmlNamespaceManager ns = new XmlNamespaceManager(r.ZpracovaniProtokolXml.NameTable);
                ns.AddNamespace("ns0", NAMESPACEPROTOKOL);
                // A HlavniChyba anywhere in the protocol, or a Chyba under ZpracovaniVysledek,
                // marks the record as rejected.
                bool odmitnuto = r.ZpracovaniProtokolXml.SelectSingleNode("//ns0:HlavniChyba | //ns0:ZpracovaniVysledek/ns0:Chyba", ns) != null;
                neschopenka.SetPrijetiCssz(epnSqlClient, odmitnuto ? DataTableNeschopenkyPrijetiCssz.Odmitnuto : DataTableNeschopenkyPrijetiCssz.Prijato);
                neschopenka.SetChyby(epnSqlClient, chyby(vysledek, null));
                neschopenka.SetHistorie(epnSqlClient, odmitnuto ? "Odmítnuto" : "Přijato");
                // The receipt is counted even if the delete request below fails.
                pocet++;

                // Only a successful delete finishes the record. Otherwise it stays in Poll with
                // its acceptance already stored and is polled again on the next run.
                IResult smazano = cssz.ENeschopenka.CsszTransNasty(sr, new cssz.NastyParams(brana, neschopenka.CorrelationId, "request", "delete"));
                if (smazano != null && smazano.IsSuccessful)
                {
                    neschopenka.SetStavCssz(epnSqlClient, DataTableNeschopenkyStavCssz.Delete);
                    neschopenka.SetAktivni(epnSqlClient, DataTableNeschopenkyAktivni.Dokonceno);
                }
            }
            TraceHelper.WriteLine(this, "-", "StahniDorucenky", pocet.ToString());
            return pocet;
        }

        /// <summary>
        /// Výsledek transakce jako &lt;Root&gt;&lt;Result .../&gt;&lt;/Root&gt; (čte Neschopenka.SelectStringChyby);
        /// odpověď brány GovTalk, je-li, přímo pod Result.
        /// </summary>
        private static XmlElement chyby(IResult vysledek, XmlDocument odpoved)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Root");
            doc.AppendChild(root);
            if (vysledek != null)
            {
                // The result writes its own element, named Result, directly under Root.
                using (XmlWriter w = root.CreateNavigator().AppendChild())
                {
                    vysledek.ToXml("Result", w);
                }
            }
            else
            {
                // A null result gets a substitute Result element, so readers always find one under
                // Root.
                XmlElement result = doc.CreateElement("Result");
                result.AppendChild(doc.CreateElement("ChybaModulu")).InnerText = "Přenos byl přerušen.";
                root.AppendChild(result);
            }
            // Checks for Result because ToXml might not have written an element with that name.
            if (odpoved != null && root["Result"] != null)
            {
                // ImportNode is needed because the response belongs to a different XmlDocument.
                root["Result"].AppendChild(doc.ImportNode(odpoved.DocumentElement, true));
            }
            return root;
        }

        internal void ShowConfiguration()
        {
            // Passes the window handle of the owning form, or 0 when the control is not on a form.
            Form owner = FindForm();
            if (Confuser.ShowConfiguration(owner == null ? 0 : owner.Handle.ToInt32(), epnSqlClient, userProperties) == DialogResult.OK)
            {
                // The configuration is reloaded from the database only when the dialog was
                // confirmed.
                Confuser.LoadFromDb(epnSqlClient, userProperties);
            }
        }

        /// <summary>
        /// Při zavření okna přeruší probíhající přenos.
        /// </summary>
        internal void OnFormClosed(object sender, FormClosingEventArgs e)
        {
            // Runs under SyncRoot so that setting Terminated and draining the abort queue happen
            // as one step with respect to other code locking it.
            lock (sr.SyncRoot)
            {
                sr.Terminated = true;
                while (sr.abortGroup.Count > 0)
                {
                    sr.abortGroup.Dequeue()();
                }
            }
        }

        internal void SaveUserPreferences(FormPreferencesWrapper w)
        {
            if (w != null)
            {
                // Stores widths in column order, for example "180,100,60,120,130,90,90".
                w[_ENESCHOPENKA_FRONTA_COLUMN_WIDTHS] = string.Join(",", dataGridView.Columns.Cast<DataGridViewColumn>().Select(c => c.Width.ToString()));
            }
        }

        internal void RestoreUserPreferences(FormPreferencesWrapper w)
        {
            string sirky = w == null ? null : w[_ENESCHOPENKA_FRONTA_COLUMN_WIDTHS];
            if (!string.IsNullOrEmpty(sirky))
            {
                string[] s = sirky.Split(',');
                // A shorter or longer list is tolerated, and values that do not parse leave that
                // column's width unchanged.
                for (int i = 0; i < s.Length && i < dataGridView.Columns.Count; i++)
                {
                    int sirka;
                    if (int.TryParse(s[i], out sirka)) dataGridView.Columns[i].Width = sirka;
                }
            }
        }
    }
}
