/*
 * Code-behind for a window bound to the shared CorporateActionVM instance; closing hides it
 * instead of destroying it, saves its location, returns focus to any owner and calls
 * RemoveFromWindowsDict. A left-button release removes and re-adds the window through the same
 * helpers.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;

namespace CommonFrontEnd.View.CorporateAction
{
    /// <summary>
    /// Interaction logic for CorporateAction.xaml
    /// </summary>
    public partial class CorporateAction : TitleBarHelperClass
    {
        public CorporateAction()
        {
            InitializeComponent();
            DataContext = CorporateActionVM.GetInstance;

            // Deferred to SourceInitialized because the native window handle does not exist until
            // then.
            SourceInitialized += (x,y)=> 
            {
                WindowExtensions.HideMinimizeAndMaximizeButtons(this);
            };
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling keeps this instance alive so it can be shown again with the same view
            // model.
            e.Cancel = true;
            CommonFrontEnd.Common.CommonFunctions.SetWindowsLocation(this);
            if (this.Owner != null) { this.Owner.IsEnabled = true; this.Owner.Focus(); this.Owner.Activate();
            } 
            CommonFrontEnd.Common.CommonFunctions.RemoveFromWindowsDict(this.Name);
            this.Hide();
            ViewModel.MainWindowVM.FocusOnMainWindow();
        }
        private void CORPORATEACTIONDLG_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFrontEnd.Common.CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFrontEnd.Common.CommonFunctions.AddInWindowsDict(this);
        }
        
    }
}
