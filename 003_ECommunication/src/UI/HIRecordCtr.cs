/*
 * The panel lays out one HIItemCtr label per item of an HIRecord, stacked top to bottom with
 * scrolling. Each label's Click is forwarded as ItemClick, with the label as sender. SelectItem
 * highlights items by name, GetRealHeight gives the height of the content, and
 * AddParseErrorMessage appends a red label below the existing content.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ECommunication.HIFileObjects;

namespace ECommunication.UI
{
    /// <summary>
    /// Polozky jedne vety davky pod sebou; kliknuti na polozku vyvola ItemClick.
    /// </summary>
    internal class HIRecordCtr : Panel
    {
        public event EventHandler ItemClick;

        public HIRecordCtr()
        {
            AutoScroll = true;
        }

        public void SetRecord(HIRecord record)
        {
            Controls.Clear();
            if (record == null)
                return;
            // Labels are stacked by their own heights; for example, heights 13 and 15 give tops 0
            // and 13, and a third label would start at 28.
            int top = 0;
            for (int i = 0; i < record.ItemsCount; i++)
            {
                HIItemCtr ctr = new HIItemCtr(record[i]);
                ctr.Top = top;
                // The sender passed on is the HIItemCtr itself, so handlers can read its Item.
                ctr.Click += (s, e) => { if (ItemClick != null) ItemClick(s, e); };
                Controls.Add(ctr);
                top += ctr.Height;
            }
        }

        /// <summary>
        /// The result is the lowest Bottom of all child controls, or 0 for an empty panel.
        /// </summary>
        public int GetRealHeight()
        {
            int height = 0;
            foreach (Control c in Controls)
                height = Math.Max(height, c.Bottom);
            return height;
        }

        public void SelectItem(string name)
        {
            foreach (Control c in Controls)
            {
                HIItemCtr ctr = c as HIItemCtr;
                // Every item whose name equals the argument turns yellow, and all other items go
                // back to the panel's colour; a previous highlight is therefore cleared.
                if (ctr != null)
                    ctr.BackColor = ctr.Item.Name == name ? Color.Yellow : BackColor;
            }
        }

        public void AddParseErrorMessage(string message)
        {
            Label lbl = new Label { Text = message, ForeColor = Color.Red, AutoSize = true, Top = GetRealHeight() };
            Controls.Add(lbl);
        }
    }

    /// <summary>
    /// Jedna polozka vety: jmeno a hodnota.
    /// </summary>
    internal class HIItemCtr : Label
    {
        public HIItemCtr(HIItem item)
        {
            Item = item;
            AutoSize = true;
            // A null value is shown as an empty string, and padding is trimmed from the value.
            Text = item.Name + ": " + (item.Value ?? string.Empty).Trim();
        }

        public HIItem Item { get; private set; }
    }
}
