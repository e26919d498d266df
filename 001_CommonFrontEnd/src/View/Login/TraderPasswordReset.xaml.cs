/*
 * Code-behind for the trader password reset window, which is hidden rather than closed so it can
 * be shown again.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Login;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CommonFrontEnd.View.Login
{
  /// <summary>
  /// Interaction logic for TraderPasswordReset.xaml
  /// </summary>
  public partial class TraderPasswordReset : Window
  {
    public TraderPasswordReset()
    {
      InitializeComponent();
      this.DataContext = new TraderPasswordResetVM();
    }

    protected override void OnClosing(CancelEventArgs e)
    {
      base.OnClosing(e);
      e.Cancel = true;
      CommonFunctions.SetWindowsLocation(this);
      // SetWindowsLocation receives the window first, while it is still shown. The owner, if any,
      // is then re-enabled, focused and activated so input returns to it.
      if (this.Owner != null) { this.Owner.IsEnabled = true; this.Owner.Focus(); this.Owner.Activate(); }

      CommonFunctions.RemoveFromWindowsDict(this.Name);
      Hide();
      MainWindowVM.FocusOnMainWindow();
    }

    private void TraderPasswordResetWindow_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      CommonFunctions.RemoveFromWindowsDict(this.Name);
      CommonFunctions.AddInWindowsDict(this);
    }
  }
}
