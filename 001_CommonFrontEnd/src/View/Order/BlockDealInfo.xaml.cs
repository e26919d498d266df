/*
 * Code-behind for the block deal info window, which gets its own view model on each construction
 * and hides the minimize and maximize buttons.
 */
using System.Windows;
using System.Windows.Controls;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Order;

namespace CommonFrontEnd.View.Order
{
    /// <summary>
    /// Interaction logic for BlockDealInfo.xaml
    /// </summary>
    public partial class BlockDealInfo
    {
        public BlockDealInfo()
        {
            InitializeComponent();
            DataContext = new BlockDealInfoVM();
            SourceInitialized += (x, y) =>
            {
                WindowExtensions.HideMinimizeAndMaximizeButtons(this);
            };
        }
    }
}
