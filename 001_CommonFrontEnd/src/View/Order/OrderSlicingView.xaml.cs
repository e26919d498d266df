using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Order;

namespace CommonFrontEnd.View.Order
{
	/// <summary>
	/// Interaction logic for OrderSlicingView.xaml
	/// </summary>
	public partial class OrderSlicingView : Window
	{
		/// <summary>
		/// This constructor initialize slice orderslicing window and call inializecomponent
		/// </summary>
		public OrderSlicingView()
		{
			InitializeComponent();
			DataContext = OrderSlicingViewModel.GetInstance;
			Owner = Application.Current.MainWindow;
			SourceInitialized += (x, y) => this.HideMinimizeAndMaximizeButtons();
		}

		/// <summary>
		/// This event override on closing event, so that instead of closing it will be hide
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			// Cancelling the close keeps this window alive for reuse; it is hidden below instead
			// of disposed, so later opens show the same instance.
			e.Cancel = true;

			CommonFunctions.SetWindowsLocation(this);

			if (this.Owner != null)
			{
				// The owner may have been disabled while this window was open, so it is re-enabled
				// before focus is handed back to it.
				Owner.IsEnabled = true;
				Owner.Focus();
				Owner.Activate();
			}

			CommonFunctions.RemoveFromWindowsDict(Name);
			CommonFunctions.SetWindowsLocation(this);
			Hide();

			// The slicing setting window is looked up among the open windows; it may not exist, so
			// every use after this is null-guarded.
			var slicingSettingView = Application.Current.Windows.OfType<OrderSlicingSettingView>().FirstOrDefault();
			// Close on the setting window takes its own closing path; the hide below still runs
			// here.
			slicingSettingView?.Close();
			CommonFunctions.SetWindowsLocation(slicingSettingView);
			CommonFunctions.RemoveFromWindowsDict(slicingSettingView?.Name);
			slicingSettingView?.Hide();
			MainWindowVM.FocusOnMainWindow();
		}

		/// <summary>
		/// on selecting window, register this window again in the windows dictionary
		/// </summary>
		/// <param name="sender">object that invoke the event</param>
		/// <param name="e">event handler like button or key press or endicate window close event</param>
		private void WindowOrderSlicingView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			// Removing before adding keeps one entry per name in the windows dictionary when the
			// window is clicked again.
			CommonFunctions.RemoveFromWindowsDict(Name);
			CommonFunctions.AddInWindowsDict(this);
		}
	}

	/// <summary>
	/// This class contain method for PendingOrder.cs
	/// </summary>
	public partial class PendingOrder : TitleBarHelperClass
	{
		/// <summary>
		/// 	 * This class is used to initialize PendingOrder and binding datacontext PendingOrderVM
		/// 	 * owner is main windows
		/// 	 * on closing event set isenable to true by setting owner as current application main window
		/// </summary>
		public PendingOrder()
		{
			InitializeComponent();
			// Unlike the slicing window's shared instance, each pending order window gets its own
			// view model.
			DataContext = new PendingOrderVM();
			Owner = Application.Current.MainWindow;
		}
		/// <summary>
		/// This event override on closing event, so that instead of closing it will be hide
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			e.Cancel = true;
			CommonFunctions.SetWindowsLocation(this);
			if (this.Owner != null)
			{
				Owner.IsEnabled = true;
				Owner.Focus();
				Owner.Activate();
			}
			Hide();
		}


	}

}
