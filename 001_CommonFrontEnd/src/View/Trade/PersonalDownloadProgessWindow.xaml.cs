/*
 * A progress window with its own PersonalDownloadProgressVM. When the main window is already
 * loaded, it takes that window as owner and matches its size; closing only hides it.
 */
using CommonFrontEnd.Global;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace CommonFrontEnd.View.Trade
{
    /// <summary>
    /// Interaction logic for PersonalDownloadProgessWindow.xaml
    /// </summary>
    public partial class PersonalDownloadProgessWindow : Window
    {
        public PersonalDownloadProgessWindow()
        {
            InitializeComponent();
            this.DataContext = new ViewModel.Trade.PersonalDownloadProgressVM();

            // If the main window is not loaded yet, no owner is set and the size comes from the
            // XAML. The max bounds cap a copied size at the primary screen's maximized area.
            if (App.Current.MainWindow.IsLoaded)
            {
                Owner = App.Current.MainWindow;
                this.Height =App.Current.MainWindow.Height;
                this.Width = App.Current.MainWindow.Width;
                this.MaxHeight = System.Windows.SystemParameters.MaximizedPrimaryScreenHeight;
                this.MaxWidth = SystemParameters.MaximizedPrimaryScreenWidth;
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            e.Cancel = true;             
            Hide();                   
        }
    }
}
