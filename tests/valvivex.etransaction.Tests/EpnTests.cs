/*
 * Exercises the eNeschopenka book through reflection on an object created with EKontrolTests
 * helpers. Its database lives in a per-instance temp folder named through the MSQL.Folder
 * environment variable. Forms are driven by OnWindows: before the window-showing call, it hooks an
 * Application.Idle handler that works each newly visible form in turn. The static pending field
 * lets Dispose unhook a handler a test left behind. Query and Set attach epn.pg for a single
 * statement to seed or inspect rows. Pn builds the input XML, and each test varies its birth
 * number or diagnosis.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using MSQL;
using NETMSXML2;
using Xunit;
using MX = Mono.Security.X509;

namespace valvivex.etransaction.Tests
{
    /// <summary>
    /// The eNeschopenka book (J008-20..23) as the host starts it: module "ecommunication", CreateObject
    /// valvivex.eneschopenka.epnstarter, the database epn.pg in the SQLite MSQL stand-in (a folder of its own), the
    /// windows under Xvfb, sending to the ČSSZ GovTalk stand-in on port 18561 (App.config).
    /// </summary>
    [Collection("ekontrol")]
    public class EpnTests : IDisposable
    {
        /// <summary>
        /// Used both in the form's ICPE element and as the icpe key checked in the tables.
        /// </summary>
        private const int Icpe = 12345674;
        /// <summary>
        /// Goes into the form's Settings, and is the userid key of the certificate row.
        /// </summary>
        private const int UserId = 7;
        /// <summary>
        /// Unique per test instance, so each test gets its own database folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "epn-" + Guid.NewGuid().ToString("N"));
        private readonly object epn;

        public EpnTests()
        {
            // Set before the object is created, so epn.pg is placed in this folder. The variable
            // is process-wide, so it is cleared again in Dispose.
            Environment.SetEnvironmentVariable("MSQL.Folder", folder);
            epn = EKontrolTests.CreateObject(EKontrolTests.Module(), "valvivex.eneschopenka.epnstarter");
        }

        public void Dispose()
        {
            // Removes an idle handler that is still hooked when a test ended before all its
            // windows appeared.
            Application.Idle -= pending;
            Environment.SetEnvironmentVariable("MSQL.Folder", null);
            // A folder that can't be removed yet does not fail the test.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// Looks up a public method by name on the runtime type. Overloads would make GetMethod
        /// throw AmbiguousMatchException.
        /// </summary>
        private object Call(string method, params object[] args) => epn.GetType().GetMethod(method).Invoke(epn, args);

        /// <summary>
        /// The diagnosis is passed as a whole element, so a test can drop it by passing "". The
        /// birth number is the value tests vary.
        /// </summary>
        internal static string Pn(string rodneCislo, string diagnoza = "<DiagnozaKod>J060</DiagnozaKod>") =>
            "<ePN><Settings><PacientId>42</PacientId><UserName>MUDr. Jan Novák</UserName><UserId>" + UserId + "</UserId></Settings>" +
            "<FormularHPN typFormulare='HPNDil1' xmlns='http://schemas.cssz.cz/nem/hpn/1.0.0'><FormularOprava>false</FormularOprava>" +
            "<PojistenecIdentifikace><Jmeno>Petr</Jmeno><Prijmeni>Dvořák</Prijmeni><RodneCislo>" + rodneCislo + "</RodneCislo></PojistenecIdentifikace>" +
            "<PobytVDobeNeschopnostiAdresa><Ulice>Dlouhá</Ulice><CisloPopisne>12</CisloPopisne><Obec>Praha</Obec><PSC>11000</PSC><Stat>CZ</Stat></PobytVDobeNeschopnostiAdresa>" +
            "<ZaslaniLekarId><ICPE>" + Icpe + "</ICPE></ZaslaniLekarId><NeschopnostPrace><VystaveniDatum>2024-05-02</VystaveniDatum>" +
            "<NeschopnostPraceZacatekDatum>2024-05-02</NeschopnostPraceZacatekDatum>" + diagnoza + "<NemocDruhKod>NEM</NemocDruhKod></NeschopnostPrace></FormularHPN></ePN>";

        private static DOMDocument60Class Doc(string xml = null)
        {
            var doc = new DOMDocument60Class();
            // Without xml the document stays empty, for use as an output parameter.
            if (xml != null) doc.loadXML(xml);
            return doc;
        }

        /// <summary>
        /// Each call attaches epn.pg, runs one select and detaches in finally. Rows come back as a
        /// two-dimensional array indexed [row, column].
        /// </summary>
        private object[,] Query(string select)
        {
            var msql = new SqlClientSharp();
            msql.Attach("epn.pg", "");
            try { return (object[,])msql.Query("epn.pg", select, null, null); }
            finally { msql.Detach("epn.pg"); }
        }

        /// <summary>
        /// Writes one row's columns; tests use it to seed configuration or move a stored form to
        /// another state.
        /// </summary>
        private void Set(string table, string[] columns, object[] values)
        {
            var msql = new SqlClientSharp();
            msql.Attach("epn.pg", "");
            try { msql.Set("epn.pg", table, columns, values); }
            finally { msql.Detach("epn.pg"); }
        }

        /// <summary>
        /// Depth-first search. It returns the control itself if it is a T that passes which,
        /// otherwise the first match among its children in order, and null if there is none.
        /// </summary>
        private static T Find<T>(Control control, Func<T, bool> which = null) where T : Control =>
            control is T t && (which == null || which(t)) ? t : control.Controls.Cast<Control>().Select(c => Find(c, which)).FirstOrDefault(c => c != null);

        /// <summary>
        /// Matched on Text, so a mnemonic's ampersand is part of the string, as in "&amp;OK".
        /// </summary>
        private static Button Button(Control form, string text) => Find<Button>(form, b => b.Text == text);

        /// <summary>Runs act on the first window that opens (the book's main window), then closes it.</summary>
        private void OnWindow(Action<Form> act) => OnWindows(form => { act(form); form.Close(); });

        /// <summary>Works the windows that open one after another (a dialog opened from a window is the next one).</summary>
        private static EventHandler pending;

        private void OnWindows(params Action<Form>[] acts)
        {
            // next counts the actions used, and seen keeps a window from being worked twice, so
            // forms are handled in the order they appear.
            int next = 0;
            var seen = new System.Collections.Generic.HashSet<Form>();
            EventHandler idle = null;
            pending = idle = (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                // The last visible open form is the newest window. One already handled, or one
                // arriving after all actions are used, is left alone.
                if (form == null || seen.Contains(form) || next >= acts.Length)
                    return;
                seen.Add(form);
                Action<Form> act = acts[next++];
                // Unhooked when the last action is taken, before it runs, so windows that action
                // opens are not picked up.
                if (next == acts.Length)
                    Application.Idle -= idle;
                Application.DoEvents();   // the window's Shown, where it loads its data
                // An action's exception is logged and its form closed, so the modal call in the
                // test returns and the assertions report the failure instead of the run hanging.
                try { act(form); } catch (Exception ex) { Console.WriteLine("WINDOWERR " + ex); form.Close(); }
            };
            Application.Idle += idle;
        }

        [Fact]
        public void J008_22_ConfiguresBranchServerAndCertificatePerIcpe()
        {
            // Placed in the personal store so the selection window can list it, and removed in the
            // finally block.
            MX.X509Certificate made = DoctorCertificate("MUDr. Konfigurace Test");
            try
            {
                var cert = new X509Certificate2(made.RawData);
                string vybrano = null, upozorneni = null;
                OnWindows(
                    config =>
                    {
                        Find<MaskedTextBox>(config, t => t.Name == "txtPobockaCsszKod").Text = "220";
                        Find<TextBox>(config, t => t.Name == "txtMail").Text = "lekar@example.cz";
                        Find<RadioButton>(config, r => r.Name == "rdbServerIdOstry2").Checked = true;
                        // Opens the certificate list, worked by the second action. The info box
                        // that follows is handled by the third, and the test expects both to close
                        // before this click returns.
                        Find<Button>(config, b => b.Name == "btnVyberCertifikat").PerformClick();
                        vybrano = Find<TextBox>(config, t => t.Name == "txtCertifikat").Text;
                        Find<Button>(config, b => b.Name == "btnOK").PerformClick();
                    },
                    select =>
                    {
                        DataGridView grid = Find<DataGridView>(select);
                        // Picks the row whose first cell names this certificate, since the store
                        // may hold others.
                        grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells[0].FormattedValue.ToString().Contains("Konfigurace")).Cells[0];
                        Button(select, "&OK").PerformClick();
                    },
                    info => { upozorneni = info.Text; info.Close(); });
                // Returns true when confirmed with OK. The three windows above are worked during
                // this call.
                Assert.True((bool)Call("ShowConfiguration", 0, Icpe, UserId));
                Assert.Contains("MUDr. Konfigurace Test", vybrano);
                Assert.Equal("Certifikát pro podání na ČSSZ", upozorneni);

                object[,] icpe = Query("select pobockacssz, noticemail, serverid from icpe where icpe = " + Icpe);
                // rdbServerIdOstry2 is stored as serverid 1. The value is converted to long
                // because the store's integer type may differ.
                Assert.Equal(new object[] { "220", "lekar@example.cz", 1L }, new[] { icpe[0, 0], icpe[0, 1], Convert.ToInt64(icpe[0, 2]) });
                object[,] certifikat = Query("select issuer, serialnumber from certifikaty where userid = " + UserId);
                // The stored issuer and serial number are those of the certificate chosen in the
                // list.
                Assert.Equal(new object[] { cert.Issuer, cert.SerialNumber }, new[] { certifikat[0, 0], certifikat[0, 1] });
            }
            finally
            {
                // Removed whatever the outcome, so the personal store does not keep test
                // certificates.
                MX.X509StoreManager.CurrentUser.Personal.Remove(made);
            }
        }

        [Fact]
        public void J008_22_MailWithoutAtSignIsRefusedAtOnce()
        {
            string chyba = null;
            var trvani = System.Diagnostics.Stopwatch.StartNew();
            OnWindows(
                config =>
                {
                    Find<MaskedTextBox>(config, t => t.Name == "txtPobockaCsszKod").Text = "220";
                    Find<TextBox>(config, t => t.Name == "txtMail").Text = "mudrjannovakordinacepraktika";
                    // Restarted just before OK and stopped when the message box appears, so it
                    // measures how long the refusal takes.
                    trvani.Restart();
                    Find<Button>(config, b => b.Name == "btnOK").PerformClick();
                    // Cancel closes the window after the refusal, so ShowConfiguration returns
                    // false.
                    Find<Button>(config, b => b.Name == "btnCancel").PerformClick();
                },
                box => { trvani.Stop(); chyba = box.Text; box.Close(); });
            Assert.False((bool)Call("ShowConfiguration", 0, Icpe, UserId));
            // A form's Text is its caption, which is empty here.
            Assert.Equal("", chyba);
            Assert.True(trvani.Elapsed < TimeSpan.FromSeconds(5), trvani.Elapsed.ToString());
            // No icpe row exists for this ICPE, so the refused values were never written.
            Assert.Equal(0, Query("select pobockacssz from icpe where icpe = " + Icpe).GetLength(0));
        }

        [Fact]
        public void J008_20_BrowsesTheStoreWithHistoryAndDetail()
        {
            // PrevezmiPn returns '|'-separated fields. The first is the stored id, parsed below as
            // a Guid.
            string id = ((string)Call("PrevezmiPn", Doc(Pn("8001011238")), Doc())).Split('|')[0];
            Call("PrevezmiPn", Doc(Pn("8001011238")), Doc());   // stays in the queue
            // the first one as sent and accepted: it leaves the queue for the store
            Set("neschopenky", new[] { "id", "aktivni", "stavcssz", "prijeticssz" }, new object[] { Guid.Parse(id), 1, 4, 1 });

            // -1 marks a count never read, so a window that never opened fails the comparison.
            int fronta = -1, sklad = -1, prubeh = -1;
            string detail = null;
            OnWindows(
                main =>
                {
                    // Only the visible grid is counted, since the window may hold more than one.
                    sklad = Find<DataGridView>(main, g => g.Visible).RowCount;
                    // Průběh opens the history window (second action) and Detail the detail form
                    // (third). Each closes itself, and then Fronta switches to the queue.
                    Button(main, "Prů&běh").PerformClick();
                    Button(main, "D&etail").PerformClick();
                    Button(main, "&Fronta").PerformClick();
                    fronta = Find<DataGridView>(main, g => g.Visible).RowCount;
                    main.Close();
                },
                history => { prubeh = Find<DataGridView>(history).RowCount; history.Close(); },
                form => { detail = Find<TextBox>(form, t => t.Name == "txtHistorie").Text; form.Close(); });
            Call("ShowMainForm", 0, Icpe, UserId, "MUDr. Jan Novák", 42, false);
            // One row each: the accepted form in the store, the other form in the queue, and one
            // history entry.
            Assert.Equal(new[] { 1, 1, 1 }, new[] { sklad, fronta, prubeh });
            Assert.Contains("Vznik", detail);
        }

        [Fact]
        public void J008_21_AcceptsValidatesNumbersAndStores()
        {
            DOMDocument60Class result = Doc();
            // count="0" is expected for a form with no problems.
            string first = (string)Call("PrevezmiPn", Doc(Pn("8001011238")), result);
            Assert.Contains("count=\"0\"", result.xml);
            string second = (string)Call("PrevezmiPn", Doc(Pn("8001011238")), Doc());
            string[] a = first.Split('|'), b = second.Split('|');
            // The second field is the ICPE and the fourth is empty.
            Assert.Equal(new[] { Icpe.ToString(), "" }, new[] { a[1], a[3] });
            // The third field rises by one with each accepted form: if the first form gives n, the
            // second gives n + 1.
            Assert.Equal(long.Parse(a[2]) + 1, long.Parse(b[2]));

            // a form without its diagnosis fails the checks and is not stored
            result = Doc();
            // ValidujPn returns the number of problems; the missing DiagnozaKod gives 1 and is
            // named in the result.
            Assert.Equal(1, (int)Call("ValidujPn", Doc(Pn("8001011238", "")), result));
            Assert.Contains("DiagnozaKod", result.xml);
            // A form that fails validation is not taken, and the return is empty.
            Assert.Equal("", (string)Call("PrevezmiPn", Doc(Pn("8001011238", "")), Doc()));
            // Only the two valid forms from above are stored, each with one Vznik history row.
            Assert.Equal(2L, Convert.ToInt64(Query("select count(*) from neschopenky")[0, 0]));
            Assert.Equal(2L, Convert.ToInt64(Query("select count(*) from historie where popis = 'Vznik'")[0, 0]));
        }

        [Fact]
        public void J008_21_ChecksFollowTheFormType()
        {
            // a second part needs the end of the inability and the decision date, a first part does not
            string dil2 = Pn("8001011238").Replace("HPNDil1", "HPNDil2")
                .Replace("<ZaslaniLekarId>", "<CisloHPN><ECN><ICPE>" + Icpe + "</ICPE><PoradoveCislo>2405020001</PoradoveCislo></ECN></CisloHPN><ZaslaniLekarId>");
            // The part-two form adds a CisloHPN with the ICPE and a serial number ahead of
            // ZaslaniLekarId. Its missing end date and decision date must both be reported.
            DOMDocument60Class result = Doc();
            Assert.True((int)Call("ValidujPn", Doc(dil2), result) > 0);
            Assert.Contains("NeschopnostPraceKonecDatum", result.xml);
            Assert.Contains("RozhodnutiDatum", result.xml);
            result = Doc();
            // The same base form as part one does not ask for the decision date.
            Call("ValidujPn", Doc(Pn("8001011238")), result);
            Assert.DoesNotContain("RozhodnutiDatum", result.xml);

            // a report of changes (HOL) must carry one
            result = Doc();
            // The correction flag is removed as well, which leaves the HOL form with no change at
            // all.
            Call("ValidujPn", Doc(dil2.Replace("HPNDil2", "HPNHOL").Replace("<FormularOprava>false</FormularOprava>", "")), result);
            Assert.Contains("Pro HOL není vyplněna žádná změna.", result.xml);
        }

        [Fact]
        public void J008_21_OutingTimeWithASingleDigitHourIsReported()
        {
            // the first outing written 8:30 - 9:00: a validation result, not an exception
            string vychazky = "<Vychazky><VychazkyZacatekDatum>2024-05-03</VychazkyZacatekDatum><VychazkaDopoledneZacatekCas>8:30</VychazkaDopoledneZacatekCas>" +
                "<VychazkaDopoledneKonecCas>09:00</VychazkaDopoledneKonecCas></Vychazky></FormularHPN>";
            DOMDocument60Class result = Doc();
            // 8:30 lacks the leading zero that 09:00 has. It counts as one problem, located by its
            // element name.
            Assert.Equal(1, (int)Call("ValidujPn", Doc(Pn("8001011238").Replace("</FormularHPN>", vychazky)), result));
            Assert.Contains("element=\"VychazkaDopoledneZacatekCas\"", result.xml);
        }

        [Fact]
        public void J008_23_WithoutACertificateNothingIsSent()
        {
            // The ICPE is configured for server 2, but the user has no certifikaty row.
            Set("icpe", new[] { "icpe", "pobockacssz", "noticemail", "serverid", "cislovatpnod", "texttiskdil2b" }, new object[] { Icpe, "220", "", 2, 0, "" });
            Call("PrevezmiPn", Doc(Pn("8001011238")), Doc());
            string stav = null;
            // Odeslat stops before sending and shows the reason in lblStav.
            OnWindow(form => { Button(form, "Odeslat").PerformClick(); stav = Find<Label>(form, l => l.Name == "lblStav").Text; });
            Call("ShowMainForm", 0, Icpe, UserId, "MUDr. Jan Novák", 0, true);
            Assert.Equal("V konfiguraci není vybrán certifikát s privátním klíčem pro podpis neschopenek.", stav);
            // stavcssz stays 0, so the form was not sent.
            Assert.Equal(0L, Convert.ToInt64(Query("select stavcssz from neschopenky")[0, 0]));
        }


        /// <summary>A doctor's signing certificate with its key in Mono's personal store (as certmgr -importKey does).</summary>
        private static MX.X509Certificate DoctorCertificate(string cn = "MUDr. Jan Novák")
        {
            var rsa = StubServer.StandInKey.New();
            // Self-signed: issuer and subject are the same name, and it is signed with its own
            // key.
            var builder = new MX.X509CertificateBuilder(3)
            {
                SerialNumber = StubServer.StandInKey.Serial(),
                IssuerName = "CN=" + cn,
                SubjectName = "CN=" + cn,
                NotBefore = DateTime.UtcNow.AddDays(-1),
                NotAfter = DateTime.UtcNow.AddYears(1),
                SubjectPublicKey = rsa,
                Hash = "SHA256",
            };
            // The private key is attached before import, so the store keeps it with the
            // certificate for signing.
            var cert = new MX.X509Certificate(builder.Sign(rsa)) { RSA = rsa };
            MX.X509StoreManager.CurrentUser.Personal.Import(cert);
            return cert;
        }

        [Fact]
        public void J008_23_SendsToCsszAndReceivesTheProtocols()
        {
            MX.X509Certificate made = DoctorCertificate();
            // The listener on 18561 runs only for this test and is closed in the finally block.
            HttpListener server = StubServer.Program.Start(18561);
            try
            {
                var cert = new X509Certificate2(made.RawData);
                Set("icpe", new[] { "icpe", "pobockacssz", "noticemail", "serverid", "cislovatpnod", "texttiskdil2b" }, new object[] { Icpe, "220", "", 2, 0, "" });
                // The issuer and serial number match the certificate just imported, so the send
                // finds a signing key.
                Set("certifikaty", new[] { "userid", "issuer", "serialnumber" }, new object[] { UserId, cert.Issuer, cert.SerialNumber });
                Call("PrevezmiPn", Doc(Pn("8001011238")), Doc());
                Call("PrevezmiPn", Doc(Pn("8001011239")), Doc());   // fails the gateway's birth number check

                string odeslano = null, dorucenky = null;
                OnWindow(form =>
                {
                    // Sends first, then fetches the protocols. The label after each step reports
                    // both forms processed.
                    Button(form, "Odeslat").PerformClick();
                    odeslano = Find<Label>(form, l => l.Name == "lblStav").Text;
                    Button(form, "Stáhnout doručenky").PerformClick();
                    dorucenky = Find<Label>(form, l => l.Name == "lblStav").Text;
                });
                Call("ShowMainForm", 0, Icpe, UserId, "MUDr. Jan Novák", 0, true);
                Assert.Equal("Zpracováno neschopenek: 2", odeslano);
                Assert.Equal("Zpracováno neschopenek: 2", dorucenky);

                // both sent, protocols fetched and deleted at the gateway; accepted (1) and rejected (2) with its reason
                object[,] rows = Query("select pacientrc, stavcssz, prijeticssz, aktivni, chybycssz from neschopenky order by pacientrc");
                // Both rows have stavcssz 4 and aktivni 1. Ordering by pacientrc puts the accepted
                // form first.
                Assert.Equal(new object[] { "8001011238", 4L, 1L, 1L }, new[] { rows[0, 0], Convert.ToInt64(rows[0, 1]), Convert.ToInt64(rows[0, 2]), Convert.ToInt64(rows[0, 3]) });
                Assert.Equal(new object[] { "8001011239", 4L, 2L, 1L }, new[] { rows[1, 0], Convert.ToInt64(rows[1, 1]), Convert.ToInt64(rows[1, 2]), Convert.ToInt64(rows[1, 3]) });
                // The gateway's reason for the rejection is kept in chybycssz.
                Assert.Contains("Rodné číslo pojištěnce 8001011239 není platné.", (string)rows[1, 4]);
            }
            finally
            {
                // Runs even if an assertion fails, so no certificate or listener outlives the
                // test.
                MX.X509StoreManager.CurrentUser.Personal.Remove(made);
                server.Close();
            }
        }
    }
}
