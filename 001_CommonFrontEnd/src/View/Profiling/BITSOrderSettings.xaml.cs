/*
 * Code-behind for a settings view that loads its XAML and binds it to the object returned by
 * BITSOrderSettingsVM.GetInstance.
 */
using System.Windows;
using System.Windows.Controls;
using CommonFrontEnd.Common;
using CommonFrontEnd.Model;
using CommonFrontEnd.ViewModel.Profiling;

namespace CommonFrontEnd.View.Profiling
{
    /// <summary>
    /// Interaction logic for BITSOrderSettings.xaml
    /// </summary>
    public partial class BITSOrderSettings : UserControl
    {
        public BITSOrderSettings()
        {
            InitializeComponent();
            // The view model comes from GetInstance rather than being newly created here.
            DataContext = BITSOrderSettingsVM.GetInstance;
        }
    }
}
