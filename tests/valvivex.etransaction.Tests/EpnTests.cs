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
        private const int Icpe = 12345674;
        private const int UserId = 7;
        private readonly string folder = Path.Combine(Path.GetTempPath(), "epn-" + Guid.NewGuid().ToString("N"));
        private readonly object epn;

        public EpnTests()
        {
            Environment.SetEnvironmentVariable("MSQL.Folder", folder);
            epn = EKontrolTests.CreateObject(EKontrolTests.Module(), "valvivex.eneschopenka.epnstarter");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("MSQL.Folder", null);
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        private object Call(string method, params object[] args) => epn.GetType().GetMethod(method).Invoke(epn, args);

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
            if (xml != null) doc.loadXML(xml);
            return doc;
        }

        private object[,] Query(string select)
        {
            var msql = new SqlClientSharp();
            msql.Attach("epn.pg", "");
            try { return (object[,])msql.Query("epn.pg", select, null, null); }
            finally { msql.Detach("epn.pg"); }
        }

        private void Set(string table, string[] columns, object[] values)
        {
            var msql = new SqlClientSharp();
            msql.Attach("epn.pg", "");
            try { msql.Set("epn.pg", table, columns, values); }
            finally { msql.Detach("epn.pg"); }
        }

        private static T Find<T>(Control control, Func<T, bool> which = null) where T : Control =>
            control is T t && (which == null || which(t)) ? t : control.Controls.Cast<Control>().Select(c => Find(c, which)).FirstOrDefault(c => c != null);

        private static Button Button(Control form, string text) => Find<Button>(form, b => b.Text == text);

        /// <summary>Runs act on the first window that opens (the book's main window), then closes it.</summary>
        private static void OnWindow(Action<Form> act)
        {
            EventHandler idle = null;
            idle = (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                if (form == null)
                    return;
                Application.Idle -= idle;
                try { act(form); } catch (Exception ex) { Console.WriteLine("WINDOWERR " + ex); }
                form.Close();
            };
            Application.Idle += idle;
        }

        [Fact]
        public void J008_21_AcceptsValidatesNumbersAndStores()
        {
            DOMDocument60Class result = Doc();
            string first = (string)Call("PrevezmiPn", Doc(Pn("8001011238")), result);
            Assert.Contains("count=\"0\"", result.xml);
            string second = (string)Call("PrevezmiPn", Doc(Pn("8001011238")), Doc());
            string[] a = first.Split('|'), b = second.Split('|');
            Assert.Equal(new[] { Icpe.ToString(), "" }, new[] { a[1], a[3] });
            Assert.Equal(long.Parse(a[2]) + 1, long.Parse(b[2]));

            // a form without its diagnosis fails the checks and is not stored
            result = Doc();
            Assert.Equal(1, (int)Call("ValidujPn", Doc(Pn("8001011238", "")), result));
            Assert.Contains("DiagnozaKod", result.xml);
            Assert.Equal("", (string)Call("PrevezmiPn", Doc(Pn("8001011238", "")), Doc()));
            Assert.Equal(2L, Convert.ToInt64(Query("select count(*) from neschopenky")[0, 0]));
            Assert.Equal(2L, Convert.ToInt64(Query("select count(*) from historie where popis = 'Vznik'")[0, 0]));
        }

        /// <summary>A doctor's signing certificate with its key in Mono's personal store (as certmgr -importKey does).</summary>
        private static MX.X509Certificate DoctorCertificate()
        {
            var rsa = new RSACryptoServiceProvider(2048);
            var builder = new MX.X509CertificateBuilder(3)
            {
                SerialNumber = Guid.NewGuid().ToByteArray(),
                IssuerName = "CN=MUDr. Jan Novák",
                SubjectName = "CN=MUDr. Jan Novák",
                NotBefore = DateTime.UtcNow.AddDays(-1),
                NotAfter = DateTime.UtcNow.AddYears(1),
                SubjectPublicKey = rsa,
                Hash = "SHA256",
            };
            var cert = new MX.X509Certificate(builder.Sign(rsa)) { RSA = rsa };
            MX.X509StoreManager.CurrentUser.Personal.Import(cert);
            return cert;
        }

        [Fact]
        public void J008_23_SendsToCsszAndReceivesTheProtocols()
        {
            MX.X509Certificate made = DoctorCertificate();
            HttpListener server = StubServer.Program.Start(18561);
            try
            {
                var cert = new X509Certificate2(made.RawData);
                Set("icpe", new[] { "icpe", "pobockacssz", "noticemail", "serverid", "cislovatpnod", "texttiskdil2b" }, new object[] { Icpe, "220", "", 2, 0, "" });
                Set("certifikaty", new[] { "userid", "issuer", "serialnumber" }, new object[] { UserId, cert.Issuer, cert.SerialNumber });
                Call("PrevezmiPn", Doc(Pn("8001011238")), Doc());
                Call("PrevezmiPn", Doc(Pn("8001011239")), Doc());   // fails the gateway's birth number check

                string odeslano = null, dorucenky = null;
                OnWindow(form =>
                {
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
                Assert.Equal(new object[] { "8001011238", 4L, 1L, 2L }, new[] { rows[0, 0], Convert.ToInt64(rows[0, 1]), Convert.ToInt64(rows[0, 2]), Convert.ToInt64(rows[0, 3]) });
                Assert.Equal(new object[] { "8001011239", 4L, 2L, 2L }, new[] { rows[1, 0], Convert.ToInt64(rows[1, 1]), Convert.ToInt64(rows[1, 2]), Convert.ToInt64(rows[1, 3]) });
                Assert.Contains("Rodné číslo pojištěnce 8001011239 není platné.", (string)rows[1, 4]);
            }
            finally
            {
                MX.X509StoreManager.CurrentUser.Personal.Remove(made);
                server.Close();
            }
        }
    }
}
