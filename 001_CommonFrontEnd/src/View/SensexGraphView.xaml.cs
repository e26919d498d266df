/*
 * Shows the Sensex graph dialog bound to the single shared SensexGraphViewModel instance and owned
 * by the main window. As in the other dialogs, closing is cancelled and the window is hidden
 * instead. Before it is hidden, its location is saved, the owner is re-enabled and it leaves the
 * windows dictionary. Grabbing the scroll viewer switches the shared view model to manual
 * scrolling.
 */
#region using directives

using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;

#endregion

namespace CommonFrontEnd.View
{
    /// <summary>
    /// Interaction logic for SensexGraphView.xaml
    /// </summary>
    public partial class SensexGraphView
    {
        #region Constructor
        public SensexGraphView()
        {
            InitializeComponent();

            DataContext = SensexGraphViewModel.GetInstance;

            Owner = Application.Current.MainWindow;

            SourceInitialized += (x, y) => this.HideMinimizeAndMaximizeButtons();
        }
        #endregion

        protected override void OnClosing(CancelEventArgs eventArgs)
        {
            base.OnClosing(eventArgs);
            // The close is cancelled so the instance survives and its shared view model keeps its
            // state.
            eventArgs.Cancel = true;

            CommonFunctions.SetWindowsLocation(this);

            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }

            CommonFunctions.RemoveFromWindowsDict(Name);

            Hide();
            CommonFunctions.SetWindowsLocation(this);
            // Repeats the save, remove and hide steps for the first SensexGraphView found among
            // the application's windows, which may be this one. The null-conditional calls skip
            // the remove and hide when none is found.
            var popUp = Application.Current.Windows.OfType<SensexGraphView>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(popUp);
            CommonFunctions.RemoveFromWindowsDict(popUp?.Name);
            popUp?.Hide();

            MainWindowVM.FocusOnMainWindow();
        }

        private void ScrollViewerSensexGraph_GotMouseCapture(object sender, MouseEventArgs eventArgs)
        {
            // After the user captures the scroll viewer with the mouse, IsManualScroll stays true
            // on the shared view model. The check only skips the assignment when it is already
            // set.
            if (!SensexGraphViewModel.GetInstance.IsManualScroll)
                SensexGraphViewModel.GetInstance.IsManualScroll = true;
        }

        private void SensexGraph_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
