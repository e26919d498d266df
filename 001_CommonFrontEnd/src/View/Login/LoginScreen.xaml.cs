/*
 * Code-behind for the login window, bound to the shared LoginScreenVM instance and owned by the
 * main window. Closing is always cancelled. Unless the screen is locked, the window is then
 * unregistered and hidden, and focus goes back to the main window.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.ViewModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;


namespace CommonFrontEnd.View.Login
{
  /// <summary>
  /// Interaction logic for LoginScreen.xaml
  /// </summary>

  public partial class LoginScreen : Window
  {
    public LoginScreen()
    {
      InitializeComponent();
      this.DataContext = LoginScreenVM.GETInstanceLogin;
      this.SourceInitialized += (x, y) => this.HideMinimizeAndMaximizeButtons();
      Owner = Application.Current.MainWindow;

      // Clears each selection at once, so the combo box never keeps a chosen item; the second
      // SelectionChanged this raises just sets null again.
      comboBoxLogSegTws.SelectionChanged += (sender, e) =>
      {
        ComboBox cmb = (ComboBox)sender;
        cmb.SelectedItem = null;
      };
    }


    protected override void OnClosing(CancelEventArgs e)
    {
      base.OnClosing(e);
      e.Cancel = true;
      // A locked screen stays: only the password hides it.
      if (LoginScreenVM.GETInstanceLogin.IsLocked)
        return;
      CommonFunctions.RemoveFromWindowsDict(this.Name);
      Hide();
      MainWindowVM.FocusOnMainWindow();
    }

    private void LOGINDLG_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      CommonFunctions.RemoveFromWindowsDict(this.Name);
      CommonFunctions.AddInWindowsDict(this);
    }
  }
}
