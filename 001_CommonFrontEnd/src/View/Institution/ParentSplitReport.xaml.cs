/*
 * Shows a report of parent orders grouped by parent, with the shared ParentSplitReportVM instance
 * as data context. Each group's header is converted into its split rows by
 * GroupToSplitInfoConverter, which asks the view model for the splits of the group's ParentID.
 * Expand and collapse are driven by one shared Is_Expanded flag. Once the toggle button has been
 * clicked, each expander that loads takes that flag, and Refresh sets it back to collapsed.
 * ParentInfoClass holds parent-level quantities and prices, and SplitINfoClass holds the per-split
 * values.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Controller;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using System;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace CommonFrontEnd.View.Institution
{
    /// <summary>
    /// Interaction logic for ParentSplitReport.xaml
    /// </summary>
    public partial class ParentSplitReport : Window
    {

        /// <summary>
        /// Stays false until the toggle button is first clicked and is never reset, so before that
        /// click expanders keep the state set in markup.
        /// </summary>
        bool IsExpanderBtn_Click = false;
        public ParentSplitReport()
        {
            InitializeComponent();
            this.DataContext = ParentSplitReportVM.GetInstance;

        }

        private void GridData_Sorting(object sender, DataGridSortingEventArgs e)
        {
        }
        private void ExpanderUI_Loaded(object sender, RoutedEventArgs e)
        {
            // Each expander loaded after the first toggle click takes the shared state, so group
            // containers created later match the others.
            if (IsExpanderBtn_Click)
                ((Expander)sender).IsExpanded = ParentSplitReportVM.GetInstance.Is_Expanded;
        }

        private void ExpanderBtn_Click(object sender, RoutedEventArgs e)
        {
            // Flips the shared flag and enables the Loaded handler above, so expanders loaded from
            // now on follow this state.
            ParentSplitReportVM.GetInstance.Is_Expanded = !ParentSplitReportVM.GetInstance.Is_Expanded;
            IsExpanderBtn_Click = true;
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // Resets the shared state to collapsed; after a toggle click, expanders loaded
            // afterwards therefore come up closed.
            ParentSplitReportVM.GetInstance.Is_Expanded = false;
        }

        private void ExpanderUI_Expanded(object sender, RoutedEventArgs e)
        {
            // Expanding any group clears the reply box.
            ReplyBox.Text = "";
        }

    }

    /// <summary>
    /// The setters raise no change notification, so editing an existing instance does not update
    /// bound controls.
    /// </summary>
    public class ParentInfoClass : BaseViewModel
    {
        public string DealerName { get; set; }
        public int ParentID { get; set; }
        public string BuySell { get; set; }
        public string ParentQty { get; set; }
        public string Scheme { get; set; }
        public long AllocatedQty { get; set; }
        public long TradedQty { get; set; }
        public long NotTradedQty { get; set; }
        public string ScripID { get; set; }
        public long NotAllocatedQty { get; set; }
        public string AvgParentTradedPrice { get; set; }
        public string Cond_Price { get; set; }
    }

    /// <summary>
    /// SplitID, TradedQty, AvgTradedPrice, SplitPrice and BuySell raise change notification;
    /// BrokerName, AllocatedQty and NotTradedQty do not.
    /// </summary>
    public class SplitINfoClass : BaseViewModel
    {
        private int _SplitID;
        public int SplitID
        {
            get { return _SplitID; }
            set
            {
                _SplitID = value;
                NotifyPropertyChanged("SplitID");
            }
        }


        private string _BrokerName;
        public string BrokerName
        {
            get { return _BrokerName; }
            set
            {
                _BrokerName = value;
            }
        }
        private string _AllocatedQty;
        public string AllocatedQty
        {
            get { return _AllocatedQty; }
            set
            {
                _AllocatedQty = value;
            }
        }


        private long _TradedQty;
        public long TradedQty
        {
            get { return _TradedQty; }
            set
            {
                _TradedQty = value;
                NotifyPropertyChanged("TradedQty");
            }
        }
        private long _NotTradedQty;
        public long NotTradedQty
        {
            get { return _NotTradedQty; }
            set
            {
                _NotTradedQty = value;
            }

        }




        private string _AvgTradedPrice;
        public string AvgTradedPrice
        {
            get { return _AvgTradedPrice; }
            set
            {
                _AvgTradedPrice = value;
                NotifyPropertyChanged("AvgTradedPrice");
            }
        }
        private string _SplitPrice;
        public string SplitPrice
        {
            get { return _SplitPrice; }
            set
            {
                _SplitPrice = value;
                NotifyPropertyChanged("SplitPrice");
            }
        }
        private string _BuySell;
        public string BuySell
        {
            get { return _BuySell; }
            set
            {
                _BuySell = value;
                NotifyPropertyChanged("BuySell");
            }
        }
    }

    /// <summary>
    /// One-way converter that turns a grid group item into the split rows of that group's parent.
    /// </summary>
    public class GroupToSplitInfoConverter : System.Windows.Data.IValueConverter
    {
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The conversion goes one way only; writing back through the binding throws.
            throw new NotSupportedException();
        }
        object System.Windows.Data.IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Expects a GroupItem whose content is a CollectionViewGroup, and takes the ParentID
            // of the group's first item to stand for the whole group.
            var groupItem = value as GroupItem;
            var group = groupItem.Content as CollectionViewGroup;
            ParentInfoClass p1 = group.Items[0] as ParentInfoClass;
            return ParentSplitReportVM.GetInstance.SplitInfo(p1.ParentID);

        }
    }
}
