/*
 * Modal prompt for a password that is not stored; it is reached only through ShowGetPwd, since the
 * constructor is private.
 */
using System.Windows.Forms;

namespace ECommunication.UI
{
    /// <summary>
    /// Dotaz na heslo, ktere se neuklada.
    /// </summary>
    internal class PasswordFrm : FormBase
    {
        private readonly TextBox txtPassword = new TextBox { UseSystemPasswordChar = true, Dock = DockStyle.Top };

        private PasswordFrm()
        {
            Text = Properties.Resources.PASSWORD;
            Size = new System.Drawing.Size(320, 130);
            Button btnOK = new Button { Text = Properties.Resources.BUTTON_OK, DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Button btnCancel = new Button { Text = Properties.Resources.CANCEL, DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.Add(txtPassword);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            // Enter triggers OK and Esc triggers Cancel, each closing the dialog with its
            // DialogResult.
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        public static DialogResult ShowGetPwd(IWin32Window owner, ref string password)
        {
            using (PasswordFrm frm = new PasswordFrm())
            {
                frm.txtPassword.Text = password;
                DialogResult result = frm.ShowDialog(owner);
                // Only OK copies the typed text back, so on Cancel or closing the window the
                // caller's password stays as passed in; the box starts with that value.
                if (result == DialogResult.OK)
                    password = frm.txtPassword.Text;
                return result;
            }
        }
    }
}
