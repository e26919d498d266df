/*
 * Represents one split-instruction row in a bulk-change grid: price condition and price,
 * retention, instruction type, quantities, member and trader identity, remarks, reply text and
 * deletion state. It derives from BaseViewModel, and most setters write the field and then raise a
 * notification under the property's own name. ParentInstructionID, BuyOrSell, ExecuteExchange,
 * ExecuteExch, InstructionStatus and SplitInstructionId are written silently, so a bound view does
 * not refresh when only those change. No setter compares old and new values, and none validates or
 * cross-checks fields.
 */
using static CommonFrontEnd.Common.Enumerations;
using static CommonFrontEnd.Common.Enumerations.Order;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Model.Institution
{
    public class SplitBulkChangeModel : BaseViewModel
    {
        private string _disclosedQuantity = null;
        /// <summary>
        /// OldPrice and ConditionPrice are independent strings and nothing here copies one into the
        /// other. A caller that compares the old price with the new one must set OldPrice itself.
        /// </summary>
        private string _OldPrice = null;
        /// <summary>
        /// The three enum fields start at their enum's zero value until assigned, and that value
        /// need not be a named member.
        /// </summary>
        private PriceConditionType _priceCondition;
        private RetType _retention;
        private OrderPriceType _instructionType;
        private string _remarks = null;
        private bool _IsInstructionActive;
        private string _scripCode = null;
        private string _memberName = null;
        /// <summary>
        /// MemberID and TraderID are ints that default to zero. MemberName, TraderName, BrokerName
        /// and DisplayMemTrdId are separate strings that the class never derives from the IDs.
        /// </summary>
        private int _memberID;
        private int _traderID;
        private string _traderName = null;
        private string _splitInstructionIdentifier = null;
        /// <summary>
        /// Both instruction IDs start at zero, so a zero looks the same as an ID that was never
        /// assigned.
        /// </summary>
        private int _parentInstructionId = 0;
        private string _reply = null;
        private bool _isDeleted;
        private string _aUDFlag;
        private string _BuyOrSell;
        /// <summary>
        /// ExecuteExchange and ExecuteExch are two separate backing fields, and setting one leaves
        /// the other untouched.
        /// </summary>
        private string _ExecuteExchange = null;
        private string _ExecuteExch = null;
        private InstructionStatus _instructionStatus;
        private int _SplitInstructionId = 0;
        private string _InternalRemarksForSplit = null;
        private string _conditionPrice = null;
        private string _ScripID = null;
        private string _Quantity = null;
        private string _Account = null;
        private string _BrokerName = null;
        private string _DisplayMemTrdId = null;

        public string DisclosedQuantity
        {
            get { return _disclosedQuantity; }
            // The field is written before the notification, so handlers that read
            // DisclosedQuantity see the new text. Quantities in this row are strings, so nothing
            // here stops non-numeric input from reaching the field.
            set 
            { _disclosedQuantity = value;
                NotifyPropertyChanged("DisclosedQuantity");
            }
        }
        public string OldPrice
        {
            get { return _OldPrice; }
            set
            {
                _OldPrice = value;
                NotifyPropertyChanged("OldPrice");
            }
        }
        public PriceConditionType PriceCondition
        {
            get { return _priceCondition; }
            set 
            { _priceCondition = value;
            NotifyPropertyChanged("PriceCondition");
            }
        }

        public RetType Retention
        {
            get { return _retention; }
            set 
            { _retention = value;
            NotifyPropertyChanged("Retention");
            }
        }

        public OrderPriceType InstructionType
        {
            get { return _instructionType; }
            set
            {
                _instructionType = value;
                NotifyPropertyChanged("InstructionType");
            }    
        }

        public string Remarks
        {
            get { return _remarks; }
            set 
            { _remarks = value;
            NotifyPropertyChanged("Remarks");
            }
        }

        public bool IsInstructionActive
        {
            get { return _IsInstructionActive; }
            set 
            { _IsInstructionActive = value;
            NotifyPropertyChanged("IsInstructionActive");
            }
        }

        public string ScripCode
        {
            get { return _scripCode; }
            set 
            { _scripCode = value;
            NotifyPropertyChanged("ScripCode");
            }
        }

        public string MemberName
        {
            get { return _memberName; }
            set 
            { _memberName = value;
            NotifyPropertyChanged("MemberName");
            }
        }

        public int MemberID
        {
            get { return _memberID; }
            set 
            { _memberID = value;
            NotifyPropertyChanged("MemberID");
            }
        }

        public int TraderID
        {
            get { return _traderID; }
            set 
            { _traderID = value;
            NotifyPropertyChanged("TraderID");
            }
        }

        public string TraderName
        {
            get { return _traderName; }
            set 
            { _traderName = value;
            NotifyPropertyChanged("TraderName");
            }
        }
        public string SplitInstructionIdentifier
        {
            get { return _splitInstructionIdentifier; }
            set 
            {   _splitInstructionIdentifier = value;
            NotifyPropertyChanged("SplitInstructionIdentifier");
            }
        }

        /// <summary>
        /// This links the split to its parent, but it is set silently, so a view bound before it is
        /// assigned keeps showing the earlier value.
        /// </summary>
        public int ParentInstructionID
        {
            get { return _parentInstructionId; }
            set { _parentInstructionId = value; }
        }

        public string Reply
        {
            get { return _reply; }
            set 
            { _reply = value;
            NotifyPropertyChanged("Reply");
            }
        }

        /// <summary>
        /// Setting IsDeleted only records the flag and raises a notification. It does not remove
        /// the row from any collection.
        /// </summary>
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set 
            {   _isDeleted = value;
            NotifyPropertyChanged("IsDeleted");
            }
        }

        public string AUDFlag
        {
            get { return _aUDFlag; }
            set 
            {   _aUDFlag = value;
            NotifyPropertyChanged("AUDFlag");
            }
        }

        public string BuyOrSell
        {
            get { return _BuyOrSell; }
            set { _BuyOrSell = value; }
        }

        public string ExecuteExchange
        {
            get { return _ExecuteExchange; }
            set { _ExecuteExchange = value; }
        }

        public string ExecuteExch
        {
            get { return _ExecuteExch; }
            set { _ExecuteExch = value; }
        }

        public InstructionStatus InstructionStatus
        {
            get { return _instructionStatus; }
            set { _instructionStatus = value; }
        }
        /// <summary>
        /// SplitInstructionId is an int kept apart from the string SplitInstructionIdentifier, and
        /// the class does not keep the two in step.
        /// </summary>
        public int SplitInstructionId
        {
            get { return _SplitInstructionId; }
            set { _SplitInstructionId = value; }
        }

        public string InternalRemarksForSplit
        {
            get { return _InternalRemarksForSplit; }
            set
            { _InternalRemarksForSplit = value;
            NotifyPropertyChanged("InternalRemarksForSplit");
            }
        }

        public string ConditionPrice
        {
            get { return _conditionPrice; }
            set
            { _conditionPrice = value;
            NotifyPropertyChanged("ConditionPrice");
            }
        }

        public string ScripID
        {
            get { return _ScripID; }
            set
            {
                _ScripID = value;
                NotifyPropertyChanged("ScripID");
            }
        }

        public string Quantity
        {
            get { return _Quantity; }
            set
            {
                _Quantity = value;
                NotifyPropertyChanged("Quantity");
            }
        }

        public string Account
        {
            get { return _Account; }
            set
            {
                _Account = value;
                NotifyPropertyChanged("Account");
            }
        }

        public string BrokerName
        {
            get { return _BrokerName; }
            set
            {
                _BrokerName = value;
                NotifyPropertyChanged("BrokerName");
            }
        }

        public string DisplayMemTrdId
        {
            get { return _DisplayMemTrdId; }
            set
            {
                _DisplayMemTrdId = value;
                NotifyPropertyChanged("DisplayMemTrdId");
            }
        }


    }
}
