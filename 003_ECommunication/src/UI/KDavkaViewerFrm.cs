/*
 * Shows a KDavka as a vertical stack of per-row viewer controls inside a scrolling panel, and
 * tracks the code page chosen for display. SetDavka builds the stack: Davka21 rows get an
 * auto-sized control whose CodePageChanged event updates CodePage, and all other rows are shown as
 * text in a control sized to its preferred height. Pressing Escape closes the form as cancelled.
 */
using ECommunication.HIFileObjects;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ECommunication.UI
{
    internal class KDavkaViewerFrm : WizzardBaseForm2
    {
        private System.ComponentModel.IContainer components;

        public KDavkaViewerFrm()
        {
            InitializeComponent();
        }

        public int CodePage { get; private set; }

        public void SetDavka(KDavka davka, int codePage)
        {
            if (davka == null)
                throw new ArgumentNullException(nameof(davka));

            // CodePage starts as the caller's value and changes only when a Davka21 control raises
            // CodePageChanged.
            CodePage = codePage;

            try
            {
                // Layout stays suspended while rows are added, and the finally block resumes it
                // even if a row's SetDavka throws.
                pnlContainer.SuspendLayout();

                for (int ind = 0; ind < davka.Rows.Count; ind++)
                {
                    if (davka.Rows[ind] is Davka21)
                    {
                        Davka21ViewerCtr davka21Ctr = new Davka21ViewerCtr();
                        davka21Ctr.Name = $"davka21Ctr{ind}";
                        davka21Ctr.Dock = DockStyle.Top;
                        davka21Ctr.AutoSize = true;
                        davka21Ctr.TabIndex = ind;
                        davka21Ctr.SetDavka((Davka21)davka.Rows[ind], codePage);
                        davka21Ctr.CodePageChanged += Davka21_CodePageChanged;
                        pnlContainer.Controls.Add(davka21Ctr);
                        // Top-docked controls at the front of the z-order are placed lowest, so
                        // bringing each new control forward keeps rows in list order from top to
                        // bottom.
                        davka21Ctr.BringToFront();
                    }
                    else
                    {
                        KDavkaViewerCtr davkaCtr = new KDavkaViewerCtr();
                        davkaCtr.Name = $"davkaCtr{ind}";
                        davkaCtr.Dock = DockStyle.Top;
                        davkaCtr.TabIndex = ind;
                        davkaCtr.SetDavka(davka.Rows[ind].ToString());
                        // This control is not AutoSize, so its height is set from its content.
                        davkaCtr.Height = davkaCtr.GetPreferredHeight();
                        pnlContainer.Controls.Add(davkaCtr);
                        davkaCtr.BringToFront();
                    }

                    // Every row, including the last, is followed by an 8-pixel spacer.
                    Panel pnlSplitter = new Panel();
                    pnlSplitter.Size = new Size(100, 8);
                    pnlSplitter.Dock = DockStyle.Top;
                    pnlContainer.Controls.Add(pnlSplitter);
                    pnlSplitter.BringToFront();
                }
            }
            finally
            {
                pnlContainer.ResumeLayout(false);
            }
        }

        private void Davka21_CodePageChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Whichever Davka21 control changed most recently sets the form's CodePage.
            CodePage = ((Davka21ViewerCtr)sender).CodePage;
        }

        private void DavkaEditorFrm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Setting Cancel before closing lets a ShowDialog caller tell this close from an
                // accepted result.
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            pnlContainer.AutoScroll = true;
            pnlContainer.Size = new Size(857, 546);
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(857, 546);
            Name = "DavkaViewerFrm";
            Text = "Davka21ViewerFrm";
            ResumeLayout(false);
        }
    }
}
