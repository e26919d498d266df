/*
 * Code-behind for the slicing settings window, bound to the settings view model's GetInstance
 * value and owned by the main window. Closing is turned into hiding in the same steps as the
 * time-based execution window, and a left mouse-up re-registers it in the windows dictionary.
 */
using System.Windows;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Order;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.View.Order
{
    /// <summary>
    /// Interaction logic for OrderSlicingSettingView.xaml
    /// </summary>
    public partial class OrderSlicingSettingView
    {
        #region Constructor
        public OrderSlicingSettingView()
        {
            InitializeComponent();
            this.DataContext = OrderSlicingSettingViewModel.GetInstance;
            Owner = Application.Current.MainWindow;
        }
        #endregion

        #region Overridden Events
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            // Without this cancel the window would be destroyed rather than just hidden.
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);

            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }

            CommonFunctions.RemoveFromWindowsDict(this.Name);
            this.Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        /// <summary>
        /// Remove then add, keyed on Name, re-registers this window on each left mouse-up.
        /// </summary>
        private void Window_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }
        #endregion
    }
}
