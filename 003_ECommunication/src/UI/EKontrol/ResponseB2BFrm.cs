/*
 * Shows a B2B service response as serialized XML in a read-only monospaced dialog. The protected
 * ShowResponse does the work. Each small subclass only exposes a typed ShowDialog that fixes the
 * caption, so every caption is paired with one response type.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ECommunicationServer.Cache;

namespace ECommunication.UI.EKontrol
{
    /// <summary>
    /// Zobrazí odpověď služby B2B (z dotazu nebo z cache) jako XML, jak ji poslala pojišťovna.
    /// </summary>
    internal class ResponseB2BFrm : EKontrolGraphicForm
    {
        private readonly TextBox txtResponse = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Font = new Font(FontFamily.GenericMonospace, 9) };

        public ResponseB2BFrm()
        {
            ClientSize = new Size(566, 320);
            Controls.Add(txtResponse);
        }

        public string ResponseText
        {
            get { return txtResponse.Text; }
        }

        /// <summary>
        /// Generic, so any response class can go through ResponseSerializer. A null response throws
        /// before any window is created.
        /// </summary>
        protected static void ShowResponse<T>(IWin32Window dlgOwner, string caption, T response) where T : class
        {
            if (response == null)
            {
                throw new ArgumentNullException("response");
            }
            using (ResponseB2BFrm frm = new ResponseB2BFrm())
            {
                frm.Text = caption;
                // The serializer returns UTF-8 bytes. A line break is inserted between each pair
                // of adjacent tags, so each element gets its own line: "<a><b>1</b></a>" becomes
                // "<a>", "<b>1</b>" and "</a>" on three lines.
                frm.txtResponse.Text = Encoding.UTF8.GetString(ResponseSerializer.SerializeResponse(response)).Replace("><", ">" + Environment.NewLine + "<");
                // The call blocks until the window closes, and the using block then disposes the
                // form.
                frm.ShowDialog(dlgOwner);
            }
        }
    }

    internal class Response_StavPojisteniB2BFrm : ResponseB2BFrm
    {
        /// <summary>
        /// The caption is the only thing each subclass adds; the typed parameter fixes which
        /// response can be shown with it.
        /// </summary>
        public static void ShowDialog(IWin32Window dlgOwner, ECommunicationServer.Services.StavPojisteniWebReference.stavPojisteniB2BOdpoved response)
        {
            ShowResponse(dlgOwner, "Stav pojištění", response);
        }
    }

    internal class Response_StavSmlouvyICPICPPB2BFrm : ResponseB2BFrm
    {
        public static void ShowDialog(IWin32Window dlgOwner, ECommunicationServer.Services.StavSmlouvyWebReference.stavSmlouvyICPICPPB2BOdpoved response)
        {
            ShowResponse(dlgOwner, "Smluvní stav pracoviště", response);
        }
    }

    internal class Response_InfoRegPojKeKapitaciB2BFrm : ResponseB2BFrm
    {
        public static void ShowDialog(IWin32Window dlgOwner, ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference.kapitacniRegistraceResponse response)
        {
            ShowResponse(dlgOwner, "Kapitační registrace", response);
        }
    }

    internal class Response_RegistracePojistencePZSB2BFrm : ResponseB2BFrm
    {
        public static void ShowDialog(IWin32Window dlgOwner, ECommunicationServer.Services.RegistracePojistenceWebReference.registracePojistenceResponse response)
        {
            ShowResponse(dlgOwner, "Registrace pojištěnce", response);
        }
    }

    internal class Response_OvereniPoskytnutePeceB2BFrm : ResponseB2BFrm
    {
        public static void ShowDialog(IWin32Window dlgOwner, ECommunicationServer.Services.OvereniPoskytnutePeceWebReference.overeniPoskytnutePeceOdpovedTyp response)
        {
            ShowResponse(dlgOwner, "Ověření poskytnuté péče", response);
        }
    }
}
