/*
 * Holds one parent instruction as plain data: side, scrip, price and quantities, a deletion flag,
 * a price condition with its price, account, remarks, last-update text and user and dealer
 * identifiers. Unlike the other models here, it does not derive from BaseViewModel and raises no
 * change notifications. Every property is a direct pass-through to its field.
 */
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Model.Institution
{
    public class ParentInstructionDetails
    {
        private int _parentInstructionID;
        private string _buyOrSell;
        private string _scripID;
        private string _scripCode;
        private string _price;
        /// <summary>
        /// Quantity and PendingQuantity are strings while TradedQuantity and DeletedQuantity are
        /// longs, so any arithmetic across them needs parsing first. Nothing here checks that
        /// pending, traded and deleted add up to the total.
        /// </summary>
        private string _quantity;
        private string _pendingQuantity;
        private long _tradedQuantity;
        private long _deletedQuantity;
        /// <summary>
        /// _isDeleted is independent of _deletedQuantity, and setting one does not change the
        /// other.
        /// </summary>
        private bool _isDeleted;
        /// <summary>
        /// _priceCondition and _conditionPrice are stored separately, with no check that a price is
        /// present for the chosen condition.
        /// </summary>
        private PriceConditionType _priceCondition;
        private string _conditionPrice;
        private string _account;
        private string _remarks;
        /// <summary>
        /// LastUpdated is text, stored as given with no date parsing.
        /// </summary>
        private string _lastUpdated;
        private int _userId;
        private int _dealerId;

        public int ParentInstructionID
        {
            get { return _parentInstructionID; }
            set { _parentInstructionID = value; }
        }

        public string BuyOrSell
        {
            get { return _buyOrSell; }
            set { _buyOrSell = value; }
        }

        public string ScripID
        {
            get { return _scripID; }
            set { _scripID = value; }
        }
        public string ScripCode
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }

        public string Price
        {
            get { return _price; }
            set { _price = value; }
        }

        public string Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }

        public string PendingQuantity
        {
            get { return _pendingQuantity; }
            set { _pendingQuantity = value; }
        }

        public long TradedQuantity
        {
            get { return _tradedQuantity; }
            set { _tradedQuantity = value; }
        }

        public long DeletedQuantity
        {
            get { return _deletedQuantity; }
            set { _deletedQuantity = value; }
        }

        public bool IsDeleted
        {
            get { return _isDeleted; }
            set { _isDeleted = value; }
        }

        public PriceConditionType PriceCondition
        {
            get { return _priceCondition; }
            set { _priceCondition = value; }
        }

        public string ConditionPrice
        {
            get { return _conditionPrice; }
            set { _conditionPrice = value; }
        }

        public string Account
        {
            get { return _account; }
            set { _account = value; }
        }

        public string Remarks
        {
            get { return _remarks; }
            set { _remarks = value; }
        }

        public string LastUpdated
        {
            get { return _lastUpdated; }
            set { _lastUpdated = value; }
        }
        public int UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        public int DealerId
        {
            get { return _dealerId; }
            set { _dealerId = value; }
        }
    }
}
