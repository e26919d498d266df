/*
 * Drives a settings window bound to a new CustomNetPositionSaveVM, shown without minimize or
 * maximize buttons. A close request is cancelled and turned into a hide that first records the
 * window location, hands focus back to any owner, drops the window from the windows dictionary and
 * then focuses the main window.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Profiling;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static CommonFrontEnd.Common.CommonFunctions;

namespace CommonFrontEnd.View.Profiling
{
    /// <summary>
    /// Interaction logic for CustomNetPositionSave.xaml
    /// </summary>
    public partial class CustomNetPositionSave : Window
    {
        public CustomNetPositionSave()
        {
            InitializeComponent();
            this.DataContext = new CustomNetPositionSaveVM();
            this.SourceInitialized += (x,y)=> {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        private void CUSTNETPOSSAVE_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }

        private void CustomNetPos_Loaded(object sender, RoutedEventArgs e)
        {
            ChDefaultProfile.Focus();
            // Focusing ChDefaultProfile and then moving Next puts the initial focus on the control
            // after it in tab order.
            ChDefaultProfile.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Without this cancel the window would be destroyed and could not be shown again.
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            if (this.Owner != null)
            {
                this.Owner.IsEnabled = true;
                this.Owner.Focus();
                this.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            this.Hide();
            CommonFrontEnd.ViewModel.MainWindowVM.FocusOnMainWindow();
        }
    }
}
