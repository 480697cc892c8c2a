/*
 * Displays a B2B account-settings response of any generated type T. A header shows the submission
 * number and the insurer, and the response itself appears as indented XML in a read-only box.
 * Response has a private setter, and only SetResponse assigns it.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace ECommunication.UI.VZP.Mailboxes
{
	/// <summary>
	/// Zobrazuje odpověď VZP na nastavení účtu B2B (nastaveniB2BUctu): číslo podání, pojišťovnu a obsah odpovědi.
	/// </summary>
	internal class NastaveniUctuResponseViewer : NastaveniUctuResponseViewer<ECommunication.VZP.XSD.B2BUpdateResponse.nastaveniB2BUctuOdpoved>
	{
	}

	/// <summary>
	/// Odpověď VZP na nastavení účtu B2B (kterékoli verze): číslo podání, pojišťovna a obsah odpovědi jako XML.
	/// </summary>
	internal class NastaveniUctuResponseViewer<T> : UserControl where T : class
	{
		private readonly Label lblPodani = new Label { Dock = DockStyle.Top, AutoSize = true, Name = "lblPodani" };
		private readonly TextBox txtOdpoved = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Name = "txtOdpoved" };

		public NastaveniUctuResponseViewer()
		{
			// The fill box is added before the top label, so the label claims the top edge first.
			Controls.Add(txtOdpoved);
			Controls.Add(lblPodani);
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PortalSettings Settings { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public T Response { get; private set; }

		public void SetResponse(T response, string submissionID, string hicCode)
		{
			Response = response;
			lblPodani.Text = string.Format("Podání: {0}, pojišťovna: {1}", submissionID, hicCode);
			txtOdpoved.Text = string.Empty;
			// A null response leaves the header filled and the text box empty.
			if (response == null)
				return;
			StringBuilder sb = new StringBuilder();
			using (XmlWriter w = XmlWriter.Create(sb, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true }))
				new XmlSerializer(response.GetType()).Serialize(w, response);
			txtOdpoved.Text = sb.ToString().Replace("\n", Environment.NewLine);
		}
	}
}
