/*
 * Binds a split-info-details window to a shared view-model instance, makes the application's main
 * window its owner, and hides its minimize and maximize buttons once the native window is created.
 */
namespace CommonFrontEnd.View.Institution
{
    using System.Windows;
    using Common;
    using ViewModel.Institution;

    /// <summary>
    /// Interaction logic for SplitInfoDetails.xaml
    /// </summary>
    public partial class SplitInfoDetails : Window
    {
        public SplitInfoDetails()
        {
            InitializeComponent();
            this.DataContext = SplitInfoDetailsVM.GetInstance;
            this.Owner = Application.Current.MainWindow;

            this.SourceInitialized += (x, y) => this.HideMinimizeAndMaximizeButtons();
        }
    }
}
