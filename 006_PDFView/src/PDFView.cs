/*
 * Subclasses of the PDFView4NET page, thumbnail, attachments and bookmarks controls that turn
 * keyboard and wheel input into page navigation. The page view maps Ctrl or Alt with Left, Right,
 * Home or End to previous, next, first or last page, and in fit-height zoom makes the wheel change
 * pages. The thumbnail view sends arrow, Home and End keys to the document's page view at index 0.
 */
using O2S.Components.PDFView4NET;
using System.Windows.Forms;

namespace PDFView
{
    /// <summary>
    /// Internal PDF view
    /// </summary>
    class PDFPageView2 : PDFPageView
    {
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Ctrl and Alt act alike; SuppressKeyPress drops the matching KeyPress, and the early
            // return keeps the base handler from seeing the chord.
            if ((e.Control || e.Alt) && e.KeyCode == Keys.Left)
            {
                e.SuppressKeyPress = true;
                GoToPrevPage();
                return;
            }
            else if ((e.Control || e.Alt) && e.KeyCode == Keys.Right)
            {
                e.SuppressKeyPress = true;
                GoToNextPage();
                return;
            }
            else if ((e.Control || e.Alt) && e.KeyCode == Keys.Home)
            {
                e.SuppressKeyPress = true;
                GoToFirstPage();
                return;
            }
            else if ((e.Control || e.Alt) && e.KeyCode == Keys.End)
            {
                e.SuppressKeyPress = true;
                GoToLastPage();
                return;
            }

            base.OnKeyDown(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (this.ZoomMode == PDFZoomMode.ZoomFitHeight)
            {
                // A negative Delta (wheel rolled toward the user) goes forward; positive or zero
                // goes back.
                if (e.Delta < 0) GoToNextPage();
                else GoToPrevPage();
            }
            else
            {
                base.OnMouseWheel(e);
            }
        }
    }

    internal class PDFPageThumbnailView2 : PDFPageThumbnailView
    {
        protected override void OnPreviewKeyDown(System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Up)
            {
                // Navigation acts on the first page view in the document's list, not on the
                // thumbnail selection.
                this.Document.PDFPageViews[0].GoToPrevPage();
            }
            else if (e.KeyCode == Keys.Right || e.KeyCode == Keys.Down)
            {
                this.Document.PDFPageViews[0].GoToNextPage();
            }
            else if (e.KeyCode == Keys.Home)
            {
                this.Document.PDFPageViews[0].GoToFirstPage();
            }
            else if (e.KeyCode == Keys.End)
            {
                this.Document.PDFPageViews[0].GoToLastPage();
            }

            // The base handler still runs for every key, including those handled above.
            base.OnPreviewKeyDown(e);
        }
    }

    internal class PDFFileAttachmentsView2 : PDFFileAttachmentsView
    {
    }

    internal class PDFBookmarksView2 : PDFBookmarksView
    {
    }
}
