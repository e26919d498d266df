/*
 * Order entry window that builds its own OrderEntryVM and is owned by the main window. Closing
 * only hides it, and a left-button release re-registers it in the shared window dictionary.
 */
using System.Windows;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Order;

namespace CommonFrontEnd.View.Order
{
    /// <summary>
    /// Interaction logic for SwiftOrderEntry.xaml
    /// </summary>
    public partial class SwiftOrderEntry : TitleBarHelperClass
    {
        public SwiftOrderEntry()
        {
            InitializeComponent();
            // Unlike the stop-loss window, each instance gets a new view model instead of a shared
            // one.
            DataContext = new OrderEntryVM();
            Owner=Application.Current.MainWindow;
        }
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // The close is cancelled and the window only hidden; its location is not saved and its
            // dictionary entry is not removed here.
            e.Cancel = true;
            Hide();
        }

        private void TitleBarHelperClass_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
