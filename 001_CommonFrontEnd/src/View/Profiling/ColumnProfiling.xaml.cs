/*
 * Code-behind for a column profiling grid bound to ColumnProfilingVM.GetInstance, adding Space-key
 * toggling of the selected row and making a combo box focusable after load.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace CommonFrontEnd.View.Profiling
{
    /// <summary>
    /// Interaction logic for ColumnProfiling.xaml
    /// </summary>
    public partial class ColumnProfiling : UserControl
    {
        public ColumnProfiling()
        {
            InitializeComponent();
            this.DataContext = ViewModel.Profiling.ColumnProfilingVM.GetInstance;
        }
       
        private void OnGridKeyUp(object sender, KeyEventArgs e)
        {
            ViewModel.Profiling.ColumnProfilingVM vm = this.DataContext as ViewModel.Profiling.ColumnProfilingVM;

            // This relies on DataContext still being the ColumnProfilingVM set in the constructor,
            // and toggles only a selected row whose column is enabled.
            if (vm.MySelectedItem != null && e.Key == Key.Space && vm.MySelectedItem.IsLstColumnEnabled)
            {

                vm.MySelectedItem.LstColumnIsChecked = !vm.MySelectedItem.LstColumnIsChecked;

                // Marking the key event handled stops handlers further along the bubbling route
                // from reacting to the same Space press.
                e.Handled = true;
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // comboBox1 becomes focusable only once the control has loaded.
            comboBox1.Focusable = true;
        }
    }
}
