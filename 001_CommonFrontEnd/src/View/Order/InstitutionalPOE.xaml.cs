using CommonFrontEnd.ViewModel.Order;
using System.Windows;

namespace CommonFrontEnd.View.Order
{
    /// <summary>
    /// The institution orders confirmed in the pop-up; one opens in the normal order entry.
    /// </summary>
    public partial class InstitutionalPOE : Window
    {
        public InstitutionalPOE()
        {
            InitializeComponent();
            DataContext = InstitutionalPOEVM.GetInstance;
        }
    }
}
