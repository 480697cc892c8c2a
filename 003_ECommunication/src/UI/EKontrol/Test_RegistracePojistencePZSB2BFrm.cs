/*
 * The form collects a policyholder number, a date and one specialty code, builds a
 * registracePojistenceTyp request from them, sends it through the ClientContext and shows the
 * reply in Response_RegistracePojistencePZSB2BFrm. The constructor is private, so the form is
 * opened through the static ShowDialog, which sets the context, the settings override and the
 * cache flag before the dialog runs and may prefill the number and date. SendChecked runs on the
 * send button. It sends an HTML error body to HtmlResponseExceptionFrm and any other exception to
 * ShowError.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VALVIVEX.Tools.Exceptions;
using ECommunication.Properties;
using ECommunicationServer;
using ECommunicationServer.Configuration;
using ECommunicationServer.Services.RegistracePojistenceWebReference;

namespace ECommunication.UI.EKontrol
{
    /// <summary>
    /// Zkušební dotaz na registraci pojištěnce u poskytovatele (číslo pojištěnce, datum, odbornost); odpověď v Response_RegistracePojistencePZSB2BFrm.
    /// </summary>
    internal class Test_RegistracePojistencePZSB2BFrm : EKontrolGraphicForm
    {
        private readonly TextBox txtCisloPojistence = new TextBox { Dock = DockStyle.Top };
        private readonly DateTimePicker dtpKDatu = new DateTimePicker { Format = DateTimePickerFormat.Short, Dock = DockStyle.Top };
        private readonly ComboBox cmbOdbornost = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };

        private Test_RegistracePojistencePZSB2BFrm()
        {
            Text = "Registrace pojištěnce";
            ClientSize = new Size(566, 160);
            // The combo lists the specialty enum values in declaration order, and index 0 is
            // selected so that a value is sent even when the user never opens the list.
            foreach (registracePojistenceTypKodOdbornosti o in Enum.GetValues(typeof(registracePojistenceTypKodOdbornosti)))
            {
                cmbOdbornost.Items.Add(o);
            }
            cmbOdbornost.SelectedIndex = 0;
            Button btnSend = new Button { Text = "Odeslat", Dock = DockStyle.Bottom };
            btnSend.Click += delegate { SendChecked(); };
            Button btnCancel = new Button { Text = "Zavřít", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            CancelButton = btnCancel;
            // Top-docked controls are laid out from the end of the collection, so the last added
            // control sits highest; each label therefore appears above its input, in the order
            // number, date, specialty, with Send below Close at the bottom.
            Controls.AddRange(new Control[] { cmbOdbornost, new Label { Text = "Odbornost:", Dock = DockStyle.Top }, dtpKDatu, new Label { Text = "K datu:", Dock = DockStyle.Top }, txtCisloPojistence, new Label { Text = "Číslo pojištěnce:", Dock = DockStyle.Top }, btnCancel, btnSend });
        }

        public ClientContext ClntContext { get; set; }
        public ServerSettings SrvSettings { get; set; }
        public bool BypassCacheSearch { get; set; }

        private void SendChecked()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The number is trimmed, so input made only of spaces counts as empty and raises
                // the UserException before anything is sent.
                string cisloPojistence = txtCisloPojistence.Text.Trim();
                if (string.IsNullOrEmpty(cisloPojistence))
                {
                    throw new UserException(Resources.POLICYHOLDER_NUMBER_IS_REQUIRED);
                }
                // Only the date part of the picker is sent, kDatuSpecified tells the XML
                // serializer to include kDatu, and the specialty list always has exactly one
                // element.
                var request = new registracePojistenceTyp
                {
                    cisloPojistence = cisloPojistence,
                    kDatu = dtpKDatu.Value.Date,
                    kDatuSpecified = true,
                    seznamOdbornosti = new[] { (registracePojistenceTypKodOdbornosti)cmbOdbornost.SelectedItem }
                };
                // SrvSettings is null when ShowDialog got no override, and BypassCacheSearch is
                // true unless the caller passed false.
                var response = ClntContext.Process_RegistracePojistencePZSB2B(request, SrvSettings, BypassCacheSearch);
                Response_RegistracePojistencePZSB2BFrm.ShowDialog(this, response);
            }
            catch (ECommunicationServer.Services.WebReferences.HtmlResponseException ex) when (!String.IsNullOrWhiteSpace(ex.ResponseBody))
            {
                HtmlResponseExceptionFrm.ShowDialog(this, ex.ResponseBody);
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
            // Both catch blocks handle the exception, so this line runs after a success and after
            // a failure alike.
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The number is prefilled only when it is non-empty, and the date only when one is given;
        /// otherwise the picker keeps its own default.
        /// </summary>
        public static void ShowDialog(IWin32Window dlgOwner, ClientContext ctx, ServerSettings settingsOverride = null, bool bypassCacheSearch = true, string cisloPojistence = null, DateTime? kDatu = null)
        {
            if (ctx == null) throw new ArgumentNullException("ctx");
            using (var frm = new Test_RegistracePojistencePZSB2BFrm())
            {
                frm.ClntContext = ctx;
                frm.SrvSettings = settingsOverride;
                frm.BypassCacheSearch = bypassCacheSearch;
                if (!string.IsNullOrEmpty(cisloPojistence)) frm.txtCisloPojistence.Text = cisloPojistence;
                if (kDatu != null) frm.dtpKDatu.Value = kDatu.Value;
                frm.ShowDialog(dlgOwner);
            }
        }
    }
}
