/*
 * Lists, for each AIS-versus-insurer check task, its error and its differences in one flat table;
 * assigning Tasks rebuilds the rows. A help link appears only when a help URL is configured, and a
 * DifferenceComparisonHelpUrlClicked handler may cancel opening it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ECommunication.EKontrol;
using ECommunication.EKontrol.AIS;
using ECommunication.EKontrol.ClientTasks;

namespace ECommunication.UI.EKontrol.Comparison
{
    /// <summary>
    /// Porovnání údajů AIS s odpověďmi pojišťovny: každý dotaz s chybou nebo s rozdíly (položka, AIS, pojišťovna, závažnost).
    /// </summary>
    internal class ComparisonFrm : EKontrolGraphicForm
    {
        private readonly ListView lvDifferences = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
        private readonly LinkLabel lnkHelp = new LinkLabel { Dock = DockStyle.Bottom, Text = "Nápověda k porovnání", Visible = false };
        private B2BClientTask[] _tasks;

        public ComparisonFrm()
        {
            Text = "Porovnání s údaji pojišťovny";
            ClientSize = new Size(640, 320);
            lvDifferences.Columns.Add("Dotaz", 160);
            lvDifferences.Columns.Add("Položka", 150);
            lvDifferences.Columns.Add("AIS", 120);
            lvDifferences.Columns.Add("Pojišťovna", 120);
            lvDifferences.Columns.Add("Závažnost", 80);
            Controls.Add(lvDifferences);
            Controls.Add(lnkHelp);
            // The URL is read once here and captured by the click handler, so later setting
            // changes do not reach an open form.
            string helpUrl = EKontrolModuleSettings.Instance.DifferenceComparisonHelpUrl;
            lnkHelp.Visible = !String.IsNullOrEmpty(helpUrl);
            lnkHelp.LinkClicked += delegate
            {
                LinkClickedCancelEventArgs e = new LinkClickedCancelEventArgs(helpUrl);
                DifferenceComparisonHelpUrlClicked?.Invoke(this, e);
                // Unless a handler set Cancel, the URL is passed to Process.Start, which opens it
                // with the system's default handler.
                if (!e.Cancel)
                {
                    System.Diagnostics.Process.Start(helpUrl);
                }
            };
        }

        public event EventHandler<LinkClickedCancelEventArgs> DifferenceComparisonHelpUrlClicked;

        public B2BClientTask[] Tasks
        {
            get { return _tasks; }
            set
            {
                _tasks = value;
                lvDifferences.Items.Clear();
                // A null array clears the list and adds nothing.
                foreach (B2BClientTask task in value ?? new B2BClientTask[0])
                {
                    // A task type named XClientTask is labelled X in the first column.
                    string name = task.GetType().Name.Replace("ClientTask", String.Empty);
                    // A task can yield both an error row, marked with the Error severity, and its
                    // difference rows. The error message goes in the Item column, and the AIS and
                    // insurer columns stay empty.
                    if (task.Error != null)
                    {
                        lvDifferences.Items.Add(new ListViewItem(new[] { name, task.Error.Message, String.Empty, String.Empty, DifferenceType.Error.ToString() }));
                    }
                    foreach (Difference d in task.Differences ?? new Difference[0])
                    {
                        lvDifferences.Items.Add(new ListViewItem(new[] { name, d.Property, d.AisValue, d.ZpValue, d.DifType.ToString() }));
                    }
                }
            }
        }
    }
}
