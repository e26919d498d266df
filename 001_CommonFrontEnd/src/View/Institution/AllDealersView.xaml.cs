/*
 * Window listing dealers that binds to a shared view model instance, is owned by the main window,
 * and hides its minimize and maximize buttons.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using System.Windows;

namespace CommonFrontEnd.View.Institution
{
    /// <summary>
    /// Interaction logic for AllDealersView.xaml
    /// </summary>
    public partial class AllDealersView : Window
    {
        /// <summary>
        /// Constructor for AllDealersView.
        /// </summary>
        public AllDealersView()
        {
            InitializeComponent();
            DataContext = AllDealersViewModel.GetInstance;
            Owner = Application.Current.MainWindow;
            // The buttons are hidden in SourceInitialized, which WPF raises after the native
            // window handle is created, rather than in the constructor.
            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        # region Client Events

        # endregion

    
    }
}
