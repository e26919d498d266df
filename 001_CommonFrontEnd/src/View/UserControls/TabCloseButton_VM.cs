/*
 * Handles a click on a tab's close button in the first open MarketWatch window. It finds the tab
 * by walking up the parents of the clicked element to read the header's title and a container's
 * Name. It then searches SnPSensexTab for the TabItem that matches both values. For a user-defined
 * watch with unsaved changes, it asks whether to save before MarketWatchVM deletes the tab, and it
 * hides the scrip grid once no tabs remain.
 */
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Touchline;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace CommonFrontEnd.View.UserControls
{
    public class TabCloseButton_VM
    {
        public TabCloseButton_VM()
        {
        }
        public static void TabBtnClose_Click(object sender, RoutedEventArgs e)
        {
            // Only the first MarketWatch window found is used, and the next line assumes one is
            // open.
            var wind = Application.Current.Windows.OfType<MarketWatch>().FirstOrDefault();
            TabControl SnPSensexTab = wind.SnPSensexTab;



            // The casts expect the clicked button to sit exactly three Parent steps below its
            // TabCloseButton header, whose label text is the tab title.
            string SelectedItemTabName = ((TabCloseButton)((FrameworkElement)((FrameworkElement)((FrameworkElement)sender).Parent).Parent).Parent).TabLblTitle.Content.ToString();
            // Five Parent steps up from the original source must reach an element whose Name
            // equals the TabItem's Name.
            string str1 = ((FrameworkElement)((FrameworkElement)((FrameworkElement)((FrameworkElement)((FrameworkElement)e.OriginalSource).Parent).Parent).Parent).Parent).Name;
            List<TabItem> list = new List<TabItem>();
            list = SnPSensexTab.ItemContainerGenerator.Items.Cast<TabItem>().ToList();

            for (int i = 0; i < list.Count; i++)
            {
                var Lblname = ((TabCloseButton)list[i].Header).TabLblTitle.Content.ToString();
                var TabName = list[i].Name;

                // Requiring both the title and the name to match tells apart tabs that share the
                // same title.
                if (SelectedItemTabName == Lblname && str1 == TabName)
                {
                    if (MarketWatchVM.FileType == "UserDefine" && MarketWatchVM.isWatchChanged)
                    {

                        var msg = MessageBox.Show("You have made changes in your MarketWatch.\nDo you want to save the changes?", "Warning", MessageBoxButton.YesNo);
                        if (msg == MessageBoxResult.Yes)
                        {
                            MarketWatchVM.OnClickOfSaveProfileSelection(null);
                            // isWatchChanged is cleared for either answer, so the user is asked
                            // only once for the current changes.
                            MarketWatchVM.isWatchChanged = false;
                        }
                        else
                            MarketWatchVM.isWatchChanged = false;

                    }

                    // The tab is deleted together with its index, and break makes sure only the
                    // first matching tab is removed.
                    MarketWatchVM.DeleteTabItems_Click(list[i], i);
                    break;
                }
            }

            // After the last tab closes, the market watch data grid is hidden because there is
            // nothing left to show.
            if (SnPSensexTab.Items.Count == 0)
            {
                DataGrid scripDataGrid = null;
                scripDataGrid = wind.dataGridView1;
                scripDataGrid.Visibility = System.Windows.Visibility.Hidden;

            }

        }
    }
}
