/*
 * Hosts the scrip profiling view as a user control bound to the single shared ScripProfilingVM
 * instance.
 */
using System.Windows.Controls;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.View.Profiling
{
    /// <summary>
    /// Interaction logic for ScripProfiling.xaml
    /// </summary>
    public partial class ScripProfiling : UserControl
    {
        public ScripProfiling()
        {
            InitializeComponent();
            DataContext = ScripProfilingVM.GetInstance;
        }
    }
}
