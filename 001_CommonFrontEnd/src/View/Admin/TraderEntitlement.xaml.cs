/*
 * Code-behind for the trader entitlement window. It puts a TraderEntitlementVM behind the window
 * and closes the window on Escape. It filters typing in several text boxes: some take digits only,
 * one takes digits and commas, some refuse a leading zero, and one takes only letters, digits and
 * whitespace. A mouse click re-registers the window through CommonFunctions.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Admin;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Admin;
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CommonFrontEnd.View.Admin
{
    /// <summary>
    /// Interaction logic for TraderEntitlement.xaml
    /// </summary>
    public partial class TraderEntitlement : Window
    {
        public TraderEntitlement()
        {
            InitializeComponent();
            // The main window gets to be Owner only once it has loaded, because WPF rejects an
            // owner that has not yet been shown.
            if(Application.Current.MainWindow.IsLoaded)
            Owner = Application.Current.MainWindow;

            DataContext = new TraderEntitlementVM();

            PreviewKeyDown += new KeyEventHandler(HandleEsc);

            //remove maximize and minimize button from window title bar
            SourceInitialized += (x, y) =>
            {
                // The window handle exists only after SourceInitialized, so the title-bar buttons
                // can't be hidden any earlier.
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        private void HandleEsc(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                this.Close();
        }

        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            // This pattern matches any run of non-digits in the typed text. For example, "5" gets
            // through and "a" is suppressed.
            Regex regex = new Regex("[^0-9]+"); //regex that matches disallowed text
            e.Handled = regex.IsMatch(e.Text);
        }

        private void NumberValidationTextBoxCopyTrader(object sender, TextCompositionEventArgs e)
        {
            // Commas are allowed here as well, so input such as "101,202" can be typed.
            Regex regex = new Regex("[^0-9,]+"); //regex that matches disallowed text
            e.Handled = regex.IsMatch(e.Text);
        }

        private void textBox1_Copy1_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Space is blocked at the key level, and a 0 key is refused while the box is empty, so
            // the value can't start with zero. For example, "0" is blocked but "10" can be typed.
            if (e.Key == Key.Space)
                e.Handled = true;
            else if (textBox1_Copy1.Text == "")
            {
                if (e.Key == Key.NumPad0 || e.Key == Key.D0)
                    e.Handled = true;
            }            
        }

        private void textBox2_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
                e.Handled = true;
            else if (textBox2.Text == "")
            {
                if (e.Key == Key.NumPad0 || e.Key == Key.D0)
                    e.Handled = true;
            }
        }
        private void textBox2_Copy_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
                e.Handled = true;
            else if (textBox2_Copy.Text == "" || textBox2_Copy.Text.EndsWith(","))
            {
                if (e.Key == Key.NumPad0 || e.Key == Key.D0 || e.Key == Key.OemComma)
                    e.Handled = true;
            }
        }

        private void textBox1_Copy7_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

            Regex regex = new Regex("^[a-zA-Z0-9\\s]*$");
            //if key pressed does not match with given pattern then e.Handled is true and that entered key will be suppressed
            e.Handled = !regex.IsMatch((sender as TextBox).Text.Insert((sender as TextBox).SelectionStart, e.Text));

        }

        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Removing this window's entry by Name before adding it again stops a click from
            // leaving a second entry.
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
