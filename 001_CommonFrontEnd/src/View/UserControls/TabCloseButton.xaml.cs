
/*
 * Tab header control with a title label and a close button that uses TabCloseButton_VM as its data
 * context and colours the button red while the pointer is over it and black when it leaves.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace CommonFrontEnd.View.UserControls
{
    /// <summary>
    /// Interaction logic for TabCloseButton.xaml
    /// </summary>
    public partial class TabCloseButton : UserControl
    {
        public TabCloseButton()
        {
            InitializeComponent();
            DataContext = new TabCloseButton_VM();
        }
        private void TabBtnClose_MouseEnter(object sender, MouseEventArgs e)
        {
            TabBtnClose.Foreground = Brushes.Red;
        }

        private void TabBtnClose_MouseLeave(object sender, MouseEventArgs e)
        {
            TabBtnClose.Foreground = Brushes.Black;
        }
    }
}
