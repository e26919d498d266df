/*
 * Window that loads its XAML and binds the InternetBoltSettingsVM returned by GetInstance rather
 * than a newly constructed view model.
 */
using System.Windows;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Settings;

namespace CommonFrontEnd.View.Settings
{
    /// <summary>
    /// Interaction logic for InternetBoltSettings.xaml
    /// </summary>
    public partial class InternetBoltSettings : Window
    {
        public InternetBoltSettings()
        {
            InitializeComponent();
            DataContext = InternetBoltSettingsVM.GetInstance;
        }
    }
}
