/*
 * Opens the INST settings dialog over the main window, bound to a fresh INSTSettingsVM.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Settings; using System; using System.Collections.Generic; using System.Linq; using System.Windows; using System.Windows.Controls;
namespace CommonFrontEnd.View.Settings
{
    public partial class INSTSettings : Window
    {
        #region Constructor
        public INSTSettings()
        {
            InitializeComponent();
            DataContext = new INSTSettingsVM();
            Owner = Application.Current.MainWindow;
            // The title-bar buttons can only be changed once a window handle exists, which is why
            // this waits for SourceInitialized.
            this.SourceInitialized += (x, y) => { this.HideMinimizeAndMaximizeButtons(); };
        }
        #endregion



    }
}
