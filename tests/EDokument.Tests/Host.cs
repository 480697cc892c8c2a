/*
 * A shared xUnit fixture that builds the surroundings the module tests run in. Its constructor
 * takes a free port, starts the stub server there and points environment variables at it. It
 * downloads the CA certificate and a newly issued PFX, installs both with certmgr, and keeps the
 * certificate's identifiers for building configurations. The static helpers do the rest: Module
 * creates and initialises the module in the same order as the host does, Answer closes or inspects
 * the windows an action opens, and WritePdf writes a small PDF. Module creates the module inside
 * Answer, so any window shown while loading is closed and does not block the test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using raldezo;

namespace EDokument.Tests
{
    /// <summary>
    /// What the tests share: StubServer on a free port (CA, TSA, QTS, licence), a signing certificate of its CA
    /// in Mono's stores (certmgr: the CA into Trust, the PFX and its key into My), a register folder for
    /// msqlcnet, and the module loaded as AisHost loads it.
    /// </summary>
    public class Host : IDisposable
    {
        /// <summary>
        /// Set once in the constructor; Url builds every stub address from it.
        /// </summary>
        public readonly int Port;
        /// <summary>
        /// Unique per fixture through eight hex digits of a GUID. Dispose only closes the server,
        /// so the folder stays on disk.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "edokument-tests-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        /// <summary>
        /// These come from the issued PFX. CertSerialHex is given the same SerialNumber value.
        /// </summary>
        public readonly string Issuer, SerialNumber, Thumbprint, CertSerialHex;
        private readonly HttpListener server;

        public Host()
        {
            // Binding to port 0 lets the system pick a free port. The listener is stopped at once
            // so the stub server can bind that port itself.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            server = StubServer.Program.Start(Port);
            Directory.CreateDirectory(Dir);
            Environment.SetEnvironmentVariable("MSQL.Folder", Path.Combine(Dir, "msql"));
            Environment.SetEnvironmentVariable("EDokument.UrlQtsWithToken", Url(""));
            Environment.SetEnvironmentVariable("EDokument.LicenseUrl", Url("license/qts"));

            using (var web = new WebClient())
            {
                web.DownloadFile(Url("ca/cert"), Path.Combine(Dir, "ca.cer"));
                // The password "heslo" given in the query is the same one used below to open the
                // PFX and to pass it to certmgr.
                web.DownloadFile(Url("ca/issue?cn=MUDr%20Test%20Podpis&sn=ICA-778899&password=heslo"), Path.Combine(Dir, "doc.pfx"));
            }
            // The CA goes into Trust so the chain validates. The PFX is then added to My, and
            // importKey adds its private key there so the certificate can sign.
            Certmgr("-add", "-c", "Trust", Path.Combine(Dir, "ca.cer"));
            Certmgr("-add", "-c", "-p", "heslo", "My", Path.Combine(Dir, "doc.pfx"));
            Certmgr("-importKey", "-c", "-p", "heslo", "My", Path.Combine(Dir, "doc.pfx"));
            // The same PFX is loaded here only to read the identifiers the tests put into their
            // configurations.
            var cert = new System.Security.Cryptography.X509Certificates.X509Certificate2(Path.Combine(Dir, "doc.pfx"), "heslo");
            Issuer = cert.Issuer;
            SerialNumber = cert.SerialNumber;
            Thumbprint = cert.Thumbprint;
            CertSerialHex = cert.SerialNumber;
        }

        public string Url(string path) => "http://127.0.0.1:" + Port + "/" + path;

        private static void Certmgr(params string[] args)
        {
            // Each argument is wrapped in double quotes so that a path with spaces stays one
            // argument. Output is read to the end before WaitForExit, so a full pipe cannot stall
            // certmgr.
            var start = new ProcessStartInfo("certmgr", string.Join(" ", args.Select(a => "\"" + a + "\""))) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(start))
            {
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
            }
        }

        public void Dispose()
        {
            // Only the stub server is closed. The certificates in the stores and the environment
            // variables stay as they are.
            server.Close();
        }

        /// <summary>EDokument.Starter created and handed over as AisHost does (ModuleInitializer, InitializeDoc, Login, services).</summary>
        public static EDokument.Starter Module(string productName = "PCDOKTOR|ADMIN")
        {
            EDokument.Starter starter = null;
            // Loading and creating the module's type happens inside Answer, so any window shown on
            // the way is closed by its timer. The assembly and type names are resolved through
            // ModuleInitializer, and GetType throws if the type is missing.
            Answer(() =>
            {
                var initializer = new ModuleInitializer("edokument");
                Assembly assembly = Assembly.Load(ModuleInitializer.GetAssemblyName("edokument"));
                starter = (EDokument.Starter)Activator.CreateInstance(assembly.GetType(ModuleInitializer.GetTypeName("edokument"), true));
            });
            // A second initializer drives the steps that follow. Each step runs only if the
            // initializer allows it for the module's assembly version.
            var initializer2 = new ModuleInitializer("edokument");
            Version version = typeof(EDokument.Starter).Assembly.GetName().Version;
            if (initializer2.IsInitPossible(version))
            {
                var manifest = new XmlDocument();
                // A minimal database manifest of type PCDOKTOR at a cache URL on localhost, passed
                // to Initialize along with a fresh GUID, the host address and port 18080.
                manifest.LoadXml("<aisDb><aisType>PCDOKTOR</aisType><aisUrl>cache://127.0.0.1/PCDOKTOR</aisUrl></aisDb>");
                starter.Initialize(initializer2.GenerateInitializeElement(Guid.NewGuid().ToString(), manifest.DocumentElement, "PCDOKTOR",
                    "cache://127.0.0.1/PCDOKTOR", "127.0.0.1", "18080", false, null, null, null));
            }
            if (initializer2.IsLoginPossible(version))
                starter.Login("admin");
            // The host services are handed over after Initialize and Login. ProductName is set
            // last and can be overridden through productName.
            initializer2.InicializeModule(starter, new HostServices.AlcatrazService(), new HostServices.TokenService());
            starter.ProductName = productName;
            return starter;
        }

        /// <summary>
        /// Runs an action that opens windows and answers them as a user: a WinForms timer on the same thread
        /// lets inspect see each window, then closes it (a message box with its default button). Returns
        /// "caption: text" of every message box met.
        /// </summary>
        public static List<string> Answer(Action action, Func<Form, bool> inspect = null)
        {
            // Each entry is "caption: text" for a message box, or "caption: exception" when
            // inspect throws.
            var boxes = new List<string>();
            // A WinForms timer ticks on this thread, so it fires only while the action is pumping
            // messages, for example inside a modal dialog's loop. The using block disposes it once
            // the action returns.
            using (var timer = new Timer { Interval = 400 })
            {
                timer.Tick += (s, e) =>
                {
                    // The forms are copied with ToList first, because closing a form changes
                    // Application.OpenForms during the loop.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (!form.Visible) continue;
                        if (form.GetType().FullName.Contains("MessageBox"))
                        {
                            // The message text is read by reflection. It is taken as the longest
                            // non-null private string field of the box that differs from its
                            // caption.
                            string text = form.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                                .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(form))
                                .Where(v => v != null && v != form.Text).OrderByDescending(v => v.Length).FirstOrDefault();
                            boxes.Add(form.Text + ": " + text);
                            form.Close();
                        }
                        else
                        {
                            bool close = true;
                            try
                            {
                                // If inspect returns false, the window stays open and is looked at
                                // again on the next tick, about 400 ms later. If inspect throws,
                                // close stays true and the window is closed after the exception is
                                // recorded.
                                close = inspect == null || inspect(form);
                            }
                            catch (Exception ex)
                            {
                                boxes.Add(form.Text + ": " + ex);
                            }
                            if (close) form.Close();
                        }
                    }
                };
                timer.Start();
                action();
            }
            return boxes;
        }

        /// <summary>A two-page PDF with a line of text.</summary>
        public static void WritePdf(string path)
        {
            // One content stream shared by both pages, so each page shows the same line in the
            // font defined by object 6.
            string content = "BT /F1 24 Tf 72 760 Td (Lekarska zprava) Tj ET";
            // Objects are numbered by their place in the array, from 1 to 6. That is why the
            // references "2 0 R", "4 0 R" and "6 0 R" point at the pages list, the content stream
            // and the font.
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R 5 0 R] /Count 2 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 6 0 R >> >> >>",
                "<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 6 0 R >> >> >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                // Offsets are counted in characters. Everything written is ASCII, so they equal
                // byte offsets. The first object starts at 9, right after "%PDF-1.4\n".
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            // With six objects the table reads "0 7". Entry 0 is the free-list head, and each
            // object gets a ten-digit offset, for example "0000000009 00000 n ".
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets) pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            // The trailer points at the catalog. startxref holds the character position where
            // "xref" begins.
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            File.WriteAllText(path, pdf.ToString(), Encoding.ASCII);
        }
    }
}
