using System.Windows.Forms;

namespace ECommunication.UI
{
	/// <summary>
	/// Seznam varovani k certifikatu, jedno varovani na radek (<see cref="CertificateWarningCtr"/>).
	/// </summary>
	public class CertificateWarningsCtr : UserControl
	{
		public CertificateWarningsCtr()
		{
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			BackColor = System.Drawing.Color.Transparent;
		}

		/// <summary>
		/// Nahradi zobrazena varovani predanymi.
		/// </summary>
		public void AddWarnings(CertificateWarning[] warnings)
		{
			SuspendLayout();
			try
			{
				Controls.Clear();
				foreach (CertificateWarning warning in warnings)
				{
					var ctr = new CertificateWarningCtr { Dock = DockStyle.Top };
					ctr.SetWarning(warning);
					Controls.Add(ctr);
					// horni dokovani radi pozpatku; dopredu = pod predchozi
					ctr.BringToFront();
				}
			}
			finally { ResumeLayout(true); }
		}
	}
}
