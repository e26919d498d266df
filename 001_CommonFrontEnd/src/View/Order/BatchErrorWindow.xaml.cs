/*
 * Code-behind for the batch error window; each instance gets its own new BatchErrorWindowVM
 * instead of a shared view model.
 */
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Order;
using System.Windows;

namespace CommonFrontEnd.View.Order
{
    /// <summary>
    /// Interaction logic for BatchErrorWindow.xaml
    /// </summary>
    public partial class BatchErrorWindow : Window
    {
        public BatchErrorWindow()
        {
            InitializeComponent();
            this.DataContext =  new BatchErrorWindowVM();
        }
    }
}
