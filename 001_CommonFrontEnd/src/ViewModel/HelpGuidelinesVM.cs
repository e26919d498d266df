/*
 * Supplies the text and close commands for the odd lot trading help window. The constructor fills
 * Guidelines with fixed help text, and setting it raises a change notice so a bound view shows it.
 * The Escape and OK commands run the same close routine. That routine finds the open
 * HelpGuidelines window, removes its name from the window registry in CommonFunctions, and closes
 * it. GetInstance hands out one shared instance.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.View.Order;
using System;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel
{
    class HelpGuidelinesVM : BaseViewModel
    {
        /// <summary>
        /// Holds the shared instance and stays null until GetInstance is first read.
        /// </summary>
        private static HelpGuidelinesVM _getinstance = null;

        public static HelpGuidelinesVM GetInstance
        {
            get
            {
                // The instance is created on first access only, so later reads return the same
                // object and the same Guidelines text.
                if (_getinstance == null)
                {
                    _getinstance = new HelpGuidelinesVM();
                }
                return _getinstance;
            }
        }

        private string _Guidelines;
        public string Guidelines
        {
            get
            {
                return _Guidelines;
            }
            set
            {
                _Guidelines = value;
                // Raising the notice lets a bound view pick up the text that the constructor
                // assigns.
                NotifyPropertyChanged("Guidelines");
            }
        }


        private RelayCommand _ShortCut_Escape;
        public RelayCommand ShortCut_Escape
        {
            get
            {
                // The command is built on first read and then cached, so the view keeps binding to
                // one command object.
                return _ShortCut_Escape ?? (_ShortCut_Escape = new RelayCommand((e) => CloseOnCancel_click(e)));
            }
        }
        private void CloseOnCancel_click(object e)  // close click from keyboard escape key
        {
            // Picks the first HelpGuidelines among the application's open windows; if none is
            // open, the routine does nothing.
            HelpGuidelines window = Application.Current.Windows.OfType<HelpGuidelines>().FirstOrDefault();
            if (window != null)
            {
                // The name is removed from the registry before the window closes, so the registry
                // no longer lists it.
                CommonFunctions.RemoveFromWindowsDict(window?.Name);
                window?.Close();
            }
        }
        private RelayCommand _OKButton;
        public RelayCommand OKButton
        {
            get
            {
                return _OKButton ?? (_OKButton = new RelayCommand((e) => OKButton_Click(e)));
            }
        }
        /// <summary>
        /// OK has no behavior of its own and closes the window exactly as Escape does.
        /// </summary>
        private void OKButton_Click(object e)
        {
            CloseOnCancel_click(e);
        }

        public HelpGuidelinesVM()
        {
            // Lines are joined with Environment.NewLine, and doubled breaks leave a blank line
            // after each section heading.
            Guidelines = "Odd Lot Trading:" + Environment.NewLine + Environment.NewLine
                 + "In this section you will learn about the OddLot trading feature of the trading" + Environment.NewLine
                 + "system where orders of quantities other than market lots can be traded." + Environment.NewLine
                 + "OddLot orders can be entered only during continuous session." + Environment.NewLine
                 + "OddLot is Not Allowed for Derivative & Currency Scrip." + Environment.NewLine + Environment.NewLine
                 + "Functionality Details:" + Environment.NewLine
                 + "After opening the Odd Lot Order View Window, Select any scrip id or scrip code," + Environment.NewLine
                 + "After that click on refresh button." + Environment.NewLine
                 + "In the Market depth section there are two grids" + Environment.NewLine
                 + "1.Odd Lot Bid" + Environment.NewLine
                 + "2.Odd Lot Offers" + Environment.NewLine
                 + "If any orders are already present for the selected scrip id or scrip code then" + Environment.NewLine
                 + "user can view those orders in these datagrids." + Environment.NewLine
                 + "If user click on the Add Odd Lot Order, then user can enter the Odd Lot orders" + Environment.NewLine
                 + " by the new window named as Odd Lot/Grab Order Entry." + Environment.NewLine
                 + "If user selects any order from datagrid and clicks on Open Order Entry" + Environment.NewLine
                 + "For Grab button, then the selected orders Rate, Quantity and order id fields" + Environment.NewLine
                 + "will be displayed in Odd Lot/Grab Order Entry window, So it will be easier" + Environment.NewLine
                 + "for user to place the order." + Environment.NewLine
                 + "If user selects Odd Lot bid and clicks on Open Order Entry for Grab button then" + Environment.NewLine
                 + "in Odd Lot/Grab Order the Sell radio button will be checked so" + Environment.NewLine
                 + "that user can easily grab Sell Order and vice versa." + Environment.NewLine
                 + "Order Id field is valid only for grab orders and while placing odd lot order," + Environment.NewLine
                 + " the Order id field should be empty.";

        }
    }
}
