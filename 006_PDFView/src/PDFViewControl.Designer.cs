namespace PDFView
{
    partial class PDFViewControl
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PDFViewControl));
            this.toolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPagePage = new System.Windows.Forms.TabPage();
            this.btnTabSplitter1 = new System.Windows.Forms.Button();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.listStranky = new System.Windows.Forms.ListBox();
            this.labTabSplitter1 = new System.Windows.Forms.Label();
            this.tabPageThumbnail = new System.Windows.Forms.TabPage();
            this.btnTabSplitter2 = new System.Windows.Forms.Button();
            this.labTabSplitter2 = new System.Windows.Forms.Label();
            this.pdfPageThumbnailView = new PDFPageThumbnailView2();
            this.pdfDocument = new O2S.Components.PDFView4NET.PDFDocument(this.components);
            this.tabPageBookmar = new System.Windows.Forms.TabPage();
            this.btnTabSplitter3 = new System.Windows.Forms.Button();
            this.labTabSplitter3 = new System.Windows.Forms.Label();
            this.pdfBookmarksView = new PDFBookmarksView2();
            this.pdfPageView = new PDFPageView2();
            this.tabPageAttachment = new System.Windows.Forms.TabPage();
            this.btnTabSplitter4 = new System.Windows.Forms.Button();
            this.pdfFileAttachmentsView = new PDFFileAttachmentsView2();
            this.colfilename = new System.Windows.Forms.ColumnHeader();
            this.colDescription = new System.Windows.Forms.ColumnHeader();
            this.colModDate = new System.Windows.Forms.ColumnHeader();
            this.colSize = new System.Windows.Forms.ColumnHeader();
            this.labTabSplitter4 = new System.Windows.Forms.Label();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripFirst = new System.Windows.Forms.ToolStripButton();
            this.toolStripPrevious = new System.Windows.Forms.ToolStripButton();
            this.toolStripNext = new System.Windows.Forms.ToolStripButton();
            this.toolStripLast = new System.Windows.Forms.ToolStripButton();
            this.toolStripTextAkt = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabCount = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripOut = new System.Windows.Forms.ToolStripButton();
            this.toolStripIn = new System.Windows.Forms.ToolStripButton();
            this.toolStripComboZoom = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripWidth = new System.Windows.Forms.ToolStripButton();
            this.toolStripVisible = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripPDFReader = new System.Windows.Forms.ToolStripButton();
            this.printDialog = new System.Windows.Forms.PrintDialog();
            this.toolStripContainer.ContentPanel.SuspendLayout();
            this.toolStripContainer.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPagePage.SuspendLayout();
            this.tabPageThumbnail.SuspendLayout();
            this.tabPageBookmar.SuspendLayout();
            this.tabPageAttachment.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer
            // 
            this.toolStripContainer.ContentPanel.Controls.Add(this.splitContainer);
            this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(518, 275);
            this.toolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer.Name = "toolStripContainer";
            this.toolStripContainer.Size = new System.Drawing.Size(518, 308);
            this.toolStripContainer.TabIndex = 0;
            this.toolStripContainer.Text = "toolStripContainer1";
            this.toolStripContainer.TopToolStripPanel.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripContainer.TopToolStripPanel.Controls.Add(this.toolStrip);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.Controls.Add(this.tabControl);
            this.splitContainer.Panel1.SizeChanged += new System.EventHandler(this.splitContainer_Panel1_SizeChanged);
            this.splitContainer.Panel2.Controls.Add(this.pdfPageView);
            this.splitContainer.Size = new System.Drawing.Size(518, 275);
            this.splitContainer.SplitterDistance = 150;
            this.splitContainer.TabIndex = 99;
            this.splitContainer.TabStop = false;
            this.splitContainer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.splitContainer_MouseUp);
            // 
            // tabControl
            // 
            this.tabControl.Alignment = System.Windows.Forms.TabAlignment.Left;
            this.tabControl.Controls.Add(this.tabPagePage);
            this.tabControl.Controls.Add(this.tabPageThumbnail);
            this.tabControl.Controls.Add(this.tabPageBookmar);
            this.tabControl.Controls.Add(this.tabPageAttachment);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControl.ImageList = this.imageList;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Multiline = true;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.ShowToolTips = true;
            this.tabControl.Size = new System.Drawing.Size(150, 275);
            this.tabControl.TabIndex = 99;
            this.tabControl.TabStop = false;
            this.tabControl.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabControl_DrawItem);
            this.tabControl.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl_Selecting);
            this.tabControl.Click += new System.EventHandler(this.tabControl_Click);
            // 
            // tabPagePage
            // 
            this.tabPagePage.BackColor = System.Drawing.SystemColors.Control;
            this.tabPagePage.Controls.Add(this.btnTabSplitter1);
            this.tabPagePage.Controls.Add(this.listStranky);
            this.tabPagePage.Controls.Add(this.labTabSplitter1);
            this.tabPagePage.Location = new System.Drawing.Point(23, 4);
            this.tabPagePage.Name = "tabPagePage";
            this.tabPagePage.Size = new System.Drawing.Size(123, 267);
            this.tabPagePage.TabIndex = 0;
            this.tabPagePage.Text = "Stránky";
            this.tabPagePage.ToolTipText = "Seznam stránek:";
            // 
            // btnTabSplitter1
            // 
            this.btnTabSplitter1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTabSplitter1.FlatAppearance.BorderSize = 0;
            this.btnTabSplitter1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTabSplitter1.ImageKey = "ARW01LT.ICO";
            this.btnTabSplitter1.ImageList = this.imageList;
            this.btnTabSplitter1.Location = new System.Drawing.Point(103, 2);
            this.btnTabSplitter1.Name = "btnTabSplitter1";
            this.btnTabSplitter1.Size = new System.Drawing.Size(17, 17);
            this.btnTabSplitter1.TabIndex = 99;
            this.btnTabSplitter1.TabStop = false;
            this.btnTabSplitter1.UseVisualStyleBackColor = true;
            this.btnTabSplitter1.Click += new System.EventHandler(this.btnTabSplitter_Click);
            // 
            // imageList
            // 
            this.imageList.Images.Add((System.Drawing.Image)(resources.GetObject("ARW01LT.ICO")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "ARW01LT.ICO");
            // 
            // listStranky
            // 
            this.listStranky.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listStranky.FormattingEnabled = true;
            this.listStranky.Location = new System.Drawing.Point(1, 23);
            this.listStranky.Name = "listStranky";
            this.listStranky.Size = new System.Drawing.Size(121, 251);
            this.listStranky.TabIndex = 98;
            this.listStranky.TabStop = false;
            this.listStranky.SelectedIndexChanged += new System.EventHandler(this.listStranky_SelectedIndexChanged);
            this.listStranky.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listStranky_KeyDown);
            // 
            // labTabSplitter1
            // 
            this.labTabSplitter1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labTabSplitter1.Location = new System.Drawing.Point(3, 4);
            this.labTabSplitter1.Name = "labTabSplitter1";
            this.labTabSplitter1.Size = new System.Drawing.Size(118, 13);
            this.labTabSplitter1.TabIndex = 99;
            this.labTabSplitter1.Text = "Seznam stránek";
            // 
            // tabPageThumbnail
            // 
            this.tabPageThumbnail.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageThumbnail.Controls.Add(this.btnTabSplitter2);
            this.tabPageThumbnail.Controls.Add(this.labTabSplitter2);
            this.tabPageThumbnail.Controls.Add(this.pdfPageThumbnailView);
            this.tabPageThumbnail.Location = new System.Drawing.Point(23, 4);
            this.tabPageThumbnail.Name = "tabPageThumbnail";
            this.tabPageThumbnail.Size = new System.Drawing.Size(123, 267);
            this.tabPageThumbnail.TabIndex = 1;
            this.tabPageThumbnail.Text = "Náhledy";
            this.tabPageThumbnail.ToolTipText = "Seznam stránek: Přejdete na určitou stránku pomocí obrazů miniatur";
            // 
            // btnTabSplitter2
            // 
            this.btnTabSplitter2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTabSplitter2.FlatAppearance.BorderSize = 0;
            this.btnTabSplitter2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTabSplitter2.ImageKey = "ARW01LT.ICO";
            this.btnTabSplitter2.ImageList = this.imageList;
            this.btnTabSplitter2.Location = new System.Drawing.Point(103, 2);
            this.btnTabSplitter2.Name = "btnTabSplitter2";
            this.btnTabSplitter2.Size = new System.Drawing.Size(17, 17);
            this.btnTabSplitter2.TabIndex = 99;
            this.btnTabSplitter2.TabStop = false;
            this.btnTabSplitter2.UseVisualStyleBackColor = true;
            this.btnTabSplitter2.Click += new System.EventHandler(this.btnTabSplitter_Click);
            this.btnTabSplitter2.Enter += new System.EventHandler(this.btnTabSplitter2_Enter);
            // 
            // labTabSplitter2
            // 
            this.labTabSplitter2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labTabSplitter2.Location = new System.Drawing.Point(3, 4);
            this.labTabSplitter2.Name = "labTabSplitter2";
            this.labTabSplitter2.Size = new System.Drawing.Size(118, 13);
            this.labTabSplitter2.TabIndex = 99;
            this.labTabSplitter2.Text = "Seznam miniatur";
            // 
            // pdfPageThumbnailView
            // 
            this.pdfPageThumbnailView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pdfPageThumbnailView.AutoScroll = true;
            this.pdfPageThumbnailView.BackColor = System.Drawing.SystemColors.Control;
            this.pdfPageThumbnailView.Document = this.pdfDocument;
            this.pdfPageThumbnailView.Location = new System.Drawing.Point(1, 23);
            this.pdfPageThumbnailView.Name = "pdfPageThumbnailView";
            this.pdfPageThumbnailView.SelectedPages = new int[0];
            this.pdfPageThumbnailView.ShowPageNumbers = false;
            this.pdfPageThumbnailView.Size = new System.Drawing.Size(121, 244);
            this.pdfPageThumbnailView.TabIndex = 98;
            this.pdfPageThumbnailView.TabStop = false;
            this.pdfPageThumbnailView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pdfPageThumbnailView_MouseClick);
            // 
            // pdfDocument
            // 
            this.pdfDocument.DelayedLoadForFileAttachments = true;
            this.pdfDocument.Metadata = null;
            this.pdfDocument.PageLayout = O2S.Components.PDFView4NET.PDFPageLayout.SinglePage;
            this.pdfDocument.PageMode = O2S.Components.PDFView4NET.PDFPageMode.UseNone;
            this.pdfDocument.SerialNumber = "YOUR-PDFVIEW4NET-SERIAL-NUMBER";
            // 
            // tabPageBookmar
            // 
            this.tabPageBookmar.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageBookmar.Controls.Add(this.btnTabSplitter3);
            this.tabPageBookmar.Controls.Add(this.labTabSplitter3);
            this.tabPageBookmar.Controls.Add(this.pdfBookmarksView);
            this.tabPageBookmar.Location = new System.Drawing.Point(23, 4);
            this.tabPageBookmar.Name = "tabPageBookmar";
            this.tabPageBookmar.Size = new System.Drawing.Size(123, 267);
            this.tabPageBookmar.TabIndex = 2;
            this.tabPageBookmar.Text = "Záložky";
            this.tabPageBookmar.ToolTipText = "Záložky: Přejděte na určitý bod pomocí seznamu záložek";
            // 
            // btnTabSplitter3
            // 
            this.btnTabSplitter3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTabSplitter3.FlatAppearance.BorderSize = 0;
            this.btnTabSplitter3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTabSplitter3.ImageKey = "ARW01LT.ICO";
            this.btnTabSplitter3.ImageList = this.imageList;
            this.btnTabSplitter3.Location = new System.Drawing.Point(103, 2);
            this.btnTabSplitter3.Name = "btnTabSplitter3";
            this.btnTabSplitter3.Size = new System.Drawing.Size(17, 17);
            this.btnTabSplitter3.TabIndex = 99;
            this.btnTabSplitter3.TabStop = false;
            this.btnTabSplitter3.UseVisualStyleBackColor = true;
            this.btnTabSplitter3.Click += new System.EventHandler(this.btnTabSplitter_Click);
            // 
            // labTabSplitter3
            // 
            this.labTabSplitter3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labTabSplitter3.Location = new System.Drawing.Point(3, 4);
            this.labTabSplitter3.Name = "labTabSplitter3";
            this.labTabSplitter3.Size = new System.Drawing.Size(118, 13);
            this.labTabSplitter3.TabIndex = 99;
            this.labTabSplitter3.Text = "Záložky";
            // 
            // pdfBookmarksView
            // 
            this.pdfBookmarksView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pdfBookmarksView.Document = this.pdfDocument;
            this.pdfBookmarksView.Location = new System.Drawing.Point(1, 23);
            this.pdfBookmarksView.Name = "pdfBookmarksView";
            this.pdfBookmarksView.PageView = this.pdfPageView;
            this.pdfBookmarksView.Size = new System.Drawing.Size(121, 248);
            this.pdfBookmarksView.TabIndex = 98;
            this.pdfBookmarksView.TabStop = false;
            // 
            // pdfPageView
            // 
            this.pdfPageView.AutoScroll = true;
            this.pdfPageView.BackColor = System.Drawing.SystemColors.Control;
            this.pdfPageView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pdfPageView.DefaultEllipseAnnotationBorderWidth = 1D;
            this.pdfPageView.DefaultInkAnnotationWidth = 1D;
            this.pdfPageView.DefaultRectangleAnnotationBorderWidth = 1D;
            this.pdfPageView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pdfPageView.Document = this.pdfDocument;
            this.pdfPageView.DownscaleLargeImages = false;
            this.pdfPageView.EnableRepeatedKeys = false;
            this.pdfPageView.Location = new System.Drawing.Point(0, 0);
            this.pdfPageView.Name = "pdfPageView";
            this.pdfPageView.PageDisplayLayout = O2S.Components.PDFView4NET.PDFPageDisplayLayout.OneColumn;
            this.pdfPageView.PageNumber = 0;
            this.pdfPageView.RenderingProgressColor = System.Drawing.Color.Empty;
            this.pdfPageView.RenderingProgressDisplay = O2S.Components.PDFView4NET.PDFRenderingProgressDisplayMode.None;
            this.pdfPageView.RequiredFormFieldHighlightColor = System.Drawing.Color.Empty;
            this.pdfPageView.ScrollPosition = new System.Drawing.Point(0, 0);
            this.pdfPageView.Size = new System.Drawing.Size(364, 275);
            this.pdfPageView.SubstituteFonts = null;
            this.pdfPageView.TabIndex = 1;
            this.pdfPageView.VerticalPageSpacing = 2;
            this.pdfPageView.WorkMode = O2S.Components.PDFView4NET.UserInteractiveWorkMode.PanAndScan;
            this.pdfPageView.PageNumberChanged += new System.EventHandler<System.EventArgs>(this.pdfPageView_PageNumberChanged);
            this.pdfPageView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.pdfPageView_KeyDown);
            this.pdfPageView.Resize += new System.EventHandler(this.pdfPageView_Resize);
            // 
            // tabPageAttachment
            // 
            this.tabPageAttachment.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageAttachment.Controls.Add(this.btnTabSplitter4);
            this.tabPageAttachment.Controls.Add(this.pdfFileAttachmentsView);
            this.tabPageAttachment.Controls.Add(this.labTabSplitter4);
            this.tabPageAttachment.Location = new System.Drawing.Point(23, 4);
            this.tabPageAttachment.Name = "tabPageAttachment";
            this.tabPageAttachment.Size = new System.Drawing.Size(123, 267);
            this.tabPageAttachment.TabIndex = 4;
            this.tabPageAttachment.Text = "Přílohy";
            this.tabPageAttachment.ToolTipText = "Přílohy: Zobrazit přiložené soubory";
            // 
            // btnTabSplitter4
            // 
            this.btnTabSplitter4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTabSplitter4.FlatAppearance.BorderSize = 0;
            this.btnTabSplitter4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTabSplitter4.ImageKey = "ARW01LT.ICO";
            this.btnTabSplitter4.ImageList = this.imageList;
            this.btnTabSplitter4.Location = new System.Drawing.Point(103, 2);
            this.btnTabSplitter4.Name = "btnTabSplitter4";
            this.btnTabSplitter4.Size = new System.Drawing.Size(17, 17);
            this.btnTabSplitter4.TabIndex = 99;
            this.btnTabSplitter4.TabStop = false;
            this.btnTabSplitter4.UseVisualStyleBackColor = true;
            this.btnTabSplitter4.Click += new System.EventHandler(this.btnTabSplitter_Click);
            // 
            // pdfFileAttachmentsView
            // 
            this.pdfFileAttachmentsView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pdfFileAttachmentsView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colfilename,
            this.colDescription,
            this.colModDate,
            this.colSize});
            this.pdfFileAttachmentsView.Document = this.pdfDocument;
            this.pdfFileAttachmentsView.FullRowSelect = true;
            this.pdfFileAttachmentsView.Location = new System.Drawing.Point(1, 23);
            this.pdfFileAttachmentsView.Name = "pdfFileAttachmentsView";
            this.pdfFileAttachmentsView.SelectedFileAttachment = null;
            this.pdfFileAttachmentsView.Size = new System.Drawing.Size(121, 243);
            this.pdfFileAttachmentsView.TabIndex = 98;
            this.pdfFileAttachmentsView.TabStop = false;
            this.pdfFileAttachmentsView.UseCompatibleStateImageBehavior = false;
            this.pdfFileAttachmentsView.View = System.Windows.Forms.View.Details;
            // 
            // colfilename
            // 
            this.colfilename.Tag = "filename";
            this.colfilename.Text = "Jméno souboru";
            this.colfilename.Width = 160;
            // 
            // colDescription
            // 
            this.colDescription.Tag = "description";
            this.colDescription.Text = "Popis";
            this.colDescription.Width = 150;
            // 
            // colModDate
            // 
            this.colModDate.Tag = "moddate";
            this.colModDate.Text = "Datum změny";
            this.colModDate.Width = 105;
            // 
            // colSize
            // 
            this.colSize.Tag = "size";
            this.colSize.Text = "Velikost";
            this.colSize.Width = 100;
            // 
            // labTabSplitter4
            // 
            this.labTabSplitter4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labTabSplitter4.Location = new System.Drawing.Point(3, 4);
            this.labTabSplitter4.Name = "labTabSplitter4";
            this.labTabSplitter4.Size = new System.Drawing.Size(118, 13);
            this.labTabSplitter4.TabIndex = 99;
            this.labTabSplitter4.Text = "Přílohy";
            // 
            // toolStrip
            // 
            this.toolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripPrint,
            this.toolStripSeparator1,
            this.toolStripFirst,
            this.toolStripPrevious,
            this.toolStripNext,
            this.toolStripLast,
            this.toolStripTextAkt,
            this.toolStripLabel1,
            this.toolStripLabCount,
            this.toolStripSeparator2,
            this.toolStripOut,
            this.toolStripIn,
            this.toolStripComboZoom,
            this.toolStripSeparator3,
            this.toolStripWidth,
            this.toolStripVisible,
            this.toolStripSeparator4,
            this.toolStripPDFReader});
            this.toolStrip.Location = new System.Drawing.Point(3, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(443, 33);
            this.toolStrip.TabIndex = 99;
            // 
            // toolStripPrint
            // 
            this.toolStripPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripPrint.Image = ((System.Drawing.Image)(resources.GetObject("toolStripPrint.Image")));
            this.toolStripPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripPrint.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.toolStripPrint.Name = "toolStripPrint";
            this.toolStripPrint.Size = new System.Drawing.Size(23, 30);
            this.toolStripPrint.ToolTipText = "Tisk dokumentu (Alt+T)";
            this.toolStripPrint.Click += new System.EventHandler(this.toolStripPrint_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 33);
            // 
            // toolStripFirst
            // 
            this.toolStripFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripFirst.Image = ((System.Drawing.Image)(resources.GetObject("toolStripFirst.Image")));
            this.toolStripFirst.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripFirst.Name = "toolStripFirst";
            this.toolStripFirst.Size = new System.Drawing.Size(23, 30);
            this.toolStripFirst.ToolTipText = "Zobraz první stránku (Ctrl+Home)";
            this.toolStripFirst.Click += new System.EventHandler(this.toolStripFirst_Click);
            // 
            // toolStripPrevious
            // 
            this.toolStripPrevious.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripPrevious.Image = ((System.Drawing.Image)(resources.GetObject("toolStripPrevious.Image")));
            this.toolStripPrevious.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripPrevious.Name = "toolStripPrevious";
            this.toolStripPrevious.Size = new System.Drawing.Size(23, 30);
            this.toolStripPrevious.ToolTipText = "Zobraz předchozí stránku (Ctrl+šipka)";
            this.toolStripPrevious.Click += new System.EventHandler(this.toolStripPrevious_Click);
            // 
            // toolStripNext
            // 
            this.toolStripNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripNext.Image = ((System.Drawing.Image)(resources.GetObject("toolStripNext.Image")));
            this.toolStripNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripNext.Name = "toolStripNext";
            this.toolStripNext.Size = new System.Drawing.Size(23, 30);
            this.toolStripNext.ToolTipText = "Zobraz následující stránku (Ctrl+šipka)";
            this.toolStripNext.Click += new System.EventHandler(this.toolStripNext_Click);
            // 
            // toolStripLast
            // 
            this.toolStripLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripLast.Image = ((System.Drawing.Image)(resources.GetObject("toolStripLast.Image")));
            this.toolStripLast.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripLast.Name = "toolStripLast";
            this.toolStripLast.Size = new System.Drawing.Size(23, 30);
            this.toolStripLast.ToolTipText = "Zobraz poslední stránku (Ctrl+End)";
            this.toolStripLast.Click += new System.EventHandler(this.toolStripLast_Click);
            // 
            // toolStripTextAkt
            // 
            this.toolStripTextAkt.HideSelection = false;
            this.toolStripTextAkt.Margin = new System.Windows.Forms.Padding(1, 5, 1, 5);
            this.toolStripTextAkt.MaxLength = 10;
            this.toolStripTextAkt.Name = "toolStripTextAkt";
            this.toolStripTextAkt.Size = new System.Drawing.Size(30, 23);
            this.toolStripTextAkt.Text = "1";
            this.toolStripTextAkt.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolStripTextAkt.ToolTipText = "Aktuální stránka";
            this.toolStripTextAkt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.toolStripTextAkt_KeyPress);
            this.toolStripTextAkt.Validating += new System.ComponentModel.CancelEventHandler(this.toolStripTextAkt_Validating);
            this.toolStripTextAkt.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripTextAkt_MouseDown);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Margin = new System.Windows.Forms.Padding(1, 1, 0, 2);
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(12, 30);
            this.toolStripLabel1.Text = "/";
            // 
            // toolStripLabCount
            // 
            this.toolStripLabCount.Name = "toolStripLabCount";
            this.toolStripLabCount.Size = new System.Drawing.Size(13, 30);
            this.toolStripLabCount.Text = "1";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 33);
            // 
            // toolStripOut
            // 
            this.toolStripOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripOut.Image = ((System.Drawing.Image)(resources.GetObject("toolStripOut.Image")));
            this.toolStripOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripOut.Name = "toolStripOut";
            this.toolStripOut.Size = new System.Drawing.Size(23, 30);
            this.toolStripOut.Text = "-";
            this.toolStripOut.ToolTipText = "Zmenšení celé stránky (Ctrl+Minus)";
            this.toolStripOut.Click += new System.EventHandler(this.toolStripOut_Click);
            // 
            // toolStripIn
            // 
            this.toolStripIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripIn.Image = ((System.Drawing.Image)(resources.GetObject("toolStripIn.Image")));
            this.toolStripIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripIn.Name = "toolStripIn";
            this.toolStripIn.Size = new System.Drawing.Size(23, 30);
            this.toolStripIn.Text = "-";
            this.toolStripIn.ToolTipText = "Zvětšení celé stránky (Ctrl+Plus)";
            this.toolStripIn.Click += new System.EventHandler(this.toolStripIn_Click);
            // 
            // toolStripComboZoom
            // 
            this.toolStripComboZoom.AutoSize = false;
            this.toolStripComboZoom.Margin = new System.Windows.Forms.Padding(3, 0, 1, 0);
            this.toolStripComboZoom.MaxLength = 5;
            this.toolStripComboZoom.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripComboZoom.Name = "toolStripComboZoom";
            this.toolStripComboZoom.Size = new System.Drawing.Size(60, 23);
            this.toolStripComboZoom.Tag = "";
            this.toolStripComboZoom.Text = "100%";
            this.toolStripComboZoom.SelectedIndexChanged += new System.EventHandler(this.toolStripComboZoom_SelectedIndexChanged);
            this.toolStripComboZoom.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.toolStripComboZoom_KeyPress);
            this.toolStripComboZoom.Validating += new System.ComponentModel.CancelEventHandler(this.toolStripComboZoom_Validating);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 33);
            // 
            // toolStripWidth
            // 
            this.toolStripWidth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripWidth.Image = ((System.Drawing.Image)(resources.GetObject("toolStripWidth.Image")));
            this.toolStripWidth.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripWidth.Name = "toolStripWidth";
            this.toolStripWidth.Size = new System.Drawing.Size(23, 30);
            this.toolStripWidth.ToolTipText = "Vyplnit okno stránkou a rolovat stránkami průběžně";
            this.toolStripWidth.Click += new System.EventHandler(this.toolStripWidth_Click);
            // 
            // toolStripVisible
            // 
            this.toolStripVisible.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripVisible.Image = ((System.Drawing.Image)(resources.GetObject("toolStripVisible.Image")));
            this.toolStripVisible.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripVisible.Name = "toolStripVisible";
            this.toolStripVisible.Size = new System.Drawing.Size(23, 30);
            this.toolStripVisible.ToolTipText = "Vyplnit okno celou stránkou a rolovat po stránkách.";
            this.toolStripVisible.Click += new System.EventHandler(this.toolStripVisible_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 33);
            // 
            // toolStripPDFReader
            // 
            this.toolStripPDFReader.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripPDFReader.Image = ((System.Drawing.Image)(resources.GetObject("toolStripPDFReader.Image")));
            this.toolStripPDFReader.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripPDFReader.Margin = new System.Windows.Forms.Padding(0, 1, 10, 2);
            this.toolStripPDFReader.Name = "toolStripPDFReader";
            this.toolStripPDFReader.Size = new System.Drawing.Size(23, 30);
            this.toolStripPDFReader.ToolTipText = "Externí prohlížeč PDF dokumentů";
            this.toolStripPDFReader.Click += new System.EventHandler(this.toolStripPDFReader_Click);
            // 
            // printDialog
            // 
            this.printDialog.AllowCurrentPage = true;
            this.printDialog.UseEXDialog = true;
            // 
            // PDFViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.toolStripContainer);
            this.Name = "PDFViewControl";
            this.Size = new System.Drawing.Size(518, 308);
            this.toolStripContainer.ContentPanel.ResumeLayout(false);
            this.toolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer.TopToolStripPanel.PerformLayout();
            this.toolStripContainer.ResumeLayout(false);
            this.toolStripContainer.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabPagePage.ResumeLayout(false);
            this.tabPageThumbnail.ResumeLayout(false);
            this.tabPageBookmar.ResumeLayout(false);
            this.tabPageAttachment.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ToolStripContainer toolStripContainer;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPagePage;
        private System.Windows.Forms.TabPage tabPageThumbnail;
        private PDFPageView2 pdfPageView;
        private O2S.Components.PDFView4NET.PDFDocument pdfDocument;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ListBox listStranky;
        private System.Windows.Forms.Button btnTabSplitter1;
        private System.Windows.Forms.TabPage tabPageBookmar;
        private PDFBookmarksView2 pdfBookmarksView;
        private System.Windows.Forms.Button btnTabSplitter2;
        private System.Windows.Forms.Button btnTabSplitter3;
        private System.Windows.Forms.TabPage tabPageAttachment;
        private PDFFileAttachmentsView2 pdfFileAttachmentsView;
        private System.Windows.Forms.ColumnHeader colfilename;
        private System.Windows.Forms.Button btnTabSplitter4;
        private System.Windows.Forms.Label labTabSplitter1;
        private System.Windows.Forms.Label labTabSplitter2;
        private System.Windows.Forms.Label labTabSplitter3;
        private System.Windows.Forms.Label labTabSplitter4;
        private PDFPageThumbnailView2 pdfPageThumbnailView;
        private System.Windows.Forms.ColumnHeader colDescription;
        private System.Windows.Forms.ColumnHeader colModDate;
        private System.Windows.Forms.ColumnHeader colSize;
        private System.Windows.Forms.PrintDialog printDialog;
        private System.Windows.Forms.ToolStripButton toolStripPrint;
        private System.Windows.Forms.ToolStripButton toolStripFirst;
        private System.Windows.Forms.ToolStripButton toolStripPrevious;
        private System.Windows.Forms.ToolStripButton toolStripNext;
        private System.Windows.Forms.ToolStripButton toolStripLast;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripTextBox toolStripTextAkt;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripLabel toolStripLabCount;
        private System.Windows.Forms.ToolStripComboBox toolStripComboZoom;
        private System.Windows.Forms.ToolStripButton toolStripOut;
        private System.Windows.Forms.ToolStripButton toolStripIn;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripWidth;
        private System.Windows.Forms.ToolStripButton toolStripVisible;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripPDFReader;
    }
}
