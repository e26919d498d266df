/*
 * Builds one tab per saved watch of MarketWatchVM and lets the user switch, add and save watches.
 * Each tab's Tag carries its watch name, and that is how a selection reaches the view model.
 * Closing hides the window instead of closing it.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CommonFrontEnd.View.UserControls;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.View
{
    /// <summary>
    /// The touchline: one tab a watch of the user, the grid showing the scrips of the tab chosen.
    /// </summary>
    public partial class MarketWatch : Window
    {
        public MarketWatch()
        {
            InitializeComponent();
            DataContext = new MarketWatchVM();
            // Listen and ReadWatches run first, because the tabs are built from the names in
            // Watches.
            MarketWatchVM.Listen();
            MarketWatchVM.ReadWatches();
            foreach (string name in MarketWatchVM.Watches.Keys)
                AddTab(name);
        }

        private void AddTab(string name)
        {
            TabCloseButton header = new TabCloseButton();
            header.TabLblTitle.Content = name;
            header.TabBtnClose.Content = "x";
            header.TabBtnClose.Click += TabCloseButton_VM.TabBtnClose_Click;
            // Name uses the tab count before adding, e.g. the third tab is Watch2; Tag holds the
            // watch name that SelectWatch receives.
            TabItem tab = new TabItem { Header = header, Name = "Watch" + SnPSensexTab.Items.Count, Tag = name };
            SnPSensexTab.Items.Add(tab);
            SnPSensexTab.SelectedItem = tab;
            dataGridView1.Visibility = Visibility.Visible;
        }

        private void SnPSensexTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TabItem tab = SnPSensexTab.SelectedItem as TabItem;
            // SelectionChanged bubbles up from inner selectors such as the grid, so only the tab
            // control's own event switches the watch.
            if (e.OriginalSource == SnPSensexTab && tab != null)
                MarketWatchVM.SelectWatch((string)tab.Tag);
        }

        private void NewWatchButton_Click(object sender, RoutedEventArgs e)
        {
            // Named from the count of saved watches, e.g. two watches give Watch 3.
            AddTab("Watch " + (MarketWatchVM.Watches.Count + 1));
        }

        private void SaveWatchButton_Click(object sender, RoutedEventArgs e)
        {
            MarketWatchVM.OnClickOfSaveProfileSelection(null);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            e.Cancel = true;
            Hide();
        }
    }
}
