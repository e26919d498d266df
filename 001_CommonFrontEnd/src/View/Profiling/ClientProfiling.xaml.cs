/*
 * Binds a user control to the shared ClientProfilingVM instance and has it show the client total
 * when the control is built.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Profiling;
using System.Windows;
using System.Windows.Controls;

namespace CommonFrontEnd.View.Profiling
{
    /// <summary>
    /// Interaction logic for ClientProfiling.xaml
    /// </summary>
    public partial class ClientProfiling : UserControl
    {
        public ClientProfiling()
        {
            InitializeComponent();
            this.DataContext = ClientProfilingVM.GetInstance;
            ClientProfilingVM.GetInstance.DisplayTotalClients();
            // GotFocus bubbles, so focusing any cell inside the grid also refreshes it.
            DataGridClientInfo.GotFocus += (sender, e) => {
                ((ClientProfilingVM)this.DataContext).UpdateDataGrid();
            };
        }
    }
}
