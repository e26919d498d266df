/*
 * Code-behind for an hourly statistics window bound to the shared HourlyStatisticsVM. Its close
 * request is cancelled and the window hidden, so the instance survives for reuse, after the owner
 * is re-enabled and focus returns to the main window.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using System.ComponentModel;

namespace CommonFrontEnd.View
{
    /// <summary>
    /// Interaction logic for HourlyStatistics.xaml
    /// </summary>
    public partial class HourlyStatistics : TitleBarHelperClass
    {
        public HourlyStatistics()
        {
            InitializeComponent();
            DataContext = HourlyStatisticsVM.GetInstance;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(Name);
            Hide();
            ViewModel.MainWindowVM.FocusOnMainWindow();
        }
    }

}
