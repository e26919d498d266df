/*
 * Shows a dialog that creates its own new VarPercentageBroadcastVM for each window instance
 * instead of using a shared one, and sets no Owner. Closing is cancelled, the location is saved,
 * the window leaves the windows dictionary and is hidden, and focus returns to the main window.
 */
#region using directives

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;

#endregion

namespace CommonFrontEnd.View
{
    /// <summary>
	/// Interaction logic for VarPercentageBroadcast.xaml
	/// </summary>
    public partial class VarPercentageBroadcast
    {
        #region Constructor


        public VarPercentageBroadcast()
        {
            InitializeComponent();

            DataContext = new VarPercentageBroadcastVM();

            SourceInitialized += (x, y) => this.HideMinimizeAndMaximizeButtons();
        }

        #endregion

        #region Window Events

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // Cancelling keeps the instance, and with it its own view model, so the window can be
            // shown again later.
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);

            CommonFunctions.RemoveFromWindowsDict(Name);
            Hide();

            MainWindowVM.FocusOnMainWindow();
        }

        #endregion

        private void VARMARGINDLG_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
