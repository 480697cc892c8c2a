/*
 * The control edits the sign-in data of the PVZP portal in a two-column table of label and input
 * rows, and exposes each field as a string property over its text box. A watermark label under the
 * password shows text in place of a password that is not displayed. The delete button asks
 * DeletePasswordClicked handlers first and clears both the password and the watermark unless a
 * handler cancels. ValidateData checks only the HCP ID and the user, not the password.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ECommunication.UI.PVZP
{
    /// <summary>
    /// Prihlasovaci udaje portalu PVZP: ICZ, uzivatel, heslo a poznamka.
    /// </summary>
    internal class AuthParamsCtrl : UserControl
    {
        private readonly TextBox txtHcpId = new TextBox();
        private readonly TextBox txtUser = new TextBox();
        private readonly TextBox txtPassword = new TextBox { UseSystemPasswordChar = true };
        private readonly TextBox txtComment = new TextBox();
        private readonly Label lblWatermark = new Label { AutoSize = true };
        private readonly Button btnDeletePassword = new Button();

        public event CancelEventHandler DeletePasswordClicked;

        public AuthParamsCtrl()
        {
            // With two columns and controls added in pairs, each label lands in column 0 and its
            // control in column 1, with rows in call order.
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            AddRow(table, Properties.Resources.HCP_ID, txtHcpId);
            AddRow(table, Properties.Resources.USER, txtUser);
            AddRow(table, Properties.Resources.PASSWORD, txtPassword);
            // The empty label keeps the watermark in the control column, directly under the
            // password box.
            AddRow(table, string.Empty, lblWatermark);
            AddRow(table, Properties.Resources.COMMENT, txtComment);
            btnDeletePassword.Text = Properties.Resources.DELETE_PASSWORD;
            btnDeletePassword.Click += btnDeletePassword_Click;
            AddRow(table, string.Empty, btnDeletePassword);
            Controls.Add(table);
        }

        private static void AddRow(TableLayoutPanel table, string label, Control control)
        {
            // Each control fills its cell, so the inputs stretch across the second column.
            control.Dock = DockStyle.Fill;
            table.Controls.Add(new Label { Text = label, AutoSize = true });
            table.Controls.Add(control);
        }

        public string HcpId { get { return txtHcpId.Text; } set { txtHcpId.Text = value; } }

        public string User { get { return txtUser.Text; } set { txtUser.Text = value; } }

        public string Password { get { return txtPassword.Text; } set { txtPassword.Text = value; } }

        public string Comment { get { return txtComment.Text; } set { txtComment.Text = value; } }

        /// <summary>
        /// Text misto hesla, ktere se neukazuje (napr. heslo ulozene v Alcatrazu).
        /// </summary>
        public string PasswordWatermark { get { return lblWatermark.Text; } set { lblWatermark.Text = value; } }

        /// <summary>
        /// Disabling the password also disables the delete button; the getter reads only the text
        /// box.
        /// </summary>
        public bool PasswordEnabled
        {
            get { return txtPassword.Enabled; }
            set { txtPassword.Enabled = value; btnDeletePassword.Enabled = value; }
        }

        /// <summary>
        /// Vraci text chyby, nebo null, jsou-li udaje uplne.
        /// </summary>
        public string ValidateData()
        {
            // Whitespace-only input counts as missing, and only the first missing item's message
            // is returned, with the HCP ID checked before the user.
            if (string.IsNullOrWhiteSpace(HcpId))
                return Properties.Resources.HCP_ID_IS_REQUIRED;
            if (string.IsNullOrWhiteSpace(User))
                return Properties.Resources.USER_IS_REQUIRED;
            return null;
        }

        private void btnDeletePassword_Click(object sender, EventArgs e)
        {
            // Cancel starts as false, so without any handler the password and watermark are
            // cleared.
            CancelEventArgs args = new CancelEventArgs();
            if (DeletePasswordClicked != null)
                DeletePasswordClicked(this, args);
            if (!args.Cancel)
            {
                Password = string.Empty;
                PasswordWatermark = string.Empty;
            }
        }
    }
}
