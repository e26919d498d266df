/*
 * Code-behind for a dialog owned by the main window; it binds to a shared singleton view model and
 * hands that model a reference to itself. Label wording depends on the terminal type. Activation
 * publishes the typed scrip's code as the global selection, and closing is cancelled so the same
 * window is hidden and reused.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CommonFrontEnd.View.Institution
{
    /// <summary>
    /// Interaction logic for InstitutionSplitInstructionView.xaml
    /// </summary>
    public partial class InstitutionSplitInstructionView : Window
    {
        public InstitutionSplitInstructionView()
        {
            InitializeComponent();
            if (UtilityLoginDetails.GETInstance.IsInstTerminal)
            {
                LabelControlMemberName1.Label = "Member Name";
                LabelControlTraderName1.Label = "Trader";
            }
            else
            {
                LabelControlMemberName1.Label = "Institution Name";
                LabelControlTraderName1.Label = "Dealer Name";
            }

            DataContext = InstitutionSplitInstructionViewModel.GetInstance;
            InstitutionSplitInstructionViewModel.institutionSplitInstructionView = this;
            Owner = Application.Current.MainWindow;
            SourceInitialized += (x, y) => {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            var scripCode = CommonFunctions.GetScripCode(ComboBoxScripID.Text, Enumerations.Exchange.ZALVITRO, Enumerations.Segment.Equity);
            // A code of 0 or -1 leaves the previous global selection unchanged.
            if (scripCode != 0 && scripCode !=-1)
                UtilityOrderDetails.GETInstance.GlobalScripSelectedCode = scripCode; 
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling keeps the window reusable, because a closed WPF window cannot be shown
            // again and the view model keeps a reference to it.
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            
            if(this.Owner!=null)
            {
                // Re-enables and activates the owner so input goes back to it once this window is
                // hidden.
                this.Owner.IsEnabled = true;
                this.Owner.Focus();
                this.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            Hide();
           
            MainWindowVM.FocusOnMainWindow();
        }

        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Removing this window's entry by name and then adding it again replaces any stale
            // entry with the current window.
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }

        private void ComboBoxScripID_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key other than Return closes the drop-down; Return leaves it open or closed as
            // it was.
            if(e.Key != Key.Return)
            {
                var comboBox = sender as ComboBox;
                comboBox.IsDropDownOpen = false;
            }
        }
    }
}
