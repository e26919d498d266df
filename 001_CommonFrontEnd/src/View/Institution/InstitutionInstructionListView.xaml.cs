/*
 * Code-behind for a WPF window bound to InstitutionInstructionListViewModel.GetInstance, with the
 * same hide-instead-of-close pattern as the acknowledge window but without clearing any fields. On
 * close it re-enables and activates the owner and removes itself from the windows dictionary. A
 * left mouse-button release registers it in that dictionary again.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;

namespace CommonFrontEnd.View.Institution
{
    public partial class InstitutionInstructionListView
    {
        public InstitutionInstructionListView()
        {
            InitializeComponent();
            DataContext = InstitutionInstructionListViewModel.GetInstance;
            Owner = Application.Current.MainWindow;
            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling keeps the window object for reuse; it is hidden below instead.
            e.Cancel = true;
            this.SetWindowsLocation();

            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }

            CommonFunctions.RemoveFromWindowsDict(Name);
            Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
