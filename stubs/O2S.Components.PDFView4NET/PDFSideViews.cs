// Stand-in for O2S.Components.PDFView4NET's side panels (commercial viewer, not to be had here):
// page thumbnails, the bookmark tree and the list of attached files of a PDFDocument.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace O2S.Components.PDFView4NET
{
    public class PDFPageThumbnailView : UserControl
    {
        const int Width0 = 90, Gap = 8;
        PDFDocument document;

        public PDFPageThumbnailView() { DoubleBuffered = true; }

        public PDFDocument Document
        {
            get { return document; }
            set
            {
                if (document != null) document.DocumentChanged -= DocumentChanged;
                document = value;
                if (document != null) document.DocumentChanged += DocumentChanged;
            }
        }

        public int[] SelectedPages { get; set; } = new int[0];
        public bool ShowPageNumbers { get; set; }

        void DocumentChanged(object sender, EventArgs e)
        {
            SelectedPages = new int[0];
            int height = Gap;
            for (int i = 0; i < document.PageCount; i++) height += ThumbHeight(i) + Gap;
            AutoScrollMinSize = new Size(Width0 + 2 * Gap, height);
            Invalidate();
        }

        int ThumbHeight(int page)
        {
            SizeF size = document.GetPageSize(page);
            return (int)(Width0 * size.Height / size.Width);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            int y = Gap + AutoScrollPosition.Y;
            for (int i = 0; document != null && i < document.PageCount; y += ThumbHeight(i) + Gap, i++)
            {
                if (e.Y >= y && e.Y < y + ThumbHeight(i)) { SelectedPages = new int[] { i }; Invalidate(); break; }
            }
            base.OnMouseClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int y = Gap + AutoScrollPosition.Y;
            for (int i = 0; document != null && i < document.PageCount; y += ThumbHeight(i) + Gap, i++)
            {
                RectangleF r = new RectangleF(Gap, y, Width0, ThumbHeight(i));
                document.DrawPage(e.Graphics, i, r);
                if (Array.IndexOf(SelectedPages, i) >= 0) e.Graphics.DrawRectangle(Pens.Blue, r.X - 2, r.Y - 2, r.Width + 4, r.Height + 4);
                if (ShowPageNumbers) e.Graphics.DrawString((i + 1).ToString(), Font, Brushes.Black, r.X, r.Bottom);
            }
        }
    }

    public class PDFBookmarksView : TreeView
    {
        PDFDocument document;

        public PDFDocument Document
        {
            get { return document; }
            set
            {
                if (document != null) document.DocumentChanged -= DocumentChanged;
                document = value;
                if (document != null) document.DocumentChanged += DocumentChanged;
            }
        }

        public PDFPageView PageView { get; set; }

        void DocumentChanged(object sender, EventArgs e)
        {
            Nodes.Clear();
            foreach (PDFBookmark b in document.Bookmarks) Nodes.Add(ToNode(b));
        }

        static TreeNode ToNode(PDFBookmark b)
        {
            TreeNode node = new TreeNode(b.Title) { Tag = b };
            foreach (PDFBookmark child in b.Bookmarks) node.Nodes.Add(ToNode(child));
            return node;
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            PDFBookmark b = e.Node.Tag as PDFBookmark;
            if (PageView != null && b != null && b.PageNumber >= 0) PageView.PageNumber = b.PageNumber;
            base.OnAfterSelect(e);
        }
    }

    public class PDFFileAttachmentsView : ListView
    {
        PDFDocument document;

        public PDFDocument Document
        {
            get { return document; }
            set
            {
                if (document != null) document.DocumentChanged -= DocumentChanged;
                document = value;
                if (document != null) document.DocumentChanged += DocumentChanged;
            }
        }

        public PDFFileAttachment SelectedFileAttachment { get; set; }

        void DocumentChanged(object sender, EventArgs e)
        {
            Items.Clear();
            foreach (PDFFileAttachment a in document.FileAttachments)
                Items.Add(new ListViewItem(new string[] { a.FileName, a.Payload.Length.ToString() }) { Tag = a });
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            SelectedFileAttachment = SelectedItems.Count > 0 ? (PDFFileAttachment)SelectedItems[0].Tag : null;
            base.OnSelectedIndexChanged(e);
        }
    }
}
