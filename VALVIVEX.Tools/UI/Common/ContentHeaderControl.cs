/*
 * Shows a wizard-page header as two stacked text lines: the insurance company code and name on
 * top, and the care provider code with the user below. Each of the four properties stores its
 * value and rebuilds both lines at once, so they can be set in any order. The attributes hide them
 * from the designer's property grid and from designer-generated code, so they are set only at run
 * time.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VALVIVEX.Tools.UI.Common
{
	/// <summary>
	/// Zahlavi stranky pruvodce: pojistovna (kod a nazev), poskytovatel pece a uzivatel.
	/// </summary>
	public class ContentHeaderControl : UserControl
	{
		private readonly Label labInsurance = new Label { Dock = DockStyle.Top, AutoSize = true, Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold) };
		private readonly Label labProvider = new Label { Dock = DockStyle.Top, AutoSize = true };
		private string _hicCode, _hicName, _hcpCode, _user;

		public ContentHeaderControl()
		{
			// Top-docked controls stack in reverse order of adding, so adding the provider label
			// first puts the insurance label, added last, above it.
			Controls.Add(labProvider);
			Controls.Add(labInsurance);
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string HealthInsuranceCompanyCode
		{
			get { return _hicCode; }
			set { _hicCode = value; UpdateTexts(); }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string HealthInsuranceCompanyName
		{
			get { return _hicName; }
			set { _hicName = value; UpdateTexts(); }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string HealthCareProviderCode
		{
			get { return _hcpCode; }
			set { _hcpCode = value; UpdateTexts(); }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string User
		{
			get { return _user; }
			set { _user = value; UpdateTexts(); }
		}

		private void UpdateTexts()
		{
			// The name is appended only when present: code "111" with name "ABC" gives "111 ABC";
			// with a null or empty name the text is just "111".
			labInsurance.Text = string.IsNullOrEmpty(_hicName) ? _hicCode : _hicCode + " " + _hicName;
			// The user follows the provider code after a comma: "P1" and "jan" give "P1, jan";
			// without a user only "P1" is shown.
			labProvider.Text = string.IsNullOrEmpty(_user) ? _hcpCode : _hcpCode + ", " + _user;
		}
	}
}
