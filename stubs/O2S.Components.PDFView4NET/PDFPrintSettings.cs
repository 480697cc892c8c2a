// Stand-in for O2S.Components.PDFView4NET.Printing (commercial viewer, not to be had here): the print
// settings 006 hands to PDFDocument.Print.
using System.Drawing.Printing;

namespace O2S.Components.PDFView4NET.Printing
{
    public enum PageScaling { None, FitToPrinterMargins, Custom }

    public class PDFPrintSettings
    {
        public PDFPrintSettings(PrinterSettings printerSettings) { PrinterSettings = printerSettings; }

        public PrinterSettings PrinterSettings { get; private set; }
        public PageScaling PageScaling { get; set; }
        public string DocumentName { get; set; }
        public bool AutoRotate { get; set; }
    }
}
