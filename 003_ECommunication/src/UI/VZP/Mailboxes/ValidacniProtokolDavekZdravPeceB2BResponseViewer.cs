/*
 * Read-only WinForms control that displays a validation-protocol response for care batches.
 * Setting Response calls RefreshControls, which turns the request state into resource text. If the
 * response has a file-processing section, RefreshControls fills the group box and resizes the
 * control to fit; if not, it hides the group and shrinks the control. Clicking the link opens the
 * binary content by its declared type: plain text and XML are decoded and shown in RawTextForm,
 * and PDF goes to the associated program. When no type is given, the user is asked whether to
 * treat the content as plain text, and failures are reported through ShowError.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using VALVIVEX.Tools.Exceptions;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.UI.Common;
using ECommunication.VZP.XSD.ValidacniProtokolDavekZdravPeceB2B;
using TypDatovehoObsahuOdpovedTyp = ECommunication.VZP.XSD.ValidacniProtokolDavekZdravPeceB2B.TypDatovehoObsahuOdpovedTyp;
using TypZpracovaniTyp = ECommunication.VZP.XSD.ValidacniProtokolDavekZdravPeceB2B.TypZpracovaniTyp;

namespace ECommunication.UI.VZP.Mailboxes
{
	/// <summary>
	/// Zobrazuje odpověď validačního protokolu dávek zdravotní péče.
	/// </summary>
	internal class ValidacniProtokolDavekZdravPeceB2BResponseViewer : UserControl
	{
		#region Data

		/// <summary>
		/// Response message.
		/// </summary>
		private ValidacniProtokolDavekZdravPeceB2BOdpovedTyp _response;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public ValidacniProtokolDavekZdravPeceB2BResponseViewer()
		{
			// InitializeComponent must run first, because RefreshControls and the visibility
			// helper use the controls it creates.
			InitializeComponent();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Get or set the response to view.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ValidacniProtokolDavekZdravPeceB2BOdpovedTyp Response
		{
			get { return _response; }
			set
			{
				_response = value;
				// Every assignment refreshes the controls and may change the control's height
				// through SetGroupboxZpracovaniSouboruVisibility.
				RefreshControls();
			}
		}

		#endregion

		#region Overrides from UserControl

		/// <summary>
		/// Uvolní všechny prostředky používané aplikací.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Private

		private void RefreshControls()
		{
			if (Response == null)
			{
				txtStavVyrizeniPozadavku.Text = string.Empty;
				txtKorelaceZpravy.Text = string.Empty;
				// With no response, the processing group is hidden and the control shrinks to end
				// below the correlation box.
				SetGroupboxZpracovaniSouboruVisibility(false);
			}
			else
			{
				txtStavVyrizeniPozadavku.Text = 
					FormatStavVyrizeniPozadavku(Response.stavVyrizeniPozadavku);
				txtKorelaceZpravy.Text = Response.korelaceZpravy;
				if (Response.zpracovaniSouboru == null)
				{
					SetGroupboxZpracovaniSouboruVisibility(false);
				}
				else
				{
					// A null field becomes an empty box instead of keeping text from the previous
					// response.
					txtICZ.Text = Response.zpracovaniSouboru.ICZ ?? string.Empty;
					txtZP.Text = Response.zpracovaniSouboru.ZP ?? string.Empty;
					txtUP.Text = Response.zpracovaniSouboru.UP ?? string.Empty;
					txtTypZpracovani.Text = FormatTypZpracovani(Response.zpracovaniSouboru.typZpracovani);
					// The link is visible for any non-null content, including a zero-length array;
					// the click handler rejects an empty array with a UserException.
					lnkDokument.Visible = Response.zpracovaniSouboru.datovyObsahOdpoved != null;
					SetGroupboxZpracovaniSouboruVisibility(true);
				}
			}
		}

		private void Dokument_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				byte[] obsah = 
					Response.zpracovaniSouboru.datovyObsahOdpoved;
				// A null or empty array raises a UserException, which the catch below shows as an
				// error instead of opening anything.
				if (obsah == null || obsah.Length == 0)
				{
					throw new UserException(Properties.Resources.VZP_ATTACHMENT_CONTAINS_EMPTY_DOCUMENT);
				}
				TypDatovehoObsahuOdpovedTyp typObsahu;
				// When the Specified flag is false, the type field holds only its default value.
				// The user must confirm with OK to open the content as plain text; Cancel returns
				// at once.
				if (Response.zpracovaniSouboru.typDatovehoObsahuOdpovedSpecified)
				{
					typObsahu = Response.zpracovaniSouboru.typDatovehoObsahuOdpoved;
				}
				else
				{
					// Z nějakého důvodu byl typ nedodán.
					string message = Properties.Resources.
						VZP_ATTACHMENT_TYPE_NOT_SPECIFIED_WANT_OPEN_RAW_TEXT_QUESTION;
					if (MessageBox.Show(this, message,
							Properties.Resources.WARNING,
							MessageBoxButtons.OKCancel,
							MessageBoxIcon.Warning) != DialogResult.OK)
					{
						// Uživatel požádal o přerušení.
						return;
					}
					typObsahu = TypDatovehoObsahuOdpovedTyp.textplain;
				}
				switch (typObsahu)
				{
					case TypDatovehoObsahuOdpovedTyp.textplain:
						// If DetectEncoding finds no encoding, plain text falls back to
						// Encoding.Default, while XML below falls back to UTF-8.
						Encoding textPlainEncoding = TextHelper.DetectEncoding(obsah);
						if (textPlainEncoding == null) textPlainEncoding = Encoding.Default;
						RawTextForm.ShowRawText(this, textPlainEncoding.GetString(obsah),
							Properties.Resources.ATTACHMENT);
						break;
					case TypDatovehoObsahuOdpovedTyp.textxml:
					case TypDatovehoObsahuOdpovedTyp.applicationxml:
						Encoding xmlEncoding = TextHelper.DetectEncoding(obsah);
						if (xmlEncoding == null) xmlEncoding = Encoding.UTF8;
						RawTextForm.ShowRawText(this, xmlEncoding.GetString(obsah),
							Properties.Resources.ATTACHMENT);
						break;
					case TypDatovehoObsahuOdpovedTyp.applicationpdf:
						// The PDF bytes get the temporary-name resource plus ".PDF" and a fixed
						// MIME type, so the program associated with PDF files opens them.
						ShellHelper.OpenDocumentWithAssociatedProgram(
							Properties.Resources.VZP_ATTACHMENT_TEMPORARY_NAME + ".PDF",
							"application/pdf", obsah);
						break;
					default:
						// Any other content type is reported as a UserException whose message
						// includes the type value.
						throw new UserException(string.Format(
							Properties.Resources.VZP_ATTACHMENT_UNKNOWN_TYPE_0,
							typObsahu));
				}
			}
			catch (Exception ex)
			{
				BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
			}
			// The cursor is reset after a successful open or a caught error; the Cancel return
			// above leaves before this line.
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Only ItemM1 and Item1 have their own texts. Any other value is shown through the format
		/// resource with its integer value; for example, a value of 2 puts "2" into the message.
		/// </summary>
		private string FormatStavVyrizeniPozadavku(stavVyrizeniPozadavkuTyp stavVyrizeniPozadavku)
		{
			switch (stavVyrizeniPozadavku)
			{
				case stavVyrizeniPozadavkuTyp.ItemM1:
					return Properties.Resources.VZP_RESPONSE_CHYBNE_VSTUPNI_PARAMETRY;
				case stavVyrizeniPozadavkuTyp.Item1:
					return Properties.Resources.VZP_RESPONSE_POZADAVEK_BYL_PRIJAT;
			}
			return string.Format(
				Properties.Resources.VZP_NEZNAMY_STAV_VYRIZENI_POZADAVKU_0,
				(int)stavVyrizeniPozadavku);
		}

		/// <summary>
		/// SK and VK map to their resource texts, and any other value is formatted with its integer
		/// value, as in FormatStavVyrizeniPozadavku.
		/// </summary>
		private string FormatTypZpracovani(TypZpracovaniTyp typZpracovani)
		{
			switch (typZpracovani)
			{
				case TypZpracovaniTyp.SK:
					return Properties.Resources.VZP_TYP_ZPRACOVANI_SK;
				case TypZpracovaniTyp.VK:
					return Properties.Resources.VZP_TYP_ZPRACOVANI_VK;
			}
			return string.Format(Properties.Resources.
				VZP_NEZNAMY_TYP_ZPRACOVANI_0, (int)typZpracovani);
		}

		/// <summary>
		/// The minimum height becomes the bottom of the lowest visible element plus an 8 px margin,
		/// and the width is kept. In designer units, the group's bottom is 63 + 160 = 223, giving
		/// 231; the correlation box's bottom is 34 + 20 = 54, giving 62.
		/// </summary>
		private void SetGroupboxZpracovaniSouboruVisibility(bool visible)
		{
			gbZpracovaniSouboru.Visible = visible;
			if (visible)
				MinimumSize = new System.Drawing.Size(MinimumSize.Width,
					gbZpracovaniSouboru.Bottom + 8);
			else
				MinimumSize = new System.Drawing.Size(MinimumSize.Width,
					txtKorelaceZpravy.Bottom + 8);
			// The height is forced to the new minimum, so the control collapses or grows even if
			// it was taller before.
			Height = MinimumSize.Height;
		}

		#endregion

		#region Designer Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			lblStavVyrizeniPozadavku = new System.Windows.Forms.Label();
			txtStavVyrizeniPozadavku = new System.Windows.Forms.TextBox();
			lblICZ = new System.Windows.Forms.Label();
			txtICZ = new System.Windows.Forms.TextBox();
			lblDokument = new System.Windows.Forms.Label();
			lnkDokument = new System.Windows.Forms.LinkLabel();
			txtZP = new System.Windows.Forms.TextBox();
			lblZP = new System.Windows.Forms.Label();
			txtUP = new System.Windows.Forms.TextBox();
			lblUP = new System.Windows.Forms.Label();
			gbZpracovaniSouboru = new System.Windows.Forms.GroupBox();
			txtTypZpracovani = new System.Windows.Forms.TextBox();
			lblTypZpracovani = new System.Windows.Forms.Label();
			txtKorelaceZpravy = new System.Windows.Forms.TextBox();
			lblKorelaceZpravy = new System.Windows.Forms.Label();
			gbZpracovaniSouboru.SuspendLayout();
			SuspendLayout();
			// 
			// lblStavVyrizeniPozadavku
			// 
			lblStavVyrizeniPozadavku.AutoSize = true;
			lblStavVyrizeniPozadavku.Location = new System.Drawing.Point(10, 11);
			lblStavVyrizeniPozadavku.Name = "lblStavVyrizeniPozadavku";
			lblStavVyrizeniPozadavku.Size = new System.Drawing.Size(131, 13);
			lblStavVyrizeniPozadavku.TabIndex = 0;
			lblStavVyrizeniPozadavku.Text = "Stav vyřízení požadavku:";
			// 
			// txtStavVyrizeniPozadavku
			// 
			txtStavVyrizeniPozadavku.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			txtStavVyrizeniPozadavku.BackColor = System.Drawing.SystemColors.Window;
			txtStavVyrizeniPozadavku.Location = new System.Drawing.Point(147, 8);
			txtStavVyrizeniPozadavku.Name = "txtStavVyrizeniPozadavku";
			txtStavVyrizeniPozadavku.ReadOnly = true;
			txtStavVyrizeniPozadavku.Size = new System.Drawing.Size(204, 20);
			txtStavVyrizeniPozadavku.TabIndex = 1;
			// 
			// lblICZ
			// 
			lblICZ.AutoSize = true;
			lblICZ.Location = new System.Drawing.Point(7, 22);
			lblICZ.Name = "lblICZ";
			lblICZ.Size = new System.Drawing.Size(27, 13);
			lblICZ.TabIndex = 0;
			lblICZ.Text = "ICZ:";
			// 
			// txtICZ
			// 
			txtICZ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			txtICZ.BackColor = System.Drawing.SystemColors.Window;
			txtICZ.Location = new System.Drawing.Point(144, 19);
			txtICZ.Name = "txtICZ";
			txtICZ.ReadOnly = true;
			txtICZ.Size = new System.Drawing.Size(204, 20);
			txtICZ.TabIndex = 1;
			// 
			// lblDokument
			// 
			lblDokument.AutoSize = true;
			lblDokument.Location = new System.Drawing.Point(7, 128);
			lblDokument.Name = "lblDokument";
			lblDokument.Size = new System.Drawing.Size(45, 13);
			lblDokument.TabIndex = 9;
			lblDokument.Text = "Příloha:";
			// 
			// lnkDokument
			// 
			lnkDokument.AutoSize = true;
			lnkDokument.Location = new System.Drawing.Point(141, 128);
			lnkDokument.Name = "lnkDokument";
			lnkDokument.Size = new System.Drawing.Size(127, 13);
			lnkDokument.TabIndex = 10;
			lnkDokument.TabStop = true;
			lnkDokument.Text = "Klikněte zde pro otevření";
			lnkDokument.LinkClicked += new LinkLabelLinkClickedEventHandler(Dokument_LinkClicked);
			// 
			// txtZP
			// 
			txtZP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			txtZP.BackColor = System.Drawing.SystemColors.Window;
			txtZP.Location = new System.Drawing.Point(144, 45);
			txtZP.Name = "txtZP";
			txtZP.ReadOnly = true;
			txtZP.Size = new System.Drawing.Size(204, 20);
			txtZP.TabIndex = 3;
			// 
			// lblZP
			// 
			lblZP.AutoSize = true;
			lblZP.Location = new System.Drawing.Point(7, 48);
			lblZP.Name = "lblZP";
			lblZP.Size = new System.Drawing.Size(24, 13);
			lblZP.TabIndex = 2;
			lblZP.Text = "ZP:";
			// 
			// txtUP
			// 
			txtUP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			txtUP.BackColor = System.Drawing.SystemColors.Window;
			txtUP.Location = new System.Drawing.Point(144, 71);
			txtUP.Name = "txtUP";
			txtUP.ReadOnly = true;
			txtUP.Size = new System.Drawing.Size(204, 20);
			txtUP.TabIndex = 5;
			// 
			// lblUP
			// 
			lblUP.AutoSize = true;
			lblUP.Location = new System.Drawing.Point(7, 74);
			lblUP.Name = "lblUP";
			lblUP.Size = new System.Drawing.Size(25, 13);
			lblUP.TabIndex = 4;
			lblUP.Text = "UP:";
			// 
			// gbZpracovaniSouboru
			// 
			gbZpracovaniSouboru.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			gbZpracovaniSouboru.Controls.Add(txtTypZpracovani);
			gbZpracovaniSouboru.Controls.Add(lblTypZpracovani);
			gbZpracovaniSouboru.Controls.Add(txtICZ);
			gbZpracovaniSouboru.Controls.Add(lnkDokument);
			gbZpracovaniSouboru.Controls.Add(lblDokument);
			gbZpracovaniSouboru.Controls.Add(txtUP);
			gbZpracovaniSouboru.Controls.Add(lblUP);
			gbZpracovaniSouboru.Controls.Add(lblICZ);
			gbZpracovaniSouboru.Controls.Add(txtZP);
			gbZpracovaniSouboru.Controls.Add(lblZP);
			gbZpracovaniSouboru.Location = new System.Drawing.Point(3, 63);
			gbZpracovaniSouboru.Name = "gbZpracovaniSouboru";
			gbZpracovaniSouboru.Size = new System.Drawing.Size(354, 160);
			gbZpracovaniSouboru.TabIndex = 5;
			gbZpracovaniSouboru.TabStop = false;
			gbZpracovaniSouboru.Text = "Zpracování souboru";
			// 
			// txtTypZpracovani
			// 
			txtTypZpracovani.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			txtTypZpracovani.BackColor = System.Drawing.SystemColors.Window;
			txtTypZpracovani.Location = new System.Drawing.Point(144, 97);
			txtTypZpracovani.Name = "txtTypZpracovani";
			txtTypZpracovani.ReadOnly = true;
			txtTypZpracovani.Size = new System.Drawing.Size(204, 20);
			txtTypZpracovani.TabIndex = 7;
			// 
			// lblTypZpracovani
			// 
			lblTypZpracovani.AutoSize = true;
			lblTypZpracovani.Location = new System.Drawing.Point(7, 100);
			lblTypZpracovani.Name = "lblTypZpracovani";
			lblTypZpracovani.Size = new System.Drawing.Size(85, 13);
			lblTypZpracovani.TabIndex = 6;
			lblTypZpracovani.Text = "Typ zpracování:";
			// 
			// txtKorelaceZpravy
			// 
			txtKorelaceZpravy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			txtKorelaceZpravy.BackColor = System.Drawing.SystemColors.Window;
			txtKorelaceZpravy.Location = new System.Drawing.Point(147, 34);
			txtKorelaceZpravy.Name = "txtKorelaceZpravy";
			txtKorelaceZpravy.ReadOnly = true;
			txtKorelaceZpravy.Size = new System.Drawing.Size(204, 20);
			txtKorelaceZpravy.TabIndex = 4;
			// 
			// lblKorelaceZpravy
			// 
			lblKorelaceZpravy.AutoSize = true;
			lblKorelaceZpravy.Location = new System.Drawing.Point(10, 37);
			lblKorelaceZpravy.Name = "lblKorelaceZpravy";
			lblKorelaceZpravy.Size = new System.Drawing.Size(86, 13);
			lblKorelaceZpravy.TabIndex = 3;
			lblKorelaceZpravy.Text = "Korelace zprávy:";
			// 
			// ValidacniProtokolDavekZdravPeceB2BResponseViewer
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			AutoScroll = true;
			Controls.Add(txtKorelaceZpravy);
			Controls.Add(lblKorelaceZpravy);
			Controls.Add(gbZpracovaniSouboru);
			Controls.Add(txtStavVyrizeniPozadavku);
			Controls.Add(lblStavVyrizeniPozadavku);
			MinimumSize = new System.Drawing.Size(240, 230);
			Name = "ValidacniProtokolDavekZdravPeceB2BResponseViewer";
			Size = new System.Drawing.Size(360, 230);
			gbZpracovaniSouboru.ResumeLayout(false);
			gbZpracovaniSouboru.PerformLayout();
			ResumeLayout(false);
			PerformLayout();

		}

		/// <summary>
		/// These controls are created in InitializeComponent. The group box holds the processing
		/// fields and the link, so hiding the group box hides all of them.
		/// </summary>
		private System.Windows.Forms.Label lblStavVyrizeniPozadavku;
		private System.Windows.Forms.TextBox txtStavVyrizeniPozadavku;
		private System.Windows.Forms.Label lblICZ;
		private System.Windows.Forms.TextBox txtICZ;
		private System.Windows.Forms.Label lblDokument;
		private System.Windows.Forms.LinkLabel lnkDokument;
		private System.Windows.Forms.TextBox txtZP;
		private System.Windows.Forms.Label lblZP;
		private System.Windows.Forms.TextBox txtUP;
		private System.Windows.Forms.Label lblUP;
		private System.Windows.Forms.GroupBox gbZpracovaniSouboru;
		private System.Windows.Forms.TextBox txtTypZpracovani;
		private System.Windows.Forms.Label lblTypZpracovani;
		private System.Windows.Forms.TextBox txtKorelaceZpravy;
		private System.Windows.Forms.Label lblKorelaceZpravy;
		#endregion
	}
}
