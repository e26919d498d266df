/*
 * Code-behind for a message box owned by the main window and bound to the shared
 * CustomMessageBoxVM; closing it only hides it, so the same window can be shown again.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace CommonFrontEnd.View
{
    /// <summary>
    /// Interaction logic for CustomMessageBox.xaml
    /// </summary>
    public partial class CustomMessageBox : Window
    {
        public CustomMessageBox()
        {
            InitializeComponent();
            DataContext = CustomMessageBoxVM.GetInstance;
            Owner = Application.Current.MainWindow;
            Closing += (sender, e) =>
            {
                Hide();
                e.Cancel = true;
            };
        }
    }
}
