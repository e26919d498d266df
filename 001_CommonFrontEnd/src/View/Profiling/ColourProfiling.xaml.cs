/*
 * Code-behind for a colour profiling view that loads its XAML and gives it a view model.
 */
using CommonFrontEnd.Common;
using System.Windows;
using System.Windows.Controls;

namespace CommonFrontEnd.View.Profiling
{
    /// <summary>
    /// Interaction logic for ColourProfiling.xaml
    /// </summary>
    public partial class ColourProfiling : UserControl
    {
        public ColourProfiling()
        {
            InitializeComponent();
            // Each control gets its own new ColourProfilingVM, so no view model state carries over
            // between instances.
            DataContext = new ViewModel.Profiling.ColourProfilingVM();
        }
    }
}
