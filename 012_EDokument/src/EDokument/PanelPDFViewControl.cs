/*
 * Persists and restores the embedded PDF viewer's zoom settings through a FormPreferencesWrapper
 * supplied by the hosting form. SaveUserPreferences writes the default view mode as its enum name
 * and the zoom value under two keys. RestoreUserPreferences reads them back, maps the mode name
 * case-insensitively, and applies the numeric zoom only for the user-zoom mode. Both methods do
 * nothing on a null wrapper, and they log failures instead of rethrowing them.
 */
using System;
using System.Windows.Forms;
using EDokument.Tools.UI.Common;
using EDokument.Tools;
using EDokument.Tools.Helpers;
using EDokument.Tools.UI;

namespace EDokument {
  public partial class PanelPDFViewControl : UserControl {
    /// <summary>
    /// Preference keys. The restore side reads exactly these names, so renaming one leaves earlier
    /// stored values unread.
    /// </summary>
    const string _PANEL_PDF_ZOOM_MODE = "PanelPdfZoomMode";
    const string _PANEL_PDF_ZOOM_USER = "PanelPdfZoomUser";

    public PanelPDFViewControl() {
      InitializeComponent();
    }

    internal void SaveUserPreferences(FormPreferencesWrapper w) {
      if (w != null) {
        TraceHelper.WriteLine(this, "+", "SaveUserPreferences");
        try {
          // Values are written only while the panel is visible. When it is hidden, entries stored
          // earlier stay as they are, but the wrapper is still saved.
          if (this.Visible) {
            w[_PANEL_PDF_ZOOM_MODE] = this.pdfViewControl.ViewDefault.ToString();
            w[_PANEL_PDF_ZOOM_USER] = ConversionHelper.ToString(this.pdfViewControl.Zoom);
          }
          w.Save();
        } catch (Exception excp) {
          TraceHelper.WriteLine(this, "x", "SaveUserPreferences", excp);
        }
        TraceHelper.WriteLine(this, "-", "SaveUserPreferences");
      }
    }

    internal void RestoreUserPreferences(FormPreferencesWrapper w) {
      if (w != null) {
        TraceHelper.WriteLine(this, "+", "RestoreUserPreferences");
        try {
          string PdfZoomMode = w[_PANEL_PDF_ZOOM_MODE];
          if (!string.IsNullOrEmpty(PdfZoomMode)) {
            PdfZoomMode = PdfZoomMode.ToUpper();
            // Compares upper-cased enum names, so a stored "fitwidth" still selects FitWidth. Any
            // other non-empty text, including "UserZoom", selects UserZoom. An empty entry keeps
            // the current view, which is FitWidth as set in InitializeComponent.
            if (PdfZoomMode == Convert.ChangeType(PDFView.PDFViewControl.DefaultView.DefaultPage, typeof(string)).ToString().ToUpper()) {
              this.pdfViewControl.ViewDefault = PDFView.PDFViewControl.DefaultView.DefaultPage;
            } else if (PdfZoomMode == Convert.ChangeType(PDFView.PDFViewControl.DefaultView.FitWidth, typeof(string)).ToString().ToUpper()) {
              this.pdfViewControl.ViewDefault = PDFView.PDFViewControl.DefaultView.FitWidth;
            } else {
              this.pdfViewControl.ViewDefault = PDFView.PDFViewControl.DefaultView.UserZoom;
            }
          }
          // The stored zoom is applied only in user-zoom mode, whether that mode was just restored
          // or was already set.
          if (this.pdfViewControl.ViewDefault == PDFView.PDFViewControl.DefaultView.UserZoom) {
            string zoom = w[_PANEL_PDF_ZOOM_USER];
            if (!string.IsNullOrEmpty(zoom)) {
              this.pdfViewControl.Zoom = ConversionHelper.ToDoube(zoom);
            }
          }
        } catch (Exception excp) {
          TraceHelper.WriteLine(this, "x", "RestoreUserPreferences", excp);
        }
        TraceHelper.WriteLine(this, "-", "RestoreUserPreferences");
      }
    }
  }
}
