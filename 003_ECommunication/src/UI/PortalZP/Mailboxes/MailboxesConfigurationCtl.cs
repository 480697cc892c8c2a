/*
 * Edits the mailbox options of a PortalZpSpecificSettings object: whether mailboxes are used and
 * an optional limit on messages downloaded in one step. Setting Settings loads the values into the
 * controls, and OnLoad loads them again after load outside design mode. Nothing is written back
 * until a caller invokes UpdateData. The _inBinding flag tells the checkbox handler that values
 * are being loaded by code, so no warning dialog is shown then.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using VALVIVEX.Tools;
using ECommunication.PortalZP;
using ECommunication.Properties;

namespace ECommunication.UI.PortalZP.Mailboxes
{
    internal partial class MailboxesConfigurationCtl : UserControl
    {
        public MailboxesConfigurationCtl()
        {
            InitializeComponent();
        }

        #region Properties

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PortalZpSpecificSettings Settings
        {
            get => _settings;
            set
            {
                // Rejecting null keeps Settings usable by UpdateData and the checkbox handler once
                // a value has been assigned.
                if (value == null)
                    throw new ArgumentNullException("value");
                _settings = value;
                this.RefreshData();
            }
        }

        #endregion

        #region Overrides

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (UIHelper.IsDesignMode(this) == false)
            {
                // BeginInvoke queues the reload so it runs from the message loop after OnLoad has
                // returned, not during it.
                this.BeginInvoke((MethodInvoker)this.AfterLoad);
            }
        }

        #endregion

        #region Private methods

        private void AfterLoad()
        {
            this.RefreshData();
        }

        private void RefreshData()
        {
            try
            {
                // The flag must be set before the checkboxes change, because their CheckedChanged
                // handlers run at once and read it; finally clears it even if an assignment
                // throws.
                _inBinding = true;

                if (this.Settings != null)
                {
                    this.chbPouzivatSchranky.Checked = this.Settings.UseMailboxes;

                    // A null limit means no restriction; in that case only the checkbox is cleared
                    // and the count box keeps its previous value.
                    if (this.Settings.MaxDownloadMessageCount is int i)
                    {
                        this.chbRestrictMaxCount.Checked = true;
                        this.nudMaxCount.Value = i;
                    }
                    else
                    {
                        this.chbRestrictMaxCount.Checked = false;
                    }
                }
            }
            finally
            {
                _inBinding = false;
            }
        }

        internal void UpdateData()
        {
            try
            {
                _inBinding = true;

                this.Settings.UseMailboxes = this.chbPouzivatSchranky.Checked;
                // The count box allows 1 to Int32.MaxValue, so the decimal always fits the int
                // cast; an unticked restriction stores null.
                this.Settings.MaxDownloadMessageCount = this.chbRestrictMaxCount.Checked ? (int?) (int)this.nudMaxCount.Value : null;
            }
            finally
            {
                _inBinding = false;
            }
        }

        /// <summary>
        /// Answering anything other than Yes unticks the box, which runs this handler again with
        /// Checked false, so the warning is not shown twice.
        /// </summary>
        private void chbPouzivatSchranky_CheckedChanged(object sender, EventArgs e)
        {
            //ukazuji upozornění jen při zaškrtávání
            if (this.chbPouzivatSchranky.Checked && _inBinding == false && ApplicationSettings.GetDefaultUseMailboxes(this.Settings.HicCode) == false)
            {
                string message = string.Format(Resources.HIC_0_SUPPORT_MAILBOXES_WARNING, this.Settings.HicCode);
                if (MessageBox.Show(this, message, Resources.WARNING, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    this.chbPouzivatSchranky.Checked = false;
                }
            }

            // Enabling cascades: the restriction checkbox needs mailboxes enabled and ticked, and
            // the count box and label also need the restriction ticked; unticking mailboxes
            // disables all three even while the restriction stays ticked.
            this.chbRestrictMaxCount.Enabled = this.chbPouzivatSchranky.Enabled && this.chbPouzivatSchranky.Checked;
            this.lblMaxCount.Enabled = this.nudMaxCount.Enabled = this.chbRestrictMaxCount.Enabled && this.chbRestrictMaxCount.Checked;
        }

        private void chbRestrictMaxCount_CheckedChanged(object sender, EventArgs e)
        {
            this.lblMaxCount.Enabled = this.nudMaxCount.Enabled = this.chbRestrictMaxCount.Enabled && this.chbRestrictMaxCount.Checked;

            // The label cannot take focus, so the next stop in tab order after the checkbox is the
            // count box.
            if (this.chbRestrictMaxCount.Checked)
            {
                //posunu focus na nudMaxCount
                this.SelectNextControl(this.chbRestrictMaxCount, true, true, true, true);
            }
        }

        #endregion

        #region Private fields

        private PortalZpSpecificSettings _settings;
        private bool _inBinding;

        #endregion
    }
}
