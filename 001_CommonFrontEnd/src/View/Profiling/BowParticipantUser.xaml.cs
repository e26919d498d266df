/*
 * Shows the participant-user dialog, owned by the main window with minimize and maximize buttons
 * hidden. Its data context is the BowParticipantUserVM from GetInstance, and a left click
 * re-registers it in the windows dictionary.
 */
using System.Windows;
using System.Windows.Input;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Profiling;

namespace CommonFrontEnd.View.Profiling
{
    /// <summary>
    /// Interaction logic for BowParticipantUser.xaml
    /// </summary>
    public partial class BowParticipantUser : TitleBarHelperClass
    {
        public BowParticipantUser()
        {
            InitializeComponent();
            // Taken from GetInstance rather than constructed for each window.
            DataContext = BowParticipantUserVM.GetInstance;
            Owner = this.Owner = Application.Current.MainWindow;
            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        private void BowParticipantUser_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
