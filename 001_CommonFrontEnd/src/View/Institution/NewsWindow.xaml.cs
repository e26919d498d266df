/*
 * Binds a window to the shared NewsWindowVM instance, makes the application's main window its
 * owner, and removes its minimize and maximize buttons once its native handle exists.
 */
#region Using Directives
using System.Windows;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Institution;

#endregion

namespace CommonFrontEnd.View.Institution
{
    public partial class NewsWindow : Window
    {
        #region Constructor
        public NewsWindow()
        {
            InitializeComponent();
            DataContext = NewsWindowVM.GetInstance;
            Owner = Application.Current.MainWindow;
            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }
        #endregion

    }
}
