/*
 * Code-behind for the fast order entry window, bound to the FastOrderEntryVM singleton and owned
 * by the main application window. Closing is cancelled and turned into a hide, so the instance can
 * be reused. Key presses in its combo boxes are filtered.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Order;

namespace CommonFrontEnd.View.Order
{
    /// <summary>
    /// Interaction logic for FastOrderEntryWindow.xaml
    /// </summary>
    public partial class FastOrderEntryWindow
    {
        public FastOrderEntryWindow()
        {
            InitializeComponent();
            DataContext = FastOrderEntryVM.GetInstance; 
            // The main window is set as owner at construction, so the owner handling in OnClosing
            // always has a window to restore.
            Owner = Application.Current.MainWindow;
            SourceInitialized += (x, y) =>
            {
                WindowExtensions.HideMinimizeAndMaximizeButtons(this);
            };
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // The close is cancelled after base processing, so the window is hidden rather than
            // closed.
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        /// <summary>
        /// Any key except Return closes the drop-down. In the scrip code box, keys other than
        /// Backspace are marked handled once the text is already longer than 8 characters, that is
        /// 9 or more.
        /// </summary>
        private void ComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
            {
                var cb = sender as ComboBox;
                cb.IsDropDownOpen = false;
                if (cb.Name == "ScripCodeCombo")
                {
                    if (ScripCodeCombo.Text.Length > 8)
                    {
                        if (e.Key != Key.Back)
                        {
                            e.Handled = true;
                        }
                    }
                }
            }
        }
    }
}
