/*
 * Holds one row of rate, quantity and order id; Rate and Qty are Int32 and notify through the
 * inherited NotifyPropertyChanged.
 */
using CommonFrontEnd.ViewModel;
using System;

namespace CommonFrontEnd.Model.Order
{
    public class OddLotModel: BaseViewModel
    {
        #region Var Declaration
        private Int32 _Rate;
        private Int32 _qty;
        private String _ordID;

        public Int32 Rate
        {
            get
            {
                return _Rate;
            }
            set
            {
                _Rate = value;
                NotifyPropertyChanged("Rate");
            }

        }

        public Int32 Qty
        {
            get
            {
                return _qty;
            }
            set
            {
                _qty = value;
                NotifyPropertyChanged("Qty");
            }
        }

        /// <summary>
        /// Unlike Rate and Qty, setting ordID stores the value without raising a notification, and
        /// ordID stays null until set.
        /// </summary>
        public string ordID
        {
            get
            {
                return _ordID;
            }
            set
            {
                _ordID = value;
            }
        }
        #endregion
    }
}
