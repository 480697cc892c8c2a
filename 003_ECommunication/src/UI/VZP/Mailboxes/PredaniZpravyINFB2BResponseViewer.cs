/*
 * Read-only WinForms control that displays one message-transfer response. Assigning Response
 * refills the text boxes from the response's fields, and a null response clears them. An optional
 * attached document is shown as a link. Clicking the link hands the document's name, MIME type and
 * bytes to ShellHelper, which opens it with the associated program. Any error while opening is
 * shown through ShowError rather than thrown to the caller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.UI.Common;
using ECommunication.VZP.XSD.PredaniZpravyINFB2B;

namespace ECommunication.UI.VZP.Mailboxes
{
	/// <summary>
	/// Zobrazuje odpověď na předání zprávy.
	/// </summary>
	internal class PredaniZpravyINFB2BResponseViewer : UserControl
	{
		#region Data

		/// <summary>
		/// Response message.
		/// </summary>
		private PredaniZpravyINFB2BOdpoved _response;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public PredaniZpravyINFB2BResponseViewer()
		{
			// InitializeComponent must run before any Response assignment, because RefreshControls
			// writes into the controls it creates.
			InitializeComponent();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Get or set the response to view.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PredaniZpravyINFB2BOdpoved Response
		{
			get { return _response; }
			set
			{
				_response = value;
				// Every assignment repaints the controls, including null or the same object again;
				// there is no change check.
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
				txtStavVyrizeniOdpovedi.Text = string.Empty;
				txtPlatnostOd.Text = string.Empty;
				txtPlatnostDo.Text = string.Empty;
				txtIdZpravy.Text = string.Empty;
				txtTextZpravy.Text = string.Empty;
				// Hiding the link keeps a document from an earlier response from staying
				// clickable.
				lnkDokument.Visible = false;
			}
			else
			{
				txtStavVyrizeniOdpovedi.Text = Response.stavVyrizeniOdpovedi.ToString();
				// A date is shown only when its Specified flag is set; otherwise the box is blank
				// rather than showing the field's default value.
				txtPlatnostOd.Text = Response.platnostOdSpecified
					? UIHelper.FormatDate(Response.platnostOd) : string.Empty;
				txtPlatnostDo.Text = Response.platnostDoSpecified
					? UIHelper.FormatDate(Response.platnostDo) : string.Empty;
				txtIdZpravy.Text = Response.idZpravy;
				txtTextZpravy.Text = Response.textZpravy;
				// The link appears only when a document exists. Tag holds the document, but the
				// click handler reads Response.dokument directly.
				if (Response.dokument != null)
				{
					lnkDokument.Text = Response.dokument.nazev;
					lnkDokument.Tag = Response.dokument;
					lnkDokument.Visible = true;
				}
				else
				{
					lnkDokument.Visible = false;
				}
			}
		}

		private void Dokument_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The wait cursor lasts while the document is written out and launched, and it is
			// reset after the try/catch on both the success and the error path.
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				dokumentTyp attachment = Response.dokument;
				// Path.GetFileName keeps only the last segment of nazev, so "dir\a.pdf" is passed
				// as "a.pdf".
				ShellHelper.OpenDocumentWithAssociatedProgram(
					Path.GetFileName(attachment.nazev), attachment.mime, attachment.obsah);
			}
			catch (Exception ex)
			{
				BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
			}
			Cursor.Current = Cursors.Default;
		}

		#endregion

		#region Designer Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			lblStavVyrizeniOdpovedi = new System.Windows.Forms.Label();
			txtStavVyrizeniOdpovedi = new System.Windows.Forms.TextBox();
			lblPlatnostOd = new System.Windows.Forms.Label();
			txtPlatnostOd = new System.Windows.Forms.TextBox();
			lblTextZpravy = new System.Windows.Forms.Label();
			txtTextZpravy = new System.Windows.Forms.TextBox();
			lblDokument = new System.Windows.Forms.Label();
			lnkDokument = new System.Windows.Forms.LinkLabel();
			txtPlatnostDo = new System.Windows.Forms.TextBox();
			lblPlatnostDo = new System.Windows.Forms.Label();
			txtIdZpravy = new System.Windows.Forms.TextBox();
			lblIdZpravy = new System.Windows.Forms.Label();
			SuspendLayout();
			// 
			// lblStavVyrizeniOdpovedi
			// 
			lblStavVyrizeniOdpovedi.AutoSize = true;
			lblStavVyrizeniOdpovedi.Location = new System.Drawing.Point(3, 11);
			lblStavVyrizeniOdpovedi.Name = "lblStavVyrizeniOdpovedi";
			lblStavVyrizeniOdpovedi.Size = new System.Drawing.Size(122, 13);
			lblStavVyrizeniOdpovedi.TabIndex = 0;
			lblStavVyrizeniOdpovedi.Text = "Stav vyřízení odpovědi:";
			// 
			// txtStavVyrizeniOdpovedi
			// 
			txtStavVyrizeniOdpovedi.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			txtStavVyrizeniOdpovedi.BackColor = System.Drawing.SystemColors.Window;
			txtStavVyrizeniOdpovedi.Location = new System.Drawing.Point(140, 8);
			txtStavVyrizeniOdpovedi.Name = "txtStavVyrizeniOdpovedi";
			txtStavVyrizeniOdpovedi.ReadOnly = true;
			txtStavVyrizeniOdpovedi.Size = new System.Drawing.Size(84, 20);
			txtStavVyrizeniOdpovedi.TabIndex = 1;
			// 
			// lblPlatnostOd
			// 
			lblPlatnostOd.AutoSize = true;
			lblPlatnostOd.Location = new System.Drawing.Point(3, 37);
			lblPlatnostOd.Name = "lblPlatnostOd";
			lblPlatnostOd.Size = new System.Drawing.Size(63, 13);
			lblPlatnostOd.TabIndex = 2;
			lblPlatnostOd.Text = "Platnost od:";
			// 
			// txtPlatnostOd
			// 
			txtPlatnostOd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			txtPlatnostOd.BackColor = System.Drawing.SystemColors.Window;
			txtPlatnostOd.Location = new System.Drawing.Point(140, 34);
			txtPlatnostOd.Name = "txtPlatnostOd";
			txtPlatnostOd.ReadOnly = true;
			txtPlatnostOd.Size = new System.Drawing.Size(84, 20);
			txtPlatnostOd.TabIndex = 3;
			// 
			// lblTextZpravy
			// 
			lblTextZpravy.AutoSize = true;
			lblTextZpravy.Location = new System.Drawing.Point(3, 119);
			lblTextZpravy.Name = "lblTextZpravy";
			lblTextZpravy.Size = new System.Drawing.Size(65, 13);
			lblTextZpravy.TabIndex = 8;
			lblTextZpravy.Text = "Text zprávy:";
			// 
			// txtTextZpravy
			// 
			txtTextZpravy.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			txtTextZpravy.BackColor = System.Drawing.SystemColors.Window;
			txtTextZpravy.Location = new System.Drawing.Point(140, 116);
			txtTextZpravy.Multiline = true;
			txtTextZpravy.Name = "txtTextZpravy";
			txtTextZpravy.ReadOnly = true;
			txtTextZpravy.Size = new System.Drawing.Size(84, 20);
			txtTextZpravy.TabIndex = 9;
			// 
			// lblDokument
			// 
			lblDokument.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			lblDokument.AutoSize = true;
			lblDokument.Location = new System.Drawing.Point(3, 148);
			lblDokument.Name = "lblDokument";
			lblDokument.Size = new System.Drawing.Size(59, 13);
			lblDokument.TabIndex = 10;
			lblDokument.Text = "Dokument:";
			// 
			// lnkDokument
			// 
			lnkDokument.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			lnkDokument.AutoSize = true;
			lnkDokument.Location = new System.Drawing.Point(137, 148);
			lnkDokument.Name = "lnkDokument";
			lnkDokument.Size = new System.Drawing.Size(63, 13);
			lnkDokument.TabIndex = 11;
			lnkDokument.TabStop = true;
			lnkDokument.Text = "Placeholder";
			lnkDokument.LinkClicked += new LinkLabelLinkClickedEventHandler(Dokument_LinkClicked);
			// 
			// txtPlatnostDo
			// 
			txtPlatnostDo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			txtPlatnostDo.BackColor = System.Drawing.SystemColors.Window;
			txtPlatnostDo.Location = new System.Drawing.Point(140, 60);
			txtPlatnostDo.Name = "txtPlatnostDo";
			txtPlatnostDo.ReadOnly = true;
			txtPlatnostDo.Size = new System.Drawing.Size(84, 20);
			txtPlatnostDo.TabIndex = 5;
			// 
			// lblPlatnostDo
			// 
			lblPlatnostDo.AutoSize = true;
			lblPlatnostDo.Location = new System.Drawing.Point(3, 63);
			lblPlatnostDo.Name = "lblPlatnostDo";
			lblPlatnostDo.Size = new System.Drawing.Size(63, 13);
			lblPlatnostDo.TabIndex = 4;
			lblPlatnostDo.Text = "Platnost do:";
			// 
			// txtIdZpravy
			// 
			txtIdZpravy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			txtIdZpravy.BackColor = System.Drawing.SystemColors.Window;
			txtIdZpravy.Location = new System.Drawing.Point(140, 86);
			txtIdZpravy.Name = "txtIdZpravy";
			txtIdZpravy.ReadOnly = true;
			txtIdZpravy.Size = new System.Drawing.Size(84, 20);
			txtIdZpravy.TabIndex = 7;
			// 
			// lblIdZpravy
			// 
			lblIdZpravy.AutoSize = true;
			lblIdZpravy.Location = new System.Drawing.Point(3, 89);
			lblIdZpravy.Name = "lblIdZpravy";
			lblIdZpravy.Size = new System.Drawing.Size(55, 13);
			lblIdZpravy.TabIndex = 6;
			lblIdZpravy.Text = "ID zprávy:";
			// 
			// PredaniZpravyINFB2BResponseViewer
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			AutoScroll = true;
			Controls.Add(txtIdZpravy);
			Controls.Add(lblIdZpravy);
			Controls.Add(txtPlatnostDo);
			Controls.Add(lblPlatnostDo);
			Controls.Add(lnkDokument);
			Controls.Add(lblDokument);
			Controls.Add(txtTextZpravy);
			Controls.Add(lblTextZpravy);
			Controls.Add(txtPlatnostOd);
			Controls.Add(lblPlatnostOd);
			Controls.Add(txtStavVyrizeniOdpovedi);
			Controls.Add(lblStavVyrizeniOdpovedi);
			MinimumSize = new System.Drawing.Size(240, 175);
			Name = "PredaniZpravyINFB2BResponseViewer";
			Size = new System.Drawing.Size(240, 175);
			ResumeLayout(false);
			PerformLayout();

		}

		/// <summary>
		/// These controls are created in InitializeComponent; the text boxes are read-only and are
		/// filled only by RefreshControls.
		/// </summary>
		private System.Windows.Forms.Label lblStavVyrizeniOdpovedi;
		private System.Windows.Forms.TextBox txtStavVyrizeniOdpovedi;
		private System.Windows.Forms.Label lblPlatnostOd;
		private System.Windows.Forms.TextBox txtPlatnostOd;
		private System.Windows.Forms.Label lblTextZpravy;
		private System.Windows.Forms.TextBox txtTextZpravy;
		private System.Windows.Forms.Label lblDokument;
		private System.Windows.Forms.LinkLabel lnkDokument;
		private System.Windows.Forms.TextBox txtPlatnostDo;
		private System.Windows.Forms.Label lblPlatnostDo;
		private System.Windows.Forms.TextBox txtIdZpravy;
		private System.Windows.Forms.Label lblIdZpravy;
		#endregion
	}
}
