/*
 * Shows the best five bids and offers through the shared BestFiveVM instance; a scrip code typed
 * and confirmed with Return selects the scrip and runs its query.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.View
{
    /// <summary>
    /// The best five market picture of the scrip chosen.
    /// </summary>
    public partial class BestFiveMarketPicture : Window
    {
        public BestFiveMarketPicture()
        {
            InitializeComponent();
            DataContext = BestFiveVM.GetInstance;
        }

        /// <summary>
        /// Other keys and non-numeric text do nothing; the code is set before MemberQueryBF runs.
        /// </summary>
        private void ScripCodeTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            int scripCode;
            if (e.Key == Key.Return && int.TryParse(ScripCodeTextBox.Text, out scripCode))
            {
                BestFiveVM.SelectedScripCode = scripCode;
                BestFiveVM.MemberQueryBF();
            }
        }

        /// <summary>
        /// Closing is cancelled and the window is hidden, so it can be shown again.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            e.Cancel = true;
            Hide();
        }
    }
}
