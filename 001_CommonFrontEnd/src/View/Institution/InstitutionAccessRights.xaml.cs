/*
 * Code-behind for an access-rights window that is owned by the main window and bound to the
 * instance from InstitutionAccessRightsViewModel.GetInstance. Unlike the other windows here, its
 * close is not cancelled. The window is therefore really closed, and a new instance is needed to
 * show it again.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using System.ComponentModel;
using System.Windows;

namespace CommonFrontEnd.View.Institution
{
    /// <summary>
    /// Interaction logic for InstitutionAccessRights.xaml
    /// </summary>
    public partial class InstitutionAccessRights : Window
    {
        public InstitutionAccessRights()
        {
            InitializeComponent();
            this.DataContext = InstitutionAccessRightsViewModel.GetInstance;
            this.Owner = Application.Current.MainWindow;
            this.SourceInitialized += (x, y) =>
            {
                WindowExtensions.HideMinimizeAndMaximizeButtons(this);
            };
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            CommonFunctions.SetWindowsLocation(this);
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            MainWindowVM.FocusOnMainWindow();
        }
    }
}
