/*
 * Shows a batch and closing protocol response as five text lines. The attachment button opens the
 * returned file content and is enabled only when that content exists.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ECommunication.VZP.XSD.ProtokolDavekUzaverekZdravPeceB2B;

namespace ECommunication.UI.VZP.Mailboxes
{
	/// <summary>
	/// Zobrazuje odpověď protokolu dávek a uzávěrek zdravotní péče: korelaci, stav vyřízení,
	/// zpracovaný soubor (IČZ, ZP, ÚP) a jeho datový obsah (tlačítko Příloha).
	/// </summary>
	internal class ProtokolDavekUzaverekZdravPeceB2BResponseViewer : UserControl
	{
		private readonly TextBox txtOdpoved = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, Name = "txtOdpoved" };
		private readonly Button btnPriloha = new Button { Dock = DockStyle.Bottom, Text = "Příloha", Name = "btnPriloha" };
		private ProtokolDavekUzaverekZdravPeceB2BOdpovedTyp _response;

		public ProtokolDavekUzaverekZdravPeceB2BResponseViewer()
		{
			btnPriloha.Click += btnPriloha_Click;
			Controls.Add(txtOdpoved);
			Controls.Add(btnPriloha);
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ProtokolDavekUzaverekZdravPeceB2BOdpovedTyp Response
		{
			get { return _response; }
			set
			{
				_response = value;
				// When there is no processed-file part, the ICZ, ZP and UP lines come out empty,
				// because string.Format writes null arguments as empty text.
				ZpracovaniSouboruTyp soubor = value == null ? null : value.zpracovaniSouboru;
				txtOdpoved.Text = value == null ? string.Empty : string.Format(
					"Korelace zprávy: {0}\r\nStav vyřízení požadavku: {1}\r\nIČZ: {2}\r\nZP: {3}\r\nÚP: {4}",
					value.korelaceZpravy, (int)value.stavVyrizeniPozadavku,
					soubor == null ? null : soubor.ICZ, soubor == null ? null : soubor.ZP, soubor == null ? null : soubor.UP);
				btnPriloha.Enabled = soubor != null && soubor.datovyObsahOdpoved != null;
			}
		}

		private void btnPriloha_Click(object sender, EventArgs e)
		{
			// The null checks keep a click with no response or no file part from dereferencing
			// null.
			if (_response != null && _response.zpracovaniSouboru != null)
				RawBinaryForm.ShowBinaryData(this, _response.zpracovaniSouboru.datovyObsahOdpoved, Properties.Resources.ATTACHMENT);
		}
	}
}
