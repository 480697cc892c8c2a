/*
 * A WinForms user control that lets the user ask the portal for an SMS code, type that code in,
 * and turn it into an authentication ticket. Assigning Settings loads the newest unexpired ticket
 * for the configured login and fills the text box with its code. The request button raises the
 * cancellable RequestingSmsCode event and then opens a transparent dialog that contacts the portal
 * with HicCode and Settings. A successful reply records the request time. A timer calls
 * RefreshControls on every tick, which sets the icon, button state and tooltips from the
 * communicating flag, the last request time, the ticket state and ReadOnly.
 * GetAuthenticationTicket either returns the current ticket or creates, stores and persists a new
 * one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using VALVIVEX.Tools.Exceptions;
using ECommunication.PortalZP;

namespace ECommunication.UI.PortalZP
{
    internal class SmsAuthenticationCtr : UserControl
    {
        /// <summary>
        /// Set only when a portal request succeeds. RefreshControls uses it to keep the "sent"
        /// state for Defaults.SmsCodeExpiration after that moment, and each new ticket receives it.
        /// </summary>
        private DateTime? _lastRequestTime;
        /// <summary>
        /// The last loaded or created ticket. It is null when none was found or the found one had
        /// expired.
        /// </summary>
        private SmsAuthenticationTicket _ticket;
        private PortalZpSettings _settings;
        private string _hicCode;
        private IconType _currentIcon;
        /// <summary>
        /// True only while the request dialog is open. It makes the text box read-only and makes
        /// RefreshLastSmsCode do nothing.
        /// </summary>
        private bool _isCommunicating;
        private bool _readOnly;

        private IContainer components;
        private TextBox txtSmsCode;
        private Label lblSmsCode;
        private Button btnRequestSmsCode;
        private PictureBox pictureBox;
        private Panel pnlSmsCode;
        private AdvancedToolTip toolTip;
        private Timer timer;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel pnlLbl;
        private Label lblDesc;

        public SmsAuthenticationCtr()
        {
            InitializeComponent();
        }

        [DefaultValue(false)]
        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                // RefreshControls runs only on a real change, so assigning the same value again
                // has no effect.
                if (ReadOnly != value)
                {
                    _readOnly = value;
                    RefreshControls();
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string HicCode
        {
            get { return _hicCode; }
            set
            {
                // Null and empty are rejected, but the getter returns null until the first
                // assignment, and RequestSmsCode checks for that.
                if (string.IsNullOrEmpty(value)) throw new ArgumentNullException("value");
                _hicCode = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PortalZpSettings Settings
        {
            get { return _settings; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                _settings = value;
                // LoadLastTicket reads Settings, so it must run after the field is assigned. Each
                // assignment can overwrite whatever the user has typed.
                LoadLastTicket();
            }
        }

        /// <summary>
        /// With no login configured, nothing is looked up and _ticket becomes null, but the text
        /// box keeps its current text.
        /// </summary>
        private void LoadLastTicket()
        {
            SmsAuthenticationTicket ticket = null;

            if (!string.IsNullOrEmpty(this.Settings.SmsAuthenticationLogin))
            {
                ticket = LoadTicket(this.Settings.SmsAuthenticationLogin);
            }

            if ((ticket != null) && (ticket.State != SmsAuthenticationTicketState.Expired))
            {
                _ticket = ticket;
                txtSmsCode.Text = ticket.SmsCode;
            }
            else
            {
                _ticket = null;
            }
        }

        public bool SmsCodeIsEmpty
        {
            // Input made only of whitespace counts as empty.
            get { return string.IsNullOrEmpty(txtSmsCode.Text.Trim()); }
        }

        private IconType CurrentIcon
        {
            get { return _currentIcon; }
            set
            {
                // This early return matters because the timer assigns the icon on every tick.
                // Without it the same image would be reloaded and the old one disposed each time.
                if (value == CurrentIcon) return;
                var oldImage = pictureBox.Image;
                switch (value)
                {
                    case IconType.None:
                        pictureBox.Image = null;
                        break;
                    case IconType.Waiting:
                        pictureBox.Image = Properties.Resources.CircleArrows;
                        break;
                    case IconType.Success:
                        pictureBox.Image = Properties.Resources.OK;
                        break;
                    default:
                        // An unknown value throws before _currentIcon or the old image is touched.
                        throw new InvalidEnumArgumentException("icon", (int) value, typeof (IconType));
                }
                // The old image is disposed only after the picture box has been given its
                // replacement.
                if (oldImage != null) oldImage.Dispose();
                _currentIcon = value;
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible && SmsCodeIsEmpty)
            {
                ActiveControl = btnRequestSmsCode;
            }
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            RefreshControls();
        }

        private void lblSmsCode_Click(object sender, EventArgs e)
        {
            RefreshLastSmsCode();
        }

        private void pictureBox_Click(object sender, EventArgs e)
        {
            RefreshLastSmsCode();
        }

        private void RefreshLastSmsCode()
        {
            // Puts the ticket's code back into the text box and selects it. Nothing happens while
            // communicating or when there is no unexpired ticket.
            if (!_isCommunicating && _ticket != null && _ticket.State != SmsAuthenticationTicketState.Expired)
            {
                txtSmsCode.Text = _ticket.SmsCode;
                txtSmsCode.SelectAll();
            }
        }

        public SmsAuthenticationTicket GetAuthenticationTicket()
        {
            string login = this.Settings.SmsAuthenticationLogin;
            if (string.IsNullOrEmpty(login))
            {
                throw new UserException(Properties.Resources.LOGIN_REQUIRED_CHECK_SETTINGS);
            }

            string smsCode = txtSmsCode.Text.Trim();
            if (string.IsNullOrEmpty(smsCode))
            {
                throw new UserException(Properties.Resources.YOU_MUST_PROVIDE_SMS_CODE);
            }

            // Returns the same ticket without saving again when both the login and the trimmed
            // code match. For example, a ticket for login "a" with code "1234" is reused if the
            // box holds " 1234 ". Typing "1235" instead creates a new ticket carrying
            // _lastRequestTime, which stays null if no request succeeded in this control.
            if ((_ticket != null) && (_ticket.Login == login) && (_ticket.SmsCode==smsCode))
            {
                //ticket is still up to date
                return _ticket;
            }

            var ticket = new SmsAuthenticationTicket(login, smsCode, _lastRequestTime);

            SaveTicket(ticket);
            _ticket = ticket;

            return ticket;

        }

        private void btnRequestSmsCode_Click(object sender, EventArgs e)
        {
            // Exceptions from event handlers or from RequestSmsCode are shown as an error dialog
            // and not passed on. After that the cursor is reset.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                var ce = new CancelEventArgs();
                OnRequestingSmsCode(ce);
                // If any subscriber sets Cancel, the request is skipped.
                if (!ce.Cancel) RequestSmsCode();
            }
            catch (Exception ex)
            {
                VALVIVEX.Tools.UI.Common.BaseFormTemplate<ECommunicationGuiParams>.ShowError(this,ex);
            }
            Cursor.Current = Cursors.Default;
        }

        public event CancelEventHandler RequestingSmsCode;

        protected virtual void OnRequestingSmsCode(CancelEventArgs e)
        {
            var eh = RequestingSmsCode;
            if (eh != null) eh(this, e);
        }

        private void RequestSmsCode()
        {
            string login;
            string password;
            Settings.GetCredentials(out login, out password);
            if (string.IsNullOrEmpty(login) || string.IsNullOrEmpty(password))
            {
                throw new UserException(Properties.Resources.LOGIN_AND_PWD_REQUIRED_CHECK_SETTINGS);
            }

            if (string.IsNullOrEmpty(HicCode))
            {
                //nelze se pripojit k portalu ZP, pokud neni definovat aktualni karta pojistence
                throw new InvalidOperationException("No HicCode specified");
            }

            //prepare parameters for the transparent form
            Rectangle bounds = btnRequestSmsCode.Bounds;
            // The location is relative to the table layout but is converted through this control.
            // That gives the right screen point because the table layout sits at (0,0) here.
            bounds.Location = PointToScreen(bounds.Location);

            ActivateTextBox();

            PortalZpResponse response = null;

            try
            {
                // The flag is set before the refresh so the waiting icon and the disabled button
                // show while the dialog is modal. The finally block clears the flag even if the
                // dialog throws.
                _isCommunicating = true;
                EnableTextBox(false);
                RefreshControls();

                response = SmsAuthenticationRequestTransparentFrm.ShowDialog(this, bounds, HicCode, Settings);

                if ((response != null) && response.Success)
                {
                    _lastRequestTime = DateTime.Now;
                }
            }
            finally
            {
                _isCommunicating = false;
                EnableTextBox(true);
                RefreshControls();
            }

            if ((response != null) && response.Success)
            { 
                ActivateTextBox();
            }
            else
            {
                ActivateButton();
            }

            // A failure reply shown while the control is visible restores the last valid code and
            // shows the server's text. A null response only moves focus back to the button.
            if ((response != null) && (!response.Success) && Visible)
            {
                RefreshLastSmsCode();
                VALVIVEX.Tools.UI.Common.BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, Properties.Resources.SERVER_RETURNED_ERROR + "\r\n\r\n" + response.PlainText);
            }

        }

        private void ActivateTextBox()
        {
            ActiveControl = pnlSmsCode;
            txtSmsCode.Select();
            txtSmsCode.Focus();
        }

        private void ActivateButton()
        {
            ActiveControl = btnRequestSmsCode;
            btnRequestSmsCode.Select();
            btnRequestSmsCode.Focus();
        }

        private void EnableTextBox(bool enable)
        {
            // A read-only TextBox would otherwise take the control background colour. The colours
            // are reset to match the surrounding panel, which has a Window background.
            txtSmsCode.ReadOnly = !enable;
            txtSmsCode.BackColor = SystemColors.Window;
            txtSmsCode.ForeColor = SystemColors.WindowText;
        }

        /// <summary>
        /// The checks run in priority order: communicating, then a recent successful request, then
        /// a Valid ticket, then idle. For example, after a successful request at time T the button
        /// stays disabled until T plus Defaults.SmsCodeExpiration. After that it stays disabled
        /// only while the ticket is Valid. Otherwise it is enabled unless ReadOnly is set.
        /// </summary>
        private void RefreshControls()
        {
            txtSmsCode.ReadOnly = _isCommunicating || ReadOnly;
            txtSmsCode.BackColor = SystemColors.Window;
            txtSmsCode.ForeColor = SystemColors.WindowText;

            if (_isCommunicating)
            {
                //waiting
                CurrentIcon = IconType.Waiting;
                btnRequestSmsCode.Enabled = false;
                SetToolTip(btnRequestSmsCode, Properties.Resources.COMMUNICATING_WITH_SERVER);
                SetToolTip(pictureBox, Properties.Resources.COMMUNICATING_WITH_SERVER);
            }
            else
                if (_lastRequestTime.HasValue && (_lastRequestTime.Value + Defaults.SmsCodeExpiration > DateTime.Now))
                {
                    //success
                    CurrentIcon = IconType.Success;
                    btnRequestSmsCode.Enabled = false;
                    SetToolTip(btnRequestSmsCode, Properties.Resources.SMS_CODE_WAS_SENT_TO_YOUR_MOBILE);
                    SetToolTip(pictureBox, Properties.Resources.SMS_CODE_WAS_SENT_TO_YOUR_MOBILE);
                }
                else
                    if ((_ticket != null) && (_ticket.State == SmsAuthenticationTicketState.Valid))
                    {
                        //still valid ticket
                        CurrentIcon = IconType.Success;
                        btnRequestSmsCode.Enabled = false;
                        SetToolTip(btnRequestSmsCode, Properties.Resources.LAST_SMS_CODE_IS_STILL_VALID);
                        SetToolTip(pictureBox, Properties.Resources.LAST_SMS_CODE_IS_STILL_VALID);
                    }
                    else
                    {
                        //nothing
                        CurrentIcon = IconType.None;
                        btnRequestSmsCode.Enabled = !ReadOnly;
                        SetToolTip(btnRequestSmsCode, Properties.Resources.CLICK_TO_REQUEST_NEW_SMS_CODE);
                        SetToolTip(pictureBox, null);
                    }
        }

        private void SetToolTip(Control ctrl, string msg)
        {
            // Comparing first means the tooltip is set only when its text changes, not on every
            // timer tick.
            var oldMsg = toolTip.GetToolTip(ctrl);
            if (msg != oldMsg) toolTip.SetToolTip(ctrl, msg);  
        }

        private void txtSmsCode_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData matches only when Enter is pressed with no modifier keys.
            if (e.KeyData == Keys.Enter)
            {
                OnEnterPress(EventArgs.Empty);
            }
        }

        public event EventHandler EnterPress;

        protected virtual void OnEnterPress(EventArgs e)
        {
            var eh = EnterPress;
            if (eh != null) eh(this, e);
        }

        private SmsAuthenticationTicket LoadTicket(string login)
        {
            // The ticket list in the settings is checked first and the persistor second. An
            // expired ticket from either source is skipped, and null comes back if neither has a
            // usable one.
            var res = this.Settings.SmsAuthenticationTickets.FindLastForLogin(login);

            if ((res != null) && (res.State != SmsAuthenticationTicketState.Expired))
            {
                return res;
            }

            res = SmsAuthenticationTicketPersistor.LoadTicket(login);

            if ((res != null) && (res.State != SmsAuthenticationTicketState.Expired))
            {
                return res;
            }

            return null;
        }

        private void SaveTicket(SmsAuthenticationTicket ticket)
        {
            // The ticket is stored both in the settings list and through the persistor, so either
            // lookup in LoadTicket can find it later.
            Settings.SmsAuthenticationTickets.AddOrReplace(ticket);
            SmsAuthenticationTicketPersistor.SaveTicket(ticket, true);
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip and the timer, so disposing it also stops the refresh
            // ticks.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a one-row, four-column layout: the labels, the bordered code box (which takes the
        /// remaining width), the request button and the status icon.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtSmsCode = new System.Windows.Forms.TextBox();
            this.lblSmsCode = new System.Windows.Forms.Label();
            this.btnRequestSmsCode = new System.Windows.Forms.Button();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.pnlSmsCode = new System.Windows.Forms.Panel();
            this.toolTip = new AdvancedToolTip(this.components);
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pnlLbl = new System.Windows.Forms.Panel();
            this.lblDesc = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.pnlSmsCode.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlLbl.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtSmsCode
            // 
            this.txtSmsCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSmsCode.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSmsCode.Location = new System.Drawing.Point(3, 8);
            this.txtSmsCode.Name = "txtSmsCode";
            this.txtSmsCode.Size = new System.Drawing.Size(62, 13);
            this.txtSmsCode.TabIndex = 0;
            this.txtSmsCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSmsCode_KeyDown);
            // 
            // lblSmsCode
            // 
            this.lblSmsCode.AutoSize = true;
            this.lblSmsCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblSmsCode.Location = new System.Drawing.Point(3, 0);
            this.lblSmsCode.Name = "lblSmsCode";
            this.lblSmsCode.Size = new System.Drawing.Size(230, 15);
            this.lblSmsCode.TabIndex = 0;
            this.lblSmsCode.Text = "&Zadejte přesně doručený SMS kód:";
            this.lblSmsCode.Click += new System.EventHandler(this.lblSmsCode_Click);
            // 
            // btnRequestSmsCode
            // 
            this.btnRequestSmsCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRequestSmsCode.Location = new System.Drawing.Point(321, 3);
            this.btnRequestSmsCode.Name = "btnRequestSmsCode";
            this.btnRequestSmsCode.Size = new System.Drawing.Size(120, 32);
            this.btnRequestSmsCode.TabIndex = 2;
            this.btnRequestSmsCode.Text = "Pošli &SMS kód";
            this.btnRequestSmsCode.UseVisualStyleBackColor = true;
            this.btnRequestSmsCode.Click += new System.EventHandler(this.btnRequestSmsCode_Click);
            // 
            // pictureBox
            // 
            this.pictureBox.Location = new System.Drawing.Point(447, 3);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(32, 32);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox.TabIndex = 9;
            this.pictureBox.TabStop = false;
            this.pictureBox.Click += new System.EventHandler(this.pictureBox_Click);
            // 
            // pnlSmsCode
            // 
            this.pnlSmsCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSmsCode.BackColor = System.Drawing.SystemColors.Window;
            this.pnlSmsCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlSmsCode.Controls.Add(this.txtSmsCode);
            this.pnlSmsCode.Location = new System.Drawing.Point(245, 3);
            this.pnlSmsCode.Name = "pnlSmsCode";
            this.pnlSmsCode.Size = new System.Drawing.Size(70, 30);
            this.pnlSmsCode.TabIndex = 1;
            // 
            // toolTip
            // 
            this.toolTip.ShowAlways = true;
            // 
            // timer
            // 
            this.timer.Enabled = true;
            this.timer.Tick += new System.EventHandler(this.Timer_Tick);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.pnlLbl, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.pnlSmsCode, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnRequestSmsCode, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.pictureBox, 3, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(482, 40);
            this.tableLayoutPanel1.TabIndex = 10;
            // 
            // pnlLbl
            // 
            this.pnlLbl.AutoSize = true;
            this.pnlLbl.Controls.Add(this.lblDesc);
            this.pnlLbl.Controls.Add(this.lblSmsCode);
            this.pnlLbl.Location = new System.Drawing.Point(3, 3);
            this.pnlLbl.Name = "pnlLbl";
            this.pnlLbl.Size = new System.Drawing.Size(236, 28);
            this.pnlLbl.TabIndex = 11;
            // 
            // lblDesc
            // 
            this.lblDesc.AutoSize = true;
            this.lblDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblDesc.Location = new System.Drawing.Point(9, 16);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(216, 12);
            this.lblDesc.TabIndex = 1;
            this.lblDesc.Text = "(včetně případných pomlček pokud je kód obsahuje)";
            // 
            // SmsAuthenticationCtr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(370, 38);
            this.Name = "SmsAuthenticationCtr";
            this.Size = new System.Drawing.Size(482, 40);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.pnlSmsCode.ResumeLayout(false);
            this.pnlSmsCode.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.pnlLbl.ResumeLayout(false);
            this.pnlLbl.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The icon states shown by the picture box. CurrentIcon maps each one to an image or to
        /// none.
        /// </summary>
        private enum IconType
        {
            None = 0,
            Waiting = 1,
            Success = 2
        }
    }
}
