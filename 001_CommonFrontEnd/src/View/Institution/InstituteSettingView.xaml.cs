using System.Windows;

namespace CommonFrontEnd.View.Institution
{
    /// <summary>
    /// Interaction logic for InstituteSettingView.xaml
    /// </summary>
    public partial class InstituteSettingView : Window
    {
        public InstituteSettingView()
        {
            // No DataContext or Owner is set here, unlike the other institution windows.
            InitializeComponent();
        }
    }
}
