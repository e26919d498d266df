/*
 * Code-behind for a window bound to the OptionCalculatorVM singleton and owned by the main window.
 * It disables clipboard commands through a CanExecute handler and turns closing into hiding,
 * re-enabling and activating the owner first.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.View
{
    /// <summary>
    /// Interaction logic for OptionCaculator.xaml
    /// </summary>
    public partial class OptionCaculator : Window
    {
        public OptionCaculator()
        {
            InitializeComponent();
            DataContext = OptionCalculatorVM.GETInstance;
            Owner = Application.Current.MainWindow;
            this.SourceInitialized += (x, y) => {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        private void HandleCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Cut, Copy and Paste report CanExecute false and are marked handled so no outer
            // handler can turn them back on; every other command passes through unchanged.
            if (e.Command == ApplicationCommands.Cut ||
            e.Command == ApplicationCommands.Copy ||
            e.Command == ApplicationCommands.Paste)
            {
                e.CanExecute = false;
                e.Handled = true;
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // The close is cancelled so the same instance is hidden and reused.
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
    }
}
