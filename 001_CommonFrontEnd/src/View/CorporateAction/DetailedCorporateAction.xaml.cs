/*
 * Code-behind that gives each window its own DetailedCorporateActionVM, so nothing carries over
 * between instances; closing hides the window and restores its owner the same way the other
 * dialogs do.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using System.Windows;
using System.Windows.Input;

namespace CommonFrontEnd.View.CorporateAction
{
    /// <summary>
    /// Interaction logic for DetailedCorporateAction.xaml
    /// </summary>
    public partial class DetailedCorporateAction : TitleBarHelperClass
    {
        public DetailedCorporateAction()
        {
            InitializeComponent();
            DataContext = new DetailedCorporateActionVM();
        }
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            e.Cancel = true;
            CommonFrontEnd.Common.CommonFunctions.SetWindowsLocation(this);
            // The constructor sets no owner, so this branch depends on one being assigned
            // elsewhere before the window is shown.
            if (this.Owner != null) { this.Owner.IsEnabled = true; this.Owner.Focus(); this.Owner.Activate();
            }
            CommonFrontEnd.Common.CommonFunctions.RemoveFromWindowsDict(this.Name);
            this.Hide();
            ViewModel.MainWindowVM.FocusOnMainWindow();
        }

        private void COACTIONDETAILEDDLG_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Removing before adding means each click release re-registers the window under its
            // Name.
            CommonFrontEnd.Common.CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFrontEnd.Common.CommonFunctions.AddInWindowsDict(this);
        }
    }
}
