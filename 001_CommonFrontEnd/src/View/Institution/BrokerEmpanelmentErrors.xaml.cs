/*
 * Code-behind that only loads its XAML and binds to the shared BrokerEmpanelmentErrorsVM instance,
 * with no owner or closing logic.
 */
#region Using Directives

using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using System.Windows;
#endregion

namespace CommonFrontEnd.View.Institution
{
    /// <summary>
    /// Interaction logic for BrokerEmpanelmentErrors.xaml
    /// </summary>
    public partial class BrokerEmpanelmentErrors
    {
        public BrokerEmpanelmentErrors()
        {
            InitializeComponent();
            DataContext = BrokerEmpanelmentErrorsVM.GetInstance;
        }
    }
}
