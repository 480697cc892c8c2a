/*
 * Shows the result of a batch export: the code in txtZP, the target directory, up to three fixed
 * file-name labels and any extra names added at run time. Callers set the properties and call
 * AddAttachments before showing the form, because AfterLoad reads FileName3 once to decide whether
 * btPruvodka is shown. Both buttons work from the directory text and send any failure to the error
 * display.
 */
using VALVIVEX.Tools;
using VALVIVEX.Tools.Exceptions;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.UI.Common;
using ECommunication.Properties;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ECommunication.UI.BatchExport
{
	internal class BatchExportSumaryFrm : FormBase
	{
		private IContainer components;

		private RoundCornerPanel gb;

		private Button btOK;

		private Button btAdresar;

		private RoundCornerPanel pnlFilter;

		private Label txtZP;

		private Label label5;

		private Label txtFileName2;

		private Label txtFileName1;

		private Label labSubory;

		private Label txtAdresar;

		private Label label7;

		private Button btPruvodka;

		private Panel pnlFiles;

		private Label txtFileName3;

		private Panel pnlBottom;

		public string HICCode
		{
			get
			{
				return txtZP.Text;
			}
			set
			{
				txtZP.Text = value;
			}
		}

		public string DirectoryName
		{
			get
			{
				return txtAdresar.Text;
			}
			set
			{
				txtAdresar.Text = value;
			}
		}

		/// <summary>
		/// Each FileName setter hides its label when the value is null or empty, so an unused slot
		/// leaves no gap in the top-docked list.
		/// </summary>
		public string FileName1
		{
			get
			{
				return txtFileName1.Text;
			}
			set
			{
				txtFileName1.Text = value;
				txtFileName1.Visible = !string.IsNullOrEmpty(FileName1);
			}
		}

		public string FileName2
		{
			get
			{
				return txtFileName2.Text;
			}
			set
			{
				txtFileName2.Text = value;
				txtFileName2.Visible = !string.IsNullOrEmpty(FileName2);
			}
		}

		public string FileName3
		{
			get
			{
				return txtFileName3.Text;
			}
			set
			{
				txtFileName3.Text = value;
				txtFileName3.Visible = !string.IsNullOrEmpty(FileName3);
			}
		}

		public BatchExportSumaryFrm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// A null array adds nothing. Each name becomes a bold top-docked label whose TabIndex
		/// starts at 3, after the three fixed labels, so names [a, b] get indexes 3 and 4.
		/// </summary>
		public void AddAttachments(string[] attachmentNames)
		{
			int index;

			if (attachmentNames != null)
			{
				try
				{
					this.pnlFiles.SuspendLayout();
					index = 0;
					Array.ForEach(attachmentNames, (string X) =>
					{
						Label label = new Label();
						label.Dock = DockStyle.Top;
						label.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 238);
						label.Name = "labAttachment" + index.ToString();
						label.Size = new Size(320, 20);
						label.TabIndex = index + 3;
						label.Text = X;
						this.pnlFiles.Controls.Add(label);
						// Top-docked controls are laid out from the back of the z-order. Bringing
						// each new label to the front places it below the labels added earlier,
						// which keeps the array order.
						label.BringToFront();
						index++;
					});
				}
				finally
				{
					// Layout resumes in finally, so the panel is not left suspended if adding a
					// label throws.
					this.pnlFiles.ResumeLayout();
				}
			}
		}

		/// <summary>
		/// This runs after load, so FileName3 must already be set for the button to appear.
		/// </summary>
		protected override void AfterLoad()
		{
			btPruvodka.Visible = !string.IsNullOrEmpty(FileName3);
		}

		private void btAdresar_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				string path = txtAdresar.Text.Trim();

				// The UserException is caught below and shown through the shared error display
				// rather than escaping the click handler.
				if (!Directory.Exists(path))
				{
					throw new UserException(string.Format(Resources.DIRECTORY_NOT_FOUND_EXCEPTION_0, path));
				}

				// UseShellExecute with the explore verb opens the folder in the shell instead of
				// starting it as a program.
				Process.Start(new ProcessStartInfo()
				{
					FileName = txtAdresar.Text,
					UseShellExecute = true,
					Verb = "explore"
				});
			}
			catch (Exception ex)
			{
				BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
			}

			Cursor.Current = Cursors.Default;
		}

		private void btPruvodka_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				// When there is no third file name, the click does nothing.
				if (!string.IsNullOrEmpty(FileName3))
				{
					string path = txtAdresar.Text.Trim();

					if (!Directory.Exists(path))
					{
						throw new UserException(string.Format(Resources.DIRECTORY_NOT_FOUND_EXCEPTION_0, path));
					}

					// The file is looked up inside the trimmed directory and opened with whatever
					// program is associated with its type.
					ShellHelper.OpenDocumentWithAssociatedProgram(Path.Combine(path, FileName3));
				}
			}
			catch (Exception ex)
			{
				ShowError(ex);
			}

			Cursor.Current = Cursors.Default;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(BatchExportSumaryFrm));
			gb = new RoundCornerPanel();
			pnlBottom = new Panel();
			label5 = new Label();
			label7 = new Label();
			txtAdresar = new Label();
			txtZP = new Label();
			pnlFiles = new Panel();
			txtFileName3 = new Label();
			txtFileName2 = new Label();
			txtFileName1 = new Label();
			labSubory = new Label();
			pnlFilter = new RoundCornerPanel();
			btPruvodka = new Button();
			btAdresar = new Button();
			btOK = new Button();
			gb.SuspendLayout();
			pnlBottom.SuspendLayout();
			pnlFiles.SuspendLayout();
			pnlFilter.SuspendLayout();
			SuspendLayout();
			gb.BackColor = Color.FromArgb(237, 244, 255);
			gb.BorderColor = Color.FromArgb(141, 197, 230);
			gb.Controls.Add(pnlBottom);
			gb.Controls.Add(pnlFiles);
			gb.Controls.Add(labSubory);
			gb.Controls.Add(pnlFilter);
			gb.Dock = DockStyle.Fill;
			gb.Location = new Point(10, 10);
			gb.Name = "gb";
			gb.Size = new Size(482, 246);
			gb.TabIndex = 1;
			pnlBottom.Controls.Add(label5);
			pnlBottom.Controls.Add(label7);
			pnlBottom.Controls.Add(txtAdresar);
			pnlBottom.Controls.Add(txtZP);
			pnlBottom.Dock = DockStyle.Fill;
			pnlBottom.Location = new Point(0, 110);
			pnlBottom.Name = "pnlBottom";
			pnlBottom.Size = new Size(350, 136);
			pnlBottom.TabIndex = 2;
			label5.AutoSize = true;
			label5.Location = new Point(22, 1);
			label5.Name = "label5";
			label5.Size = new Size(125, 13);
			label5.TabIndex = 0;
			label5.Text = "pro zdravotní pojišťovnu:";
			label7.AutoSize = true;
			label7.Location = new Point(22, 46);
			label7.Name = "label7";
			label7.Size = new Size(127, 13);
			label7.TabIndex = 2;
			label7.Text = "byly uloženy do adresáře:";
			txtAdresar.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			txtAdresar.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 238);
			txtAdresar.Location = new Point(38, 65);
			txtAdresar.Name = "txtAdresar";
			txtAdresar.Size = new Size(306, 64);
			txtAdresar.TabIndex = 3;
			txtAdresar.Text = "adresar";
			txtZP.AutoSize = true;
			txtZP.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 238);
			txtZP.Location = new Point(38, 25);
			txtZP.Name = "txtZP";
			txtZP.Size = new Size(41, 13);
			txtZP.TabIndex = 1;
			txtZP.Text = "kodzp";
			pnlFiles.AutoSize = true;
			pnlFiles.Controls.Add(txtFileName3);
			pnlFiles.Controls.Add(txtFileName2);
			pnlFiles.Controls.Add(txtFileName1);
			pnlFiles.Dock = DockStyle.Top;
			pnlFiles.Location = new Point(0, 35);
			pnlFiles.Name = "pnlFiles";
			pnlFiles.Padding = new Padding(30, 10, 0, 5);
			pnlFiles.Size = new Size(350, 75);
			pnlFiles.TabIndex = 1;
			txtFileName3.Dock = DockStyle.Top;
			txtFileName3.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 238);
			txtFileName3.Location = new Point(30, 50);
			txtFileName3.Name = "txtFileName3";
			txtFileName3.Size = new Size(320, 20);
			txtFileName3.TabIndex = 2;
			txtFileName3.Text = "PRUVODKA";
			txtFileName2.Dock = DockStyle.Top;
			txtFileName2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 238);
			txtFileName2.Location = new Point(30, 30);
			txtFileName2.Name = "txtFileName2";
			txtFileName2.Size = new Size(320, 20);
			txtFileName2.TabIndex = 1;
			txtFileName2.Text = "FDAVKA";
			txtFileName1.Dock = DockStyle.Top;
			txtFileName1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 238);
			txtFileName1.Location = new Point(30, 10);
			txtFileName1.Name = "txtFileName1";
			txtFileName1.Size = new Size(320, 20);
			txtFileName1.TabIndex = 0;
			txtFileName1.Text = "KDAVKA";
			labSubory.Dock = DockStyle.Top;
			labSubory.Location = new Point(0, 0);
			labSubory.Name = "labSubory";
			labSubory.Padding = new Padding(20, 0, 0, 0);
			labSubory.Size = new Size(350, 35);
			labSubory.TabIndex = 0;
			labSubory.Text = "Soubory:";
			labSubory.TextAlign = ContentAlignment.BottomLeft;
			pnlFilter.BackColor = Color.FromArgb(141, 197, 230);
			pnlFilter.Controls.Add(btPruvodka);
			pnlFilter.Controls.Add(btAdresar);
			pnlFilter.Controls.Add(btOK);
			pnlFilter.Dock = DockStyle.Right;
			pnlFilter.Font = new Font("Microsoft Sans Serif", 8f);
			pnlFilter.Location = new Point(350, 0);
			pnlFilter.Name = "pnlFilter";
			pnlFilter.Size = new Size(132, 246);
			pnlFilter.TabIndex = 7;
			btPruvodka.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btPruvodka.Location = new Point(12, 141);
			btPruvodka.Name = "btPruvodka";
			btPruvodka.Size = new Size(106, 27);
			btPruvodka.TabIndex = 2;
			btPruvodka.Text = "Zobrazit &průvodku";
			btPruvodka.UseVisualStyleBackColor = true;
			btPruvodka.Click += new EventHandler(btPruvodka_Click);
			btAdresar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btAdresar.Location = new Point(12, 174);
			btAdresar.Name = "btAdresar";
			btAdresar.Size = new Size(106, 27);
			btAdresar.TabIndex = 1;
			btAdresar.Text = "Přejít do &adresáře";
			btAdresar.UseVisualStyleBackColor = true;
			btAdresar.Click += new EventHandler(btAdresar_Click);
			btOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btOK.DialogResult = DialogResult.OK;
			btOK.Location = new Point(12, 207);
			btOK.Name = "btOK";
			btOK.Size = new Size(106, 27);
			btOK.TabIndex = 0;
			btOK.Text = "K&onec";
			btOK.UseVisualStyleBackColor = true;
			base.AcceptButton = btOK;
			base.AutoScaleDimensions = new SizeF(96f, 96f);
			base.AutoScaleMode = AutoScaleMode.Dpi;
			BackColor = Color.White;
			base.CancelButton = btOK;
			base.ClientSize = new Size(502, 266);
			base.Controls.Add(gb);
			base.Icon = UIHelper.GetDefaultIcon();
			MinimumSize = new Size(518, 302);
			base.Name = "BatchExportSumaryFrm";
			base.Padding = new Padding(10);
			base.StartPosition = FormStartPosition.CenterParent;
			Text = "eDávky - výsledek exportu souborů pro ZP";
			gb.ResumeLayout(false);
			gb.PerformLayout();
			pnlBottom.ResumeLayout(false);
			pnlBottom.PerformLayout();
			pnlFiles.ResumeLayout(false);
			pnlFilter.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
