/*
 * Code-behind for a window that binds to the shared AllTradersViewModel instance and is owned by
 * the application's main window.
 */
using System.Windows;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd;
using CommonFrontEnd.ViewModel.Institution;
using CommonFrontEnd.Common;
using System.Windows.Controls;

namespace CommonFrontEnd.View.Institution
{
    /// <summary>
    /// Interaction logic for AllTradersView.xaml
    /// </summary>
    public partial class AllTradersView
    {
        public AllTradersView()
        {
            InitializeComponent();
            DataContext = AllTradersViewModel.GetInstance;
            Owner = Application.Current.MainWindow;
            // Deferred to SourceInitialized, the first point where the window's native handle
            // exists, before HideMinimizeAndMaximizeButtons runs.
            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }       
    }
}
