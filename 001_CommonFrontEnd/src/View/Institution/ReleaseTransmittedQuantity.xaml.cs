/*
 * Shows the dialog for entering a quantity to release, with the shared ReleaseTransmittedViewModel
 * instance as its data context and the main window as its owner. Typed and pasted input is limited
 * to digits. Closing here is not cancelled: it saves the window position, removes the window from
 * the window dictionary and returns focus to the main window.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows;

namespace CommonFrontEnd.View.Institution
{
    /// <summary>
    /// Interaction logic for ReleaseTransmittedQuantity.xaml
    /// </summary>
    public partial class ReleaseTransmittedQuantity : Window
    {
        public ReleaseTransmittedQuantity()
        {
            InitializeComponent();
            this.DataContext = ReleaseTransmittedViewModel.GetInstance;
            // Makes the main window the owner, so the dialog stays above it.
            this.Owner = Application.Current.MainWindow;
            this.SourceInitialized += (x, y) =>
            {
                // Runs after SourceInitialized, when the native window handle exists, and removes
                // the minimize and maximize buttons.
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            CommonFunctions.SetWindowsLocation(this);
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            MainWindowVM.FocusOnMainWindow();
        }

        //Section - Validation on textbox
        private static readonly Regex _regex = new Regex("[^0-9]+"); //regex that matches disallowed text
        private void NumberValidationTextBox(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Setting Handled drops the typed text, so "1.5" or "-3" can never be entered one key
            // at a time.
            e.Handled = _regex.IsMatch(e.Text);
        }

        private void TxtReleaseQty_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            // A paste is all or nothing: "12a" is refused whole, and non-text data is always
            // refused.
            if (e.DataObject.GetDataPresent(typeof(System.String)))
            {
                String text = (String)e.DataObject.GetData(typeof(System.String));
                if (!IsTextAllowed(text)) e.CancelCommand();
            }
            else e.CancelCommand();
        }

        private static bool IsTextAllowed(string text)
        {
            return !_regex.IsMatch(text);
        }
    }
}
