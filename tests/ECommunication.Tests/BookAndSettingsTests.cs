/*
 * Drives the starter's modal windows from inside their own message loop. Each test builds
 * Func<Form, bool> steps that find controls on the open form, copy what they see into locals and
 * queue clicks or edits with BeginInvoke. The test hands those steps to Drive around the starter
 * call that shows the window, and the asserts run after that call returns, on the values the steps
 * captured. Press and Close are given a button caption or a form name. The paged-book theory calls
 * the sample persistor directly, with no window, and two tests open the CurrentUser\My certificate
 * store.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ECommunication.BookOfSubmissions;
using ECommunication.UI.BookOfSubmissions;
using Xunit;
using static ECommunication.Tests.StarterTests;

namespace ECommunication.Tests
{
    /// <summary>
    /// J003-11 (main window's mailbox tab), J003-12 (book: filter, grid, detail, print) and J003-19 (all settings) through ECommunication.Starter with
    /// SamplePersistor; a WinForms timer on the test's thread works the open window.
    /// </summary>
    [Collection("ApplicationSettings")]
    public class BookAndSettingsTests
    {
        /// <summary>
        /// The settings dialog for insurer 111 is driven through four steps: mark viewed items as
        /// read, open the insurer detail, cancel it, then confirm with OK. The asserts check that
        /// OK comes back, that the detail window is the VZP portal form, and that the checkbox
        /// reached starter.Settings.
        /// </summary>
        [Fact]
        public void J003_19_ShowAllConfiguration_edits_the_common_settings_and_lists_the_insurers()
        {
            IStarter starter = NewStarter();
            // A fresh PortalSettings object is set here so that the asserts read back what the
            // dialog wrote into it.
            starter.Settings = ComClassTests.Create<IPortalSettings>("ECommunication.PortalSettings");
            string[] hics = null;
            // Gives false until the form holds both the mark-as-read checkbox and a grid that
            // already has rows. It then takes the insurer codes from the bound HicSettingsObj rows
            // and queues the check on the form's own thread.
            Func<Form, bool> edit = form =>
            {
                CheckBox markAsRead = Find<CheckBox>(form).FirstOrDefault(c => c.Name == "chbMarkViewedItemAsRead");
                DataGridView insurers = Find<DataGridView>(form).FirstOrDefault(g => g.RowCount > 0);
                if (markAsRead == null || insurers == null)
                    return false;
                hics = insurers.Rows.Cast<DataGridViewRow>().Select(r => ((UI.Settings.HicSettingsObj)r.DataBoundItem).HicCode).ToArray();
                form.BeginInvoke((Action)(() => markAsRead.Checked = true));
                return true;
            };
            string detailOf = null;
            // Gives false while the settings form itself is offered, so it acts only on the
            // insurer detail window opened by the previous step; it notes that window's type name
            // and cancels it with Storno.
            Func<Form, bool> insurerDetail = form =>
            {
                if (form.GetType().Name == "SettingsFrm")
                    return false;
                detailOf = form.GetType().Name;
                return Press("Storno")(form);
            };
            using (Drive(edit, Press("Detail nastavení..."), insurerDetail, Press("OK")))
                Assert.Equal(DialogResult.OK, starter.ShowAllConfiguration(0, "111"));
            Assert.Equal("ZPConfigurationForPortalVZPFrm", detailOf);
            Assert.True(starter.Settings.CommonSettings.MailboxMessageSettings.MarkViewedItemAsRead);
            // The insurers grid must list both 111 and 205.
            Assert.Contains("111", hics);
            Assert.Contains("205", hics);
        }

        /// <summary>
        /// Opens the book on record 3, clears the error filter and reloads. Record 3, current at
        /// first, must then be missing from the grid while record 1 is shown. The second half
        /// renders one record with batches as print HTML.
        /// </summary>
        [Fact]
        public void J003_12_ShowBookOfSubmissions_filters_the_grid_and_prints_a_record()
        {
            IStarter starter = NewStarter();
            string current = null;
            string[] shown = null;
            // Waits until the viewer has a current record and the error-filter checkbox exists. It
            // then notes the current record's id and queues unchecking the filter followed by
            // pressing btLoad.
            Func<Form, bool> refused = form =>
            {
                BookOfSubmissionsViewer viewer = Find<BookOfSubmissionsViewer>(form).FirstOrDefault();
                CheckBox error = Find<CheckBox>(form).FirstOrDefault(c => c.Name == "chbErrorFilter");
                if (viewer == null || error == null || viewer.GetCurrentRecord() == null)
                    return false;
                current = viewer.GetCurrentRecord().UniqueID;
                form.BeginInvoke((Action)(() => { error.Checked = false; Find<Button>(form).First(b => b.Name == "btLoad").PerformClick(); }));
                return true;
            };
            // As the step after the queued reload, reads the UniqueID of every record bound to the
            // form's first grid.
            Func<Form, bool> reloaded = form =>
            {
                DataGridView grid = Find<DataGridView>(form).First();
                shown = grid.Rows.Cast<DataGridViewRow>().Select(r => ((IBookOfSubmissionsRecordInfo)r.DataBoundItem).UniqueID).ToArray();
                return true;
            };
            using (Drive(refused, reloaded, Close("BookOfSubmissionsFrm")))
                starter.ShowBookOfSubmissions(0, "3");
            // The id passed to ShowBookOfSubmissions is the viewer's current record when the
            // window first shows.
            Assert.Equal("3", current);
            Assert.DoesNotContain("3", shown);
            Assert.Contains("1", shown);

            IBookOfSubmissionsRecord record = starter.LoadBookOfSubmissionRecord("2149B246-5D60-4B52-9F77-8F5146BA83E6", null);
            string html = BookOfSubmissionsHelper.GetHtmlForPrint(new[] { record });
            // header of the record, then its KDAVKA and FDAVKA (with the invoice's request V) as the detail shows them
            Assert.Contains("<td>779AE0AAI0</td>", html);
            Assert.Contains("<td>201431</td>", html);
            Assert.True(html.IndexOf("KDAVKA.111") < html.IndexOf("FDAVKA.111 - "));
        }

        /// <summary>
        /// J003-12: the paged book loads the records after the reference record forward and those before it backward, in the sort order.
        /// </summary>
        [Theory]
        [InlineData(RecordsetDirection.Forward, 1)]
        [InlineData(RecordsetDirection.Backward, -2)]
        public void J003_12_paged_book_pages_from_the_reference_record(RecordsetDirection direction, int from)
        {
            var book = new ECommunication.BookOfSubmissions.Sample.SampleBookOfSubmissionsPersistor();
            // The ids are sorted with CurrentCulture so they follow the ascending UniqueID order
            // that the status below asks for.
            string[] ids = book.LoadInfoRecords2(null, null).Select(i => i.UniqueID).OrderBy(id => id, StringComparer.CurrentCulture).ToArray();
            var status = new BosListStatus2 { Order = new[] { new ListSortDescriptor("UniqueID", System.ComponentModel.ListSortDirection.Ascending) } };
            IBosInfoList page = book.LoadInfoRecords(status, new ListSelector { Direction = direction, RequestedLength = 2, ReferenceItemValues = new object[] { "3" } }, null);
            // The expected page is two ids taken from the reference's position plus from. If the
            // sorted ids were 1, 2, 3, 4, 5, Forward skips 2 + 1 = 3 and gives 4, 5. Backward
            // skips 2 - 2 = 0 and gives 1, 2, so a backward page is still expected in ascending
            // order.
            Assert.Equal(ids.Skip(Array.IndexOf(ids, "3") + from).Take(2), page.Items.Select(i => i.UniqueID));
        }

        /// <summary>
        /// J003-12: the book's "Detail" opens BookOfSubmissionsDetailFrm on the current record; "Protokol převzetí" shows the
        /// portal's answer (here the VZP alternative portal's) through ServerResponsePrintHelper, "Protokol zpracování" the protocol.
        /// </summary>
        [Fact]
        public void J003_12_book_opens_the_records_detail_with_its_answer_and_protocol()
        {
            // a certificate registration: its detail looks the new certificates up in CurrentUser\My, opened OpenExistingOnly
            using (var store = new System.Security.Cryptography.X509Certificates.X509Store(System.Security.Cryptography.X509Certificates.StoreName.My, System.Security.Cryptography.X509Certificates.StoreLocation.CurrentUser))
                store.Open(System.Security.Cryptography.X509Certificates.OpenFlags.ReadWrite);
            IStarter starter = NewStarter();
            const string id = "BA988BE3-ED14-4419-B636-8F8034BA4368";
            ((ECommunication.BookOfSubmissions.Sample.SampleBookOfSubmissionsRecord)starter.LoadBookOfSubmissionRecord(id, null)).ServerResponse = System.Text.Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><Komunikace>"
                + "<Data Typ=\"ODPOVED\" Ucel=\"VYU\" PZP_IdPodani=\"23\" PZP_Chyba=\"0\"><Soubor Jmeno=\"PROTOKOL.TXT\" Format=\"TEXT\">Podání 23 přijato</Soubor></Data></Komunikace>");
            string answer = null, protocol = null;
            // Builds a step for a given record id. It presses Detail only once the viewer's
            // current record has that id, since && stops before Press while any check fails.
            Func<string, Func<Form, bool>> detail = recordId => form =>
            {
                BookOfSubmissionsViewer viewer = Find<BookOfSubmissionsViewer>(form).FirstOrDefault();
                return viewer != null && viewer.GetCurrentRecord() != null && viewer.GetCurrentRecord().UniqueID == recordId && Press("Detail")(form);
            };
            // Serves both viewer windows. The answer viewer gives its Html, and the protocol
            // viewer gives the last column of each list row joined with "|". Any other form gives
            // false, and a matched form is closed through BeginInvoke.
            Func<Form, bool> read = form =>
            {
                if (form is ResponseViewerFrm)
                    answer = ((ResponseViewerFrm)form).Html;
                else if (form is ProtocolViewerFrm)
                    protocol = string.Join("|", ((ProtocolViewerFrm)form).lvRecords.Items.Cast<ListViewItem>().Select(i => i.SubItems[i.SubItems.Count - 1].Text));
                else
                    return false;
                form.BeginInvoke((Action)form.Close);
                return true;
            };
            // The step order is: the record's detail, then "Protokol převzetí" and read its
            // viewer, then "Protokol zpracování" and read again, then "Konec" to leave the detail,
            // and finally close the book.
            using (Drive(detail(id), Press("Protokol převzetí"), read, Press("Protokol zpracování"), read, Press("Konec"), Close("BookOfSubmissionsFrm")))
                starter.ShowBookOfSubmissions(0, id);
            // HtmlDecode lets the text match whether the viewer writes its letters plainly or as
            // HTML entities.
            Assert.Contains("Podání 23 přijato", System.Net.WebUtility.HtmlDecode(answer));
            Assert.Contains("Podání bylo vytvořeno", protocol);

            // a record with batches: the detail shows its KDAVKA and FDAVKA
            const string withBatches = "2149B246-5D60-4B52-9F77-8F5146BA83E6";
            string kdavka = null;
            HIFileObjects.FDavka fdavka = null;
            // Acts only on BookOfSubmissionsDetailFrm. It takes the KDAVKA text and the FDavka
            // object from the form's single KDavkaCtr and FDavkaCtr, then leaves with Konec.
            Func<Form, bool> batches = form =>
            {
                if (!(form is BookOfSubmissionsDetailFrm))
                    return false;
                kdavka = Find<UI.KDavkaCtr>(form).Single().KDavkaContent;
                fdavka = Find<UI.FDavkaCtr>(form).Single().FDavka;
                return Press("Konec")(form);
            };
            using (Drive(detail(withBatches), batches, Close("BookOfSubmissionsFrm")))
                starter.ShowBookOfSubmissions(0, withBatches);
            // The KDAVKA shown in the detail must equal the record's own content, read again
            // through the starter.
            Assert.Equal(starter.LoadBookOfSubmissionRecord(withBatches, null).KDavkaContent, kdavka);
            Assert.NotNull(fdavka);
        }

        /// <summary>
        /// Opens the main window on the mailbox tab, unchecks mailbox 205 in the filter tree and
        /// reloads. The grid may then hold messages of 111 but none of 205.
        /// </summary>
        [Fact]
        public void J003_11_ShowMainForm_mailbox_tab_filters_the_messages_by_mailbox()
        {
            IStarter starter = NewStarter();
            string[] hics = null;
            // Waits for a tree view with a node keyed "205". The uncheck and the click on the
            // filter control's btLoad are queued in one action, so the reload runs after the node
            // is cleared.
            Func<Form, bool> uncheck205 = form =>
            {
                TreeView mailboxes = Find<TreeView>(form).FirstOrDefault(t => t.Nodes.ContainsKey("205"));
                if (mailboxes == null)
                    return false;
                form.BeginInvoke((Action)(() =>
                {
                    mailboxes.Nodes["205"].Checked = false;
                    Find<Button>(Find<UI.Mailboxes.MailboxMessagesFilterCtr>(form).First()).First(b => b.Name == "btLoad").PerformClick();
                }));
                return true;
            };
            Func<Form, bool> reloaded = form =>
            {
                DataGridView grid = Find<DataGridView>(form).First(g => g.Parent is UI.Mailboxes.MailboxMessagesViewer);
                // Column 2's formatted values serve as the insurer codes, and Distinct keeps one
                // entry per code.
                hics = grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[2].FormattedValue)).Distinct().ToArray();
                return true;
            };
            using (Drive(uncheck205, reloaded, Close("MainFrm")))
                starter.ShowMainForm(0, UI.InitTabEnum.MailboxMessagesTab, "1");
            Assert.Contains("111", hics);
            Assert.DoesNotContain("205", hics);
        }

        /// <summary>
        /// The insurers' list marks a VZP insurer whose signing certificate has expired and whose authentication
        /// certificate ends within the warning days (30 in Defaults.xml): both texts, as an error (not a warning).
        /// </summary>
        [Fact]
        public void J003_19_insurers_list_marks_expired_and_expiring_certificates()
        {
            // The signing certificate ended a day ago and the authentication one ends in 10 days,
            // inside the 30 warning days, so each gives a different message.
            var expired = TestCertificate.Create("VZP podpis", DateTime.Now.AddDays(-60), DateTime.Now.AddDays(-1));
            var expiring = TestCertificate.Create("VZP autentizace", DateTime.Now.AddDays(-1), DateTime.Now.AddDays(10));
            var store = new System.Security.Cryptography.X509Certificates.X509Store(System.Security.Cryptography.X509Certificates.StoreName.My, System.Security.Cryptography.X509Certificates.StoreLocation.CurrentUser);
            // Both certificates go into CurrentUser\My, and the settings XML below points portal
            // 111 at them by issuer and serial number.
            store.Open(System.Security.Cryptography.X509Certificates.OpenFlags.ReadWrite);
            store.Add(expired);
            store.Add(expiring);
            store.Close();
            IStarter starter = NewStarter();
            starter.Settings = ComClassTests.Create<IPortalSettings>("ECommunication.PortalSettings");
            starter.Settings.FromXml(string.Format("<Settings><PortalVZP><Portal Code=\"111\"><SigningCertificate Issuer=\"{0}\" SerialNumber=\"{1}\" />"
                + "<AuthenticationCertificate Issuer=\"{2}\" SerialNumber=\"{3}\" /></Portal></PortalVZP></Settings>",
                expired.Issuer, expired.SerialNumber, expiring.Issuer, expiring.SerialNumber));
            string error = null;
            // Searches every grid for the row bound to insurer 111 and reads its ErrorText; it
            // gives false while no such row is shown.
            Func<Form, bool> read = form =>
            {
                DataGridViewRow row = Find<DataGridView>(form).SelectMany(g => g.Rows.Cast<DataGridViewRow>())
                    .FirstOrDefault(r => r.DataBoundItem is UI.Settings.HicSettingsObj && ((UI.Settings.HicSettingsObj)r.DataBoundItem).HicCode == "111");
                if (row == null)
                    return false;
                error = row.ErrorText;
                return true;
            };
            using (Drive(read, Press("Storno")))
                starter.ShowAllConfiguration(0, "111");
            // The two messages come signing first, separated by CRLF.
            Assert.Equal("Platnost podpisového certifikátu skončila.\r\nPlatnost autentizačního certifikátu brzy skončí.", error);
        }
    }
}
