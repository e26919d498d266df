/*
 * Code-behind for a news window with its own NewsVM, owned by the main window. Closing is
 * cancelled and the window hidden instead, after its location is passed to CommonFunctions and the
 * owner is re-enabled and activated. Hyperlink clicks inside the data grid are opened by the
 * system's default handler.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;


namespace CommonFrontEnd.View
{
    public partial class News : Window
    {
        public News()
        {
            InitializeComponent();
            DataContext = new NewsVM();
            Owner =Application.Current.MainWindow;
            this.SourceInitialized += (x, y) => {
                this.HideMinimizeAndMaximizeButtons();
            };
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
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            this.Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        private void DataGrid_Click(object sender, RoutedEventArgs e)
        {
            // Only absolute http or https links are launched; a relative link, or one such as
            // mailto:, is ignored. UseShellExecute lets the shell choose the browser for a URL,
            // which Process.Start cannot run as a program.
            var link = e.OriginalSource as Hyperlink;
            if (link != null && link.NavigateUri != null && link.NavigateUri.IsAbsoluteUri
                && (link.NavigateUri.Scheme == Uri.UriSchemeHttp || link.NavigateUri.Scheme == Uri.UriSchemeHttps))
                Process.Start(new ProcessStartInfo(link.NavigateUri.ToString()) { UseShellExecute = true }); 
        }

        private void NEWSDLG_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
