using System.Windows;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.OptionChainWindow;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.View.Option_Chain
{
	/// <summary>
	/// Interaction logic for OptionChain.xaml
	/// </summary>
	public partial class OptionChain : Window
	{
		public OptionChain()
		{
			InitializeComponent();
			DataContext = new OptionChainVM();
		    // Needs the native handle, which exists only from SourceInitialized on.
		    SourceInitialized += (x, y) => this.HideMinimizeAndMaximizeButtons();
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
            
            base.OnClosing(e);
			e.Cancel = true;

			CommonFunctions.SetWindowsLocation(this);

			// Owner is not set in this constructor, so this runs only if the caller assigned one.
			if (Owner != null)              //on close refocus the main window so no parent frame are in focus
			{
				Owner.IsEnabled = true;
				Owner.Focus();
				Owner.Activate();
			}

			CommonFunctions.RemoveFromWindowsDict(Name);
			Hide();
            MainWindowVM.FocusOnMainWindow();
        }
	}
}
