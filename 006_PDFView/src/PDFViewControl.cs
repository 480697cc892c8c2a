/*
 * Wraps a PDFView4NET page view in a user control with a side tab panel (page list, thumbnails,
 * bookmarks, attachments) and a toolbar for printing, page navigation, zoom and opening the
 * document in an external viewer. A document enters through either ShowView overload:
 * beforeShowView hides the view, pdfDocument loads, and showView rebuilds the page list, tab
 * states, zoom mode and toolbar. After that, each page change reported by pdfPageView runs
 * numberChanger, which keeps the side panel selection, the navigation buttons and the page box in
 * step with the zero-based PageNumber. The side panel collapses to Panel1MinSize and re-expands to
 * the last remembered width, coordinated through slitterDistanceAkt, slitterAkt and tabCancel.
 * Temporary copies opened externally are tracked in processArray, and Dispose closes them and
 * deletes them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Printing;
using System.Diagnostics;
using O2S.Components.PDFView4NET;
using O2S.Components.PDFView4NET.Printing;

namespace PDFView
{
    /// <summary>
    /// Zapouzdření O2S.Components.PDFView4NET
    /// </summary>
    public partial class PDFViewControl : UserControl
    {
        /// <summary>
        /// Last splitter distance seen while the side panel was expanded; tabControl_Click restores
        /// it when a tab is clicked on a collapsed panel. It stays 0 until
        /// splitContainer_Panel1_SizeChanged records a width above the minimum.
        /// </summary>
        int slitterDistanceAkt = 0;
        /// <summary>
        /// Set by tabControl_Selecting when a click lands on a disabled tab, so the Click that
        /// follows skips the collapse/expand toggle; tabControl_Click clears it again.
        /// </summary>
        bool tabCancel = false;
        /// <summary>
        /// Index of the tab selected at the last handled click; clicking that same tab again while
        /// the panel is expanded collapses it.
        /// </summary>
        int slitterAkt = -1;
        /// <summary>
        /// Cleared by a thumbnail click so numberChanger does not rewrite the thumbnail selection
        /// for the page change that click caused; pdfPageView_PageNumberChanged sets it back to
        /// true after numberChanger has run.
        /// </summary>
        bool pageChange = true;
        /// <summary>
        /// ViewControl value saved when F8 hides everything and restored by the next F8; the
        /// constructor seeds it with the initial ViewControl.
        /// </summary>
        ControlView f8ViewControl;
        ControlView viewControl = ControlView.AllPrinting;
        /// <summary>
        /// Shows or hides the side tabs and the toolbar. The print button is hidden and disabled
        /// only for All and ToolStrip, so ToolStripPrinting shows the toolbar with print, and All
        /// shows tabs and toolbar without it. Because Alt+T checks toolStripPrint.Enabled, those
        /// two values also switch off the print shortcut. PDFView has the same value as AllPrinting
        /// and takes that branch.
        /// </summary>
        [DefaultValue(ControlView.AllPrinting)]
        public ControlView ViewControl
        {
            get
            {
                return viewControl;
            }
            set
            {
                viewControl = value;
                if (viewControl == ControlView.All || viewControl == ControlView.ToolStrip)
                {
                    toolStripPrint.Enabled = false;
                    toolStripPrint.Visible = false;
                    toolStripSeparator1.Visible = false;
                }
                else
                {
                    toolStripPrint.Enabled = true;
                    toolStripPrint.Visible = true;
                    toolStripSeparator1.Visible = true;
                }

                switch (viewControl)
                {
                    case ControlView.None:
                        {
                            tabControl.Enabled = false;
                            tabControl.Visible = false;
                            // Collapsing Panel1 gives the whole width to pdfPageView, which sits
                            // in Panel2.
                            splitContainer.Panel1Collapsed = true;
                            toolStrip.Enabled = false;
                            toolStrip.Visible = false;
                            break;
                        }
                    case ControlView.ToolStrip:
                    case ControlView.ToolStripPrinting:
                        {
                            tabControl.Enabled = false;
                            tabControl.Visible = false;
                            splitContainer.Panel1Collapsed = true;
                            toolStrip.Enabled = true;
                            toolStrip.Visible = true;
                            break;
                        }
                    case ControlView.TabControl:
                        {
                            tabControl.Enabled = true;
                            tabControl.Visible = true;
                            splitContainer.Panel1Collapsed = false;
                            toolStrip.Enabled = false;
                            toolStrip.Visible = false;
                            break;
                        }
                    case ControlView.All:
                    case ControlView.AllPrinting:
                        {
                            tabControl.Enabled = true;
                            tabControl.Visible = true;
                            splitContainer.Panel1Collapsed = false;
                            toolStrip.Enabled = true;
                            toolStrip.Visible = true;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Zoom mode that showView applies when a document loads. Toolbar zoom actions overwrite it
        /// (Custom after zoom steps or typed values, FitWidth or FitVisible from their buttons), so
        /// the next loaded document opens with the user's last choice.
        /// </summary>
        DefaultView viewDefault = DefaultView.FitVisible;
        [DefaultValue(DefaultView.FitVisible)]
        public DefaultView ViewDefault
        {
            get
            {
                return viewDefault;
            }
            set
            {
                viewDefault = value;
            }
        }

        /// <summary>
        /// Current zoom in percent, rounded to one decimal. The setter only acts while ViewDefault
        /// is Custom and the value lies between Zoom_MIN and Zoom_MAX (10 to 1000); for example 5
        /// or 1200 are dropped without notice, and so is any value in FitWidth or FitVisible mode.
        /// </summary>
        public double Zoom
        {
            get { return Math.Round(pdfPageView.Zoom, 1); }
            set
            {
                if (viewDefault == DefaultView.Custom)
                {
                    if (value >= (int)Enum.Parse(typeof(zoomStep), zoomStep.Zoom_MIN.ToString()))
                    {
                        if (value <= (int)Enum.Parse(typeof(zoomStep), zoomStep.Zoom_MAX.ToString()))
                        {
                            pdfPageView.Zoom = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Path of the loaded file; it is empty after loading from a stream, which makes the
        /// external viewer button save pdfDocument instead of copying a file.
        /// </summary>
        string fileNamePDF = ""; //Pro možnost otevřít v Read
        /// <summary>
        /// External viewer processes started by toolStripPDFReader_Click; the array grows by one
        /// per start and is walked in Dispose.
        /// </summary>
        Process[] processArray;

        public PDFViewControl()
        {
            InitializeComponent();

            // The control starts with the side panel collapsed to its minimum width.
            splitContainer.SplitterDistance = splitContainer.Panel1MinSize;
            this.f8ViewControl = this.ViewControl;

            ToolTip toolTip = new ToolTip();
            toolTip.SetToolTip(this.btnTabSplitter1, "Sbalit panel");
            toolTip.SetToolTip(this.btnTabSplitter2, "Sbalit panel");
            toolTip.SetToolTip(this.btnTabSplitter3, "Sbalit panel");
            toolTip.SetToolTip(this.btnTabSplitter4, "Sbalit panel");

            //Přidám hodnoty z enum combobxu
            foreach (zoomStep zoom in Enum.GetValues(typeof(zoomStep)))
            {
                // Enum.GetValues returns the steps sorted by value, so the combo lists 10%, 25%,
                // 50% and so on up to 1000% in ascending order.
                int int_zoom = (int)Enum.Parse(typeof(zoomStep), zoom.ToString());
                this.toolStripComboZoom.Items.Add((int_zoom.ToString() + "%"));
            }
        }

        /// <summary>
        /// Načte soubor PDF a zobrazí jej v tomto prohlížeči.
        /// </summary>
        /// <param name="fileNamePDF">Název souboru s adresářem.</param>
        public void ShowView(string fileNamePDF)
        {
            // The path is stored before the checks, so it is kept even when the file is missing or
            // loading fails.
            this.fileNamePDF = fileNamePDF;
            try
            {
                // Null, empty and missing paths end in the error message box below instead of an
                // exception reaching the caller.
                if (String.IsNullOrEmpty(fileNamePDF) || !File.Exists(fileNamePDF))
                {
                    throw new ApplicationException("Nebyl nalezen požadovaný PDF soubor.");
                }

                // beforeShowView runs before Load so the view stays hidden and disabled while the
                // document is replaced.
                beforeShowView();
                pdfDocument.Load(this.fileNamePDF);
                showView();
            }
            catch (Exception exc)
            {
                // Errors from the checks, Load and showView all end here. If loading fails after
                // beforeShowView, pdfPageView stays hidden and disabled until a later load
                // succeeds.
                MessageBox.Show("Načtení dokumentu se nezdařilo.\n" + exc.Message.ToString(), "PDF",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Načte blok paměti s dokumentem PDF a zobrazí jej v tomto prohlížeči.
        /// </summary>
        /// <param name="streamPDF">Proud, ve kterém očekáváme platný dokument typu PDF. Je lepší použít MemoryStream</param>
        public void ShowView(Stream streamPDF)
        {
            try
            {
                // The stream must support Length; a null or zero-length stream ends in the error
                // message.
                if ((streamPDF != null) && (streamPDF.Length > 0))
                {
                    beforeShowView();
                    // An empty path tells toolStripPDFReader_Click to save the loaded document to
                    // a temporary file.
                    this.fileNamePDF = "";
                    pdfDocument.Load(streamPDF);
                }
                else
                {
                    throw new ApplicationException("Blok paměti neobsahuje PDF soubor.");
                }
                showView();
            }
            catch (Exception exc)
            {
                MessageBox.Show("Načtení dokumentu se nezdařilo.\n" + exc.Message.ToString(), "PDF",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Tiskne postupně všechny stránky z otevřeného dokumentu
        /// </summary>
        public void PDFPrintDocument(PrinterSettings settings)
        {
            // Passed settings are reused, but their page range is overwritten to 1..PageCount;
            // null gets default PrinterSettings. With no pages loaded the message box reports the
            // error and nothing prints.
            try
            {
                if (pdfDocument.PageCount <= 0)
                {
                    throw new ApplicationException("Není načtený žádný dokument.");
                }

                if (settings == null)
                {
                    settings = new PrinterSettings();
                }

                settings.FromPage = 1;
                settings.MinimumPage = 1;
                settings.MaximumPage = pdfDocument.PageCount;
                settings.ToPage = pdfDocument.PageCount;
                printDialog.PrinterSettings = settings;
                printDialog.AllowSomePages = true;
                // The dialog offers a page range but not current page or selection, overriding the
                // designer values for this call.
                printDialog.AllowCurrentPage = false;
                printDialog.AllowSelection = false;
                printDialog.UseEXDialog = true;
                if (printDialog.ShowDialog(this) == DialogResult.OK)
                {
                    PDFPrintSettings ps = new PDFPrintSettings(printDialog.PrinterSettings);
                    // Pages print with custom scaling and no auto-rotation, under a fixed document
                    // name.
                    ps.PageScaling = PageScaling.Custom;
                    ps.DocumentName = "PDF dokument";
                    ps.AutoRotate = false;
                    pdfDocument.Print(ps);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show("Tisk dokumentu se nezdařil.\n" + exc.Message.ToString(), "PDF",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Pokud použijete ToolStrip, potom je nevýhodou dát MyKeyDown do každé položky. Takže je určen PDFView,
        /// tento všiá event spustít. Buď nad danou formou, stromem, panelem, atd...
        /// </summary>
        public void MyKeyDown(object sender, KeyEventArgs e)
        {
            // Runs the zoom/print/F8 handler and the page navigation handler on the same event and
            // swallows any exception, so a host form that routes its key events here keeps its own
            // handling.
            try
            {
                myKeyDownView(sender, e);
                myKeyDownList(sender, e);
            }
            catch
            { }
        }

        #region -- Zobrazení --

        /// <summary>
        /// Custom zoom mode and a hidden, disabled view keep the page view from reflowing or taking
        /// input while the new document loads; showView makes it visible again.
        /// </summary>
        private void beforeShowView()
        {
            pdfPageView.Visible = false;
            pdfPageView.Enabled = false;
            pdfPageView.ZoomMode = PDFZoomMode.Custom;
            pdfDocument.PageLayout = PDFPageLayout.OneColumn;
        }

        private void showView()
        {
            try
            {
                // A fresh tooltip object per load; its title template uses annotation fields in
                // braces.
                pdfPageView.AnnotationToolTips = new PDFAnnotationToolTip();
                pdfPageView.AnnotationToolTips.Title = "{Author} - {Subject} - {CreationDate}";
                this.listStranky.Items.Clear();
                // One entry per page, so list index i stands for page i+1, which matches the
                // zero-based PageNumber.
                for (int i = 1; i <= pdfDocument.PageCount; i++)
                {
                    this.listStranky.Items.Add("Stránka:  " + i.ToString());
                }
                // Setting the index fires listStranky_SelectedIndexChanged, which sets the same
                // page back on the view.
                this.listStranky.SelectedIndex = pdfPageView.PageNumber;

                // The bookmarks and attachments tabs are enabled only when the document has any;
                // tabControl_Selecting refuses disabled tabs and tabControl_DrawItem greys them.
                foreach (TabPage page in tabControl.TabPages)
                {
                    if (page.Name == "tabPageBookmar")
                    {
                        if (pdfDocument.Bookmarks.Count > 0)
                        {
                            page.Enabled = true;
                        }
                        else
                        {
                            page.Enabled = false;
                        }
                    }
                    if (page.Name == "tabPageAttachment")
                    {
                        if (pdfDocument.FileAttachments.Count > 0)
                        {
                            page.Enabled = true;
                        }
                        else
                        {
                            page.Enabled = false;
                        }
                    }
                }
                // Refresh redraws the owner-drawn tabs with their new enabled state; the first tab
                // is then selected and stored in slitterAkt, so the first click on it counts as a
                // repeated click.
                tabControl.Refresh();
                tabControl.SelectedIndex = 0;
                slitterAkt = tabControl.SelectedIndex;
                this.toolStripLabCount.Text = pdfDocument.PageCount.ToString();
                // ViewDefault maps FitVisible to FitVisible, FitWidth to PageWidth, and Custom to
                // Custom, which keeps the current zoom value.
                if (viewDefault == DefaultView.FitVisible)
                {
                    pdfPageView.ZoomMode = PDFZoomMode.FitVisible;
                }
                else
                {
                    if (viewDefault == DefaultView.FitWidth)
                    {
                        pdfPageView.ZoomMode = PDFZoomMode.PageWidth;
                    }
                    else
                    {
                        pdfPageView.ZoomMode = PDFZoomMode.Custom;
                    }
                }
                // The text is written after the zoom mode so it shows the zoom the mode computed,
                // for example 87.3%.
                this.toolStripComboZoom.Text = Math.Round(pdfPageView.Zoom, 1).ToString() + "%";
                // numberChanger(false) syncs panel and buttons without taking focus, which goes to
                // the page view just after.
                numberChanger(false);
                pdfPageView.Enabled = true;
                pdfPageView.Visible = true;
                pdfPageView.Focus();
            }
            catch (Exception exc)
            {
                // Rethrown with the same message so the catch in ShowView shows it.
                throw new ApplicationException(exc.Message.ToString());
            }
        }

        #endregion -- Zobrazení --

        #region -- Hlavní strana --

        /// <summary>
        /// Runs before tabControl_Click; a disabled tab is refused and tabCancel tells the Click
        /// handler to do nothing.
        /// </summary>
        private void tabControl_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (!e.TabPage.Enabled)
            {
                e.Cancel = true;
                tabCancel = true;
                return;
            }
            tabCancel = false;
        }

        /// <summary>
        /// Tabs are owner-drawn because they sit on the left: the text is drawn rotated by 270
        /// degrees about the tab center (90 for right alignment), inside a rectangle with width and
        /// height swapped. Selected tabs get a lighter background and are inflated by 2 pixels on
        /// each side; disabled tabs get grey text and background.
        /// </summary>
        private void tabControl_DrawItem(object sender, DrawItemEventArgs e)
        {
            TabPage myTabPage = tabControl.TabPages[e.Index];
            Rectangle myTabRectangle = tabControl.GetTabRect(e.Index);

            using (SolidBrush backgroundBrush = new SolidBrush(SystemColors.Control))
            {
                using (SolidBrush textBrush = new SolidBrush(SystemColors.ControlText))
                {
                    StringFormat sf = new StringFormat();
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;

                    //draw current tab background
                    if (Convert.ToBoolean(e.State & DrawItemState.Selected))
                    {
                        backgroundBrush.Color = SystemColors.ControlLight;    //wither colour for current tab
                        myTabRectangle.Inflate(2, 2);
                    }

                    if (!myTabPage.Enabled)
                    {
                        backgroundBrush.Color = SystemColors.InactiveBorder;
                        textBrush.Color = SystemColors.GrayText;
                    }

                    if (tabControl.Alignment == TabAlignment.Left || tabControl.Alignment == TabAlignment.Right)
                    {
                        float angle = 90;
                        if (tabControl.Alignment == TabAlignment.Left)
                        {
                            angle = 270;
                        }

                        PointF tabCenter = new PointF(myTabRectangle.Left + myTabRectangle.Width / 2, myTabRectangle.Top + myTabRectangle.Height / 2);
                        e.Graphics.TranslateTransform(tabCenter.X, tabCenter.Y);
                        e.Graphics.RotateTransform(angle);
                        myTabRectangle = new Rectangle(-(myTabRectangle.Height / 2), -(myTabRectangle.Width / 2), myTabRectangle.Height, myTabRectangle.Width);
                    }

                    // Raising Panel1MinSize to the tab's extent after the swap keeps the collapsed
                    // panel wide enough to show the tab strip; since it only grows, the widest tab
                    // drawn sets the minimum.
                    if (splitContainer.Panel1MinSize < myTabRectangle.Height)
                    {
                        splitContainer.Panel1MinSize = myTabRectangle.Height;
                    }

                    e.Graphics.FillRectangle(backgroundBrush, myTabRectangle);
                    //draw string
                    e.Graphics.DrawString(myTabPage.Text, e.Font, textBrush, myTabRectangle, sf);

                    // Resets the rotation so the next DrawItem starts without a transform.
                    e.Graphics.ResetTransform();
                }
            }
        }

        #endregion -- Hlavní strana --

        #region -- TabControl --

        /// <summary>
        /// All four collapse buttons share this handler: the panel shrinks to its minimum and the
        /// page view takes focus.
        /// </summary>
        private void btnTabSplitter_Click(object sender, EventArgs e)
        {
            this.splitContainer.SplitterDistance = splitContainer.Panel1MinSize;
            this.pdfPageView.Focus();
        }

        /// <summary>
        /// Passes focus on to the thumbnail view, so keyboard input lands there instead of on the
        /// button.
        /// </summary>
        private void btnTabSplitter2_Enter(object sender, EventArgs e)
        {
            this.pdfPageThumbnailView.Focus();
        }

        /// <summary>
        /// A tab click toggles the side panel. On a collapsed panel (distance at or below the
        /// minimum) it re-expands to slitterDistanceAkt; on an expanded panel, clicking the tab
        /// stored in slitterAkt collapses it, while a different tab only switches. For example,
        /// expanded on Pages, clicking Pages collapses; clicking Pages again restores the width.
        /// </summary>
        private void tabControl_Click(object sender, EventArgs e)
        {
            //Pokud jsem kliknul na rozšiřující části tabpage.
            if (!tabCancel)
            {
                if (splitContainer.SplitterDistance <= splitContainer.Panel1MinSize)
                {
                    //Rozbalím
                    splitContainer.SplitterDistance = slitterDistanceAkt;
                }
                else
                {
                    if (tabControl.SelectedIndex == slitterAkt)
                    {
                        splitContainer.SplitterDistance = splitContainer.Panel1MinSize;
                        pdfPageView.Focus();
                    }
                }
                // Stored after the toggle so the next click compares against this tab;
                // numberChanger(true) then syncs and focuses the new tab's view.
                slitterAkt = tabControl.SelectedIndex;
                numberChanger(true);
            }
            tabCancel = false;
        }

        private void splitContainer_Panel1_SizeChanged(object sender, EventArgs e)
        {
            // The width is recorded only above the minimum, so collapsing does not overwrite the
            // width that the next expand restores.
            if (splitContainer.SplitterDistance > splitContainer.Panel1MinSize)
            {
                slitterDistanceAkt = splitContainer.SplitterDistance;
            }
        }

        private void listStranky_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list index is the zero-based page number, as filled in showView.
            pdfPageView.PageNumber = this.listStranky.SelectedIndex;
        }

        /// <summary>
        /// Does nothing without pages. With the panel expanded it selects the current page in the
        /// page list or thumbnails and, when focus is true, focuses the open tab's view. It then
        /// sets the navigation buttons from the zero-based PageNumber: with 5 pages, page 0
        /// disables First and Previous, page 4 disables Next and Last, and a one-page document
        /// disables all four. The page box shows PageNumber + 1.
        /// </summary>
        private void numberChanger(bool focus)
        {
            if (pdfDocument.PageCount > 0)
            {
                // A collapsed panel is skipped; its selection is brought up to date on the next
                // tab click through numberChanger(true).
                if (splitContainer.SplitterDistance > splitContainer.Panel1MinSize)
                {
                    TabPage TabPage = tabControl.TabPages[tabControl.SelectedIndex];
                    switch (TabPage.Name)
                    {
                        case "tabPagePage":
                            {
                                // Setting SelectedIndex fires listStranky_SelectedIndexChanged,
                                // which assigns the same page back to the view.
                                this.listStranky.SelectedIndex = pdfPageView.PageNumber;
                                break;
                            }
                        case "tabPageThumbnail":
                            {
                                // Skipped right after a thumbnail click (pageChange false), so the
                                // thumbnail view keeps the selection the user made.
                                if (pageChange)
                                {
                                    pdfPageThumbnailView.SelectedPages = new Int32[] { pdfPageView.PageNumber };
                                }
                                break;
                            }
                        case "tabPageBookmar":
                            { break; }
                        case "tabPageAttachment":
                            { break; }
                    }
                    if (focus)
                    {
                        switch (TabPage.Name)
                        {
                            case "tabPagePage":
                                {
                                    this.listStranky.Focus();
                                    break;
                                }
                            case "tabPageThumbnail":
                                {
                                    this.pdfPageThumbnailView.Focus();
                                    break;
                                }
                            case "tabPageBookmar":
                                {
                                    this.pdfBookmarksView.Focus();
                                    break;
                                }
                            case "tabPageAttachment":
                                {
                                    this.pdfFileAttachmentsView.Focus();
                                    break;
                                }
                        }
                    }
                }

                if (pdfPageView.PageNumber <= 0)
                {
                    toolStripFirst.Enabled = false;
                    toolStripPrevious.Enabled = false;
                    if (pdfDocument.PageCount == 1)
                    {
                        toolStripNext.Enabled = false;
                        toolStripLast.Enabled = false;
                    }
                    else
                    {
                        toolStripNext.Enabled = true;
                        toolStripLast.Enabled = true;
                    }
                }
                else
                {
                    if ((pdfPageView.PageNumber + 1) >= pdfDocument.PageCount)
                    {
                        toolStripFirst.Enabled = true;
                        toolStripPrevious.Enabled = true;
                        toolStripNext.Enabled = false;
                        toolStripLast.Enabled = false;
                    }
                    else
                    {
                        toolStripFirst.Enabled = true;
                        toolStripPrevious.Enabled = true;
                        toolStripNext.Enabled = true;
                        toolStripLast.Enabled = true;
                    }
                }
                toolStripTextAkt.Text = (pdfPageView.PageNumber + 1).ToString();
            }
        }

        /// <summary>
        /// numberChanger runs before pageChange is reset, so a change that came from a thumbnail
        /// click still skips rewriting the thumbnail selection.
        /// </summary>
        private void pdfPageView_PageNumberChanged(object sender, EventArgs e)
        {
            numberChanger(false);
            pageChange = true;
        }

        private void pdfPageThumbnailView_MouseClick(object sender, MouseEventArgs e)
        {
            // The first selected thumbnail is taken as the zero-based page to show.
            if (pdfPageThumbnailView.SelectedPages.Length != 0)
            {
                pageChange = false;
                pdfPageView.PageNumber = pdfPageThumbnailView.SelectedPages[0];
            }
        }

        #endregion -- TabControl --

        #region -- ToolStrip --

        private void toolStripPrint_Click(object sender, EventArgs e)
        {
            // Same path as Alt+T: the print dialog opens with default printer settings.
            this.PDFPrintDocument(null);
        }

        private void toolStripFirst_Click(object sender, EventArgs e)
        {
            pdfPageView.GoToFirstPage();
        }

        private void toolStripLast_Click(object sender, EventArgs e)
        {
            pdfPageView.GoToLastPage();
        }

        private void toolStripPrevious_Click(object sender, EventArgs e)
        {
            pdfPageView.GoToPrevPage();
        }

        private void toolStripNext_Click(object sender, EventArgs e)
        {
            pdfPageView.GoToNextPage();
        }

        private void toolStripTextAkt_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter moves focus to the page view; the box then loses focus and
            // toolStripTextAkt_Validating applies the number.
            if (e.KeyChar == (char)13)
            {
                pdfPageView.Focus();
            }
        }

        private void toolStripTextAkt_MouseDown(object sender, MouseEventArgs e)
        {
            // Selecting the whole text on click lets the next typed digits replace the page
            // number.
            this.toolStripTextAkt.SelectionStart = 0;
            this.toolStripTextAkt.SelectionLength = this.toolStripTextAkt.Text.Length;
        }

        /// <summary>
        /// Applies the typed 1-based page: in a 5-page document "3" sets PageNumber 2, while "0" or
        /// "9" restore the current page. Text that is not a number makes Parse throw, and the catch
        /// restores the current page. Without a document the box shows "1". The selection is
        /// cleared in every case.
        /// </summary>
        private void toolStripTextAkt_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                if (pdfDocument.PageCount > 0)
                {
                    int akt = Int32.Parse(toolStripTextAkt.Text);
                    if (akt > 0 && akt <= pdfDocument.PageCount)
                    {
                        pdfPageView.PageNumber = akt - 1;
                    }
                    else
                    {
                        toolStripTextAkt.Text = (pdfPageView.PageNumber + 1).ToString();
                    }
                }
                else
                {
                    this.toolStripTextAkt.Text = "1";
                }
            }
            catch
            {
                this.toolStripTextAkt.Text = (pdfPageView.PageNumber + 1).ToString();
            }
            finally
            {
                this.toolStripTextAkt.SelectionLength = 0;
            }
        }

        //Nastavení nejen z CBox ale i z textu, prostě defaultně ToolstripCombobox1_SelectedIndexChanged
        private void toolStripComboZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Moving focus to the page view makes the combo lose focus, so
            // toolStripComboZoom_Validating parses and applies the picked value.
            pdfPageView.Focus();
        }

        //Nastaví hodnotu Zoom
        private void toolStripComboZoom_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                // Every '%' is dropped, so "150%" and "150" parse the same; any other non-numeric
                // character makes Parse throw and shows the message.
                string txtNewZoom = "";
                foreach (char c in toolStripComboZoom.Text.ToCharArray())
                {
                    if (c != '%')
                    {
                        txtNewZoom += c.ToString();
                    }
                }
                // Assigned straight to pdfPageView, without the 10 to 1000 check of the public
                // Zoom setter.
                pdfPageView.Zoom = double.Parse(txtNewZoom);
            }
            catch
            {
                MessageBox.Show("Neplatná číselná hodnota.", "PDF",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs after valid and invalid input alike: the combo shows the zoom actually in
                // effect, rounded to one decimal, and ViewDefault becomes Custom.
                this.toolStripComboZoom.Text = Math.Round(pdfPageView.Zoom, 1).ToString() + "%";
                viewDefault = DefaultView.Custom;
            }
        }

        private void toolStripComboZoom_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                // Enter leaves the combo the same way as the page box, triggering Validating.
                pdfPageView.Focus();
            }
        }
        
        private void splitContainer_MouseUp(object sender, MouseEventArgs e)
        {
            // After a splitter drag, focus goes back to the page view so keyboard shortcuts keep
            // working there.
            this.pdfPageView.Focus();
        }

        /// <summary>
        /// Zooms out to the largest step strictly below the current zoom: 100 gives 75, 30 gives
        /// 25, and anything at or below 10 gives 10. ViewDefault becomes Custom.
        /// </summary>
        private void toolStripOut_Click(object sender, EventArgs e)
        {
            double aktZoom = Math.Round(pdfPageView.Zoom, 1);
            double newZoom = (int)Enum.Parse(typeof(zoomStep), zoomStep.Zoom_MIN.ToString());
            foreach (zoomStep zoom in Enum.GetValues(typeof(zoomStep)))
            {
                int int_zoom = (int)Enum.Parse(typeof(zoomStep), zoom.ToString());
                if (int_zoom >= aktZoom)
                {
                    break;
                }
                newZoom = int_zoom;
            }
            pdfPageView.Zoom = newZoom;
            toolStripComboZoom.Text = newZoom.ToString() + "%";
            viewDefault = DefaultView.Custom;
        }

        /// <summary>
        /// Zooms in to the smallest step strictly above the current zoom: 100 gives 125, 87.3 gives
        /// 100, and anything at or above 1000 gives 1000. ViewDefault becomes Custom.
        /// </summary>
        private void toolStripIn_Click(object sender, EventArgs e)
        {
            double aktZoom = Math.Round(pdfPageView.Zoom, 1);
            double newZoom = (int)Enum.Parse(typeof(zoomStep), zoomStep.Zoom_MAX.ToString());
            foreach (zoomStep zoom in Enum.GetValues(typeof(zoomStep)))
            {
                int int_zoom = (int)Enum.Parse(typeof(zoomStep), zoom.ToString());
                if (int_zoom > aktZoom)
                {
                    newZoom = int_zoom;
                    break;
                }
            }
            pdfPageView.Zoom = newZoom;
            toolStripComboZoom.Text = newZoom.ToString() + "%";
            viewDefault = DefaultView.Custom;
        }

        /// <summary>
        /// Fits the page width and stores FitWidth in viewDefault for the next load; the combo
        /// shows the zoom this mode computed.
        /// </summary>
        private void toolStripWidth_Click(object sender, EventArgs e)
        {
            pdfPageView.ZoomMode = PDFZoomMode.PageWidth;
            viewDefault = DefaultView.FitWidth;
            toolStripComboZoom.Text = Math.Round(pdfPageView.Zoom, 1).ToString() + "%";
        }

        /// <summary>
        /// In the fit modes the zoom depends on the view size, so the combo text is refreshed on
        /// every resize; a custom zoom is left as it is.
        /// </summary>
        private void pdfPageView_Resize(object sender, EventArgs e)
        {
            if (pdfPageView.ZoomMode != PDFZoomMode.Custom)
            {
                toolStripComboZoom.Text = Math.Round(pdfPageView.Zoom, 1).ToString() + "%";
            }
        }

        private void toolStripVisible_Click(object sender, EventArgs e)
        {
            // Fits the whole page and stores FitVisible in viewDefault, mirroring
            // toolStripWidth_Click.
            pdfPageView.ZoomMode = PDFZoomMode.FitVisible;
            viewDefault = DefaultView.FitVisible;
            toolStripComboZoom.Text = Math.Round(pdfPageView.Zoom, 1).ToString() + "%";
        }

        private void toolStripPDFReader_Click(object sender, EventArgs e)
        {
            // Each launch gets a new random name in the temp folder, so several copies can be open
            // at once.
            string tmpFileNamePDF = System.IO.Path.GetTempPath() + System.IO.Path.GetRandomFileName() + ".pdf";
            try
            {
                //Pokud bych zobrazil z načtení z obrazu paměti, není dokument načten do pdfDocument.
                if (pdfDocument.PageCount <= 0)
                {
                    throw new ApplicationException("Není načtený žádný dokument.");
                }

                // A stream-loaded document has no source file, so it is saved to the temp path;
                // otherwise the original file is copied there.
                if (String.IsNullOrEmpty(fileNamePDF))
                {
                    pdfDocument.Save(tmpFileNamePDF);
                }
                else
                {
                    File.Copy(fileNamePDF, tmpFileNamePDF);
                }

                // The shell's open verb starts whatever program is registered for .pdf on the temp
                // copy.
                Process process = Process.Start(new ProcessStartInfo(tmpFileNamePDF)
                        {
                            Verb = "open",
                            WindowStyle = ProcessWindowStyle.Normal,
                            UseShellExecute = true
                        });
                // The array grows by one per launch so Dispose can close every viewer and delete
                // its copy.
                if (processArray == null)
                {
                    processArray = new Process[1];
                }
                else
                {
                    Array.Resize(ref processArray, processArray.Length + 1);
                }
                processArray[processArray.Length - 1] = process;
            }
            catch (Exception exc)
            {
                MessageBox.Show("Spuštění externího prohlížeče PDF dokumentu se nezdařilo.\n" + exc.Message.ToString(), "PDF",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion -- ToolStrip --

        /// <summary>
        /// Zoom presets in percent; the toolbar steps and the combo rely on their value order, and
        /// Zoom_MIN and Zoom_MAX bound the public Zoom setter.
        /// </summary>
        enum zoomStep
        {
            Zoom_MIN = 10,
            Zoom__25 = 25,
            Zoom__50 = 50,
            Zoom__75 = 75,
            Zoom_100 = 100,
            Zoom_125 = 125,
            Zoom_150 = 150,
            Zoom_175 = 175,
            Zoom_200 = 200,
            Zoom_250 = 250,
            Zoom_300 = 300,
            Zoom_400 = 400,
            Zoom_600 = 600,
            Zoom_800 = 800,
            Zoom_MAX = 1000,
        }

        /// <summary>
        /// Layouts for ViewControl. PDFView has the same value as AllPrinting.
        /// </summary>
        public enum ControlView
        {
            All,
            AllPrinting,
            TabControl,
            ToolStripPrinting,
            ToolStrip,
            None,
            PDFView = AllPrinting
        }

        /// <summary>
        /// Start-up zoom choices for ViewDefault; DefaultPage has the same value as FitVisible, and
        /// UserZoom the same as Custom.
        /// </summary>
        public enum DefaultView
        {
            FitWidth,
            FitVisible,
            Custom,
            DefaultPage = FitVisible,
            UserZoom = Custom
        }

        #region -- F8 --

        private void pdfPageView_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys pressed inside the page view get the print, zoom and F8 shortcuts.
            myKeyDownView(sender, e);
        }

        private void myKeyDownView(object sender, KeyEventArgs e)
        {
            // The checks run in order: Alt+T prints, but only while the print button is enabled;
            // Ctrl or Alt with plus zooms in and with minus zooms out, matching either the main
            // keyboard key or key values 107 and 109; F8 toggles the layout.
            if (e.Alt && e.KeyCode == Keys.T)
            {
                if (this.toolStripPrint.Enabled)
                {
                    e.SuppressKeyPress = true;
                    this.PDFPrintDocument(null);
                }
            }
            else
            {
                if ((e.Control || e.Alt) &&
                    (e.KeyCode == Keys.Oemplus || e.KeyValue == 107))
                {
                    //Ctrl+ |  alt+
                    e.SuppressKeyPress = true;
                    this.toolStripIn_Click(sender, null);
                }
                else
                {
                    if ((e.Control || e.Alt) &&
                        (e.KeyCode == Keys.OemMinus || e.KeyValue == 109))
                    {
                        //Ctrl-  alt-
                        e.SuppressKeyPress = true;
                        toolStripOut_Click(sender, null);
                    }
                    else
                    {
                        if (e.KeyCode == Keys.F8)
                        {
                            // F8 switches between None and the saved layout, for example
                            // AllPrinting to None and back to AllPrinting.
                            if (this.ViewControl == ControlView.None)
                            {
                                this.ViewControl = this.f8ViewControl;
                            }
                            else
                            {
                                this.f8ViewControl = this.ViewControl;
                                this.ViewControl = ControlView.None;
                            }
                        }
                    }
                }
            }
        }

        private void listStranky_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys pressed inside the page list get the navigation shortcuts.
            myKeyDownList(sender, e);
        }

        private void myKeyDownList(object sender, KeyEventArgs e)
        {
            // Ctrl or Alt with Left, Right, Home or End goes to the previous, next, first or last
            // page; SuppressKeyPress keeps the focused control from also handling the key.
            if ((e.Control || e.Alt) && e.KeyCode == Keys.Left)
            {
                //Ctrl šipka | alt šipka
                e.SuppressKeyPress = true;
                pdfPageView.GoToPrevPage();
            }
            else
            {
                if ((e.Control || e.Alt) && e.KeyCode == Keys.Right)
                {
                    //Ctrl šipka | alt šipka
                    e.SuppressKeyPress = true;
                    pdfPageView.GoToNextPage();
                }
                else
                {
                    if ((e.Control || e.Alt) && e.KeyCode == Keys.Home)
                    {
                        //Ctrl home | alt home
                        e.SuppressKeyPress = true;
                        pdfPageView.GoToFirstPage();
                    }
                    else
                    {
                        if ((e.Control || e.Alt) && e.KeyCode == Keys.End)
                        {
                            //Ctrl end | alt end
                            e.SuppressKeyPress = true;
                            pdfPageView.GoToLastPage();
                        }
                    }
                }
            }
        }

        #endregion -- F8 --

        #region -- Destruktor --

        /// <summary>
        /// Components are disposed first, then pdfDocument is closed with errors ignored. Each
        /// external viewer still running is asked to close its main window and given up to 5
        /// seconds, then released, and its temp file is deleted; a failed delete is ignored, while
        /// any other error ends the loop in the outer catch.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && (this != null))
            {
                try
                {
                    pdfDocument.Close();
                }
                catch
                { }

                try
                {
                    if (processArray != null)
                    {
                        foreach (Process process in processArray)
                        {
                            if (!process.HasExited)
                            {
                                process.CloseMainWindow();
                                process.WaitForExit(5000);
                            }
                            process.Close();

                            //Nesmi vzniknout soubor, když někdo zadá, aplikace odesílá poštou - atd.
                            try
                            {
                                // StartInfo.FileName is the temp path built in
                                // toolStripPDFReader_Click, so the copy is removed whether or not
                                // the user already closed the viewer.
                                File.Delete(process.StartInfo.FileName);
                            }
                            catch
                            { }
                        }
                    }
                }
                catch
                { }
            }
            base.Dispose(disposing);
        }

        #endregion -- Destruktor --
    }
}
