/*
 * Shared WinForms helpers for saving and restoring window layout, picking branding resources,
 * formatting values and painting DataGridView cells. The three window-layout methods keep one
 * preference entry per form under a string key, which is the form's CustomPreferencesKey or a
 * chain of control names built by CreatePreferencesKeyForControl. That entry holds the window
 * state, the bounds relative to the owner form and the scaled DPI, so restore can rescale sizes
 * saved at another DPI. The cell painters share PaintDataGridViewCell, which clears the default
 * painting and draws an optional icon followed by clipped text. The other helpers are stateless
 * and read ApplicationSettings.Instance only.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using VALVIVEX.Tools.UI.Common;
using ECommunication.Properties;
using ECommunication.UI.PortalZP.Mailboxes;

namespace ECommunication.UI
{
    internal static class UIHelper
    {
        /// <summary>
        /// Builds the key from the control up through its ancestors, joined by "@", using each
        /// control's Name or, when empty, its type name. For example a button "btnOk" in an unnamed
        /// Panel in form "MainForm" gives "btnOk@Panel@MainForm". A null control gives an empty
        /// string.
        /// </summary>
        public static string CreatePreferencesKeyForControl(Control ctl)
        {
            StringBuilder key = new StringBuilder();
            string separator = "";
            while (ctl != null)
            {
                key.Append(separator);
                if (string.IsNullOrEmpty(ctl.Name))
                    key.Append(ctl.GetType().Name);
                else
                    key.Append(ctl.Name);
                // Every name after the first is preceded by "@", so the key never starts with the
                // separator.
                separator = "@";
                // An owned form continues with its owner rather than its Parent, so dialogs get
                // keys that depend on the window that opened them.
                if (ctl is Form && ((Form)ctl).Owner != null)
                    ctl = ((Form)ctl).Owner;
                else
                    ctl = ctl.Parent;
                // The check runs after moving up, so only ancestors' custom keys end the walk; the
                // starting control's own CustomPreferencesKey is never used here.
                if (ctl is FormBase)
                {
                    FormBase form = ((FormBase)ctl);
                    if (!string.IsNullOrEmpty(form.CustomPreferencesKey))
                    {
                        key.Append(separator);
                        key.Append(form.CustomPreferencesKey);
                        break;
                    }
                }
            }
            return key.ToString();
        }

        /// <summary>
        /// Writes the window state, the normal-state bounds and the current scaled DPI to the
        /// form's preference entry and saves it; the returned wrapper lets callers add their own
        /// values.
        /// </summary>
        public static ECommunication.Configuration.UserPreferencesKeyWrapper SaveWindowStateSizeAndLocation(Form form)
        {
            if (form == null)
                throw new ArgumentNullException("form");
            Rectangle bounds;
            // A maximized or minimized form reports its screen-filling or iconic Bounds, so
            // RestoreBounds supplies the size it will return to.
            if (form.WindowState == FormWindowState.Normal)
                bounds = form.Bounds;
            else
                bounds = form.RestoreBounds; // we want to remember normal size 
            // Only top-level owned forms are stored relative to their owner; MDI children and
            // parented forms keep their own coordinates.
            if (form.Owner != null && !form.IsMdiChild && form.Parent == null)
                bounds.Location -= new Size(form.Owner.Location); // \_we store bounds as location 
            SizeF currDpi = BaseFormTemplate<ECommunicationGuiParams>.GetCurrentSystemDpi(); // /  relative to parent
            // Apply scaling factor
            float scalingFactor = ApplicationSettings.Instance.FormScalingFactor / 100F;
            currDpi.Width *= scalingFactor;
            currDpi.Height *= scalingFactor;

            string key;
            // The form's own CustomPreferencesKey takes priority here and in Delete; Restore uses
            // it only when the caller passes it as preferencesKey.
            if (form is FormBase && !string.IsNullOrEmpty(((FormBase)form).CustomPreferencesKey))
                key = ((FormBase)form).CustomPreferencesKey;
            else
                key = CreatePreferencesKeyForControl(form);
            ECommunication.Configuration.UserPreferencesKeyWrapper wrapper = ApplicationSettings.Instance.UserPreferences[key];
            wrapper.SetValue("WindowState", form.WindowState);
            wrapper.SetValue("RelativeBounds", bounds);
            wrapper.SetValue("DPI", currDpi);
            wrapper.Save();
            return wrapper;
        }

        /// <summary>
        /// Reads the entry written by SaveWindowStateSizeAndLocation and applies it to the form,
        /// rescaling stored bounds when the scaled DPI has changed since they were saved.
        /// </summary>
        public static ECommunication.Configuration.UserPreferencesKeyWrapper RestoreWindowStateSizeAndLocation(Form form, string preferencesKey)
        {
            if (form == null)
                throw new ArgumentNullException("form");
            // With no key supplied, the key is built from the control chain.
            if (string.IsNullOrEmpty(preferencesKey))
                preferencesKey = CreatePreferencesKeyForControl(form);

            ECommunication.Configuration.UserPreferencesKeyWrapper wrapper = ApplicationSettings.Instance.UserPreferences[preferencesKey];
            Rectangle? bounds = wrapper.GetRectangleValue("RelativeBounds");
            if (bounds.HasValue)
            {
                Rectangle v = bounds.Value;
                bool rescaled = false;
                SizeF? prevDpi = wrapper.GetSizeFValue("DPI");

                // Entries saved without a DPI value are applied unscaled.
                if (prevDpi.HasValue) // rescaling support
                {

                    SizeF currDpi = BaseFormTemplate<ECommunicationGuiParams>.GetCurrentSystemDpi();

                    float scalingFactor = ApplicationSettings.Instance.FormScalingFactor / 100F;
                    currDpi.Width *= scalingFactor;
                    currDpi.Height *= scalingFactor;

                    // Both stored and current DPI include FormScalingFactor, so changing that
                    // setting alone also causes a rescale.
                    if (currDpi != prevDpi.Value)
                    {
                        rescaled = true;
                        // Example: bounds X 100, width 400 saved at 96 DPI and restored at 120 DPI
                        // give a multiplier of 1.25, so X becomes 125 and width 500.
                        float multiplierX = currDpi.Width / prevDpi.Value.Width;
                        float multiplierY = currDpi.Height / prevDpi.Value.Height;
                        // Adding 0.5 before the cast rounds positive values to the nearest pixel;
                        // the checked cast throws OverflowException if a scaled value exceeds the
                        // int range.
                        v.X = checked((int)(v.X * multiplierX + 0.5F));
                        v.Y = checked((int)(v.Y * multiplierY + 0.5F));
                        v.Width = checked((int)(v.Width * multiplierX + 0.5F));
                        v.Height = checked((int)(v.Height * multiplierY + 0.5F));
                    }
                }

                // Converts the owner-relative location back to screen coordinates, mirroring the
                // subtraction done when saving.
                if (form.Owner != null && !form.IsMdiChild && form.Parent == null)
                    v.Location += new Size(form.Owner.Location); // We store location as bounds relative to parent.

                // After a rescale only the size is applied, so the form keeps the position Windows
                // gave it on the current screen.
                if (rescaled)
                {
                    form.Size = v.Size; // Keep current screen
                }
                else if (v != form.Bounds)
                {
                    // The bounds are applied only if more than 50 by 50 pixels of them fall on the
                    // screen that contains them, so a window saved on a detached monitor is left
                    // at its default place.
                    Rectangle screen = Screen.FromRectangle(v).Bounds;
                    screen.Intersect(v); // Restrict form bounds to visible screen.
                    if (screen.Width > 50 && screen.Height > 50)
                    {
                        form.Bounds = v;
                        // Manual start position stops the form's StartPosition from moving it
                        // again when shown.
                        form.StartPosition = FormStartPosition.Manual;
                    }
                }
            }
            // A maximized MDI child keeps its state; every other form gets the stored state,
            // except that a stored Minimized state is ignored so the window does not open
            // minimized.
            if (!form.IsMdiChild || form.WindowState != FormWindowState.Maximized)
            {
                FormWindowState? state = wrapper.GetFormWindowStateValue("WindowState");
                if (state.HasValue && state.Value != FormWindowState.Minimized)
                    form.WindowState = state.Value;
            }
            return wrapper;
        }

        /// <summary>
        /// Clears the three layout values from the form's entry, using the same key choice as Save,
        /// so the next restore leaves the form's designer size and position in place.
        /// </summary>
        public static void DeleteWindowStateSizeAndLocation(Form form)
        {
            if (form == null)
                throw new ArgumentNullException("form");
            string key;
            if (form is FormBase && !string.IsNullOrEmpty(((FormBase)form).CustomPreferencesKey))
                key = ((FormBase)form).CustomPreferencesKey;
            else
                key = CreatePreferencesKeyForControl(form);
            ECommunication.Configuration.UserPreferencesKeyWrapper wrapper = ApplicationSettings.Instance.UserPreferences[key];
            wrapper["WindowState"] = null;
            wrapper["RelativeBounds"] = null;
            wrapper["DPI"] = null;
            wrapper.Save();
        }

        /// <summary>
        /// Shows a standard message box, adding a Help button only when both helpParam and the
        /// configured default help URL are non-empty.
        /// </summary>
        internal static System.Windows.Forms.DialogResult ShowMessageBox(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, string helpParam)
        {
            string helpUrl = ApplicationSettings.Instance.DefaultHelpUrl;
            if (string.IsNullOrEmpty(helpParam) || string.IsNullOrEmpty(helpUrl))
                return System.Windows.Forms.MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
            else
                return System.Windows.Forms.MessageBox.Show(owner, text, caption, buttons, icon, defaultButton, default(MessageBoxOptions), helpUrl, HelpNavigator.AssociateIndex, ToAsciiString(helpParam));
        }

        /// <summary>
        /// Encodes the text in code page 1250 and packs each pair of bytes into one char, first
        /// byte low and second byte high. For example "AB" gives bytes 65 and 66, which become char
        /// 65 + 256 * 66 = 16961; an odd final byte becomes a char of its own. Null gives null.
        /// </summary>
        internal static string ToAsciiString(string unicodeString)
        {
            if (unicodeString == null)
                return null;
            byte[] windows1250Bytes = System.Text.Encoding.GetEncoding(1250).GetBytes(unicodeString);
            StringBuilder sb = new StringBuilder();
            // (Length + 1) / 2 rounds up, so 3 bytes give 2 chars.
            for (int i = 0; i < (windows1250Bytes.Length + 1) / 2; i++)
            {
                int code = windows1250Bytes[i * 2];
                if (2 * i + 1 < windows1250Bytes.Length)
                    code += 256 * windows1250Bytes[2 * i + 1];
                sb.Append((char)code);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Chooses the application icon by comparing the configured product name, ignoring case,
        /// with the product names held in resources.
        /// </summary>
        public static Icon GetDefaultIcon()
        {
            string productName = ApplicationSettings.Instance.ProductName;
            if (string.Equals(productName, Resources.PRODUCT_NAME_FOR_PCDOKTOR, StringComparison.OrdinalIgnoreCase))
                return Resources.PCDOKTOR;
            else if (string.Equals(productName, Resources.PRODUCT_NAME_FOR_PCDENT, StringComparison.OrdinalIgnoreCase))
                return Resources.PCDENT;
            else if (string.Equals(productName, Resources.PRODUCT_NAME_FOR_AMICUS, StringComparison.OrdinalIgnoreCase))
                return Resources.AMICUS;
            else if (string.Equals(productName, Resources.PRODUCT_NAME_FOR_MEDICUS, StringComparison.OrdinalIgnoreCase))
                return Resources.MEDICUS;
            else if (string.Equals(productName, Resources.PRODUCT_NAME_FOR_DENTIST, StringComparison.OrdinalIgnoreCase))
                return Resources.DENTIST;
            else
                return Resources.DENTIST;
        }

        /// <summary>
        /// Same matching as GetDefaultIcon, applied to the given name.
        /// </summary>
        public static string GetDefaultHelpline(string prodName)
        {
            if (string.Equals(prodName, Resources.PRODUCT_NAME_FOR_PCDOKTOR, StringComparison.OrdinalIgnoreCase))
                return Resources.HELPLINE_PCDOKTOR;
            else if (string.Equals(prodName, Resources.PRODUCT_NAME_FOR_PCDENT, StringComparison.OrdinalIgnoreCase))
                return Resources.HELPLINE_PCDENT;
            else if (string.Equals(prodName, Resources.PRODUCT_NAME_FOR_AMICUS, StringComparison.OrdinalIgnoreCase))
                return Resources.HELPLINE_AMICUS;
            else if (string.Equals(prodName, Resources.PRODUCT_NAME_FOR_MEDICUS, StringComparison.OrdinalIgnoreCase))
                return Resources.HELPLINE_MEDICUS;
            else if (string.Equals(prodName, Resources.PRODUCT_NAME_FOR_DENTIST, StringComparison.OrdinalIgnoreCase))
                return Resources.HELPLINE_DENTIST;
            // Unlike GetDefaultIcon there is no fallback; unmatched names give null.
            return null;
        }

        /// <summary>
        /// Returns a fixed help page address, adding source and content query parameters when a
        /// product name is given.
        /// </summary>
        public static string GetDefaultCertificatesHelpUrl(string prodName)
        {
            string url = "https://www.vendor-portal.example/blog/odesilate-vyuctovani-na-vzp-elektronicky-a-vite-jaky-certifikat-pouzivate-1136";
            if (!string.IsNullOrWhiteSpace(prodName))
                url += (url.Contains("?") ? "&" : "?") + "utm_source=ais&utm_content=" + prodName.Trim().ToLowerInvariant();
            return url;
        }

        /// <summary>
        /// Must run before the first window is created, because SetUnhandledExceptionMode and
        /// SetCompatibleTextRenderingDefault throw InvalidOperationException once a window exists.
        /// </summary>
        public static void ApplyVisualSettings()
        {
            if (ApplicationSettings.Instance.EnableVisualStyles)
                Application.EnableVisualStyles();
            try
            {
                // ThrowException mode lets UI-thread exceptions propagate instead of showing the
                // WinForms exception dialog.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException, true);
                Application.SetCompatibleTextRenderingDefault(ApplicationSettings.Instance.UseCompatibleTextRendering);
            }
            catch (InvalidOperationException)
            {
                // ignore
            }
        }

        /// <summary>
        /// Wraps a native window handle as an IWin32Window, for example to own a dialog; a zero
        /// handle gives null.
        /// </summary>
        public static IWin32Window WindowFromHandle(IntPtr handle)
        {
            IWin32Window window = null;
            if (handle != IntPtr.Zero)
            {
                // A managed Control is preferred; NativeWindow.FromHandle covers handles attached
                // to a NativeWindow and can still give null.
                window = Control.FromHandle(handle);
                if (window == null)
                    window = NativeWindow.FromHandle(handle);
            }
            return window;
        }

        /// <summary>
        /// Null, default(DateTime) and the OLE Automation zero date all count as no date and give
        /// an empty string.
        /// </summary>
        public static string FormatDateTime(DateTime? date, string format)
        {
            if (date == null || date.Value == new DateTime() || date.Value == DateTime.FromOADate(0))
                return string.Empty;
            if (string.IsNullOrEmpty(format))
                return date.Value.ToString();
            return date.Value.ToString(format);
        }

        /// <summary>
        /// Shows a midnight time as a short date only, so a date without a time part omits
        /// "00:00:00".
        /// </summary>
        public static string FormatDate(DateTime date, string format = null)
        {
            if (date == new DateTime() || date == DateTime.FromOADate(0))
                return string.Empty;
            if (!string.IsNullOrEmpty(format))
                return date.ToString(format);
            if (date.TimeOfDay == TimeSpan.Zero)
                return date.ToShortDateString();
            return date.ToString();
        }

        /// <summary>
        /// Negative sums give an empty string; zero and positive values are formatted with the
        /// given format, or the general format when it is null.
        /// </summary>
        public static string FormatSum(decimal sum, string format = null)
        {
            if (sum < 0)
                return string.Empty;
            return sum.ToString(format);
        }
        /// <summary>
        /// Appends the messages of the whole InnerException chain in parentheses after a blank
        /// line, joined with " - ". For example "Failed" with inner "A" whose inner is "B" gives
        /// "Failed\r\n\r\n(A - B)". A null innerException returns the message unchanged.
        /// </summary>
        public static string FormatExceptionMessage(string message, Exception innerException)
        {
            string innerMessages = "";
            while (innerException != null)
            {
                if (innerMessages != "")
                    innerMessages += " - ";
                innerMessages += innerException.Message;
                innerException = innerException.InnerException;
            }
            if (innerMessages != "")
                message = message + "\r\n\r\n(" + innerMessages.TrimEnd('\n', '\r') + ")";
            return message;
        }

        /// <summary>
        /// Cell painting handler for submission-state columns: draws the state's icon next to the
        /// formatted text. Header cells, with index -1, are left to default painting.
        /// </summary>
        public static void PaintSubmissionStateCell(DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex > -1 && e.ColumnIndex > -1)
            {
                string formattedValue = null;
                object val = e.FormattedValue;
                if (val != null)
                    formattedValue = val.ToString();
                if (e.Value is ECommunication.BookOfSubmissions.SubmissionStateEnum)
                {
                    // The using disposes the icon after drawing; a null icon from an unlisted
                    // state is allowed and only the text is painted.
                    using (Icon icon = GetIconForSubmissionState((ECommunication.BookOfSubmissions.SubmissionStateEnum)e.Value))
                        PaintDataGridViewCell(e, icon, formattedValue);
                }
                else
                {
                    PaintDataGridViewCell(e, null, formattedValue);
                }
            }
        }

        /// <summary>
        /// e.Value must hold a boxed MailboxTaskActionEnum, because it is unboxed directly; only
        /// the icon is drawn, with no text.
        /// </summary>
        public static void PaintCurrentActionCell(DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex > -1 && e.ColumnIndex > -1)
            {
                // NoAction gives a null icon, so only the background is painted.
                using (Icon icon = GetIconForMailboxTaskAction((MailboxTaskActionEnum)e.Value))
                    UIHelper.PaintDataGridViewCell(e, icon, null);
            }
        }

        /// <summary>
        /// Draws the error icon next to the formatted value; a null value formats to an empty
        /// string, so only the icon appears.
        /// </summary>
        public static void PaintErrorCell(DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex > -1 && e.ColumnIndex > -1)
            {
                using (Icon icon = Resources.ErrorIcon)
                    PaintDataGridViewCell(e, icon, string.Format("{0}", e.FormattedValue));
            }
        }

        /// <summary>
        /// Maps a task action to its resource icon; NoAction and unlisted values give null.
        /// </summary>
        private static Icon GetIconForMailboxTaskAction(MailboxTaskActionEnum action)
        {
            Icon icon = null;
            switch (action)
            {
                case MailboxTaskActionEnum.NoAction: icon = null; break;
                case MailboxTaskActionEnum.Signing: icon = Resources.SigningIcon; break;
                case MailboxTaskActionEnum.Sending: icon = Resources.SendingIcon; break;
                case MailboxTaskActionEnum.SendFinishedSuccessfuly: icon = Resources.SendFinishedSuccessfulyIcon; break;
                case MailboxTaskActionEnum.SendFinishedWithError: icon = Resources.SendFinishedWithErrorIcon; break;
                default: break;
            }
            return icon;
        }

        /// <summary>
        /// Maps a submission state to its resource icon; unlisted states give null.
        /// </summary>
        internal static Icon GetIconForSubmissionState(ECommunication.BookOfSubmissions.SubmissionStateEnum state)
        {
            Icon icon = null;
            switch (state)
            {
                case ECommunication.BookOfSubmissions.SubmissionStateEnum.CancelledByUser: icon = Resources.CancelledByUserIcon; break;
                case ECommunication.BookOfSubmissions.SubmissionStateEnum.Deleted: icon = Resources.DeletedIcon; break;
                case ECommunication.BookOfSubmissions.SubmissionStateEnum.ReadyToSend: icon = Resources.ReadyToSendIcon; break;
                case ECommunication.BookOfSubmissions.SubmissionStateEnum.SentOK: icon = Resources.SendOKIcon; break;
                case ECommunication.BookOfSubmissions.SubmissionStateEnum.ServerReturnedError: icon = Resources.ServerReturnedErrorIcon; break;
                case ECommunication.BookOfSubmissions.SubmissionStateEnum.SendingFailed: icon = Resources.SendingFailedIcon; break;
                case ECommunication.BookOfSubmissions.SubmissionStateEnum.SavedToDisk: icon = Resources.SavedToDiskIcon; break;
                case ECommunication.BookOfSubmissions.SubmissionStateEnum.PartiallySentOK: icon = Resources.PartiallySendOKIcon; break;
                case ECommunication.BookOfSubmissions.SubmissionStateEnum.ManuallyMarkedAsSent: icon = Resources.ManuallyMarkedAsSentIcon; break;
                default: break;
            }
            return icon;
        }

        /// <summary>
        /// Replaces the default cell painting with the background, an optional square icon on the
        /// left and single-line text cut with an ellipsis.
        /// </summary>
        public static void PaintDataGridViewCell(DataGridViewCellPaintingEventArgs e, Icon icon, string text)
        {
            if (e.RowIndex > -1 && e.ColumnIndex > -1)
            {
                // Handled = true stops the grid's own painting, which would otherwise draw over
                // this.
                e.Handled = true;
                bool selected = (e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected;

                // Paint the cell background
                e.PaintBackground(e.ClipBounds, selected);

                // Prepare cell text area
                Rectangle textArea = e.CellBounds;
                // Shrinking by one pixel keeps the text off the bottom and right grid lines; cell
                // padding is then taken off on all sides.
                textArea.Width -= 1;
                textArea.Height -= 1;
                textArea.Offset(e.CellStyle.Padding.Left, e.CellStyle.Padding.Top);
                textArea.Width -= e.CellStyle.Padding.Horizontal;
                textArea.Height -= e.CellStyle.Padding.Vertical;

                Rectangle iconArea = textArea;
                if (icon != null)
                {
                    // Example: a 100 by 22 cell at (0,0) with no padding gives textArea
                    // (0,0,99,21); the icon is then 19 by 19 at (4,1), its height cut by 2 and its
                    // width set equal so it stays square.
                    iconArea.Offset(4, 1);
                    iconArea.Height -= 2;
                    iconArea.Width = iconArea.Height;
                    // Draw icons
                    e.Graphics.DrawIcon(icon, iconArea);
                }

                // Draw Text
                if (!string.IsNullOrEmpty(text))
                {
                    Rectangle textBounds = textArea;
                    // The text starts 5 pixels after the icon. Without an icon, the text starts
                    // at the left edge of textArea.
                    textBounds.X = icon != null ? iconArea.Right + 5 : textArea.X;
                    // Moving X without shrinking the width lets the rectangle run past the cell;
                    // intersecting clips it, giving (28,0,71,21) in the example.
                    textBounds.Intersect(textArea);

                    Color textColor = selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor;
                    TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter;
                    // PreserveGraphicsClipping keeps the grid's clip region, so text cannot draw
                    // into neighbouring cells.
                    flags |= TextFormatFlags.PreserveGraphicsClipping;
                    TextRenderer.DrawText(e.Graphics, text, e.CellStyle.Font, textBounds, textColor, flags);
                }
            }
        }

        /// <summary>
        /// With zero padding PaintDataGridViewCell draws the icon rowHeight - 3 pixels square; this
        /// returns rowHeight + 6, for example 28 for a 22 pixel row.
        /// </summary>
        public static int GetDataGridViewCellIconSpace(int rowHeight)
        {
            return rowHeight - 1 - 2 + 8 + 1;
        }

        public static string FormatTaskAction(MailboxTaskActionEnum action)
        {
            return string.Empty;
        }

        /// <summary>
        /// Plain text for the messages column: message IDs joined with ", "; null gives an empty
        /// string.
        /// </summary>
        internal static string FormatMessagesCell(ECommunication.BookOfSubmissions.IBookOfSubmissionMessages messages)
        {
            if (messages == null)
                return string.Empty;
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < messages.Count; i++)
            {
                if (i > 0)
                    result.Append(", ");
                result.Append(messages[i].MessageID);
            }
            return result.ToString();
        }

        /// <summary>
        /// Draws the message IDs one after another in a single line, bold for unread messages and
        /// regular for read ones, each except the last followed by a comma.
        /// </summary>
        internal static void PaintMessagesCell(ECommunication.BookOfSubmissions.IBookOfSubmissionMessages messages, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex > -1 && e.ColumnIndex > -1)
            {
                e.Handled = true;
                bool selected = (e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected;

                // Paint the cell background
                e.PaintBackground(e.ClipBounds, selected);

                // Prepare cell text area
                Rectangle textArea = e.CellBounds;
                textArea.Width -= 1;
                textArea.Height -= 1;
                textArea.Offset(e.CellStyle.Padding.Left, e.CellStyle.Padding.Top);
                textArea.Width -= e.CellStyle.Padding.Horizontal;
                textArea.Height -= e.CellStyle.Padding.Vertical;

                // Draw text
                if (messages != null)
                {
                    TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter;
                    flags |= TextFormatFlags.PreserveGraphicsClipping;
                    Color textColor = selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor;

                    // x is the running offset of the next ID from the text area's left edge,
                    // advanced by each measured width.
                    int x = 0;
                    for (int i = 0; i < messages.Count; i++)
                    {
                        ECommunication.BookOfSubmissions.IMessageInfo msg = messages[i];
                        string text = msg.MessageID + (i < messages.Count - 1 ? "," : "");
                        // A font is created per message because read and unread IDs differ in
                        // style, and it is disposed after that ID is drawn.
                        using (Font font = new Font(e.CellStyle.Font, msg.IsRead ? FontStyle.Regular : FontStyle.Bold))
                        {
                            // Measuring against an unbounded size gives the full width of the ID,
                            // unaffected by the ellipsis.
                            Size textSize = TextRenderer.MeasureText(e.Graphics, text, font, new Size(int.MaxValue, int.MaxValue), flags);

                            Rectangle textBounds = textArea;
                            textBounds.X += x;
                            textBounds.Intersect(textArea);

                            // Once x passes the right edge the intersection is empty and drawing
                            // is skipped, though the loop still runs to the end.
                            if (textBounds != Rectangle.Empty)
                                TextRenderer.DrawText(e.Graphics, text, font, textBounds, textColor, flags);

                            x += textSize.Width;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sums the widths of the same texts and fonts that PaintMessagesCell draws, giving the
        /// width needed to show every ID uncut; null messages give 1.
        /// </summary>
        internal static int MeasureMessagesCellPreferredWidth(ECommunication.BookOfSubmissions.IBookOfSubmissionMessages messages, Font baseFont)
        {
            int prefWidth = 0;
            TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter;
            if (messages != null)
            {
                for (int i = 0; i < messages.Count; i++)
                {
                    ECommunication.BookOfSubmissions.IMessageInfo msg = messages[i];
                    string text = msg.MessageID + (i < messages.Count - 1 ? "," : "");
                    using (Font font = new Font(baseFont, msg.IsRead ? FontStyle.Regular : FontStyle.Bold))
                    {
                        Size textSize = TextRenderer.MeasureText(text, font, new Size(int.MaxValue, int.MaxValue), flags);
                        prefWidth += textSize.Width;
                    }
                }
            }
            return prefWidth + 1; // right alignment
        }

        /// <summary>
        /// Walks up the parent chain and returns the DesignMode of the first control that has a
        /// Site; a null control throws ArgumentNullException.
        /// </summary>
        internal static bool IsDesignMode(Control control)
        {
            if (control == null)
                throw new ArgumentNullException("ctrl");

            do
            {
                if (control.Site != null)
                    return control.Site.DesignMode;
                control = control.Parent;
            }
            while (control != null);

            // Without any sited ancestor, the LicenseManager usage mode is checked next.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return true;

            // As a last check, a host process named devenv is treated as design time; the using
            // disposes the Process object.
            using (Process process = Process.GetCurrentProcess())
            {
                if (string.Equals(process.ProcessName.Trim(), "devenv", StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }

            return false;
        }
    }

}
