/*
 * When this borderless, zero-size, minimized form is first shown, it calls SignPDF.SignaturePDF,
 * sets Result to true only on a true return, and closes. Callers must assign SignPDF before
 * showing the form and read Result after it closes.
 */
using System;
using System.Windows.Forms;

using EDokument.SafePDF;

namespace EDokument
{
    public partial class FrmAmi : Form
    {

         internal SignPDF SignPDF;

        /// <summary>
        /// Результат работы формы
        /// </summary>
        internal bool Result = false;

        /// <summary>
        /// ctor
        /// </summary>
        public FrmAmi()
        {
            InitializeComponent();
        }

     
        private void FrmAmi_Shown(object sender, EventArgs e) {
                 if (SignPDF.SignaturePDF()) {
                     Result = true;
                 }
            Close();
        }
    }
}
