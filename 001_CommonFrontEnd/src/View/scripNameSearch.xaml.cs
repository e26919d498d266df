/*
 * Search window that creates its own ScripNameSearchVM and is owned by the main window. When it
 * closes, it restores the owner, removes its dictionary entry and returns focus to the main
 * window.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CommonFrontEnd.View
{
    /// <summary>
    /// Interaction logic for scripNameSearch.xaml
    /// </summary>
    public partial class scripNameSearch : TitleBarHelperClass
    {
        public scripNameSearch()
        {
            InitializeComponent();
            this.DataContext = new ScripNameSearchVM();
            Owner = System.Windows.Application.Current.MainWindow;

            SourceInitialized += (x, y) =>
            {
                Common.WindowExtensions.HideMinimizeAndMaximizeButtons(this);
            };
        }

        /// <summary>
        /// Cancel is left unset and base.OnClosing is not called, so the close goes ahead and this
        /// window cannot be shown again as the hidden scrip dialogs can.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }

            CommonFrontEnd.Common.CommonFunctions.RemoveFromWindowsDict(Name);

            MainWindowVM.FocusOnMainWindow.Invoke();
        }

        private void ScripNameSearch_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFrontEnd.Common.CommonFunctions.RemoveFromWindowsDict(Name);
            CommonFrontEnd.Common.CommonFunctions.AddInWindowsDict(this);
        }
    }
}
