/*
 * Code-behind for a window sized to the main window's current size, capped at the primary screen's
 * maximized area, that fades out instead of closing at once.
 */
using CommonFrontEnd.ViewModel;
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace CommonFrontEnd.View.DigitalClock
{
    /// <summary>
    /// Interaction logic for WhiteBackGroundWindow.xaml
    /// </summary>
    public partial class WhiteBackGroundWindow : Window
    {
        public WhiteBackGroundWindow()
        {
            InitializeComponent();
            this.Height = Application.Current.MainWindow.ActualHeight;
            this.Width = Application.Current.MainWindow.ActualWidth;
            this.MaxHeight = System.Windows.SystemParameters.MaximizedPrimaryScreenHeight;
            this.MaxWidth = System.Windows.SystemParameters.MaximizedPrimaryScreenWidth;
            this.Closing += Window_Closing;
            this.Owner = Application.Current.MainWindow;
        }
        void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Unsubscribing first lets the Close fired after the fade go through rather than
            // starting another fade.
            this.Closing -= Window_Closing;
            e.Cancel = true;
            // No From value is given, so opacity animates from its current value to 0 over 500 ms.
            DoubleAnimation fadeOut = new DoubleAnimation(0, TimeSpan.FromMilliseconds(500));
            fadeOut.Completed += (s, _) => this.Close();
            this.BeginAnimation(OpacityProperty, fadeOut);
        }
    }
}
