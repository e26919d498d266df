/*
 * An option window bound to a new OptionVM per instance. Closing is cancelled and the window is
 * hidden instead, after its location is saved and its owner, if one is set, is re-enabled and
 * activated.
 */
using CommonFrontEnd.ViewModel.Trade;
using System.Windows;
using System.Windows.Controls;

namespace CommonFrontEnd.View.Trade
{
    public partial class Option : Common.TitleBarHelperClass
    {
        public Option()
        {
            InitializeComponent();
            DataContext = new OptionVM();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            e.Cancel = true;
            Common .CommonFunctions.SetWindowsLocation(this);
            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }
            Hide();
        }

    }
}
