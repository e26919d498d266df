/*
 * Shows a scrip-wise net-position grid, dgScripwiseDetails, bound to a new
 * NetPositionScripWiseDetailsVM for each window. The constructor chooses which client columns are
 * visible from the logged-in role. Closing never destroys the window: OnClosing cancels the close,
 * returns focus to the owner and main window, and hides the instance so it can be shown again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using CommonFrontEnd.ViewModel.Trade;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using System.Windows.Media.Effects;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

namespace CommonFrontEnd.View.Trade
{
    /// <summary>
    /// Interaction logic for NetPositionScripWiseDetails.xaml
    /// </summary>
    public partial class NetPositionScripWiseDetails : TitleBarHelperClass
    {
        public NetPositionScripWiseDetails()
        {
            InitializeComponent();
            DataContext = new NetPositionScripWiseDetailsVM();
            Owner = App.Current.MainWindow;
            // Deferred to SourceInitialized because the native window handle does not exist yet
            // while the constructor runs.
            this.SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
            
            // Role is lower-cased before comparing, so "Admin" and "ADMIN" both match. A null or
            // empty role, or any role other than admin, trader or instdealer, leaves every column
            // as the XAML declares it.
            if (!string.IsNullOrEmpty(UtilityLoginDetails.GETInstance.Role))
            {
                if (UtilityLoginDetails.GETInstance.Role.ToLower() == "admin")
                {
                    // Admins see Client ID and lose Client, CltType and Short Client. Columns are
                    // matched by header text, so renaming a header in the XAML takes that column
                    // out of this switch.
                    foreach (var data in dgScripwiseDetails.Columns)
                    { 
                        if(data.Header.ToString() == "Client ID")
                        {
                            data.Visibility = System.Windows.Visibility.Visible;
                        }
                        else if (data.Header.ToString() == "Client")
                        {
                            data.Visibility = System.Windows.Visibility.Collapsed;
                        }
                        else if (data.Header.ToString() == "CltType")
                        {                            
                            data.Visibility = System.Windows.Visibility.Collapsed;                            
                        }
                        else if (data.Header.ToString() == "Short Client")
                        {
                            data.Visibility = System.Windows.Visibility.Collapsed;
                        }
                    }
                }
                else if (UtilityLoginDetails.GETInstance.Role.ToLower() == "trader" || UtilityLoginDetails.GETInstance.Role.ToLower() == "instdealer")
                {
                    // Trader and instdealer get the reverse set: Client ID is collapsed, and
                    // Client, CltType and Short Client are shown.
                    foreach (var data in dgScripwiseDetails.Columns)
                    {
                        if (data.Header.ToString() == "Client ID")
                        {
                            data.Visibility = System.Windows.Visibility.Collapsed;
                        }
                        else if (data.Header.ToString() == "Client")
                        {
                            data.Visibility = System.Windows.Visibility.Visible;
                        }
                        else if (data.Header.ToString() == "CltType")
                        {
                            data.Visibility = System.Windows.Visibility.Visible;
                        }
                        else if (data.Header.ToString() == "Short Client")
                        {
                            data.Visibility = System.Windows.Visibility.Visible;
                        }
                    }
                }
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling after base.OnClosing keeps the window alive. The Hide below stands in for
            // closing, so the same instance and its view model can be shown again.
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            // Owner is re-enabled and activated so input returns to it once this window hides.
            if (Owner != null)
            {               
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }   
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            Hide();
            ViewModel.MainWindowVM.FocusOnMainWindow(); 
        }

        private void NETPOSSCRIPCLIENTDLG_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Drops the entry under this window's Name and adds this instance back, so each
            // left-button release re-registers it.
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
