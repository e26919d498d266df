/*
 * Code-behind for a window that binds to the shared OtherTerminalVM instance and is owned by the
 * application's main window. Closing it only hides it, so the same instance and its bound state
 * can be shown again. On close it also re-enables the institution instruction list and returns
 * focus to the owner and main window. A preview-text handler blocks a set of punctuation
 * characters from a quantity text box.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using System.Text.RegularExpressions;
using System.Windows.Input;
using CommonFrontEnd.ViewModel.OtherTerminal;

namespace CommonFrontEnd.View.OtherTerminal
{
    /// <summary>
    /// Interaction logic for OtherTerminal.xaml
    /// </summary>
    public partial class OtherTerminal
    {
        #region constructor
        public OtherTerminal()
        {
            InitializeComponent();
            this.DataContext = OtherTerminalVM.GetInstance;
            this.Owner = System.Windows.Application.Current.MainWindow;
            // SourceInitialized fires once the native window handle exists, so hiding the minimize
            // and maximize buttons is deferred until then.
            SourceInitialized += ((x, y) =>
            {
                WindowExtensions.HideMinimizeAndMaximizeButtons(this);
            });
        }
        #endregion

        #region methods
        /// <summary>
        /// this method is used to hide the window instead of closing it.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // The institution instruction list is switched back on whenever this window closes,
            // before anything else runs.
            InstitutionInstructionListViewModel.GetInstance.IsEnableInstInstructionList = true;
            base.OnClosing(e);
            // Cancelling after the base call keeps the window alive, and it is hidden below
            // instead of being destroyed.
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            if (this.Owner != null)
            {
                this.Owner.IsEnabled = true;
                this.Owner.Focus();
                this.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            this.Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        private void TextBoxQuantity10_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // The character class matches any single listed symbol. Typing "5" or "A" gets no
            // match and passes through; typing "#" or "&" matches, and setting Handled stops the
            // text from being entered.
            Regex regex = new Regex(@"[~`!#$%^()+=\|\{}':;&*,<>/?[\]\""]");
            if (!regex.IsMatch(e.Text))
                e.Handled = false;
            else
                e.Handled = true;
        }

        private void OtherTerminal_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Removing the entry by name and then adding this window again re-registers it with
            // CommonFunctions on every left-button release.
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }
        #endregion
    }
}
