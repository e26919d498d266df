/*
 * Error popup that binds a new ErrorPopUpVm and closes either from its button or when an animation
 * finishes.
 */
using System;
using System.Windows;
using CommonFrontEnd.ViewModel.Order;

namespace CommonFrontEnd.View.Order
{
    /// <summary>
    /// Interaction logic for ErrorPopUpWindow.xaml
    /// </summary>
    public partial class ErrorPopUpWindow : Window
    {
        public ErrorPopUpWindow()
        {
            InitializeComponent();
            DataContext = new ErrorPopUpVm();
        }

        /// <summary>
        /// When the animation completes, the popup closes only if the pointer is not over it, so a
        /// user hovering keeps it visible; exceptions from Close are ignored.
        /// </summary>
        private void DoubleAnimationCompleted(object sender, EventArgs e)
        {
            try
            {
                if (!IsMouseOver)
                {
                    this.Close();
                }
            }
            catch (Exception) { }
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
