/*
 * Code-behind for a window bound to the shared DealerCloneMappingVM instance and owned by the main
 * window. Its OnClosing leaves Cancel untouched, so the window really closes unless a Closing
 * handler cancels it; it still passes itself to SetWindowsLocation, leaves the window dictionary
 * and returns focus to the main window.
 */
using System.Windows;
using System.Windows.Controls;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;

namespace CommonFrontEnd.View.Institution
{
    /// <summary>
    /// Interaction logic for DealerCloneMapping.xaml
    /// </summary>
    public partial class DealerCloneMapping
    {
        public DealerCloneMapping()
        {
            InitializeComponent();
            DataContext = DealerCloneMappingVM.GetInstance;
            Owner = Application.Current.MainWindow;
            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        public object MySelectedItem { get; private set; }
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            CommonFunctions.SetWindowsLocation(this);
            CommonFunctions.RemoveFromWindowsDict(Name);
            MainWindowVM.FocusOnMainWindow();
        }
    }
}
