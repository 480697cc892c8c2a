/*
 * Code-behind for a WPF view; its constructor only loads the view's XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace valvivex.eneschopenka.UI.NeschopenkaDetail
{
	public partial class Ctr2DilView
	{
		public Ctr2DilView()
		{
			this.InitializeComponent();
		}
	}
}
