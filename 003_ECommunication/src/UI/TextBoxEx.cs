/*
 * A TextBox that shows grey hint text through the Win32 EM_SETCUEBANNER message. The property
 * setter turns null into an empty string and sends the message only when the text changes.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ECommunication.UI
{
    internal class TextBoxEx : TextBox
    {
        /// <summary>
        /// The Win32 edit-control message that sets the cue banner text.
        /// </summary>
        private const uint EM_SETCUEBANNER = 0x1501;

        private string _watermarkText = string.Empty;
        /// <summary>
        /// Zobrazuje pomocný text v poli, pokud je prázdné a nemá focus.
        /// </summary>
        [Category("Appearance"),
        Localizable(true),
        DefaultValue("")]
        public string WatermarkText
        {
            get
            {
                return this._watermarkText;
            }
            set
            {
                if (value == null)
                    value = string.Empty;

                if (value != this.WatermarkText)
                {
                    this._watermarkText = value;
                    // Reading Handle in SetWatermark creates the window handle if it does not
                    // exist yet.
                    this.SetWatermark(this._watermarkText);
                }
            }
        }

        private void SetWatermark(string watermarkText)
        {
            // A wParam of 0 means the banner is hidden as soon as the box has focus.
            NativeMethods.SendMessage(
                new HandleRef(this, this.Handle),
                EM_SETCUEBANNER,
                (uint)0,
                watermarkText);
        }
    }
}
