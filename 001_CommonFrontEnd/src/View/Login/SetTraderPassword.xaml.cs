/*
 * Code-behind for the trader password-change window, each instance getting its own
 * ChangePasswordVM. A close request is always cancelled and the window unregistered; outside a
 * grace login it is also hidden, while during one it stays visible. Afterwards, on a logged-in
 * INST terminal with IsInstAuthResponse set, PersonalDownloadVM.autoReset is signalled, and focus
 * returns to the main window.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Login;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CommonFrontEnd.View.Login
{
  /// <summary>
  /// Interaction logic for ChangePassword.xaml
  /// </summary>
  public partial class ChangePassword : Window
  {
    public ChangePassword()
    {
      InitializeComponent();
      this.DataContext = new ChangePasswordVM();
    }


    protected override void OnClosing(CancelEventArgs e)
    {
      if (Global.UtilityLoginDetails.GETInstance.IsGraceLoggedIn)
      {
        e.Cancel = true;
        CommonFunctions.RemoveFromWindowsDict(this.Name);
      }
      else
      {
        base.OnClosing(e);
        e.Cancel = true;
        CommonFunctions.RemoveFromWindowsDict(this.Name);
        Hide();

      }
      if (UtilityLoginDetails.GETInstance.IsInstTerminal && UtilityLoginDetails.GETInstance.IsLoggedIN && CommonFrontEnd.Processor.INST.INSTAuthenticationProcessor.IsInstAuthResponse)
      {
        CommonFrontEnd.Processor.INST.INSTAuthenticationProcessor.IsInstAuthResponse = true;
        CommonFrontEnd.ViewModel.PersonalDownload.PersonalDownloadVM.autoReset.Set();
      }
      MainWindowVM.FocusOnMainWindow();
    }

    /// <summary>
    /// Each left click removes and re-adds this window in the shared windows dictionary, with
    /// removal keyed by this.Name.
    /// </summary>
    private void ChangePasswordWindow_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      CommonFunctions.RemoveFromWindowsDict(this.Name);
      CommonFunctions.AddInWindowsDict(this);
    }

    private void textBox_PreviewExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      if (e.Command == ApplicationCommands.Copy || e.Command == ApplicationCommands.Paste)
      {
        e.Handled = true;
      }
    }

    /// <summary>
    /// Reporting paste as unavailable disables it for the bound element, rather than only
    /// swallowing it when it executes.
    /// </summary>
    private void CommandBinding_CanExecutePaste(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = false;
      e.Handled = true;
    }

  }
}
