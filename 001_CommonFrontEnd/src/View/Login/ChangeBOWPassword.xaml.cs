/*
 * Code-behind for a password-change window whose view model is created fresh for each instance. A
 * close request never destroys the window: it is cancelled and the window is dropped from the
 * shared windows dictionary, and outside a grace login it is also hidden for reuse. On a logged-in
 * INST terminal, closing may also signal the personal download step. Clicks re-register the window
 * in the dictionary, and the text box blocks copy and paste.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Login;
using CommonFrontEnd.ViewModel.PersonalDownload;

namespace CommonFrontEnd.View.Login
{
  /// <summary>
  /// Interaction logic for ChangeBOWPassword.xaml
  /// </summary>
  public partial class ChangePasswordBOW : Window
  {

    public ChangePasswordBOW()
    {
      InitializeComponent();
      this.DataContext = new ChangeBOWPasswordVM();
    }


    /// <summary>
    /// During a grace login the close is cancelled but the window is not hidden, so it stays on
    /// screen.
    /// </summary>
    protected override void OnClosing(CancelEventArgs e)
    {
      if (UtilityLoginDetails.GETInstance.IsGraceLoggedIn)
      {
        e.Cancel = true;
        CommonFunctions.RemoveFromWindowsDict(this.Name);
      }
      else
      {
        base.OnClosing(e);
        e.Cancel = true;
        CommonFunctions.RemoveFromWindowsDict(this.Name);
        this.Hide();
      }
      if (UtilityLoginDetails.GETInstance.IsInstTerminal && UtilityLoginDetails.GETInstance.IsLoggedIN && INSTAuthenticationProcessor.IsInstAuthResponse)
      {
        INSTAuthenticationProcessor.IsInstAuthResponse = true;
        PersonalDownloadVM.autoReset.Set();
      }
      MainWindowVM.FocusOnMainWindow();
    }

    private void ChangePasswordWindow_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      CommonFunctions.RemoveFromWindowsDict(this.Name);
      CommonFunctions.AddInWindowsDict(this);
    }

    /// <summary>
    /// Marking Copy or Paste handled in the preview phase stops the command before it reaches the
    /// text box.
    /// </summary>
    private void textBox_PreviewExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      if (e.Command == ApplicationCommands.Copy || e.Command == ApplicationCommands.Paste)
      {
        e.Handled = true;
      }
    }

    private void CommandBinding_CanExecutePaste(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = false;
      e.Handled = true;
    }
  }
}
