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
    /// J003-12 (book: filter, grid, detail, print) and J003-19 (all settings) through ECommunication.Starter with
    /// SamplePersistor; a WinForms timer on the test's thread works the open window.
    /// </summary>
    [Collection("ApplicationSettings")]
    public class BookAndSettingsTests
    {
        [Fact]
        public void J003_19_ShowAllConfiguration_edits_the_common_settings_and_lists_the_insurers()
        {
            IStarter starter = NewStarter();
            starter.Settings = ComClassTests.Create<IPortalSettings>("ECommunication.PortalSettings");
            string[] hics = null;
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
            using (Drive(edit, Press("OK")))
                Assert.Equal(DialogResult.OK, starter.ShowAllConfiguration(0, "111"));
            Assert.True(starter.Settings.CommonSettings.MailboxMessageSettings.MarkViewedItemAsRead);
            Assert.Contains("111", hics);
            Assert.Contains("205", hics);
        }
    }
}
