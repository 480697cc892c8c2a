/*
 * Drives eKontrol's modal dialogs in process. A test registers a handler with OnNextDialog and
 * then calls the EKontrolStarter method that shows a dialog. The handler runs on Application.Idle
 * inside that dialog's message loop, finds the visible form, reads or operates its controls, and
 * closes it so the modal call returns and the test can assert. A stub server on a free port
 * answers the B2B calls. Dispose closes it and clears the static LocalPersistor, which the
 * "ekontrol" collection keeps from being touched in parallel by EKontrolTests.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using ECommunication.EKontrol;
using ECommunicationServer;
using ECommunicationServer.Configuration;
using ECommunicationServer.Persistence;
using Xunit;

namespace valvivex.etransaction.Tests
{
    /// <summary>
    /// eKontrol's dialogs under Xvfb (J003-31, 33): the first window that opens is handed to the test, which
    /// works it and closes it as a user would.
    /// </summary>
    [Collection("ekontrol")]
    public class DialogTests : IDisposable
    {
        private readonly HttpListener server;
        private readonly int port;

        public DialogTests()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            server = StubServer.Program.Start(port);
        }

        public void Dispose()
        {
            server.Close();
            ClientContext.LocalPersistor = null;
        }

        private static void OnNextDialog(Action<Form> act)
        {
            EventHandler idle = null;
            idle = (s, e) =>
            {
                // Of the visible forms the last opened is taken, which is the dialog on top when
                // one opens over another. While none is visible the handler stays subscribed and
                // waits.
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                if (form == null)
                    return;
                // Unsubscribing before act runs makes each registration fire once and lets act
                // register a handler for the next dialog.
                Application.Idle -= idle;
                // On error the form is closed so the modal call returns and the test fails on its
                // assert instead of hanging.
                try { act(form); } catch (Exception ex) { Console.WriteLine("DIALOGERR " + ex); form.Close(); }
            };
            Application.Idle += idle;
        }

        /// <summary>
        /// Depth-first search that returns the control itself if it is a T, otherwise the first
        /// match among its children in order.
        /// </summary>
        private static T Find<T>(Control control) where T : Control =>
            control as T ?? control.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(c => c != null);

        /// <summary>
        /// Joins the Text of the control and all its descendants, one per line, so that a test can
        /// search everything the dialog shows.
        /// </summary>
        private static string AllText(Control control) =>
            control.Text + "\n" + string.Join("\n", control.Controls.Cast<Control>().Select(AllText));

        private EKontrolStarter EKontrol()
        {
            var ekontrol = (EKontrolStarter)EKontrolTests.CreateObject(EKontrolTests.Module(), "ecommunication.ekontrol.ekontrolstarter");
            var settings = new ClientSettings();
            settings.CommunicationSettings.LocalServerSettings.B2BUrl = "http://127.0.0.1:" + port + "/B2BProxy/HttpProxy/";
            ekontrol.Initialize(settings, null);
            return ekontrol;
        }

        [Fact]
        public void J003_31_CacheHistoryShowsTheCachedAnswers()
        {
            EKontrolStarter ekontrol = EKontrol();
            ekontrol.LocalPersistor = new HostServices.EKontrolCache();
            // Two different questions for the same number leave two cache records, so the history
            // filtered by that key should show two rows.
            ekontrol.Get_stavPojisteniB2B("8001011238", new DateTime(2024, 5, 1), null);
            ekontrol.Get_InfoRegPojKeKapitaciB2B("8001011238", new DateTime(2024, 5, 1));

            // -1 makes the assert fail if the handler never ran.
            int rows = -1;
            OnNextDialog(form => { rows = Find<DataGridView>(form).Rows.Count; form.Close(); });
            ekontrol.ShowCacheHistory(null, new CacheFilter { Key = "8001011238" }, false);
            Assert.Equal(2, rows);
        }

        [Fact]
        public void J003_33_TestDialogAsksAndShowsTheAnswer()
        {
            EKontrolStarter ekontrol = EKontrol();
            string answer = null;
            OnNextDialog(form =>
            {
                // the test dialog: send, then the answer dialog opens over it
                OnNextDialog(response => { answer = AllText(response); response.Close(); form.Close(); });
                Find<TextBox>(form).Text = "8001011238";
                // btnSend is looked for among the form's direct children and their children.
                form.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).Concat(form.Controls.Cast<Control>())
                    .OfType<Button>().First(b => b.Name == "btnSend").PerformClick();
            });
            ekontrol.TestStavPojisteniB2B(null, null, new DateTime(2024, 5, 1));
            Assert.Contains("<stav>P</stav>", answer);
            Assert.Contains("<kodPojistovny>111</kodPojistovny>", answer);
        }

        [Fact]
        public void J003_30_ConfigurationOpensAndCancelKeepsTheSettings()
        {
            EKontrolStarter ekontrol = EKontrol();
            string title = null;
            OnNextDialog(form =>
            {
                title = form.Text;
                // the clone never equals the given settings: closing asks whether to drop the changes
                OnNextDialog(question => question.DialogResult = DialogResult.Yes);
                form.Refresh();
                // Setting DialogResult closes the modal form. The confirmation that follows is
                // answered Yes, so the changes are dropped.
                form.DialogResult = DialogResult.Cancel;
            });
            ekontrol.ShowConfiguration(null);
            Assert.False(string.IsNullOrEmpty(title));
            // The URL set in EKontrol survives, which shows that Cancel kept the original
            // settings.
            Assert.EndsWith("/B2BProxy/HttpProxy/", ekontrol.ClientSettings.CommunicationSettings.LocalServerSettings.B2BUrl);
        }

    }
}
