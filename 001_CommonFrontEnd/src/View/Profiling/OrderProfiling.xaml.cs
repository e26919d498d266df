/*
 * Code-behind for an order profiling view that loads its XAML and binds it to
 * OrderProfilingVM.GetInstance.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Profiling;
using System.Windows;
using System.Windows.Controls;


namespace CommonFrontEnd.View.Profiling
{
    /// <summary>
    /// Interaction logic for OrderProfiling.xaml
    /// </summary>
    public partial class OrderProfiling : UserControl
    {
        public OrderProfiling()
        {
            InitializeComponent();
            // The view model comes from GetInstance rather than being newly created here.
            this.DataContext = OrderProfilingVM.GetInstance;
        }
    }
}
