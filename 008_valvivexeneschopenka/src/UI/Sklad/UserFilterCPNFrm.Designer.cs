using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace valvivex.eneschopenka.UI.Sklad {
    partial class UserFilterCPNFrm : valvivex.eneschopenka.Tools.UI.Common.GraphicBaseFrm {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent() {
            this.ctrUserFilterCPN = new CtrUserFilterCPN();
            this.SuspendLayout();
            // 
            // ctrUserFilterCPN
            // 
            this.ctrUserFilterCPN.BackColor = System.Drawing.Color.White;
            this.ctrUserFilterCPN.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrUserFilterCPN.Location = new System.Drawing.Point(0, 0);
            this.ctrUserFilterCPN.Name = "ctrUserFilterCPN";
            this.ctrUserFilterCPN.Size = new System.Drawing.Size(418, 147);
            this.ctrUserFilterCPN.TabIndex = 2;
            // 
            // UserFilterCPNFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(418, 147);
            this.Controls.Add(this.ctrUserFilterCPN);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.HelpButtonVisible = true;
            this.HelpTopic = "cgmesky_aktivace.htm";
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 240);
            this.Name = "UserFilterCPNFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PN - konfigurace";
            this.Controls.SetChildIndex(this.pnlContainer, 0);
            this.Controls.SetChildIndex(this.ctrUserFilterCPN, 0);
            this.ResumeLayout(false);
        }

        #endregion

        private CtrUserFilterCPN ctrUserFilterCPN;
    }
}
