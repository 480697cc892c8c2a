// Stand-in for O2S.Components.PDFView4NET.PDFPageView (commercial viewer, not to be had here): shows one
// page of a PDFDocument at a zoom (percent of 72 dpi) or fitted to the view, pages through it.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace O2S.Components.PDFView4NET
{
    public class PDFPageView : UserControl
    {
        PDFDocument document;
        int pageNumber;
        double zoom = 100;
        PDFZoomMode zoomMode = PDFZoomMode.Custom;

        public PDFPageView()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.Selectable, true);
        }

        public event EventHandler<EventArgs> PageNumberChanged;

        public PDFDocument Document
        {
            get { return document; }
            set
            {
                if (document != null) { document.DocumentChanged -= DocumentChanged; document.PDFPageViews.Remove(this); }
                document = value;
                if (document != null) { document.DocumentChanged += DocumentChanged; document.PDFPageViews.Add(this); }
            }
        }

        void DocumentChanged(object sender, EventArgs e)
        {
            pageNumber = 0;
            Relayout();
        }

        /// <summary>0-based page shown.</summary>
        public int PageNumber
        {
            get { return pageNumber; }
            set
            {
                int count = document == null ? 0 : document.PageCount;
                int page = Math.Max(0, Math.Min(value, count - 1));
                if (page == pageNumber) return;
                pageNumber = page;
                Relayout();
                PageNumberChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public double Zoom
        {
            get { return zoom; }
            set { zoomMode = PDFZoomMode.Custom; zoom = value; Relayout(); }
        }

        public PDFZoomMode ZoomMode
        {
            get { return zoomMode; }
            set { zoomMode = value; Relayout(); }
        }

        /// <summary>
        /// These settings are only stored and change nothing here; only VerticalPageSpacing and
        /// ScrollPosition are used. In particular, a single page is always shown, whatever
        /// PageDisplayLayout says, and WorkMode adds no panning or selection, unlike the library's
        /// control.
        /// </summary>
        public PDFAnnotationToolTip AnnotationToolTips { get; set; }
        public double DefaultEllipseAnnotationBorderWidth { get; set; }
        public double DefaultInkAnnotationWidth { get; set; }
        public double DefaultRectangleAnnotationBorderWidth { get; set; }
        public bool DownscaleLargeImages { get; set; }
        public bool EnableRepeatedKeys { get; set; }
        public PDFPageDisplayLayout PageDisplayLayout { get; set; }
        public Color RenderingProgressColor { get; set; }
        public PDFRenderingProgressDisplayMode RenderingProgressDisplay { get; set; }
        public Color RequiredFormFieldHighlightColor { get; set; }
        public Point ScrollPosition { get { return AutoScrollPosition; } set { AutoScrollPosition = value; } }
        public object SubstituteFonts { get; set; }
        public int VerticalPageSpacing { get; set; }
        public UserInteractiveWorkMode WorkMode { get; set; }

        public void GoToPrevPage() { PageNumber = pageNumber - 1; }
        public void GoToNextPage() { PageNumber = pageNumber + 1; }
        public void GoToFirstPage() { PageNumber = 0; }
        public void GoToLastPage() { PageNumber = document == null ? 0 : document.PageCount - 1; }

        const double Dpi = 96;

        bool HasPage { get { return document != null && pageNumber < document.PageCount; } }

        /// <summary>Fits the zoom to the view in the fit modes and sets the scroll size.</summary>
        void Relayout()
        {
            if (HasPage)
            {
                SizeF size = document.GetPageSize(pageNumber);
                Size client = ClientSize;
                double toWidth = Math.Max(1, client.Width - 2 * VerticalPageSpacing) * 72.0 / Dpi / size.Width * 100;
                double toHeight = Math.Max(1, client.Height - 2 * VerticalPageSpacing) * 72.0 / Dpi / size.Height * 100;
                if (zoomMode == PDFZoomMode.PageWidth) zoom = toWidth;
                else if (zoomMode == PDFZoomMode.ZoomFitHeight) zoom = toHeight;
                else if (zoomMode == PDFZoomMode.FitVisible) zoom = Math.Min(toWidth, toHeight);
                AutoScrollMinSize = PageRectangle().Size.ToSize();
            }
            Invalidate();
        }

        RectangleF PageRectangle()
        {
            SizeF size = document.GetPageSize(pageNumber);
            float scale = (float)(zoom / 100 * Dpi / 72.0);
            return new RectangleF(0, 0, size.Width * scale, size.Height * scale);
        }

        protected override void OnResize(EventArgs e)
        {
            Relayout();
            base.OnResize(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!HasPage) return;
            RectangleF r = PageRectangle();
            r.X = Math.Max(0, (ClientSize.Width - r.Width) / 2) + AutoScrollPosition.X;
            r.Y = VerticalPageSpacing + AutoScrollPosition.Y;
            document.DrawPage(e.Graphics, pageNumber, r);
        }

        protected override bool IsInputKey(Keys keyData) { return true; }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.PageDown) GoToNextPage();
            else if (e.KeyCode == Keys.PageUp) GoToPrevPage();
            base.OnKeyDown(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
        }
    }
}
