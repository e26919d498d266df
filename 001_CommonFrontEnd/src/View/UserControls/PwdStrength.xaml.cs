using System.Windows;
using System.Windows.Controls;
namespace CommonFrontEnd.View.UserControls
{
    /// <summary>
    /// Interaction logic for PwdStrength.xaml
    /// </summary>
    public partial class PwdStrength : UserControl
    {
        /// <summary>
        /// DataContext is not set here, so it is inherited from the parent element.
        /// </summary>
        public PwdStrength()
        {
            InitializeComponent();

        }
    }
}
