/*
 * Opens the proxy settings dialog as a child of the main window, with a new ProxySettingsVM as its
 * data context.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Controls;
using CommonFrontEnd.ViewModel.Settings; using System; using System.Collections.Generic; using System.Linq; using System.Windows; using System.Windows.Controls;
namespace CommonFrontEnd.View.Settings
{

    public partial class ProxySettings : Window
    {
        #region Constructor
        public ProxySettings()
        {
            InitializeComponent();
            // A new view model is created for each window, so no proxy state is carried between
            // windows here.
            DataContext = new ProxySettingsVM();
            Owner = Application.Current.MainWindow;
            this.SourceInitialized += (x, y) => { this.HideMinimizeAndMaximizeButtons(); };
        }
        #endregion

    }
}
