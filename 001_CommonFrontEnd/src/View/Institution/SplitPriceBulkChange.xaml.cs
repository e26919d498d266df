/*
 * Binds a bulk split-price change window to a shared view-model instance under the application's
 * main window. The minimize and maximize buttons are hidden on SourceInitialized, once the native
 * window exists.
 */
namespace CommonFrontEnd.View.Institution
{
    using System.Windows;
    using Common;
    using ViewModel;
    using ViewModel.Institution;

    /// <summary>
    /// Interaction logic for SplitPriceBulkChange.xaml
    /// </summary>
    public partial class SplitPriceBulkChange : Window
    {
        public SplitPriceBulkChange()
        {
            InitializeComponent();
            this.DataContext = SplitPriceBulkChangeVM.GetInstance;
            Owner = Application.Current.MainWindow;

            SourceInitialized += (x, y) => this.HideMinimizeAndMaximizeButtons();
        }
    }
}
