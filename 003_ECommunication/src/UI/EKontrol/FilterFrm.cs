/*
 * Edits a cache-history filter in a modal dialog that is reached only through EditFilter, since
 * the constructor is private. EditFilter works on a copy and loads its fields into the controls.
 * Only after OK does it write the controls back and replace the caller's reference; any other
 * result leaves the caller's filter as it was.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ECommunicationServer.Persistence;

namespace ECommunication.UI.EKontrol
{
    /// <summary>
    /// Filtr historie cache: druh dotazu, klíč (číslo pojištěnce, IČP), datum platnosti a nejstarší uložení.
    /// </summary>
    internal class FilterFrm : EKontrolGraphicForm
    {
        private readonly ComboBox cmbType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
        private readonly TextBox txtKey = new TextBox { Dock = DockStyle.Top };
        /// <summary>
        /// The checkbox means "no date": when it is unchecked, this criterion is left out of the
        /// filter.
        /// </summary>
        private readonly DateTimePicker dtpValidity = new DateTimePicker { ShowCheckBox = true, Checked = false, Format = DateTimePickerFormat.Short, Dock = DockStyle.Top };
        private readonly DateTimePicker dtpMinCreated = new DateTimePicker { ShowCheckBox = true, Checked = false, Format = DateTimePickerFormat.Short, Dock = DockStyle.Top };

        private FilterFrm()
        {
            Text = "Filtr";
            ClientSize = new Size(400, 200);
            // The first item stands for all types and maps to a null Type.
            cmbType.Items.Add("(vše)");
            foreach (RecordType t in Enum.GetValues(typeof(RecordType)))
            {
                cmbType.Items.Add(t);
            }
            Button btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Button btnCancel = new Button { Text = "Storno", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            // Docked controls are laid out from the end of this list, so cmbType ends up at the
            // top, each label sits above its input, and OK sits at the very bottom.
            Controls.AddRange(new Control[] { btnCancel, btnOk, dtpMinCreated, new Label { Text = "Uloženo od:", Dock = DockStyle.Top }, dtpValidity, new Label { Text = "K datu:", Dock = DockStyle.Top }, txtKey, new Label { Text = "Číslo pojištěnce / IČP:", Dock = DockStyle.Top }, cmbType });
        }

        /// <summary>
        /// Upraví filtr v dialogu; true a nový filtr po OK, jinak filtr beze změny.
        /// </summary>
        public static bool EditFilter(IWin32Window dlgOwner, ref CacheFilter filter)
        {
            // Cloning keeps a cancelled dialog from changing the caller's filter; a null filter
            // starts from a new CacheFilter.
            CacheFilter f = filter == null ? new CacheFilter() : filter.Clone();
            using (FilterFrm frm = new FilterFrm())
            {
                frm.cmbType.SelectedItem = f.Type.HasValue ? (object)f.Type.Value : "(vše)";
                frm.txtKey.Text = f.Key ?? String.Empty;
                if (f.ValidityDate.HasValue) { frm.dtpValidity.Value = f.ValidityDate.Value; frm.dtpValidity.Checked = true; }
                if (f.MinCreated.HasValue) { frm.dtpMinCreated.Value = f.MinCreated.Value; frm.dtpMinCreated.Checked = true; }
                if (frm.ShowDialog(dlgOwner) != DialogResult.OK)
                {
                    return false;
                }
                f.Type = frm.cmbType.SelectedItem is RecordType ? (RecordType?)frm.cmbType.SelectedItem : null;
                // Blank or whitespace-only text means no key. Otherwise surrounding spaces are
                // trimmed, so " 123 " becomes "123".
                f.Key = String.IsNullOrWhiteSpace(frm.txtKey.Text) ? null : frm.txtKey.Text.Trim();
                // Only the date part is kept, which drops the time of day the picker carries.
                f.ValidityDate = frm.dtpValidity.Checked ? (DateTime?)frm.dtpValidity.Value.Date : null;
                f.MinCreated = frm.dtpMinCreated.Checked ? (DateTime?)frm.dtpMinCreated.Value.Date : null;
            }
            filter = f;
            return true;
        }
    }
}
