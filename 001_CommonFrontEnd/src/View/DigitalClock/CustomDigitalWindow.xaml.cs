/*
 * Code-behind for a draggable, non-focusable window owned by the main window and bound to the
 * shared CustomDigitalWindowVM; every close request is cancelled.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace CommonFrontEnd.View.DigitalClock
{
    /// <summary>
    /// Interaction logic for CustomDigitalWindow.xaml
    /// </summary>
    public partial class CustomDigitalWindow : Window
    {
        public CustomDigitalWindow()
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            DataContext = ViewModel.DigitalClock.CustomDigitalWindowVM.GetInstance;
            this.Closing += (s, e) => e.Cancel = true;
            this.Focusable = false;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove works only while the left button is held, which is why it runs from
            // MouseLeftButtonDown.
            this.DragMove();
        }
    }
}
