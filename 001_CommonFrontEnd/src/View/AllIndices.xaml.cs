/*
 * Shows the index values through a new AllIndicesVM for each window. Closing only hides the
 * window, so the same instance and its view model can be shown again.
 */
using System.ComponentModel;
using System.Windows;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.View
{
    /// <summary>
    /// All indices of the index broadcast.
    /// </summary>
    public partial class AllIndices : Window
    {
        public AllIndices()
        {
            InitializeComponent();
            DataContext = new AllIndicesVM();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            e.Cancel = true;
            Hide();
        }
    }
}
