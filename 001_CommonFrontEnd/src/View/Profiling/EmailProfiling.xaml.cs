/*
 * Binds a user control to a new EmailProfilingVM, which is given the control itself as a
 * constructor argument.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Profiling;
using System.Windows;
using System.Windows.Controls;

namespace CommonFrontEnd.View.Profiling
{
    /// <summary>
    /// Interaction logic for EmailProfiling.xaml
    /// </summary>
    public partial class EmailProfiling : UserControl
    {
        public EmailProfiling()
        {
            InitializeComponent();
            this.DataContext = new EmailProfilingVM(this);
        }
    }
}
