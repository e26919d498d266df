/*
 * Code-behind for a chat window bound to the shared ChatWindowVM instance. Pressing Return in a
 * text box sends through that same instance. Closing is turned into hiding: it clears the pending
 * message and search text, re-enables the owner and hands focus back to the main window.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Institution;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CommonFrontEnd.View
{
    /// <summary>
    /// Interaction logic for ChatWindow.xaml
    /// </summary>
    public partial class ChatWindow : Window
    {
        public ChatWindow()
        {
            InitializeComponent();
            DataContext = ChatWindowVM.GetInstance;
            // SourceInitialized fires once the native window handle exists, which is when the
            // caption buttons can be changed.
            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Cleared first so a reopened window starts with no leftover message or search filter.
            ChatWindowVM.message = string.Empty;
            SearchUser.Text = string.Empty;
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

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ChatWindowVM.GetInstance.Send();
            }
        }
    }
}
