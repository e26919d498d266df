/*
 * Plain window that binds a new ClientErrorWindowVM and hides its minimize and maximize buttons
 * once its native source is initialized.
 */
using System.Windows;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Profiling;

namespace CommonFrontEnd.View.Profiling
{
    /// <summary>
    /// Interaction logic for ClientErrorWindow.xaml
    /// </summary>
    public partial class ClientErrorWindow : Window
    {
        public ClientErrorWindow()
        {
            InitializeComponent();
            DataContext = new ClientErrorWindowVM();
            // Runs after the window handle exists.
            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }
    }
}
