/*
 * Hosts a new BowClientMasterVM in a dialog owned by the main window, with minimize and maximize
 * buttons hidden. Closing is cancelled and the window is hidden instead, after saving its
 * position, re-enabling and activating its owner and dropping its windows-dictionary entry. A left
 * click re-registers it.
 */
using System.ComponentModel;
using System.Windows;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Profiling;

using CommonFrontEnd.Common;
using System.Windows.Input;

namespace CommonFrontEnd.View.Profiling
{
    /// <summary>
    /// Interaction logic for BowClientMaster.xaml
    /// </summary>
    public partial class BowClientMaster : TitleBarHelperClass
    {
        public BowClientMaster()
        {
            InitializeComponent();
            DataContext = new BowClientMasterVM();
            Owner = this.Owner = Application.Current.MainWindow;
            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling keeps this instance alive for reuse; Hide() below takes the place of
            // closing.
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            if (this.Owner != null)
            {
                this.Owner.IsEnabled = true;
                this.Owner.Focus();
                this.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        private void BowClientMaster_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Removes the entry under Name, then adds this window again.
            CommonFunctions.RemoveFromWindowsDict(Name);
            CommonFunctions.AddInWindowsDict(this);
        }

    }
}
