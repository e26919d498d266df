/*
 * User control whose constructor loads its XAML and binds a fresh BoltSettingsVM, so each instance
 * gets its own view model.
 */
using System.Windows.Controls;
using CommonFrontEnd.ViewModel.Settings;

namespace CommonFrontEnd.View.Settings
{
    /// <summary>
    /// Interaction logic for BoltSettings.xaml
    /// </summary>
    public partial class BoltSettings : UserControl
    {
        public BoltSettings()
        {
            InitializeComponent();
            DataContext = new BoltSettingsVM();
        }
    }
}
