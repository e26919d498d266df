/*
 * Error window whose code-behind only loads its XAML and binds its own new ErrorWindowVM.
 */
using System.Windows;
using CommonFrontEnd.ViewModel.Shared;

namespace CommonFrontEnd.View.Order
{
    /// <summary>
    /// Interaction logic for ErrorWindow.xaml
    /// </summary>
    public partial class ErrorWindow : Window
    {
        public ErrorWindow()
        {
            InitializeComponent();
            DataContext = new ErrorWindowVM();
        }
    }
}
