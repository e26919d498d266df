/*
 * Parent instruction window bound to InstitutionParentInstructionViewModel.GetInstance and owned
 * by the main window. Each activation pushes the scrip typed in its combo box into the global
 * selected scrip code. A left click re-registers the window in the shared window dictionary, and
 * closing hides it so it can be reopened as the same instance.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Institution;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using static CommonFrontEnd.ViewModel.MainWindowVM;

namespace CommonFrontEnd.View.Institution
{
    /// <summary>
    /// Interaction logic for InstitutionParentInstructionView.xaml
    /// </summary>
    public partial class InstitutionParentInstructionView : Window
    {
        public InstitutionParentInstructionView()
        {
            InitializeComponent();
            this.DataContext = ViewModel.Institution.InstitutionParentInstructionViewModel.GetInstance;
            this.Owner = Application.Current.MainWindow;
            this.SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        /// <summary>
        /// Runs every time the window gains activation, so switching back to it re-applies its
        /// scrip as the global selection.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // The scrip text is resolved as a ZALVITRO equity code; 0 and -1 are skipped so a blank or
            // unmatched entry leaves the previous global selection in place.
            long scripID = CommonFunctions.GetScripCode(this.ComboBoxScripID.Text, Enumerations.Exchange.ZALVITRO, Enumerations.Segment.Equity);

            if (scripID != 0 && scripID != -1)
            {
                Global.UtilityOrderDetails.GETInstance.GlobalScripSelectedCode = scripID;
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelled so the window is only hidden; saving the position, re-enabling the owner
            // and removing the dictionary entry all happen before Hide.
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            this.Hide();
            // Invoked only when a handler is attached, so focus returns to the main window after
            // the hide.
            FocusOnMainWindow?.Invoke();
        }

        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Re-registers the window on each left mouse-button release by first dropping any
            // entry stored under its Name.
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }

        private void ComboBoxScripID_KeyDown(object sender, KeyEventArgs e)
        {
            // Plus and minus keys are marked handled so the combo box does not process them.
            if (e.Key == Key.Add || e.Key == Key.Subtract)
            {
                e.Handled = true;
            }
            else if (e.Key != Key.Return)
            {
                // Any key other than Return, plus or minus closes the open drop-down while typing;
                // Return leaves the drop-down as it is.
                var comboBox = sender as ComboBox;
                comboBox.IsDropDownOpen = false;
            }
        }
    }
}
