/*
 * Code-behind for the upload/generate admin window, built on TitleBarHelperClass with an
 * UploadGenerateVM as its DataContext. Escape does not close it. Instead the window restores its
 * owner, removes its registry entry, hides, and hands focus back to the main window. One text box
 * takes digits only and refuses spaces, and a mouse click re-registers the window.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Admin;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CommonFrontEnd.View.Admin
{
    /// <summary>
    /// Interaction logic for Upload_Generate.xaml
    /// </summary>
    public partial class Upload_Generate : TitleBarHelperClass
    {
        public Upload_Generate()
        {
            InitializeComponent();
            DataContext = new UploadGenerateVM();
            Owner = Application.Current.MainWindow;

            PreviewKeyDown += new KeyEventHandler(HandleEsc);

            //remove maximize and minimize button from window title bar
            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        private void HandleEsc(object sender, KeyEventArgs e)
        {
            // Escape follows a hide path rather than Close, so the window instance can be shown
            // again.
            if (e.Key == Key.Escape)
            {
                if (Owner != null)
                {
                    // The owner is re-enabled, focused and activated before hiding, so control
                    // goes back to it.
                    Owner.IsEnabled = true;
                    Owner.Focus();
                    Owner.Activate();
                }
                CommonFunctions.RemoveFromWindowsDict(this.Name);
                this.Hide();
                MainWindowVM.FocusOnMainWindow();
            }
        }

        private void textBox1_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Space is stopped at the key level, and the text-input handler below blocks every
            // other non-digit.
            if (e.Key == Key.Space)
                e.Handled = true;
        }

        private void textBox1_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Any non-digit character in the typed text suppresses the input. For example, "7"
            // passes and "x" is dropped.
            Regex regex = new Regex("[^0-9]+"); //regex that matches disallowed text
            e.Handled = regex.IsMatch(e.Text);
        }
        
        private void UploadGenerateAdmin_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The window's entry is removed by Name and then added again, so repeated clicks leave
            // one entry.
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
