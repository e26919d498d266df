/*
 * Code-behind for a window bound to the shared AllocationVM instance that is hidden rather than
 * destroyed on close, so the same window object can be shown again. Closing passes it to
 * CommonFunctions.SetWindowsLocation, restores the owner and removes it from the window
 * dictionary; a mouse-up re-adds it. A preview-text handler filters typed symbols.
 */
using System.Windows;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;

namespace CommonFrontEnd.View.Institution
{
    /// <summary>
    /// Interaction logic for AllocationScreen.xaml
    /// </summary>
    public partial class AllocationScreen
    {
        public AllocationScreen()
        {
            InitializeComponent();
            DataContext = AllocationVM.GetInstance;
            Owner = Application.Current.MainWindow;
            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Cancel is set after the base call, so it overrides any Closing handler and the
            // window always survives; Hide below makes it invisible instead.
            base.OnClosing(e); e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            if (Owner != null)
            {
                // The owner is re-enabled before Focus and Activate, because a disabled window
                // cannot take focus.
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(Name);
            Hide();
            MainWindowVM.FocusOnMainWindow();
        }
        #region EventHandlers

        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Removing before adding replaces any entry already held under this Name rather than
            // adding it twice.
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }
        #endregion

        private void TextBoxQuantity10_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Any character in this class marks the input handled, which drops it; letters,
            // digits, spaces and '.', '-', '_', '@' pass, so '5' is kept and '$' is dropped.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[~`!#$%^()+=|\\{}':;&*,<>/?[\\]\"]");
            if (!regex.IsMatch(e.Text))
                e.Handled = false;
            else
                e.Handled = true;
        }
    }
}
