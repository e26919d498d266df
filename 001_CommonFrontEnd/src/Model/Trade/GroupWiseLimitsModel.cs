/*
 * Holds one group's buy and sell limit figures for display. Each setter stores its value and then
 * passes the property's name to NotifyPropertyChanged inherited from ViewModel.BaseViewModel.
 */
using System;

namespace CommonFrontEnd.Model.Trade
{
    public class GroupWiseLimitsModel : ViewModel.BaseViewModel
    {
        private string _Group;
        public string Group
        {
            get { return _Group; }
            set
            {
                _Group = value;
                NotifyPropertyChanged("Group");
            }
        }

        /// <summary>
        /// Double values, so amounts such as 0.1 are not exact in binary; no rounding happens here.
        /// </summary>
        private Double _BuyValue;
        public Double BuyValue
        {
            get { return _BuyValue; }
            set
            {
                _BuyValue = value;
                NotifyPropertyChanged("BuyValue");
            }
        }

        /// <summary>
        /// The backing field is named _SellValueVar, but the name passed on change is the property
        /// name SellValue. Keep that literal in step with any rename of the property.
        /// </summary>
        private Double _SellValueVar;
        public Double SellValue
        {
            get { return _SellValueVar; }
            set
            {
                _SellValueVar = value;
                NotifyPropertyChanged("SellValue");
            }
        }

        private Double _AvlBuy;
        public Double AvlBuy
        {
            get { return _AvlBuy; }
            set
            {
                _AvlBuy = value;
                NotifyPropertyChanged("AvlBuy");
            }
        }

        private Double _AvlSell;
        public Double AvlSell
        {
            get { return _AvlSell; }
            set
            {
                _AvlSell = value;
                NotifyPropertyChanged("AvlSell");
            }
        }

        private string _Status;
        public string Status
        {
            get { return _Status; }
            set
            {
                _Status = value;
                NotifyPropertyChanged("Status");
            }
        }
    }
}
