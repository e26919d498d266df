/*
 * Instruction trades window built on TitleBarHelperClass and bound to
 * InstructionTradesVM.GetInstance. Its constructor does not set Owner, so closing only touches an
 * owner when one has been assigned. Closing hides the window instead of destroying it, and a left
 * click re-registers it in the shared window dictionary.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel.Institution;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using static CommonFrontEnd.ViewModel.MainWindowVM;

namespace CommonFrontEnd.View.Institution
{
    /// <summary>
    /// Interaction logic for InstructionTradesView.xaml
    /// </summary>
    public partial class InstructionTradesView : TitleBarHelperClass
    {
        public InstructionTradesView()
        {
            InitializeComponent();
            this.DataContext = InstructionTradesVM.GetInstance;
            this.SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // The close is cancelled so the window is hidden and can be shown again as the same
            // instance.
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
            // Called only if a handler is attached, returning focus to the main window after
            // hiding.
            FocusOnMainWindow?.Invoke();
        }

        private void FULLYEXEORDDLG_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CommonFunctions.RemoveFromWindowsDict(this.Name);
            CommonFunctions.AddInWindowsDict(this);
        }
    }
}
