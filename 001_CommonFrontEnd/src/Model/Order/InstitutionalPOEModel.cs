/*
 * Holds one order row for binding: a scrip code as a 64-bit number, then side, scrip id, quantity,
 * rate, client, status, average rate and executed quantity as text. Each property except
 * isInstOrder stores its value and then calls the inherited NotifyPropertyChanged with its own
 * name. Nothing here parses or checks the text fields, so the numeric ones may hold any string.
 */
using CommonFrontEnd.ViewModel;
using System;

namespace CommonFrontEnd.Model.Order
{
    public class InstitutionalPOEModel: BaseViewModel
    {
        #region Var Declaration
        private Int64 _scripCode;
        private string _BuySell;
        private string _ScripID;
        private string _qty;
        private string _Rate;
        private string _ClientID;
        private string _Status;
        private string _AvgRate;
        private string _Execqty;
        /// <summary>
        /// Plain auto-property: it defaults to false and changing it raises no notification, unlike
        /// the properties around it.
        /// </summary>
        public bool isInstOrder { get; set; }

        /// <summary>
        /// ScripCode is numeric and reads 0 until set, while the string fields read null.
        /// </summary>
        public Int64 ScripCode
        {
            get
            {
                return _scripCode;
            }
            set
            {
                _scripCode = value;
                NotifyPropertyChanged("ScripCode");
            }

        }

        public string BuySell
        {
            get
            {
                return _BuySell;
            }
            set
            {
                _BuySell = value;
                NotifyPropertyChanged("BuySell");
            }
        }

        public string ScripID
        {
            get
            {
                return _ScripID;
            }
            set
            {
                _ScripID = value;
                NotifyPropertyChanged("ScripID");
            }
        }

        /// <summary>
        /// Lowercase name; the notification string "qty" must keep the same case, since property
        /// names are case-sensitive and "Qty" would name a different property.
        /// </summary>
        public string qty
        {
            get
            {
                return _qty;
            }
            set
            {
                _qty = value;
                NotifyPropertyChanged("qty");
            }
        }

        public string Rate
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

        public string ClientID
        {
            get
            {
                return _ClientID;
            }
            set
            {
                _ClientID = value;
                NotifyPropertyChanged("ClientID");
            }
        }

        public string Status
        {
            get
            {
                return _Status;
            }
            set
            {
                _Status = value;
                NotifyPropertyChanged("Status");
            }
        }

        public string AvgRate
        {
            get
            {
                return _AvgRate;
            }
            set
            {
                _AvgRate = value;
                NotifyPropertyChanged("AvgRate");
            }
        }

        /// <summary>
        /// Execqty is text separate from qty; no code here compares them or keeps the executed
        /// quantity within the ordered quantity.
        /// </summary>
        public string Execqty
        {
            get
            {
                return _Execqty;
            }
            set
            {
                _Execqty = value;
                NotifyPropertyChanged("Execqty");
            }
        }
        #endregion
    }

}
