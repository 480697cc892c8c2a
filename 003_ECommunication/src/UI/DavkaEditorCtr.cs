/*
 * Shows a batch file's text read-only and links the caret position to the parsed record structure.
 * SetDavka stores the content, picks a parser by its first character ("F" or "D"), keeps the
 * resulting records and saves any parse error message. OnLoad then queues AfterLoad, which moves
 * the caret to the start and passes the saved error to the record panel. Each caret move runs
 * SetCaretPositionInfo, which maps the text line to a record by index and the column to an item,
 * highlights that item, and updates the status strip and the record panel. Clicking an item in the
 * record panel moves the caret back to that item. The _suppressSelectionChangedEvent flag stops
 * the selection handler from running while the control changes the selection itself.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ECommunication.HIFileObjects;
using System.ComponentModel;
using System.Drawing;

namespace ECommunication.UI
{
    /// <summary>
    /// Prohlížec dávky.
    /// </summary>
    internal partial class DavkaEditorCtr : UserControl
    {
        #region Public - konstruktory, properties, events

        public DavkaEditorCtr()
        {
            InitializeComponent();
            // Clears the designer placeholder texts so the status strip starts blank, and shows
            // the unknown-file caption until SetDavka recognises a batch type.
            txtLine.Text = string.Empty;
            txtColumn.Text = string.Empty;
            txtItemName.Text = string.Empty;
            txtItemValue.Text = string.Empty;
            labCaption.Text = Properties.Resources.UNKNOWN_DAVKA_FILE;
        }

        /// <summary>
        /// Hidden from designer serialization because the text is runtime data set only through
        /// SetDavka.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Content
        {
            get { return richTextBox1.Text; }
            private set { richTextBox1.Text = value; }
        }

        /// <summary>
        /// One record per text line, matched by index; stays null until a parse succeeds.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<HIRecord> Records
        {
            get;
            private set;
        }
        #endregion

        #region Overrides

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!UIHelper.IsDesignMode(this))
            {
                // Queued with BeginInvoke so AfterLoad runs after OnLoad and the current message
                // handling have finished.
                BeginInvoke(new MethodInvoker(AfterLoad));
            }
        }

        #endregion

        #region Public

        /// <summary>
        /// Content starting with "F" goes to the FDavka parser and content starting with "D" goes
        /// to the KDavka parser; any other first character throws. Null or empty content leaves
        /// Records and the caption unchanged. The error is shown only by AfterLoad, so this must be
        /// called before the control loads for a parse error to appear.
        /// </summary>
        public void SetDavka(string hicCode, string fileName, string content)
        {
            txtZP.Text = hicCode;
            txtSubor.Text = fileName;
            Content = content;
            try
            {
                if (!string.IsNullOrEmpty(Content))
                {
                    switch (Content.Substring(0, 1))
                    {
                        case "F":
                            Records = ParseFDAVKA();
                            labCaption.Text = Properties.Resources.FDAVKA_FILE_TYPE_DESCRIPTION;
                            break;
                        case "D":
                            Records = ParseKDAVKA();
                            labCaption.Text = Properties.Resources.KDAVKA_FILE_TYPE_DESCRIPTION;
                            break;
                        default:
                            throw new Exception(Properties.Resources.UNKNOWN_DAVKA_FILE);
                    }
                }
            }
            catch (Exception ex)
            {
                // Joins the outer and inner exception messages with CRLF; Records keeps its
                // previous value, which is null on a first call.
                _parseError = ex.Message + (ex.InnerException != null ? "\r\n" + ex.InnerException.Message : string.Empty);
            }
        }
        #endregion

        #region Private - methods

        /// <summary>
        /// Zpracuje zadaný soubor KDavka a vrací pole záznamů.
        /// </summary>
        private List<HIRecord> ParseKDAVKA()
        {
            // Parse must run before Validate; exceptions from either step reach the catch in
            // SetDavka.
            KDavka kDavka = new KDavka();
            kDavka.Parse(Content);
            kDavka.Validate();
            return kDavka.GetHIRows();
        }

        /// <summary>
        /// Zpracuje zadaný soubor FDavka a vrací pole záznamů.
        /// </summary>
        private List<HIRecord> ParseFDAVKA()
        {
            FDavka fDavka = new FDavka();
            fDavka.Parse(Content);
            fDavka.Validate();
            return fDavka.GetHIRows();
        }

        /// <summary>
        /// Example: caret at char 25 on a line starting at char 20 gives line label "2" (one-based)
        /// and column 5 (zero-based); the column then selects the item within Records[line].
        /// </summary>
        private void SetCaretPositionInfo()
        {
            int currentChar = richTextBox1.SelectionStart;
            int line = richTextBox1.GetLineFromCharIndex(currentChar);
            int column = currentChar - richTextBox1.GetFirstCharIndexFromLine(line);
            txtLine.Text = (line + 1).ToString();
            txtColumn.Text = (column).ToString();
            if (Records != null && line < Records.Count)
            {
                HIRecord hirow = Records[line];
                HIItem hiItem = hirow.GetItemByCharIndex(column);
                if (hiItem != null)
                {
                    // Colours the item by offsetting its StartPosition from the start of the
                    // caret's line, without moving the caret.
                    SelectTextWithoutSelectionChangedEvent(richTextBox1.GetFirstCharIndexOfCurrentLine() + hiItem.StartPosition, hiItem.Length);
                }
                txtItemName.Text = (hiItem != null) ? hiItem.Name : string.Empty;
                txtItemValue.Text = (hiItem != null) ? (hiItem.Value ?? string.Empty).Trim() : string.Empty;
                txtItemDescription.Text = (hiItem != null) ? hiItem.Description : string.Empty;
                // The record panel is rebuilt only when the caret changes line, and the anchor
                // panel is moved 15 pixels below the panel's real height.
                if (line != _previousLinePosition)
                {
                    recordCtr.SetRecord(hirow);
                    _previousLinePosition = line;
                    pnlAnchor.Top = recordCtr.GetRealHeight() + 15;
                }
                recordCtr.SelectItem((hiItem != null) ? hiItem.Name : null);
            }
            else
            {
                txtItemName.Text = string.Empty;
                txtItemValue.Text = string.Empty;
                txtItemDescription.Text = string.Empty;
                recordCtr.SetRecord(null);
                pnlAnchor.Top = 0;
                // Resetting to -1 after the panel was cleared forces the next record line to
                // rebuild it.
                if (Records != null && line == Records.Count)
                {
                    _previousLinePosition = -1;
                }
                recordCtr.SelectItem(null);
            }
        }


        /// <summary>
        /// Označí text ve <see cref="RichTextBox"/> bez vyslání události  <see cref="RichTextBox.SelectionChanged"/>.
        /// </summary>
        /// <param name="strartPosition">Pozice začátku textu k označení</param>
        /// <param name="lenght">Délka textu k označení</param>
        private void SelectTextWithoutSelectionChangedEvent(int strartPosition, int lenght)
        {
            // The item is highlighted by background colour, not by selection. Everything is first
            // reset to the box colour, the target range is painted yellow, and then the caret and
            // selection are restored. LockWindowUpdate freezes painting of the box during these
            // intermediate selections, and the flag keeps SelectionChanged from re-entering
            // SetCaretPositionInfo. The finally block releases both even if a step throws.
            int oldSelectionStart = richTextBox1.SelectionStart;
            int oldSelectionLength = richTextBox1.SelectionLength;
            try
            {
                _suppressSelectionChangedEvent = true;
                NativeMethods.LockWindowUpdate(richTextBox1.Handle);
                richTextBox1.SelectAll();
                richTextBox1.SelectionBackColor = richTextBox1.BackColor;
                richTextBox1.SelectionStart = strartPosition;
                richTextBox1.SelectionLength = lenght;
                richTextBox1.SelectionBackColor = Color.Yellow;
                richTextBox1.SelectionStart = oldSelectionStart;
                richTextBox1.SelectionLength = oldSelectionLength;
            }
            finally
            {
                _suppressSelectionChangedEvent = false;
                NativeMethods.LockWindowUpdate(IntPtr.Zero);
            }
        }
        #endregion

        #region Private - event handlers

        private void AfterLoad()
        {
            // SetCaretPositionInfo is called explicitly so the first line's info appears even if
            // the caret does not move.
            richTextBox1.SelectionStart = 0;
            SetCaretPositionInfo();
            if(!string.IsNullOrEmpty(_parseError))
            {
                recordCtr.AddParseErrorMessage(_parseError);
            }
        }
        
        private void richTextBox1_SelectionChanged(object sender, EventArgs e)
        {
            if (!_suppressSelectionChangedEvent)
            {
                SetCaretPositionInfo();
            }
        }

        /// <summary>
        /// Only HIItemCtr senders are handled. Example: with the line starting at 100 and an item
        /// at 10 of length 5, the caret first goes to 115 with events suppressed and scrolls into
        /// view, so the whole item is visible. It then goes to 110 with events enabled, and that
        /// selection change highlights the item.
        /// </summary>
        private void recordCtr_ItemClick(object sender, EventArgs e)
        {
            if (sender is HIItemCtr)
            {
                HIItem hiItem = ((HIItemCtr)sender).Item;
                int position = richTextBox1.GetFirstCharIndexOfCurrentLine() + hiItem.StartPosition;
                try
                {
                    _suppressSelectionChangedEvent = true;
                    richTextBox1.SelectionStart = position + hiItem.Length;
                    richTextBox1.SelectionLength = 0;
                    richTextBox1.ScrollToCaret();
                }
                finally
                {
                    _suppressSelectionChangedEvent = false;
                    richTextBox1.SelectionStart = position;
                    richTextBox1.SelectionLength = 0;
                }
            }
        }
        #endregion

        #region fields

        /// <summary>
        /// Set by SetDavka and read once by AfterLoad.
        /// </summary>
        private string _parseError;
        private bool _suppressSelectionChangedEvent;
        /// <summary>
        /// -1 means no record is shown, so the first record line always rebuilds the panel.
        /// </summary>
        private int _previousLinePosition = -1;
        #endregion

    }
}
