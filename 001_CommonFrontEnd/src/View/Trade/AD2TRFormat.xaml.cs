/*
 * Code-behind for a window bound to a new AD2TRFormatVM whose close request hides it instead, so
 * the same instance and its view model can be shown again.
 */
using System.Windows;
using System.Windows.Controls;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Trade;
namespace CommonFrontEnd.View.Trade
{
    /// <summary>
    /// Interaction logic for AD2TRFormat.xaml
    /// </summary>
    public partial class AD2TRFormat : TitleBarHelperClass
    {
        public AD2TRFormat()
        {
            InitializeComponent();
            this.DataContext = new AD2TRFormatVM();
        }
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling after the base handler runs keeps the window from being destroyed, and
            // Hide then takes it off screen.
            e.Cancel = true;
            this.Hide();
        }
        private void ScripIdRadioButton_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void ScripNameRadioButton_Checked(object sender, RoutedEventArgs e)
        {

        }

      
    }
}
