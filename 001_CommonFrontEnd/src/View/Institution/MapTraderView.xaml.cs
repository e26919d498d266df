/*
 * Binds a window owned by the application's main window to the shared MapTraderViewModel instance.
 * Closing only hides the window after saving its location and restoring the owner. Releasing the
 * left mouse button re-registers the window in the windows dictionary.
 */
#region Using Directives

using System.Windows;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;

#endregion

namespace CommonFrontEnd.View.Institution
{
  public partial class MapTraderView : Window
  {
    #region constructor
    public MapTraderView()
    {
      InitializeComponent();
      DataContext = MapTraderViewModel.GetInstance;
      Owner = Application.Current.MainWindow;
      SourceInitialized += (x, y) =>
      {
        this.HideMinimizeAndMaximizeButtons();
      };
    }
    #endregion
    
    #region Functions

    /// <summary>
    /// Hides the form instead of closing it
    /// </summary>
    /// <param name="e"></param>
    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
      base.OnClosing(e);
      e.Cancel = true;
      this.SetWindowsLocation();
      if (Owner != null)
      {
        Owner.IsEnabled = true;
        Owner.Focus();
        Owner.Activate();
      }
      Name.RemoveFromWindowsDict();
      Hide();
      MainWindowVM.FocusOnMainWindow();
        }

        /// <summary>
        /// Drops and then re-adds this window's entry in the windows dictionary each time the left
        /// button is released over it.
        /// </summary>
        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Name.RemoveFromWindowsDict();
            this.AddInWindowsDict();
        }

        #endregion

    }
}
