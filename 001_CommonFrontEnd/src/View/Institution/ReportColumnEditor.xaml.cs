/*
 * Window code-behind for a report-column editor that binds to a shared view-model instance.
 * Closing hides the window instead of destroying it. Two key handlers reject input whose text
 * holds anything other than letters, digits or whitespace.
 */
namespace CommonFrontEnd.View.Institution
{
    using System.ComponentModel;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using Common;
    using System.Windows.Threading;
    using ViewModel;
    using ViewModel.Institution;

    /// <summary>
    /// Interaction logic for ReportColumnEditor.xaml
    /// </summary>
    public partial class ReportColumnEditor : Window
    {
        public ReportColumnEditor()
        {
            InitializeComponent();
            this.DataContext = ReportColumnEditorVM.GetInstance;
            this.SourceInitialized += (x, y) => this.HideMinimizeAndMaximizeButtons();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling the close keeps this instance alive so it can be shown again. Its
            // position is saved, the owner is restored, and the window is hidden below.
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
            MainWindowVM.FocusOnMainWindow();
        }

        private void textBox1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            Regex reg = new Regex("[^a-zA-Z0-9\\s]");
            if (reg.IsMatch(e.KeyChar.ToString()))
            {
                e.Handled = true;
            }
        }

        private void ReportName_KeyDown(object sender, KeyEventArgs e)
        {
            Regex reg = new Regex("[^a-zA-Z0-9\\s]");
            // The test runs on the key's enum name, not on a typed character. Key.A gives "A" and
            // Key.D1 gives "D1", and neither matches, so both keys pass.
            if (reg.IsMatch(e.Key.ToString()))
            {
                e.Handled = true;
            }
        }
    }
};
