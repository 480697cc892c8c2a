using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using valvivex.eneschopenka.Tools.UI.Common;


using valvivex.eneschopenka.Persistor;
using valvivex.eneschopenka.UI.Sklad;
using valvivex.eneschopenka.UI.Fronta;
using valvivex.eneschopenka.UI.GridSupport;
using valvivex.eneschopenka.UI.DataModel;
using valvivex.eneschopenka.UI.ConfigurationUser;

namespace valvivex.eneschopenka.UI.MainFrm
{
    /// <summary>
    /// MainFrm
    /// </summary>
    public partial class MainFrm : GraphicBaseFrm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        internal CtrFronta ctrFronta;
        internal CtrSklad ctrStore;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ctrFronta = new valvivex.eneschopenka.UI.Fronta.CtrFronta();
            this.ctrStore = new valvivex.eneschopenka.UI.Sklad.CtrSklad();
            this.SuspendLayout();
            // 
            // pnlContainer
            // 
            this.pnlContainer.Location = new System.Drawing.Point(449, 12);
            this.pnlContainer.Size = new System.Drawing.Size(94, 10);
            // 
            // ctrFronta
            // 
            this.ctrFronta.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrFronta.Location = new System.Drawing.Point(0, 0);
            this.ctrFronta.Name = "ctrFronta";
            this.ctrFronta.Size = new System.Drawing.Size(956, 602); 
            this.ctrFronta.TabIndex = 1;
            this.ctrFronta.Visible = false;
            // 
            // ctrStore
            // 
            this.ctrStore.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrStore.Location = new System.Drawing.Point(0, 0);
            this.ctrStore.Name = "ctrStore";
            this.ctrStore.Size = new System.Drawing.Size(956, 602); 
            this.ctrStore.TabIndex = 2;
            this.ctrStore.Visible = false;
            // 
            // MainFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(956, 602); 
            this.Controls.Add(this.ctrStore);
            this.Controls.Add(this.ctrFronta);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.HelpButtonVisible = true;
            this.HelpUrl = "";
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 400);
            this.Name = "MainFrm";
            this.SettingsButtonVisible = true;
            this.Text = "eNeschopenka";
            this.SettingsClick += new System.ComponentModel.HandledEventHandler(this.MainFrm_SettingsClick);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFrm_FormClosing);
            this.Controls.SetChildIndex(this.pnlContainer, 0);
            this.Controls.SetChildIndex(this.ctrFronta, 0);
            this.Controls.SetChildIndex(this.ctrStore, 0);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
