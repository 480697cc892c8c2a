/*
 * Code-behind for a window that shows patient differences between two sides and syncs them.
 * Setting the DataContext passes the window's dispatcher to the model through Init, and every size
 * change re-centres the window in the screen's work area. The select-all buttons call the model's
 * SelectAll with false or true. A sync button's Tag string goes to the model's Sync, and the
 * window closes when that call returns true.
 */
using valvivex.lib;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace valvivex.eneschopenka.etransaction.gui
{
	/// <summary>
	/// Interaction logic for SyncDiffPatientWindow.xaml
	/// </summary>
	public partial class SyncDiffPatientWindow
	{
		#region Constructors

		public SyncDiffPatientWindow()
		{
			this.InitializeComponent();

			this.DataContextChanged += delegate(object s, DependencyPropertyChangedEventArgs e)
			{
				this.Dispatcher.BeginInvoke(DispatcherPriority.DataBind, new Action(delegate() { ((IModel)this.DataContext).Init(this.Dispatcher); }));
			};

			this.SizeChanged += delegate(object s, SizeChangedEventArgs e)
			{
				// Re-centres on every resize, so content that grows after binding does not push
				// the window off-centre.
				this.CenterOnScreen();
			};
		}

		#endregion

		#region Event handlers

		private void Cancel_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		private void CenterOnScreen()
		{
			Rect workArea = SystemParameters.WorkArea;
			// Centres within the work area, so the taskbar is excluded; for example, a width of
			// 1920 and an ActualWidth of 800 give Left = 560. A window wider than the work area is
			// pinned to the left edge by Max(0, …).
			this.Left = workArea.Left + Math.Max(0, (workArea.Width - this.ActualWidth) / 2);
			this.Top = workArea.Top + Math.Max(0, (workArea.Height - this.ActualHeight) / 2);
		}

		private void SelectAllAis_Click(object sender, RoutedEventArgs e)
		{
			this.Model?.SelectAll(false);
		}

		private void SelectAllCloud_Click(object sender, RoutedEventArgs e)
		{
			this.Model?.SelectAll(true);
		}

		private void Sync_Click(object sender, RoutedEventArgs e)
		{
			var model = this.Model;
			// The sync kind comes from the clicked element's Tag; a button without a string Tag
			// does nothing.
			var text = (sender as FrameworkElement)?.Tag as string;

			if (model != null && text != null)
			{
				Mouse.OverrideCursor = Cursors.Wait;
				bool close;
				try
				{
					close = model.Sync(text);
				}
				finally
				{
					// Restores the cursor even if Sync throws; in that case the exception
					// propagates and the window stays open.
					Mouse.OverrideCursor = null;
				}
				
				if (close)
				{
					this.Close();
				}
			}
		}
		#endregion

		#region Properties

		private SyncDiffPatientWindowModel Model
		{
			get { return this.DataContext as SyncDiffPatientWindowModel; }
		}
		#endregion
	}
}
