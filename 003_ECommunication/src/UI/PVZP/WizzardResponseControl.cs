/*
 * Final page of the portal wizards: assigning Response turns it into an accepted or rejected
 * message, and the single "Dokončit" button raises Next. The non-generic class fixes the response
 * type to PortalPvzpResponse; the header properties are only stored here.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ECommunication.PVZP;

namespace ECommunication.UI.PVZP
{
    /// <summary>
    /// Posledni stranka pruvodce PVZP: vysledek podani podle odpovedi portalu.
    /// </summary>
    internal class WizzardResponseControl : WizzardResponseControl<PortalPvzpResponse>
    {
    }

    /// <summary>
    /// Posledni stranka pruvodce (PVZP, SOLBEDEX): vysledek podani podle odpovedi portalu.
    /// </summary>
    internal class WizzardResponseControl<T> : WizzardBaseContentControl where T : class, IServerResponse
    {
        private readonly Label lblResponse = new Label { Dock = DockStyle.Fill };
        private T _response;

        public WizzardResponseControl()
        {
            Controls.Add(lblResponse);
            Controls.Add(WizzardButtons.Create(WizzardButtons.New("Dokončit", (s, e) => OnNext(EventArgs.Empty))));
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public T Response
        {
            get { return _response; }
            set
            {
                _response = value;
                // Both texts get the same three arguments and each uses two: success shows
                // SubmissionId and ErrorText, failure ErrorCode and ErrorText, and string.Format
                // ignores the unreferenced one. E.g. success with id 42 gives "Podání bylo
                // přijato, číslo podání 42." followed by the ErrorText line.
                lblResponse.Text = value == null ? string.Empty : string.Format(
                    value.Success ? "Podání bylo přijato, číslo podání {0}.\r\n{2}" : "Portál podání odmítl, kód {1}.\r\n{2}",
                    value.SubmissionId, value.ErrorCode, value.ErrorText);
            }
        }

        /// <summary>
        /// Like the three properties after it, only stored; nothing in this class reads it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string HealthInsuranceCompanyCode { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string HealthInsuranceCompanyName { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string HealthCareProviderCode { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string User { get; set; }
    }
}
