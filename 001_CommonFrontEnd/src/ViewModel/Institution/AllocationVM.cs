/*
 * Lets the user spread one parent instruction's quantity over named schemes, then sends the result
 * to the server as a chain of single requests. PopulateData loads a parent and its balance. One of
 * four entry modes picks the field the user types, and the property setters derive the other
 * three. AddButton and Remove change objAllocationDict, SplitInstructionList and BalanceQuantity
 * together, and Remove queues server-held rows for deletion. Saveclick sends the first request.
 * TakeActionOnResponse then sends each next row and each deletion, moving the static cursors
 * orderId and deleteorderId. Submit finally hands the schemes to SplitAllocationVM.
 */
#region UsingDirectives
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Admin;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Institution;
using CommonFrontEnd.ViewModel.Institution;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Data;
using System.Globalization;
using CommonFrontEnd.View.Admin;
#endregion
namespace CommonFrontEnd.ViewModel.Institution
{
    /// <summary>
    /// Shared view model for the allocation window. Besides its own fields it reads and edits
    /// MainWindowVM's instruction memories, SplitAllocationVM's split lists and
    /// MemoryManager.DummyParentAllocationDictionary, which describes the request most recently
    /// sent.
    /// </summary>
    class AllocationVM : BaseViewModel
    {
        /// <summary>
        /// Passed as the screen name to every error-log call in this class.
        /// </summary>
        public static string Title = "Parent Instruction Allocation";
       
            /// <summary>
            /// Cached reference to the open AllocationScreen. Several members refresh it from
            /// Application.Current.Windows, so it follows whichever AllocationScreen is open at
            /// that moment.
            /// </summary>
            public static AllocationScreen AllocationScreenView = null;
       
        /// <summary>
        /// Scratch texts for the four detail slots of WriteIntoInstitueErrorLogFile. Each failing
        /// validation overwrites them just before it logs.
        /// </summary>
        private string propertyNameAndValueText1 = string.Empty;
        private string propertyNameAndValueText2 = string.Empty;
        private string propertyNameAndValueText3 = string.Empty;
        private string propertyNameAndValueText4 = string.Empty;

        /// <summary>
        /// Passed as the last two arguments of every error-log call.
        /// </summary>
        private int _parentInstructionIDSubmit = 0;
        private int _splitInstructionIDSubmit = 0;

        #region Constructors
        /// <summary>
        /// Holds every pending or submitted allocation row, for all parents loaded so far, keyed
        /// "&lt;ParentInstructionID&gt;_&lt;SchemeName&gt;". It is static and the constructor
        /// creates it only when null, so rows outlive a single window load. The grid rows in
        /// SplitInstructionList are these same objects, so editing one edits the other.
        /// </summary>
        public static Dictionary<string, ParentInstructionModel> objAllocationDict;
        /// <summary>
        /// Holds rows the server already has that the user removed. It uses the same key format,
        /// and Remove flags each entry "D". The constructor replaces it with an empty dictionary.
        /// </summary>
        public static Dictionary<string, ParentInstructionModel> objDeleteDict;

        #endregion
        /// <summary>
        /// When this is not empty, each allocation reply adds one to submitcount.
        /// </summary>
        public string index;
        /// <summary>
        /// Backing list for the grid. AddinDataGrid rebuilds it, and a save walks it by index, so
        /// its order is the order in which requests are sent.
        /// </summary>
        private ObservableCollection<ParentInstructionModel> _splitInstructionList;
        private ObservableCollection<ParentInstructionModel> _DeleteList;
        private ParentInstructionModel _selectedSplitInstruction;
        private string _replyMessage;
        private bool _abstab;
        private bool _percenttab;
        private int _parentInstructionID;
        private bool _Enabledvisiblity;
        private int _SplitID;
        private string _buyOrSell;
        private string _scripID;
        private string _price;
        private double _PriceSort;
        private string _SchemeName;
        private string _ValueinPercentage;
        private string _AbsoluteValue;
        private string _QuantityinPercentage;
        private string _AbsoluteQuantity;
        private string _BalanceQuantity;
        private string _quantity;
        private double _QuantitySortParent;
        private string _PendingQuantitySort;
        private long _tradedQuantity;
        private bool _PercentValue;
        private bool _AbsValue;
        private bool _PercentQuantity;
        private bool _AbsQuantity;
        private bool _absreadonly;
        private bool _quantperreadonly;
        private bool _Valueperreadonly;
        private bool _Valueabsreadonly;
        private PriceConditionType _priceCondition;
        private double _PriceConditionSort;
        private string _conditionPrice;
        private double _ConditionPriceSort;
        private string _account;
        private int _userId;
        private int _traderId;
        private RelayCommand _closeWindowOnEscCommand;
        private RelayCommand _SaveCommand;
        private RelayCommand _deleteSplitInstructionCommand;
        private RelayCommand _AddCommand;
        private short _initiateFrom;
        private string _instructionStatus;
        /// <summary>
        /// This property holds the value of _getinstance reference of 
        /// object for AllocationVM calss.
        /// </summary>
        public static AllocationVM _getinstance;
        /// <summary>
        /// This property initialises the instance of an object for the AllocationVM class.
        /// </summary>
        public static AllocationVM GetInstance
        {
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new AllocationVM();
                }
               
                return _getinstance;
            }
        }



        public ObservableCollection<ParentInstructionModel> SplitInstructionList
        {
            get { return _splitInstructionList; }
            set
            {
                _splitInstructionList = value;
                NotifyPropertyChanged("SplitInstructionList");
            }
        }
        /// <summary>
        /// Grid view of objDeleteDict, sorted by scheme name. The delete phase of a save indexes it
        /// by deleteorderId.
        /// </summary>
        public ObservableCollection<ParentInstructionModel> DeleteList
        {
            get { return _DeleteList; }
            set
            {
                _DeleteList = value;
                NotifyPropertyChanged("DeleteList");
            }
        }
        public ParentInstructionModel SelectedSplitInstruction
        {
            get
            {
                return _selectedSplitInstruction;
            }
            set
            {
                _selectedSplitInstruction = value;
                // Selecting a row loads it back into the entry fields. A null selection only
                // raises the change notice.
                if (SelectedSplitInstruction != null)
                {
                    // A non-null selection needs an AllocationScreen to be open, because the
                    // selected index is read from that window's grid.
                    if (AllocationScreenView == null)
                        AllocationScreenView = Application.Current.Windows.OfType<AllocationScreen>().FirstOrDefault();
                    dgIndex = AllocationScreenView.DataGridParentInstruction.SelectedIndex;
                    // UpdateSelectedValue switches to absolute-quantity mode and loads the row's
                    // quantity. A later Add with the same scheme name therefore takes the update
                    // path.
                    UpdateSelectedValue();
                }


                NotifyPropertyChanged("SelectedSplitInstruction");
            }
        }
        public string ReplyMessage
        {
            get { return _replyMessage; }
            set
            {
                _replyMessage = value;
                NotifyPropertyChanged("ReplyMessage");
            }
        }
        public bool abstab
        {
            get { return _abstab; }
            set
            {
                _abstab = value;
                NotifyPropertyChanged("abstab");

            }
        }
        public bool percenttab
        {
            get { return _percenttab; }
            set
            {
                _percenttab = value;
                NotifyPropertyChanged("percenttab");

            }
        }
        public int ParentInstructionID
        {
            get { return _parentInstructionID; }
            set
            {
                _parentInstructionID = value;
                NotifyPropertyChanged("ParentInstructionID");
            }
        }

        public bool Enabledvisiblity
        {
            get { return _Enabledvisiblity; }
            set
            {
                _Enabledvisiblity = value;
                NotifyPropertyChanged("Enabledvisiblity");
            }
        }
        public int SplitID
        {
            get
            {
                return _SplitID;
            }
            set
            {
                _SplitID = value;
                NotifyPropertyChanged("SplitID");
            }
        }
        public string BuyOrSell
        {
            get { return _buyOrSell; }
            set
            {
                _buyOrSell = value;
                NotifyPropertyChanged("BuyOrSell");
            }
        }
        public string ScripID
        {
            get { return _scripID; }
            set
            {
                _scripID = value;
                NotifyPropertyChanged("ScripID");
            }
        }
        public string Price
        {
            get { return _price; }
            set
            {
                _price = value;
                if (Price != null)
                    PriceSort = Convert.ToDouble(Price);
                NotifyPropertyChanged("Price");
            }
        }

        public double PriceSort
        {
            get
            {
                return _PriceSort;
            }
            set
            {
                _PriceSort = value;
                NotifyPropertyChanged("PriceSort");
            }
        }
        public string SchemeName
        {
            get
            {
                return _SchemeName;
            }
            set
            {
                _SchemeName = value;
                NotifyPropertyChanged("SchemeName");
            }
        }
        public string ValueinPercentage
        {
            get
            {
                return _ValueinPercentage;
            }
            set
            {
                _ValueinPercentage = value;
                if (ValidateDot())
                {
                    if (PercentValue)
                    {
                            OnchangeofPercentValueChange();
                    }
                       
                }
               
                NotifyPropertyChanged("ValueinPercentage");
            }
        }

        

        /// <summary>
        /// Example in percentage-of-value mode, with ConditionPrice 200 and PendingQuantitySort
        /// 200000: a typed percentage of 10 sets this to "20000". That value then derives a
        /// quantity of "100" and a quantity percentage of "10.00".
        /// </summary>
        public string AbsoluteValue
        {
            get
            {
                return _AbsoluteValue;
            }
            set
            {
                
                // The value must not be null, because Contains is called on it first. Scientific
                // notation, which double.ToString() produces for very large numbers, is rewritten
                // in plain digits, so "1.5E+15" becomes "1500000000000000". decimal.Parse follows
                // the current culture.
                if (value.Contains("E+"))
                {
                    decimal no = decimal.Parse(value, System.Globalization.NumberStyles.Float);
                    _AbsoluteValue = no.ToString();
                    value = no.ToString();
                    
                }
                else
                {
                    _AbsoluteValue = value;

                }
                // Non-empty value: in absolute-value mode the value percentage is refreshed, then
                // in either value mode the quantity fields are derived from this value. The loop
                // stops because the setters reached from here recalculate only when their own mode
                // is active.
                if (!string.IsNullOrEmpty(value))

                {
                    _AbsoluteValue = value;
                    if (AbsValue)
                    {
                        OnchangeofabsValueChange();
                    }
                        
                    if(PercentValue||AbsValue)
                    UpdateQuantityfromValue();
                    NotifyPropertyChanged("AbsoluteValue");
                }
                else
                {
                    // Empty value: in a value mode the derived quantity fields are cleared as
                    // well, and in absolute-value mode the value percentage too, so no stale
                    // figures stay beside a blank value.
                    _AbsoluteValue = value;
                    if (PercentValue|| AbsValue)
                    {
                        QuantityinPercentage = string.Empty;
                        AbsoluteQuantity = string.Empty;
                    }

                    NotifyPropertyChanged("AbsoluteValue");

                    if (AbsValue) ValueinPercentage = string.Empty;

                }

            }
        }

        public string QuantityinPercentage
        {
            get
            {
                return _QuantityinPercentage;
            }
            set
            {
                _QuantityinPercentage = value;
                // In percentage-of-quantity mode a typed percentage becomes AbsoluteQuantity. In
                // other modes the text is only stored.
                if (ValidateDot())
                {
                    if (PercentQuantity)
                        OnchangeofPercentChange();
                }
                NotifyPropertyChanged("QuantityinPercentage");
            }
        }

        public string AbsoluteQuantity
        {
            get
            {
                return _AbsoluteQuantity;
            }
            set
            {
                // Non-empty value: the same scientific-notation rewrite as in AbsoluteValue
                // applies. Then in absolute-quantity mode the quantity percentage is refreshed,
                // and in either quantity mode AbsoluteValue is set to quantity times
                // ConditionPrice.
                if (!string.IsNullOrEmpty(value))
                {
                    if (value.Contains("E+"))
                    {
                        decimal no = decimal.Parse(value, System.Globalization.NumberStyles.Float);
                        _AbsoluteQuantity = no.ToString();
                        value = no.ToString();
                    }
                    else
                    {
                        _AbsoluteQuantity = value;

                    }

                    // Example with Quantity 1000, ConditionPrice 200 and PendingQuantitySort
                    // 200000: typing 250 gives QuantityinPercentage "25.00", AbsoluteValue "50000"
                    // and ValueinPercentage "25.00".
                    if (AbsQuantity)
                    {


                        OnchangeofValueChange();
                    }
                        
                    if (PercentQuantity||AbsQuantity)
                       UpdateValuefromQuantity();
                    NotifyPropertyChanged("AbsoluteQuantity");
                }
                else
                {
                    // Empty value: in a quantity mode the value fields are cleared.
                    // AbsoluteValue's own empty branch does nothing further, because no value mode
                    // is active.
                    _AbsoluteQuantity = value;
                    if (PercentQuantity || AbsQuantity)
                    {
                        ValueinPercentage = string.Empty;
                        AbsoluteValue = string.Empty;
                    }



                    NotifyPropertyChanged("AbsoluteQuantity");

                   if (AbsQuantity) QuantityinPercentage = string.Empty;

                }

            }
        }

        /// <summary>
        /// Checks a new scheme's quantity: it must be above 0 and not above BalanceQuantity, both
        /// compared as doubles. Empty text fails with the zero message. Any failure is logged.
        /// Example: with a balance of 750, "800" fails and "750" passes.
        /// </summary>
        public bool validate(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                if (Convert.ToDouble(value) <= Convert.ToDouble(BalanceQuantity) && Convert.ToDouble(value) > 0)
                {
                    return true;
                }
                else
                {
                    // Each mode gets the same two messages; the chain only picks the first active
                    // mode and the limit that was broken.
                    if (AbsQuantity && Convert.ToDouble(value) > Convert.ToDouble(BalanceQuantity)) ReplyMessage = "Calculated Quantity cannot be greater than Balance Quantity";
                    else
                    if (AbsQuantity && Convert.ToDouble(value) <= 0) ReplyMessage = "Calculated Quantity cannot be Less than or equal to zero";
                    else
                    if (AbsValue && Convert.ToDouble(value) > Convert.ToDouble(BalanceQuantity)) ReplyMessage = "Calculated Quantity cannot be greater than Balance Quantity";
                    else
                    if (AbsValue && Convert.ToDouble(value) <= 0) ReplyMessage = "Calculated Quantity cannot be Less than or equal to zero";
                    else
                    if (PercentValue && Convert.ToDouble(value) > Convert.ToDouble(BalanceQuantity)) ReplyMessage = "Calculated Quantity cannot be greater than Balance Quantity";
                    else
                    if (PercentValue && Convert.ToDouble(value) <= 0) ReplyMessage = "Calculated Quantity cannot be Less than or equal to zero";
                    else
                    if (PercentQuantity && Convert.ToDouble(value) > Convert.ToDouble(BalanceQuantity)) ReplyMessage = "Calculated Quantity cannot be greater than Balance Quantity";
                    else
                    if (PercentQuantity && Convert.ToDouble(value) <= 0) ReplyMessage = "Calculated Quantity cannot be Less than or equal to zero"; 
                    
                    propertyNameAndValueText1 = "Parent Instruction ID: " + ParentInstructionID.ToString();
                    propertyNameAndValueText2 = "Scheme Name: " + SchemeName;
                    propertyNameAndValueText3 = string.Empty;
                    propertyNameAndValueText4 = string.Empty;
                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
                    
                    
                    return false;
                }
            }
            else
            {
                if (PercentQuantity) ReplyMessage = "Calculated Quantity cannot be zero";
                else
                if (AbsQuantity) ReplyMessage = "Calculated Quantity cannot be zero";
                else
                if (PercentValue) ReplyMessage = "Calculated Quantity cannot be zero";
                else
                if (AbsValue) ReplyMessage = "Calculated Quantity cannot be zero";

                propertyNameAndValueText1 = "Parent Instruction ID: " + ParentInstructionID.ToString();
                propertyNameAndValueText2 = "Scheme Name: " + SchemeName;
                propertyNameAndValueText3 = string.Empty;
                propertyNameAndValueText4 = string.Empty;
                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
              
                return false;
            }

        }
        /// <summary>
        /// Loads the selected grid row into the entry area. AbsQuantity is set before
        /// AbsoluteQuantity so that the quantity setter runs in absolute-quantity mode and derives
        /// the percentage and value fields.
        /// </summary>
        public void UpdateSelectedValue()
        {
            SchemeName = SelectedSplitInstruction.SchemeName;
            AbsQuantity = true;
            AbsoluteQuantity = SelectedSplitInstruction.AbsoluteQuantity;
        }
        /// <summary>
        /// Checks a new scheme's absolute value against the parent's total value in
        /// PendingQuantitySort: it must be at least 1 and not above that total. Example: with a
        /// total of 200000, 250000 fails. In the non-empty branch a message is set only for the
        /// value modes; in a quantity mode ReplyMessage keeps its earlier text when the failure is
        /// logged.
        /// </summary>
        public bool validateValue(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                if (Convert.ToDouble(value) <= Convert.ToDouble(PendingQuantitySort) && Convert.ToDouble(value) >= 1)
                {
                    return true;
                }
                else
                {
                    if (AbsValue && Convert.ToDouble(value) > Convert.ToDouble(PendingQuantitySort)) ReplyMessage = "Calculated Quantity cannot be greater than Balance Quantity";
                    else
                    if (AbsValue && Convert.ToDouble(value) < 1) ReplyMessage = "Calculated Quantitycannot be Less than or equal to zero";
                    else
                    if (PercentValue && Convert.ToDouble(value) > Convert.ToDouble(PendingQuantitySort)) ReplyMessage = "Calculated Quantity cannot be greater than Balance Quantity";
                    else
                    if (PercentValue && Convert.ToDouble(value) < 1) ReplyMessage = "Calculated Quantityncannot be Less than or equal to zero";
                    propertyNameAndValueText1 = "Parent Instruction ID: " + ParentInstructionID.ToString();
                    propertyNameAndValueText2 = "Scheme Name: " + SchemeName;
                    propertyNameAndValueText3 = string.Empty;
                    propertyNameAndValueText4 = string.Empty;
                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
                    
                    
                    return false;
                }
            }
            else
            {
                if (PercentQuantity) ReplyMessage = "Calculated Quantity cannot be zero";
                else
                if (AbsQuantity) ReplyMessage = "Calculated Quantity cannot be zero";
                else
                if (PercentValue) ReplyMessage = "Calculated Quantity cannot be zero";
                else
                if (AbsValue) ReplyMessage = "Calculated Quantity cannot be zero";
                propertyNameAndValueText1 = "Parent Instruction ID: " + ParentInstructionID.ToString();
                propertyNameAndValueText2 = "Scheme Name: " + SchemeName;
                propertyNameAndValueText3 = string.Empty;
                propertyNameAndValueText4 = string.Empty;
                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
            
                return false;
            }
        }
        /// <summary>
        /// Checks an edited quantity: it must be at least 1 and not above bquantiy. AddButton
        /// passes the row's current quantity plus BalanceQuantity, which is the most the scheme can
        /// hold once its own share is returned. With a balance of 300 and a row of 200, the limit
        /// is 500. Unlike validate, this method does not test value for emptiness before parsing
        /// it.
        /// </summary>
        public bool validateforModify(string value,string bquantiy)
        {
            if (Convert.ToDouble(value) <= Convert.ToDouble(bquantiy) && Convert.ToDouble(value) >= 1)
            {
                return true;
            }
            else
            {
                if (AbsQuantity) ReplyMessage = "Calculated Quantity cannot be greater than Balance Quantity";
                else
                if (PercentQuantity) ReplyMessage = "Calculated Quantity cannot be greater than Balance Quantity";
                if (PercentValue) ReplyMessage = "Calculated Quantity cannot be greater than Balance Quantity";
                else
                if (AbsValue) ReplyMessage = "Calculated Quantity cannot be greater than Balance Quantity";
                propertyNameAndValueText1 = "Parent Instruction ID: " + ParentInstructionID.ToString();
                propertyNameAndValueText2 = "Scheme Name: " + SchemeName;
                propertyNameAndValueText3 = string.Empty;
                propertyNameAndValueText4 = string.Empty;
                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
          
                return false;
            }
        }
        /// <summary>
        /// Quantity of the parent not yet given to any scheme, kept as whole-number text.
        /// CalculateBalanceQuantity and UpdateBalanceQuantity keep it in step with the grid rows.
        /// </summary>
        public string BalanceQuantity
        {
            get
            {
                return _BalanceQuantity;
            }
            set
            {
                _BalanceQuantity = value;
                NotifyPropertyChanged("BalanceQuantity");
            }
        }
        /// <summary>
        /// Total quantity of the parent. The quantity percentage conversions divide by it, and the
        /// balance methods use it as the upper limit of the balance.
        /// </summary>
        public string Quantity
        {
            get
            {
                return _quantity;
            }
            set
            {
                _quantity = value;
                if (Quantity != null)
                    QuantitySortParent = Convert.ToDouble(Quantity);
                NotifyPropertyChanged("Quantity");
            }
        }
        public double QuantitySortParent
        {
            get
            {
                return _QuantitySortParent;
            }
            set
            {
                _QuantitySortParent = value;
                NotifyPropertyChanged("QuantitySortParent");
            }
        }
        /// <summary>
        /// Total value of the parent, which PopulateData sets to ConditionPrice times Quantity.
        /// Percentage-of-value figures are taken against it, and validateValue uses it as the upper
        /// limit.
        /// </summary>
        public string PendingQuantitySort
        {
            get
            {
                return _PendingQuantitySort;
            }
            set
            {
                // The value must not be null. PopulateData passes a double's text, so a very large
                // total can arrive in scientific notation; it is rewritten here in plain digits.
                if (value.Contains("E+"))
                {
                    decimal no = decimal.Parse(value, System.Globalization.NumberStyles.Float);
                    _PendingQuantitySort = no.ToString();
                    value = no.ToString();

                }
                else
                {
                    _PendingQuantitySort = value;

                }
                NotifyPropertyChanged("PendingQuantitySort");
            }
        }
        public long TradedQuantity
        {
            get
            {
                return _tradedQuantity;
            }
            set
            {
                _tradedQuantity = value;
                NotifyPropertyChanged("TradedQuantity");
            }
        }
        /// <summary>
        /// Percentage-of-value mode. Choosing any mode turns the other three off. Because these
        /// setters act only when set to true, turning a mode off changes nothing else. In this mode
        /// Valueperreadonly is the only one of the four read-only flags that is false.
        /// </summary>
        public bool PercentValue
        {
            get
            {
                return _PercentValue;
            }
            set
            {
                _PercentValue = value;
                if(value)
                {
                    AbsQuantity = false;
                    quantperreadonly = true;
                    absreadonly = true;
                    PercentQuantity = false;
                    abstab = false;
                    percenttab = true;
                    AbsValue = false;
                    Valueperreadonly = false;
                    Valueabsreadonly = true;
                }
                NotifyPropertyChanged("PercentValue");
            }
        }
        /// <summary>
        /// Absolute-value mode: only Valueabsreadonly is false, and neither tab flag is set.
        /// </summary>
        public bool AbsValue
        {
            get
            {
                return _AbsValue;
            }
            set
            {
                _AbsValue = value;
                if (value)
                {
                    AbsQuantity = false;
                    quantperreadonly = true;
                    absreadonly = true;
                    abstab = false;
                    percenttab = false;
                    PercentValue = false;
                    PercentQuantity = false;
                    Valueperreadonly = true;
                    Valueabsreadonly = false;
                }
                NotifyPropertyChanged("AbsValue");
            }
        }
        /// <summary>
        /// Percentage-of-quantity mode: only quantperreadonly is false, and percenttab is set.
        /// </summary>
        public bool PercentQuantity
        {
            get
            {
                return _PercentQuantity;
            }
            set
            {
                _PercentQuantity = value;
                if (value)
                {
                    AbsQuantity = false;
                    quantperreadonly = false;
                    absreadonly = true;
                    abstab = false;
                    percenttab =true;
                    PercentValue = false;
                    AbsValue = false;
                    Valueperreadonly = true;
                    Valueabsreadonly = true;
                }
                NotifyPropertyChanged("PercentQuantity");
            }
        }

        /// <summary>
        /// Absolute-quantity mode, which PopulateData and row selection both choose: only
        /// absreadonly is false, and abstab is set.
        /// </summary>
        public bool AbsQuantity
        {
            get
            {
                return _AbsQuantity;
            }
            set
            {
                _AbsQuantity = value;
                if (value)
                {
                    PercentQuantity = false;
                    quantperreadonly = true;
                    absreadonly = false;
                    abstab = true;
                    percenttab = false;
                    PercentValue = false;
                    AbsValue = false;
                    Valueperreadonly = true;
                    Valueabsreadonly = true;
                }
                NotifyPropertyChanged("AbsQuantity");
            }
        }

        public bool absreadonly
        {
            get
            {
                return _absreadonly;
            }
            set
            {
                _absreadonly = value;
                NotifyPropertyChanged("absreadonly");
            }
        }

        public bool quantperreadonly
        {
            get
            {
                return _quantperreadonly;
            }
            set
            {
                _quantperreadonly = value;
                NotifyPropertyChanged("quantperreadonly");
            }
        }

        public bool Valueperreadonly
        {
            get
            {
                return _Valueperreadonly;
            }
            set
            {
                _Valueperreadonly = value;
                NotifyPropertyChanged("Valueperreadonly");
            }
        }

        public bool Valueabsreadonly
        {
            get
            {
                return _Valueabsreadonly;
            }
            set
            {
                _Valueabsreadonly = value;
                NotifyPropertyChanged("Valueabsreadonly");
            }
        }

        public PriceConditionType PriceCondition
        {
            get
            {
                return _priceCondition;
            }
            set
            {
                _priceCondition = value;
                PriceConditionSort = Convert.ToDouble(PriceCondition);
                NotifyPropertyChanged("PriceCondition");
            }
        }
        public double PriceConditionSort
        {
            get
            {
                return _PriceConditionSort;
            }
            set
            {
                _PriceConditionSort = value;
                NotifyPropertyChanged("PriceConditionSort");
            }
        }
        /// <summary>
        /// Unit price used to convert between quantity and value in both directions. Non-null text
        /// must parse as a number.
        /// </summary>
        public string ConditionPrice
        {
            get
            {
                return _conditionPrice;
            }
            set
            {
                _conditionPrice = value;
                if (ConditionPrice != null)
                {
                    ConditionPriceSort = Convert.ToDouble(ConditionPrice);
                }
                NotifyPropertyChanged("ConditionPrice");
            }
        }
        public double ConditionPriceSort
        {
            get
            {
                return _ConditionPriceSort;
            }
            set
            {
                _ConditionPriceSort = value;
                NotifyPropertyChanged("ConditionPriceSort");
            }
        }
        public string Account
        {
            get
            {
                return _account;
            }
            set
            {
                _account = value;
                NotifyPropertyChanged("Account");
            }
        }
        public int UserId
        {
            get
            {
                return _userId;
            }
            set
            {
                _userId = value;
                NotifyPropertyChanged("UserId");
            }
        }
        public int traderId
        {
            get
            {
                return _traderId;
            }
            set
            {
                _traderId = value;
                NotifyPropertyChanged("traderId");
            }
        }

        public short InitiateFrom
        {
            get { return _initiateFrom; }
            set
            {
                _initiateFrom = value;
                NotifyPropertyChanged("InitiateFrom");
            }
        }
        public string InstructionStatus
        {
            get { return _instructionStatus; }
            set
            {
                _instructionStatus = value;
                NotifyPropertyChanged("InstructionStatus");
            }
        }
        /// <summary>
        /// This method is assigned to close the allocation window on the click of Esc.
        /// </summary>
        public RelayCommand CloseWindowOnEscCommand
        {
            get
            {
                // Each command is created on first read and then reused, so bindings always get
                // the same instance.
                return _closeWindowOnEscCommand
                       ?? (_closeWindowOnEscCommand = new RelayCommand(e => CloseWindowOnEsc()));

            }
        }
        public RelayCommand SaveCommand
        {
            get
            {
                return _SaveCommand
                       ?? (_SaveCommand = new RelayCommand(e => Saveclick()));

            }
        }
        public RelayCommand DeleteSplitInstructionCommand
        {
            get
            {
                return _deleteSplitInstructionCommand
                       ?? (_deleteSplitInstructionCommand = new RelayCommand(e => Remove()));

            }
        }
        public RelayCommand AddCommand
        {
            get
            {
                return _AddCommand
                       ?? (_AddCommand = new RelayCommand(e => AddButton()));

            }
        }
        /// <summary>
        /// Index of the grid row selected most recently.
        /// </summary>
        public int dgIndex = 0;
        /// <summary>
        /// Index into SplitInstructionList of the row whose reply is awaited during a save. Once
        /// the value passes the end of the list, the delete phase has started. The field is static,
        /// so all instances share this cursor.
        /// </summary>
        public static int orderId = 0;
        /// <summary>
        /// Index into DeleteList during the delete phase of a save.
        /// </summary>
        public static int deleteorderId = 0;
        public INSTAuthenticationProcessor EInstituteParentAllocationProcessor = null;
        /// <summary>
        /// Count of allocation replies. Saveclick resets it, and it grows only while index is not
        /// empty.
        /// </summary>
        public int submitcount = 0;
        /// <summary>
        /// This initialises the object for the class AllocationVM.
        /// </summary>
        public AllocationVM()
        {

            AllocationScreenView = Application.Current.Windows.OfType<AllocationScreen>().FirstOrDefault();
            // Each constructed instance adds its own handler to this static event. Reaching the
            // class through GetInstance constructs it only once.
            INSTAuthenticationProcessor.AllocationReceived += new Action<object, string>(TakeActionOnResponse);
            DeleteList = new ObservableCollection<ParentInstructionModel>();
            SplitInstructionList = new ObservableCollection<ParentInstructionModel>();


            // An existing dictionary is kept, so allocations built under an earlier instance stay.
            if (objAllocationDict == null)
                objAllocationDict = new Dictionary<string, ParentInstructionModel>();


            // Unlike objAllocationDict, queued deletions are dropped whenever an instance is
            // built.
            objDeleteDict = new Dictionary<string, ParentInstructionModel>();


            Enabledvisiblity = true;

            if (AllocationScreenView != null)
            {
                // Links the grid's key handling to the two buttons. This step is skipped when no
                // AllocationScreen is open yet, and Subscribe can do it later.
                CommonFunctions.SubscribeDatagridKeyEvents(AllocationScreenView.DataGridParentInstruction, AllocationScreenView.Button, AllocationScreenView.ButtonModifySp4lit, null, null, null);

            }

        }
        /// <summary>
        /// Repeats the constructor's window lookup and key hookup for an AllocationScreen that was
        /// not open when this instance was built.
        /// </summary>
        public void Subscribe()
        {

            AllocationScreenView = Application.Current.Windows.OfType<AllocationScreen>().FirstOrDefault();

            if (AllocationScreenView != null)
            {
                CommonFunctions.SubscribeDatagridKeyEvents(AllocationScreenView.DataGridParentInstruction, AllocationScreenView.Button, AllocationScreenView.ButtonModifySp4lit, null, null, null);

            }
        }
        /// <summary>
        /// This method is used to populate the values of the selected parent instruction
        /// in the allocation window before showing it to the User.
        /// </summary>
        public void PopulateData(ParentInstructionModel SelectedSplitInstruction)
        {

            // With a null argument the header fields are left as they were, and only the entry
            // area is reset.
            if (SelectedSplitInstruction != null)
            {
                    ScripID = SelectedSplitInstruction.ScripID;
                    BuyOrSell = SelectedSplitInstruction.BuyOrSell;
                    ConditionPrice = SelectedSplitInstruction.ConditionPrice;
                    ParentInstructionID = SelectedSplitInstruction.ParentInstructionID;
                    Account = SelectedSplitInstruction.Account;
                    // PendingQuantitySort becomes the parent's total value; ConditionPrice 200 and
                    // Quantity 1000 give "200000".
                    PendingQuantitySort = (Convert.ToDouble(SelectedSplitInstruction.ConditionPrice) * Convert.ToDouble(SelectedSplitInstruction.Quantity)).ToString();
                    Quantity = SelectedSplitInstruction.Quantity;
                    // The balance starts at the full quantity, and CalculateBalanceQuantity then
                    // subtracts this parent's grid rows. It must therefore run after
                    // ParentInstructionID and BalanceQuantity are set.
                    BalanceQuantity = SelectedSplitInstruction.Quantity;
                    CalculateBalanceQuantity();
                    TradedQuantity = SelectedSplitInstruction.TradedQuantity;
            }

           
            // Deletions queued under a previously loaded parent stay queued, since their schemes
            // are already gone from objAllocationDict, and the next Save sends them.
            SchemeName = string.Empty;
            // The fields are cleared while the previous mode is still active, so their setters
            // also clear the fields derived from them. The mode is reset to absolute quantity only
            // afterwards.
            QuantityinPercentage = string.Empty;
            AbsoluteQuantity = string.Empty;
            AbsoluteValue = string.Empty;
            ValueinPercentage = string.Empty;
            PercentQuantity = false;
            PercentValue = false;
            AbsValue = false;
            AbsQuantity = true;
            quantperreadonly = true;
            absreadonly = false;
            ReplyMessage = string.Empty;
           
        }
        /// <summary>
        /// Subtracts from BalanceQuantity each row in SplitInstructionList that carries the current
        /// ParentInstructionID; rows of other parents are ignored. Both sides are parsed with
        /// Convert.ToInt64, so they must be whole numbers. Example: a quantity of 1000 with rows of
        /// 300 and 200 leaves 500.
        /// </summary>
        public void CalculateBalanceQuantity()
        {
            string balancequantity = BalanceQuantity;
            for (int i = 0; i < SplitInstructionList.Count(); i++)
            {

                if (ParentInstructionID == SplitInstructionList[i].ParentInstructionID)
                {
                    balancequantity = (Convert.ToInt64(balancequantity) - Convert.ToInt64(SplitInstructionList[i].AbsoluteQuantity)).ToString();
                }

            }
            BalanceQuantity = balancequantity;
        }
        /// <summary>
        /// This method is executed when Esc key is pressed. 
        /// </summary>
        private void CloseWindowOnEsc()
        {
            // Fetches the window again, stores its position and hands focus back to its owner. The
            // window is then hidden rather than closed, so the same window and view model can be
            // shown again.
            AllocationScreenView = Application.Current.Windows.OfType<AllocationScreen>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(AllocationScreenView);

            // The owner is re-enabled and activated so that input returns to it.
            if (AllocationScreenView.Owner != null)
            {
                AllocationScreenView.Owner.IsEnabled = true;
                AllocationScreenView.Owner.Focus();
                AllocationScreenView.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(AllocationScreenView?.Name);
            AllocationScreenView?.Hide();
            MainWindowVM.FocusOnMainWindow.Invoke();
        }
        /// <summary>
        /// Turns QuantityinPercentage into AbsoluteQuantity as a share of Quantity, rounded to a
        /// whole number. With Quantity 1000, 25 gives "250", 33.33 gives "333", and 0.01 gives "0",
        /// which ValidatezeroValue later rejects. The text "0" maps directly to "0", and empty text
        /// clears the quantity.
        /// </summary>
        public void OnchangeofPercentChange()
        {
            if (!string.IsNullOrEmpty(QuantityinPercentage))
            {
                if (QuantityinPercentage != "0")
                {
                    double per = Convert.ToDouble(Quantity);
                    double percent = ((Convert.ToDouble(QuantityinPercentage)) / 100);
                    double result1 = (percent * per);

                    AbsoluteQuantity = result1.ToString("0");
                }
                else if (QuantityinPercentage == "0")
                {
                    AbsoluteQuantity = "0";
                }
                else
                {
                    AbsoluteQuantity = string.Empty;
                }
            }
            else
            {
                AbsoluteQuantity = string.Empty;
            }
        }
        /// <summary>
        /// Reverse of OnchangeofPercentChange: AbsoluteQuantity divided by Quantity, times 100, to
        /// two decimals, so 250 of 1000 gives "25.00". A quantity of "0" or an empty quantity
        /// clears the percentage.
        /// </summary>
        public void OnchangeofValueChange()
        {
            if (!string.IsNullOrEmpty(AbsoluteQuantity))
            {
                if (AbsoluteQuantity != "0")
                {
                    double per = Convert.ToDouble(Quantity);
                    double result1 = ((Convert.ToDouble(AbsoluteQuantity) / per) * 100);

                    QuantityinPercentage = result1.ToString("0.00");


                }
                else
                {
                    QuantityinPercentage = string.Empty;
                }
            }
            else
            {
                QuantityinPercentage = string.Empty;
            }
        }
        /// <summary>
        /// Turns ValueinPercentage into AbsoluteValue as a share of PendingQuantitySort, so 10 of
        /// 200000 gives "20000". The result uses plain ToString(), so it can carry decimals or
        /// scientific notation; the AbsoluteValue setter rewrites the latter.
        /// </summary>
        public void OnchangeofPercentValueChange()
        {
            if (!string.IsNullOrEmpty(ValueinPercentage))
            {
                if (ValueinPercentage != "0")
                {
                    double per = Convert.ToDouble(PendingQuantitySort);
                    double percent = ((Convert.ToDouble(ValueinPercentage)) / 100);
                    double result1 = (percent * per);

                    AbsoluteValue = result1.ToString();
                }
                else if (ValueinPercentage == "0")
                {
                    AbsoluteValue = "0";
                }
                else
                {
                    AbsoluteValue = string.Empty;
                }
            }
            else
            {
                AbsoluteValue = string.Empty;
            }
        }
        /// <summary>
        /// Reverse of OnchangeofPercentValueChange: AbsoluteValue divided by PendingQuantitySort,
        /// times 100, to two decimals, so 50000 of 200000 gives "25.00".
        /// </summary>
        public void OnchangeofabsValueChange()
        {
            if (!string.IsNullOrEmpty(AbsoluteValue))
            {
                if (AbsoluteValue != "0")
                {
                    double per1 = Convert.ToDouble(PendingQuantitySort);
                    double result1 = ((Convert.ToDouble(AbsoluteValue) / per1) * 100);

                    ValueinPercentage = result1.ToString("0.00");


                }
                else
                {
                    ValueinPercentage = string.Empty;
                }
            }
            else
            {
                ValueinPercentage = string.Empty;
            }
        }
        /// <summary>
        /// Handles the Add button. It validates the entry, then either adds a new scheme row or
        /// updates the existing row for the same parent and scheme. The difference in quantity is
        /// moved into or out of BalanceQuantity.
        /// </summary>
        public void AddButton()
        {

            // The checks run left to right and stop at the first failure, whose message stays in
            // ReplyMessage. ValidateSchemeName must come before ValidateSchemeName1, because the
            // latter calls StartsWith on SchemeName.
            if (ValidateSchemeName() && ValidateSchemeName1() && ValidateAbsoluteQty() && ValidateAbsoluteValue() && ValidateDot() && ValidatezeroValue())
            {

                // Same key format as objAllocationDict, so each scheme name can appear once per
                // parent.
                string key = ParentInstructionID.ToString() + "_" + SchemeName;

                if (objAllocationDict.ContainsKey(key))
                {
                    // Update path: the new quantity may not fall below what split allocations
                    // already assign to this scheme, and may not exceed the row's current quantity
                    // plus the balance. Returning the difference may not push the balance above
                    // Quantity.
                    if (ValidateParentUpdate(AbsoluteQuantity, SchemeName))
                    {
                        if (validateforModify(AbsoluteQuantity, (Convert.ToDouble(objAllocationDict[key].AbsoluteQuantity) + Convert.ToDouble(BalanceQuantity)).ToString("0")))
                        {
                            // Old minus new is passed as an amount to return. With a balance of
                            // 300 and an old quantity of 200, a new quantity of 250 gives "-50"
                            // and a balance of 250; a new quantity of 150 gives "50" and a balance
                            // of 350.
                            bool status = CheckBalanceQuantity("S", (Convert.ToDouble(objAllocationDict[key].AbsoluteQuantity) - Convert.ToDouble(AbsoluteQuantity)).ToString("0"));

                            if (status)
                            {

                                // The old quantity is read before UpdateinDictionary overwrites
                                // it, because the balance change is computed from it.
                                double aa = Convert.ToDouble(objAllocationDict[key].AbsoluteQuantity);
                                UpdateinDictionary();
                                AddinDataGrid(ParentInstructionID);
                                UpdateBalanceQuantity("S", (aa - Convert.ToDouble(AbsoluteQuantity)).ToString("0"));
                                ReplyMessage = "Scheme updated successfully ";
                                ClearData();
                            }
                        }

                    }
                }

                else
                {
                    // Add path: the quantity must fit within the balance and the value within the
                    // parent's total value before the balance check runs.
                    if (validate(AbsoluteQuantity) && validateValue(AbsoluteValue))
                    {
                        bool status = CheckBalanceQuantity("A", AbsoluteQuantity);

                        if (status)
                        {
                            AddinDictionary();
                            AddinDataGrid(ParentInstructionID);
                            // Subtracts the new quantity; a balance of 1000 with a new row of 250
                            // leaves 750.
                            UpdateBalanceQuantity("A", AbsoluteQuantity);
                            ReplyMessage = "Scheme added successfully ";
                            ClearData();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Derives a whole-number quantity from the value at ConditionPrice, so 20000 at 200 gives
        /// "100", then refreshes the quantity percentage. AbsoluteQuantity's own setter adds no
        /// work here, because a value mode is active.
        /// </summary>
        public void UpdateQuantityfromValue()
        {
            double Quan = Convert.ToDouble(AbsoluteValue) / Convert.ToDouble(ConditionPrice);
            AbsoluteQuantity = Quan.ToString("0");
            OnchangeofValueChange();
        }
        /// <summary>
        /// Derives the value from the quantity at ConditionPrice, rounded to a whole number (100 at
        /// 199.5 gives "19950"), then refreshes the value percentage.
        /// </summary>
        public void UpdateValuefromQuantity()
        {
            double Val = Convert.ToDouble(AbsoluteQuantity) * Convert.ToDouble(ConditionPrice);
            AbsoluteValue = Val.ToString("0");
            OnchangeofabsValueChange();
        }
        public bool ValidateSchemeName()
        {
            if (!string.IsNullOrEmpty(SchemeName))
                return true;
            else
            {
                ReplyMessage = "Scheme Name cannot be blank";
                propertyNameAndValueText1 = "Parent Instruction ID: " + ParentInstructionID.ToString();
                propertyNameAndValueText2 = "Scheme Name: " + SchemeName;
                propertyNameAndValueText3 = string.Empty;
                propertyNameAndValueText4 = string.Empty;
                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
            
            
                return false;
            }
        }
        /// <summary>
        /// Rejects a name that starts with a space. Unlike the other checks, it sets the message
        /// without logging.
        /// </summary>
        public bool ValidateSchemeName1()
        {
            if (!SchemeName.StartsWith(" "))
                return true;
            else
            {
                ReplyMessage = "Scheme Name cannot start with space";
               
                return false;
            }
        }
        /// <summary>
        /// In a quantity mode, the field the user types into must not be empty. The value modes
        /// pass here and are checked by ValidateAbsoluteValue.
        /// </summary>
        public bool ValidateAbsoluteQty()
        {
            if (AbsQuantity)
            {
                if (!string.IsNullOrEmpty(AbsoluteQuantity))
                    return true;
                else
                {
                    ReplyMessage = "Absolute Quantity cannot be blank";
                    propertyNameAndValueText1 = "Parent Instruction ID: " + ParentInstructionID.ToString();
                    propertyNameAndValueText2 = "Scheme Name: " + SchemeName;
                    propertyNameAndValueText3 = "Absolute Quantity: " + AbsoluteQuantity;
                    propertyNameAndValueText4 = string.Empty;
                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
            
            
                    return false;
                }
            }
            else
              if (PercentQuantity)
            {
                if (!string.IsNullOrEmpty(QuantityinPercentage))
                    return true;
                else
                {
                    ReplyMessage = "Percentage Quantity cannot be blank";
                    propertyNameAndValueText1 = "Parent Instruction ID: " + ParentInstructionID.ToString();
                    propertyNameAndValueText2 = "Scheme Name: " + SchemeName;
                    propertyNameAndValueText3 = "Percentage Quantity: " + QuantityinPercentage;
                    propertyNameAndValueText4 = string.Empty;
                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
            
            
                    return false;
                }
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Counterpart of ValidateAbsoluteQty for the value modes; the quantity modes pass here.
        /// </summary>
        public bool ValidateAbsoluteValue()
        {
            if(AbsValue)
            {
                if (!string.IsNullOrEmpty(AbsoluteValue))
                    return true;
                else
                {
                    ReplyMessage = "Absolute Value cannot be blank";
                    propertyNameAndValueText1 = "Parent Instruction ID: " + ParentInstructionID.ToString();
                    propertyNameAndValueText2 = "Scheme Name: " + SchemeName;
                    propertyNameAndValueText3 = "Absolute Value: " + AbsoluteValue;
                    propertyNameAndValueText4 = string.Empty;
                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
            
            
                    return false;
                }
            }
            else
            if (PercentValue)
            {
                if (!string.IsNullOrEmpty(ValueinPercentage))
                    return true;
                else
                {
                    ReplyMessage = "Percentage Value cannot be blank";
                    propertyNameAndValueText1 = "Parent Instruction ID: " + ParentInstructionID.ToString();
                    propertyNameAndValueText2 = "Scheme Name: " + SchemeName;
                    propertyNameAndValueText3 = "Percentage Value: " + ValueinPercentage;
                    propertyNameAndValueText4 = string.Empty;
                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
            
            
                    return false;
                }
            }
            else
            {
                
                return true;
            }

        }
        /// <summary>
        /// Compares text, not numbers: a field equal to exactly "0" fails, while "0.00" or "00"
        /// pass. This check catches a quantity rounded down to "0" from a tiny percentage.
        /// </summary>
        public bool ValidatezeroValue()
        {
            if (AbsoluteQuantity == "0")
            {
                message(); return false;
            }
            else
            if (AbsoluteValue == "0")
            {
                message(); return false;
            }
            else
            if (ValueinPercentage == "0")
            {
                message(); return false;
            }
            else
            if (QuantityinPercentage == "0")
            {
                message(); return false;
            }
                
                
            
            else
                return true;
        }

        /// <summary>
        /// Sets the zero-quantity message and logs it; all four cases of ValidatezeroValue use it.
        /// </summary>
        public void message()
        {
            ReplyMessage = "Calculated Quantity cannot be zero";
            propertyNameAndValueText1 = "Parent Instruction ID: " + ParentInstructionID.ToString();
            propertyNameAndValueText2 = "Scheme Name: " + SchemeName;
            propertyNameAndValueText3 = string.Empty;
            propertyNameAndValueText4 = string.Empty;
            CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
        }

        public bool ValidateDot()
        {
            if (AbsQuantity)
            {
                if (AbsoluteQuantity == ".")
                {
                    ReplyMessage = "Absolute Quantity cannot be '.' ";
                    propertyNameAndValueText1 = "Parent Instruction ID: " + ParentInstructionID.ToString();
                    propertyNameAndValueText2 = "Scheme Name: " + SchemeName;
                    propertyNameAndValueText3 = "Absolute Quantity: " + AbsoluteQuantity;
                    propertyNameAndValueText4 = string.Empty;
                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
            
            
                    return false;

                }
                else
                {
                    return true;
                }

            }
            else
                if (PercentQuantity)
            {
                if (QuantityinPercentage == ".")
                {
                    ReplyMessage = "Percentage Quantity cannot be '.' ";
                    propertyNameAndValueText1 = "Parent Instruction ID: " + ParentInstructionID.ToString();
                    propertyNameAndValueText2 = "Scheme Name: " + SchemeName;
                    propertyNameAndValueText3 = "Percentage Quantity: " + QuantityinPercentage;
                    propertyNameAndValueText4 = string.Empty;
                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
            
            
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            if (PercentValue)
            {
                if (ValueinPercentage == ".")
                {
                    ReplyMessage = "Percentage Value cannot be '.' ";
                    propertyNameAndValueText1 = "Parent Instruction ID: " + ParentInstructionID.ToString();
                    propertyNameAndValueText2 = "Scheme Name: " + SchemeName;
                    propertyNameAndValueText3 = "Percentage Value: " + ValueinPercentage;
                    propertyNameAndValueText4 = string.Empty;
                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
            
            
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            if (AbsValue)
            {
                if (AbsoluteValue == ".")
                {
                    ReplyMessage = "Absolute Value cannot be '.' ";
                    propertyNameAndValueText1 = "Parent Instruction ID: " + ParentInstructionID.ToString();
                    propertyNameAndValueText2 = "Scheme Name: " + SchemeName;
                    propertyNameAndValueText3 = "Absolute Value: " + AbsoluteValue;
                    propertyNameAndValueText4 = string.Empty;
                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
            
            
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
                return true;


        }
        /// <summary>
        /// Copies the edited quantity and percentage into the existing row. A row the server
        /// already accepted (Submitted "Y") is marked "U"; a row not yet sent stays an add, "A".
        /// The key must exist, because the flag lines index the dictionary outside the ContainsKey
        /// check. AddButton calls this only on the update path.
        /// </summary>
        public void UpdateinDictionary()
        {
            string key = ParentInstructionID.ToString() + "_" + SchemeName;
            if (objAllocationDict.ContainsKey(key))
            {

                objAllocationDict[key].QuantityinPercentage = QuantityinPercentage;
                objAllocationDict[key].AbsoluteQuantity = AbsoluteQuantity;
            }

            if (objAllocationDict[key].Submitted == "Y") objAllocationDict[key].AUDFlag = "U";
            else objAllocationDict[key].AUDFlag = "A";
        }
       
        /// <summary>
        /// Builds a new row from the loaded parent's header fields and the entry fields, then
        /// stores it. An existing key is left alone. New rows start unsubmitted, so their flag is
        /// "A".
        /// </summary>
        public void AddinDictionary()
        {
            string key = ParentInstructionID.ToString() + "_" + SchemeName;
            
            if(!objAllocationDict.ContainsKey(key))
            {
                ParentInstructionModel modelObj = new ParentInstructionModel();
                modelObj.ScripID = ScripID;
                modelObj.BuyOrSell = BuyOrSell;
                modelObj.ConditionPrice = ConditionPrice;
                modelObj.ParentInstructionID = ParentInstructionID;
                modelObj.Account = Account;
                modelObj.PriceCondition = PriceCondition;
                modelObj.Quantity = Quantity;
                modelObj.BalanceQuantity = BalanceQuantity;
                modelObj.TradedQuantity = TradedQuantity;
                modelObj.SchemeName = SchemeName;
                modelObj.QuantityinPercentage = QuantityinPercentage;
                modelObj.AbsoluteQuantity = AbsoluteQuantity;
                modelObj.Submitted = "N";
                if (modelObj.Submitted == "Y") modelObj.AUDFlag = "U"; else modelObj.AUDFlag = "A";
                objAllocationDict.Add(key, modelObj);
            }

            

        }
        /// <summary>
        /// Rebuilds the grid from objAllocationDict with only the rows of parent pid, ordered by
        /// scheme name. The rows are the dictionary's own objects, and this order is the order in
        /// which a save sends them.
        /// </summary>
        public void AddinDataGrid(int pid)
        {
            SplitInstructionList.Clear();
            foreach (var variable in objAllocationDict.Values.OrderBy(x => x.SchemeName).ToList())
            {
                if (pid == variable.ParentInstructionID)
                    SplitInstructionList.Add(variable);
            }
        }
        /// <summary>
        /// Rebuilds DeleteList from every queued deletion of every parent, ordered by scheme name.
        /// The delete phase of a save sends them in this order.
        /// </summary>
        public void AddinDeleteDataGrid()
        {
            DeleteList.Clear();
            foreach (var variable in objDeleteDict.Values.OrderBy(x => x.SchemeName).ToList())
            {
                DeleteList.Add(variable);
            }
        }

        /// <summary>
        /// Clears the entry fields but keeps the mode. AbsoluteQuantity is cleared before the value
        /// fields, so in a quantity mode its setter clears them as well.
        /// </summary>
        public void ClearData()
        {
            SchemeName = string.Empty;

            AbsoluteQuantity = string.Empty;
            QuantityinPercentage = string.Empty;
            AbsoluteValue = string.Empty;
            ValueinPercentage = string.Empty;

        }
        /// <summary>
        /// Warns about each parent in MainWindowVM's ParentInstructionMemory whose allocated total,
        /// ParentTotalSchemeQuantity1, now exceeds its Quantity. Entries flagged IsDeleted get the
        /// deleted text and the rest get the modified text. Entries are looked up again by their
        /// ParentInstructionID, so the memory must be keyed by that ID.
        /// </summary>
        public static void ValidateParentQuanity()
        {

            if (MainWindowVM.GetInstance.ParentInstructionMemory != null)
            {
                // ToList copies the values before the loop runs.
                foreach (var items in MainWindowVM.GetInstance.ParentInstructionMemory.Values.ToList())
                {

                    if (!string.IsNullOrEmpty(MainWindowVM.GetInstance.ParentInstructionMemory[items.ParentInstructionID].Quantity))
                    {
                        if (MainWindowVM.GetInstance.ParentInstructionMemory[items.ParentInstructionID].ParentTotalSchemeQuantity1 > Convert.ToInt64(MainWindowVM.GetInstance.ParentInstructionMemory[items.ParentInstructionID].Quantity))
                        {
                            if (MainWindowVM.GetInstance.ParentInstructionMemory[items.ParentInstructionID].IsDeleted)
                            {
                                System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show("Parent Instruction ID (" + items.ParentInstructionID.ToString() + ") quantity has been deleted. Please adjust your allocation quantity against it.", "Information", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

                            }
                            else
                            {
                                MessageBox.Show("Parent instruction ID (" + items.ParentInstructionID.ToString() + ") quantity has been modified. Please adjust your allocation quantity against it.", "Information", MessageBoxButton.OK, MessageBoxImage.Information);

                            }

                        }
                    }
                }
            }



        }
        /// <summary>
        /// Reply handler for INSTAuthenticationProcessor.AllocationReceived, called once per reply.
        /// It books the reply's effect on the parent's allocated total and marks the row submitted.
        /// It then sends the next live row, or the first queued deletion once the live rows are
        /// done, or the next deletion during the delete phase. When nothing is left, it reports
        /// success and calls Submit(true).
        /// </summary>
        private void TakeActionOnResponse(object Order, string status)
        {

            // Replies with any other status are ignored.
            if (status == "Allocation")
            {
                if (!string.IsNullOrEmpty(index))
                {
                    submitcount++;
                }

                // Passes the record of the request just answered to the messaging window.
                CommonMessagingWindowVM.CMWParentAllocation(MemoryManager.DummyParentAllocationDictionary, "Res", "4051");
                

                // Live phase: orderId still points at a grid row, the one whose request just
                // finished.
                if (SplitInstructionList.Count > orderId)
                {
                    int parentid = Convert.ToInt32(SplitInstructionList[orderId].ParentInstructionID);
                    string key = SplitInstructionList[orderId].ParentInstructionID.ToString() + "_" + SplitInstructionList[orderId].SchemeName;
                    if (MainWindowVM.GetInstance.ParentInstructionMemory != null && MainWindowVM.GetInstance.ParentInstructionMemory.ContainsKey(parentid))
                    {

                        // For an add, the parent's allocated total grows by the row's full
                        // quantity. For an update it grows by the signed difference stored in
                        // ParentTotalSchemeQuantity, so an update from 200 to 250 adds 50.
                        if (MemoryManager.DummyParentAllocationDictionary.AUDFlag == "A")
                        {
                            if (!string.IsNullOrEmpty(SplitInstructionList[orderId].AbsoluteQuantity)) MainWindowVM.GetInstance.ParentInstructionMemory[parentid].ParentTotalSchemeQuantity1 = MainWindowVM.GetInstance.ParentInstructionMemory[parentid].ParentTotalSchemeQuantity1 + Convert.ToInt64(SplitInstructionList[orderId].AbsoluteQuantity);
                        }
                        else if (MemoryManager.DummyParentAllocationDictionary.AUDFlag == "U")
                            MainWindowVM.GetInstance.ParentInstructionMemory[parentid].ParentTotalSchemeQuantity1 = MainWindowVM.GetInstance.ParentInstructionMemory[parentid].ParentTotalSchemeQuantity1 + MemoryManager.DummyParentAllocationDictionary.ParentTotalSchemeQuantity;
                        else if (MemoryManager.DummyParentAllocationDictionary.AUDFlag == "D")
                            MainWindowVM.GetInstance.ParentInstructionMemory[parentid].ParentTotalSchemeQuantity1 = MainWindowVM.GetInstance.ParentInstructionMemory[parentid].ParentTotalSchemeQuantity1 + MemoryManager.DummyParentAllocationDictionary.ParentTotalSchemeQuantity;


                    }


                    // OriginalQuantity records what the server now holds and is the base for the
                    // next update's difference. Once the row is marked submitted,
                    // UpdateinDictionary flags any later edit of it as an update.
                    objAllocationDict[key].OriginalQuantity = objAllocationDict[key].AbsoluteQuantity.ToString();
                    SplitInstructionList[orderId].Submitted = "Y";
                    objAllocationDict[key].Submitted = "Y";
                    objAllocationDict[key].AUDFlag = "U";
                    SplitInstructionList[orderId].AUDFlag = "U";
                }
                // Moves to the next row. The branches below either send that row, start the delete
                // phase, or finish.
                orderId++;
                if (orderId < SplitInstructionList.Count)
                {


                    // The record for the next row is rebuilt the same way Saveclick builds it for
                    // row 0.
                    MemoryManager.DummyParentAllocationDictionary = new ParentInstructionModel();

                    string Pkey = SplitInstructionList[orderId].ParentInstructionID.ToString() + "_" + SplitInstructionList[orderId].SchemeName;
                    MemoryManager.DummyParentAllocationDictionary.ParentInstructionID = SplitInstructionList[orderId].ParentInstructionID;
                    MemoryManager.DummyParentAllocationDictionary.SchemeName = SplitInstructionList[orderId].SchemeName;
                    MemoryManager.DummyParentAllocationDictionary.AbsoluteQuantity = SplitInstructionList[orderId].AbsoluteQuantity;
                    MemoryManager.DummyParentAllocationDictionary.Submitted = SplitInstructionList[orderId].Submitted;
                    MemoryManager.DummyParentAllocationDictionary.AUDFlag = SplitInstructionList[orderId].AUDFlag;

                    // For an update, the record carries the change against OriginalQuantity, so
                    // 250 now against 200 already sent gives 50. An empty quantity gives the
                    // negative of the original.
                    if (MemoryManager.DummyParentAllocationDictionary.AUDFlag == "U")
                    {
                        if (!string.IsNullOrEmpty(SplitInstructionList[orderId].AbsoluteQuantity))
                        {
                            if (objAllocationDict.ContainsKey(Pkey) && !string.IsNullOrEmpty(objAllocationDict[Pkey].AbsoluteQuantity))
                                MemoryManager.DummyParentAllocationDictionary.ParentTotalSchemeQuantity = Convert.ToInt64(SplitInstructionList[orderId].AbsoluteQuantity) - Convert.ToInt64(objAllocationDict[Pkey].OriginalQuantity);
                            else
                                MemoryManager.DummyParentAllocationDictionary.ParentTotalSchemeQuantity = Convert.ToInt64(SplitInstructionList[orderId].AbsoluteQuantity);
                        }
                        else
                        {
                            if (objAllocationDict.ContainsKey(Pkey) && !string.IsNullOrEmpty(objAllocationDict[Pkey].AbsoluteQuantity))
                                MemoryManager.DummyParentAllocationDictionary.ParentTotalSchemeQuantity = 0 - Convert.ToInt64(objAllocationDict[Pkey].OriginalQuantity);
                            else
                                MemoryManager.DummyParentAllocationDictionary.ParentTotalSchemeQuantity = 0;
                        }
                    }

                    // Requests go out one at a time; each next one is sent only from the previous
                    // reply.
                    INSTAuthenticationProcessor.ProcessInstitueParentAllocationRequest(SplitInstructionList[orderId], SelectedSplitInstruction, null, "P");
                }
                else
                if (orderId == SplitInstructionList.Count)
                {
                    // All live rows are done. The delete phase starts with DeleteList[0], or the
                    // save finishes if no deletions are queued. The reply to that first delete
                    // arrives with orderId equal to the list count, and after the increment it
                    // falls into the last branch.
                    if (objDeleteDict.Count > 0 && orderId == SplitInstructionList.Count)
                    {
                        MemoryManager.DummyParentAllocationDictionary = new ParentInstructionModel();

                        string Dkey = DeleteList[0].ParentInstructionID.ToString() + "_" + DeleteList[0].SchemeName;
                        MemoryManager.DummyParentAllocationDictionary.ParentInstructionID = DeleteList[0].ParentInstructionID;
                        MemoryManager.DummyParentAllocationDictionary.SchemeName = DeleteList[0].SchemeName;
                        MemoryManager.DummyParentAllocationDictionary.AbsoluteQuantity = DeleteList[0].AbsoluteQuantity;
                        MemoryManager.DummyParentAllocationDictionary.Submitted = DeleteList[0].Submitted;
                        MemoryManager.DummyParentAllocationDictionary.AUDFlag = DeleteList[0].AUDFlag;

                        if (MemoryManager.DummyParentAllocationDictionary.AUDFlag == "D")
                        {
                            if (!string.IsNullOrEmpty(DeleteList[0].AbsoluteQuantity))
                            {
                                MemoryManager.DummyParentAllocationDictionary.ParentTotalSchemeQuantity = Convert.ToInt64(DeleteList[0].AbsoluteQuantity);

                            }
                        }

                        // The scheme's split allocation entries are removed locally before the
                        // delete request is sent.
                        DeleteFromSplitMemory(DeleteList[0]);
                        INSTAuthenticationProcessor.ProcessInstitueParentAllocationRequest(DeleteList[0], SelectedSplitInstruction, null, "P");
                    }
                    else
                    {
                        ReplyMessage = "Parent Instruction Allocation submitted";
                        Enabledvisiblity = true;
                        Submit(true);
                    }
                }
                else
                {
                    // From here on, replies belong to delete requests. Note that deleteorderId is
                    // not reset in this method. Saveclick resets it together with orderId.
                    if (objDeleteDict.Count > deleteorderId)
                    {
                        // The parent's allocated total is set to its ParentTotalSchemeQuantity
                        // minus the quantity of the deletion just confirmed.
                        int parentid = Convert.ToInt32(DeleteList[deleteorderId].ParentInstructionID);
                        string key = DeleteList[deleteorderId].ParentInstructionID.ToString() + "_" + DeleteList[deleteorderId].SchemeName;
                        if (MainWindowVM.GetInstance.ParentInstructionMemory != null && MainWindowVM.GetInstance.ParentInstructionMemory.ContainsKey(parentid))
                        {

                            if (MemoryManager.DummyParentAllocationDictionary.AUDFlag == "D")
                                MainWindowVM.GetInstance.ParentInstructionMemory[parentid].ParentTotalSchemeQuantity1 = MainWindowVM.GetInstance.ParentInstructionMemory[parentid].ParentTotalSchemeQuantity - MemoryManager.DummyParentAllocationDictionary.ParentTotalSchemeQuantity;
                        }
                    }
                    deleteorderId++;
                    if (deleteorderId < objDeleteDict.Count)
                    {
                        MemoryManager.DummyParentAllocationDictionary = new ParentInstructionModel();
                        string Dkey = DeleteList[deleteorderId].ParentInstructionID.ToString() + "_" + DeleteList[deleteorderId].SchemeName;
                        MemoryManager.DummyParentAllocationDictionary.ParentInstructionID = DeleteList[deleteorderId].ParentInstructionID;
                        MemoryManager.DummyParentAllocationDictionary.SchemeName = DeleteList[deleteorderId].SchemeName;
                        MemoryManager.DummyParentAllocationDictionary.AbsoluteQuantity = DeleteList[deleteorderId].AbsoluteQuantity;
                        MemoryManager.DummyParentAllocationDictionary.Submitted = DeleteList[deleteorderId].Submitted;
                        MemoryManager.DummyParentAllocationDictionary.AUDFlag = DeleteList[deleteorderId].AUDFlag;

                        if (MemoryManager.DummyParentAllocationDictionary.AUDFlag == "D")
                        {
                            if (!string.IsNullOrEmpty(DeleteList[deleteorderId].AbsoluteQuantity))
                            {
                                MemoryManager.DummyParentAllocationDictionary.ParentTotalSchemeQuantity = Convert.ToInt64(DeleteList[deleteorderId].AbsoluteQuantity);

                            }
                        }

                        DeleteFromSplitMemory(DeleteList[deleteorderId]);
                        INSTAuthenticationProcessor.ProcessInstitueParentAllocationRequest(DeleteList[deleteorderId], SelectedSplitInstruction, null, "P");
                    }
                    else
                    {
                        ReplyMessage = "Parent Instruction Allocation Submitted";
                        // Queued deletions are cleared only here, after the last delete reply.
                        objDeleteDict.Clear();
                        DeleteList.Clear();
                        Enabledvisiblity = true;
                        Submit(true);
                    }
                }
            
        }
    }
        /// <summary>
        /// Used when an existing scheme's quantity is edited: the new quantity quan must not be
        /// smaller than the sum that split allocations already assign to that scheme. Example:
        /// splits assigning 100 and 150 make 250, so 200 fails and 250 passes. When nothing is
        /// assigned, the check passes.
        /// </summary>
        public bool ValidateParentUpdate(string quan, string schemename)
        {
            string balance = CalculatesplitBalanceQuantity(schemename);
            if(!string.IsNullOrEmpty(balance))
            {
                if (Convert.ToInt64(balance) > Convert.ToInt64(quan))
                {
                    ReplyMessage = "Scheme Quantity is less than Split Allotted Quantity for Scheme "+ schemename;
                    propertyNameAndValueText1 = "Parent Instruction ID: " + ParentInstructionID.ToString();
                    propertyNameAndValueText2 = "Scheme Name: " + SchemeName;
                    propertyNameAndValueText3 = "Scheme Quantity: " + quan;
                    propertyNameAndValueText4 = "Split Assigned Quantity: " + balance;
                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
            
            
                    return false;
                }

            }
            return true;
        }
        /// <summary>
        /// Fails when BalanceQuantity, parsed as a whole number, is below zero. Saveclick checks
        /// this before it sends the live rows.
        /// </summary>
        public bool ValidatenegativeBalanceQty()
        {
            if (Convert.ToInt64(BalanceQuantity) < 0)
            {
                ReplyMessage = "Balance Quantity Cannot be negative, Please adjust Allocated Quantity";
                propertyNameAndValueText1 = "Parent Instruction ID: " + ParentInstructionID.ToString();
                propertyNameAndValueText2 = "Scheme Name: " + SchemeName;
                propertyNameAndValueText3 = "Balance Quantity: " + BalanceQuantity;
                propertyNameAndValueText4 = string.Empty;
                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
            
            
                return false;
            }
            else
                return true;
        }
        /// <summary>
        /// Sums Assignedqty over each split of the current parent for the given scheme, using
        /// SplitAllocationVM.objFullListDict keys "&lt;parent&gt;_&lt;scheme&gt;_&lt;splitID&gt;".
        /// It returns empty text when no split assigns anything. The first line indexes
        /// objAllocationDict with the scheme's key, so the scheme must already be allocated.
        /// </summary>
        public string CalculatesplitBalanceQuantity(string scheme)
        {
            string Absolute = objAllocationDict[ParentInstructionID.ToString() + "_" + scheme].AbsoluteQuantity;
            string balance = string.Empty;
            // SplitIDcheck also refills SplitAllocationVM.SplitIDList with this parent's split
            // IDs, which the loop then walks.
            int Splitid = SplitIDcheck(ParentInstructionID);
            if (Splitid > 0)
            {
                for (int i = 0; i < SplitAllocationVM.GetInstance.SplitIDList.Count; i++)
                {
                    string key = ParentInstructionID.ToString() + "_" + scheme + "_" + SplitAllocationVM.GetInstance.SplitIDList[i];
                    if (SplitAllocationVM.objFullListDict.ContainsKey(key))
                    {
                        // Entries with an empty Assignedqty are skipped. The first non-empty entry
                        // starts the sum, and later ones add to it.
                        if (!string.IsNullOrEmpty(SplitAllocationVM.objFullListDict[key].Assignedqty)&& !string.IsNullOrEmpty(balance))
                            balance = (Convert.ToInt64(balance) + Convert.ToInt64(SplitAllocationVM.objFullListDict[key].Assignedqty)).ToString();
                        else
                            if (string.IsNullOrEmpty(balance) && !string.IsNullOrEmpty(SplitAllocationVM.objFullListDict[key].Assignedqty)) balance = Convert.ToInt64(SplitAllocationVM.objFullListDict[key].Assignedqty).ToString();
                    }
                }
            }

            return balance;
        }
        /// <summary>
        /// Removes from SplitAllocationVM.objFullListDict the split allocation entries for the
        /// row's parent and scheme, one per split ID of that parent.
        /// </summary>
        public void DeleteFromSplitMemory(ParentInstructionModel obj)
        {
            int Splitid = SplitIDcheck(obj.ParentInstructionID);
            if (Splitid > 0)
            {
                for (int i = 0; i < SplitAllocationVM.GetInstance.SplitIDList.Count; i++)
                {
                    string key = obj.ParentInstructionID.ToString() + "_" + obj.SchemeName + "_" + SplitAllocationVM.GetInstance.SplitIDList[i];
                    if (SplitAllocationVM.objFullListDict.ContainsKey(key))
                    {
                        SplitAllocationVM.objFullListDict.Remove(key);
                    }
                }
            }
        }
        /// <summary>
        /// Asks for confirmation when a split of the selected row's parent assigns a quantity to
        /// its scheme. The question is asked at most once, at the first such split. No clears
        /// ReplyMessage and cancels; with no assigned split the method returns true.
        /// </summary>
        public bool ValidateRemove()
        {
            int Splitid = SplitIDcheck(SelectedSplitInstruction.ParentInstructionID);
            if (Splitid > 0)
            {
                for (int i = 0; i < SplitAllocationVM.GetInstance.SplitIDList.Count; i++)
                {
                    string key = SelectedSplitInstruction.ParentInstructionID.ToString() + "_" + SelectedSplitInstruction.SchemeName + "_" + SplitAllocationVM.GetInstance.SplitIDList[i];
                    if (SplitAllocationVM.objFullListDict.ContainsKey(key))
                    {
                        if (!string.IsNullOrEmpty(SplitAllocationVM.objFullListDict[key].Assignedqty))
                        {
                            MessageBoxResult result = MessageBox.Show("Split Assigned quantity will be Deleted for Selected scheme, Do you want to continue?", "WARNING!", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                            propertyNameAndValueText1 = "Parent Instruction ID: " + ParentInstructionID.ToString();
                            propertyNameAndValueText2 = "Scheme Name: " + SchemeName;
                            CommonFunctions.WriteIntoInstitueErrorLogFile("Warning", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, "Split Assigned quantity will be Deleted for Selected scheme, Do you want to continue?", _parentInstructionIDSubmit, _splitInstructionIDSubmit);
            
            
                            if (result == MessageBoxResult.No)
                            {

                                ReplyMessage = string.Empty;
                                return false;
                            }
                            else
                            {
                                return true;

                            }

                        }

                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Removes the selected scheme and returns its quantity to the balance. A scheme the server
        /// already holds is queued in objDeleteDict under "&lt;ParentInstructionID&gt;_&lt;SchemeName&gt;",
        /// so the same scheme name can be queued under several parents, and once under each.
        /// </summary>
        public void Remove()
        {
            if (SelectedSplitInstruction == null)
            {
                ReplyMessage = "Please Select the Scheme from Datagrid to Remove ";
                propertyNameAndValueText1 = "Parent Instruction ID: " + ParentInstructionID.ToString();
                propertyNameAndValueText2 = string.Empty;
                propertyNameAndValueText3 = string.Empty;
                propertyNameAndValueText4 = string.Empty;
                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
            
            
            }
            else
            if (objAllocationDict.ContainsKey(SelectedSplitInstruction.ParentInstructionID.ToString() + "_" + SelectedSplitInstruction.SchemeName) && ValidateRemove())
            {
                // Returning the row's quantity must not push the balance above Quantity.
                bool valresult = CheckBalanceQuantity("S", objAllocationDict[SelectedSplitInstruction.ParentInstructionID.ToString() + "_" + SelectedSplitInstruction.SchemeName].AbsoluteQuantity.ToString());
                if (valresult)
                {
                    // The quantity is read before the row leaves the dictionary and the grid.
                    double remainder = Convert.ToDouble(SelectedSplitInstruction.AbsoluteQuantity);

                    if (objAllocationDict.ContainsKey(SelectedSplitInstruction.ParentInstructionID.ToString() + "_" + SelectedSplitInstruction.SchemeName))
                    {
                        // Only rows the server already holds are queued for deletion; an unsent
                        // row is simply dropped. The queued object is the selected row, now
                        // flagged "D".
                        if (objAllocationDict[SelectedSplitInstruction.ParentInstructionID.ToString() + "_" + SelectedSplitInstruction.SchemeName].Submitted == "Y")
                        {
                            objDeleteDict[SelectedSplitInstruction.ParentInstructionID.ToString() + "_" + SelectedSplitInstruction.SchemeName] = SelectedSplitInstruction;
                            objDeleteDict[SelectedSplitInstruction.ParentInstructionID.ToString() + "_" + SelectedSplitInstruction.SchemeName].AUDFlag = "D";
                            AddinDeleteDataGrid();
                        }
                        objAllocationDict.Remove(SelectedSplitInstruction.ParentInstructionID.ToString() + "_" + SelectedSplitInstruction.SchemeName);

                        
                    }
                    AddinDataGrid(ParentInstructionID);
                    UpdateBalanceQuantity("S", remainder.ToString("0"));
                    // UpdateSplitAllocationAssignedQty builds its keys from the SchemeName and
                    // ParentInstructionID properties, which were loaded when the row was selected.
                    // It also uses the SplitIDList that ValidateRemove refilled. It therefore runs
                    // before ClearData empties SchemeName.
                    UpdateSplitAllocationAssignedQty();
                    ReplyMessage = "Scheme deleted successfully";
                    ClearData();
                }

            }
        }
        /// <summary>
        /// For each split of the current parent and scheme, subtracts that split's Assignedqty from
        /// its TotalSplitAssignedQty in MainWindowVM.SplitInstructionMemory. The entries themselves
        /// stay in objFullListDict; DeleteFromSplitMemory removes them during a save.
        /// </summary>
        private void UpdateSplitAllocationAssignedQty()
        {
            if (SplitAllocationVM.GetInstance.SplitIDList.Count > 0)
            {
                for (int i = 0; i < SplitAllocationVM.GetInstance.SplitIDList.Count; i++)
                {
                    string key = ParentInstructionID.ToString() + "_" + SchemeName + "_" + SplitAllocationVM.GetInstance.SplitIDList[i];
                    int splitinstructionID = Convert.ToInt32(SplitAllocationVM.GetInstance.SplitIDList[i]);
                    if (SplitAllocationVM.objFullListDict.ContainsKey(key))
                    {
                        MainWindowVM.GetInstance.SplitInstructionMemory[splitinstructionID].TotalSplitAssignedQty = MainWindowVM.GetInstance.SplitInstructionMemory[splitinstructionID].TotalSplitAssignedQty - Convert.ToInt32(SplitAllocationVM.objFullListDict[key].Assignedqty);
                    }
                }
            }
        }

        /// <summary>
        /// Moves on to split allocation for the loaded parent when the grid has rows and the parent
        /// has at least one split instruction; otherwise it logs a message. flag selects
        /// PopulateData when true and PopulateDataonschemechange when false.
        /// </summary>
        public void Submit(bool flag)
        {
            if (SplitInstructionList.Count > 0)
            {
                // SplitIDcheck also fills SplitAllocationVM.SplitIDList before the split view
                // model is populated.
                if (SplitIDcheck(ParentInstructionID) > 0)
                {
                    MainWindowVM.GetInstance.SplitAllocation();
                    SplitAllocationVM.GetInstance.ParentID = ParentInstructionID.ToString();
                    LoadSchemename(SelectedSplitInstruction);
                    if (flag) SplitAllocationVM.GetInstance.PopulateData(); else SplitAllocationVM.GetInstance.PopulateDataonschemechange();
                }
                else
                {
                    ReplyMessage = "No Split ID Present for selected Parent ID ";
                    propertyNameAndValueText1 = "Parent Instruction ID: " + ParentInstructionID.ToString();
                    propertyNameAndValueText2 = string.Empty;
                    propertyNameAndValueText3 = string.Empty;
                    propertyNameAndValueText4 = string.Empty;
                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
            
            
                }
            }
            else
            {
                ReplyMessage = "Parent Allocation changes Submitted.Please Add Schemes for Split Allocation";
                propertyNameAndValueText1 = "Parent Instruction ID: " + ParentInstructionID.ToString();
                propertyNameAndValueText2 = string.Empty;
                propertyNameAndValueText3 = string.Empty;
                propertyNameAndValueText4 = string.Empty;
                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
            
            
            }
        }
        /// <summary>
        /// Runs the same checks as Submit without opening the split window, and always goes through
        /// PopulateDataonschemechange.
        /// </summary>
        public void refreshwindow()
        {
            if (SplitInstructionList.Count > 0)
            {
                if (SplitIDcheck(ParentInstructionID) > 0)
                {
                    SplitAllocationVM.GetInstance.ParentID = ParentInstructionID.ToString();
                    LoadSchemename(SelectedSplitInstruction);
                    SplitAllocationVM.GetInstance.PopulateDataonschemechange();
                }
                else
                {
                    ReplyMessage = "No Split ID Present for selected Parent ID ";
                    propertyNameAndValueText1 = "Parent Instruction ID: " + ParentInstructionID.ToString();
                    propertyNameAndValueText2 = string.Empty;
                    propertyNameAndValueText3 = string.Empty;
                    propertyNameAndValueText4 = string.Empty;
                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
            
            
                }
            }
            else
            {
                ReplyMessage = "Parent Allocation changes Submitted.Please Add Schemes for Split Allocation";
                propertyNameAndValueText1 = "Parent Instruction ID: " + ParentInstructionID.ToString();
                propertyNameAndValueText2 = string.Empty;
                propertyNameAndValueText3 = string.Empty;
                propertyNameAndValueText4 = string.Empty;
                CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
            
            
            }
        }
        /// <summary>
        /// Clears SplitAllocationVM.SplitIDList and refills it with the split IDs whose parent is
        /// ParentINSTID, then returns their count. Several methods call it to refresh that list
        /// before walking it. It returns 0 when MainWindowVM or its split memory is missing.
        /// </summary>
        public int SplitIDcheck(int ParentINSTID)
        {
            int count = 0;
            SplitAllocationVM.GetInstance.SplitIDList.Clear();
            if (MainWindowVM.GetInstance != null && MainWindowVM.GetInstance.SplitInstructionMemory != null)
            {
                foreach (KeyValuePair<int, MainInstructionModel> items in MainWindowVM.GetInstance.SplitInstructionMemory)
                {

                    MainInstructionModel stockScreenView = null;
                    MainWindowVM.GetInstance.SplitInstructionMemory.TryGetValue(items.Key, out stockScreenView);
                    if (stockScreenView.ParentInstructionID == ParentINSTID)
                    {
                        count++;
                        SplitAllocationVM.GetInstance.SplitIDList.Add(stockScreenView.SplitInstructionID.ToString());
                    }
                }
            }
            return count;
        }
        /// <summary>
        /// Fills SplitAllocationVM's scheme list from the grid rows in grid order. It selects obj's
        /// scheme when that scheme is in the list, and the first scheme otherwise. An empty grid
        /// leaves the selection unchanged.
        /// </summary>
        public void LoadSchemename(ParentInstructionModel obj)
        {
            SplitAllocationVM.GetInstance.SchemeNameList.Clear();

            for (int i = 0; i < SplitInstructionList.Count; i++)
            {

                SplitAllocationVM.GetInstance.SchemeNameList.Add(SplitInstructionList[i].SchemeName);

            }
            if (SplitAllocationVM.GetInstance.SchemeNameList.Count > 0)
            {
                if (obj != null)
                {
                    if (!string.IsNullOrEmpty(obj.SchemeName))
                    {
                        if (SplitAllocationVM.GetInstance.SchemeNameList.Contains(obj.SchemeName))
                        {
                            SplitAllocationVM.GetInstance.SelectedScheme = obj.SchemeName;
                        }
                        else
                        {
                            SplitAllocationVM.GetInstance.SelectedScheme = SplitAllocationVM.GetInstance.SchemeNameList[0];
                        }
                    }
                    else
                    {
                        SplitAllocationVM.GetInstance.SelectedScheme = SplitAllocationVM.GetInstance.SchemeNameList[0];

                    }
                }
                else
                {
                    SplitAllocationVM.GetInstance.SelectedScheme = SplitAllocationVM.GetInstance.SchemeNameList[0];
                }
            }
        }
        /// <summary>
        /// Starts a submission. If live schemes exist and the balance is not negative, only the
        /// first item is sent here, and TakeActionOnResponse chains the rest. If only deletions are
        /// pending, the first one is sent here, and TakeActionOnResponse chains the rest.
        /// </summary>
        public void Saveclick()
        {
            // The controls are disabled while the first request is prepared.
            Enabledvisiblity = false;
            // Live rows are sent first, and only while the balance is not negative. Otherwise any
            // queued deletions are sent.
            if (SplitInstructionList.Count() > 0 && ValidatenegativeBalanceQty())
            {
                try
                {
                    AllocationModel allocationObj = new AllocationModel();
                    allocationObj.ScripID = ScripID;
                    allocationObj.BuyOrSell = BuyOrSell;
                    allocationObj.ConditionPrice = ConditionPrice;
                    allocationObj.ParentInstructionID = ParentInstructionID;
                    allocationObj.Value = PendingQuantitySort;
                    allocationObj.Account = Account;
                    allocationObj.Quantity = Quantity;
                    allocationObj.BalanceQuantity = BalanceQuantity;
                    allocationObj.TradedQuantity = TradedQuantity;
                    allocationObj.SchemeName = SplitInstructionList[0].SchemeName;
                    allocationObj.AbsoluteQuantity = SplitInstructionList[0].AbsoluteQuantity;
                    // The record for row 0 describes the request about to be sent, so the first
                    // reply can be booked against it.
                    MemoryManager.DummyParentAllocationDictionary = new ParentInstructionModel();
                    string Pkey = SplitInstructionList[0].ParentInstructionID.ToString() + "_" + SplitInstructionList[0].SchemeName;
                    MemoryManager.DummyParentAllocationDictionary.ParentInstructionID = SplitInstructionList[0].ParentInstructionID;
                    MemoryManager.DummyParentAllocationDictionary.SchemeName = SplitInstructionList[0].SchemeName;
                    MemoryManager.DummyParentAllocationDictionary.AbsoluteQuantity = SplitInstructionList[0].AbsoluteQuantity;
                    MemoryManager.DummyParentAllocationDictionary.Submitted = SplitInstructionList[0].Submitted;
                    MemoryManager.DummyParentAllocationDictionary.AUDFlag = SplitInstructionList[0].AUDFlag;

                    // Same update difference as in TakeActionOnResponse: the row's quantity minus
                    // OriginalQuantity.
                    if (MemoryManager.DummyParentAllocationDictionary.AUDFlag == "U")
                    {
                        if (!string.IsNullOrEmpty(SplitInstructionList[0].AbsoluteQuantity))
                        {
                            if (objAllocationDict.ContainsKey(Pkey) && !string.IsNullOrEmpty(objAllocationDict[Pkey].AbsoluteQuantity))
                                MemoryManager.DummyParentAllocationDictionary.ParentTotalSchemeQuantity = Convert.ToInt64(SplitInstructionList[0].AbsoluteQuantity) - Convert.ToInt64(objAllocationDict[Pkey].OriginalQuantity);
                            else
                                MemoryManager.DummyParentAllocationDictionary.ParentTotalSchemeQuantity = Convert.ToInt64(SplitInstructionList[0].AbsoluteQuantity);
                        }
                        else
                        {
                            if (objAllocationDict.ContainsKey(Pkey) && !string.IsNullOrEmpty(objAllocationDict[Pkey].AbsoluteQuantity))
                                MemoryManager.DummyParentAllocationDictionary.ParentTotalSchemeQuantity = 0 - Convert.ToInt64(objAllocationDict[Pkey].OriginalQuantity);
                            else
                                MemoryManager.DummyParentAllocationDictionary.ParentTotalSchemeQuantity = 0;
                        }
                    }
                    // The cursors are reset before the send, so the reply handler starts at row 0.
                    submitcount = 0;
                    orderId = 0;
                    deleteorderId = 0;
                    INSTAuthenticationProcessor.ProcessInstitueParentAllocationRequest(SplitInstructionList[0], SelectedSplitInstruction, null, "P");
                }
                catch (Exception ex)
                {
                    ExceptionUtility.LogError(ex);
                }
                finally
                {
                    // This runs as soon as the first send returns or throws, so the controls
                    // become usable before the chain of replies ends. TakeActionOnResponse enables
                    // them again at the end.
                    Enabledvisiblity = true;
                }
            }
            else
                if (objDeleteDict.Count > 0)
            {
                try
                {
                    AllocationModel allocationObj = new AllocationModel();
                    allocationObj.ScripID = ScripID;
                    allocationObj.BuyOrSell = BuyOrSell;
                    allocationObj.ConditionPrice = ConditionPrice;
                    allocationObj.ParentInstructionID = ParentInstructionID;
                    allocationObj.Value = PendingQuantitySort;
                    allocationObj.Account = Account;
                    allocationObj.Quantity = Quantity;
                    allocationObj.BalanceQuantity = BalanceQuantity;
                    allocationObj.TradedQuantity = TradedQuantity;
                    allocationObj.SchemeName = DeleteList[0].SchemeName;
                    allocationObj.AbsoluteQuantity = DeleteList[0].AbsoluteQuantity;

                    submitcount = 0;
                    // orderId starts at the end of the live list, so every reply is handled as a
                    // delete reply.
                    orderId = SplitInstructionList.Count;
                    deleteorderId = 0;
                    MemoryManager.DummyParentAllocationDictionary = new ParentInstructionModel();
                    for (int i = 0; i < DeleteList.Count; i++)
                    {
                        string Dkey = DeleteList[i].ParentInstructionID.ToString() + "_" + DeleteList[i].SchemeName;
                    }
                    MemoryManager.DummyParentAllocationDictionary.ParentInstructionID = DeleteList[0].ParentInstructionID;
                    MemoryManager.DummyParentAllocationDictionary.SchemeName = DeleteList[0].SchemeName;
                    MemoryManager.DummyParentAllocationDictionary.AbsoluteQuantity = DeleteList[0].AbsoluteQuantity;
                    MemoryManager.DummyParentAllocationDictionary.Submitted = DeleteList[0].Submitted;
                    MemoryManager.DummyParentAllocationDictionary.AUDFlag = DeleteList[0].AUDFlag;

                    if (MemoryManager.DummyParentAllocationDictionary.AUDFlag == "D")
                    {
                        // ParentTotalSchemeQuantity holds the quantity of the first request,
                        // DeleteList[0].
                        if (!string.IsNullOrEmpty(DeleteList[0].AbsoluteQuantity))
                        {
                            MemoryManager.DummyParentAllocationDictionary.ParentTotalSchemeQuantity = Convert.ToInt64(DeleteList[0].AbsoluteQuantity);

                        }
                    }
                    // Only the first delete request is sent here. Its reply goes through the
                    // delete branch of TakeActionOnResponse, which sends the rest one at a time.
                    DeleteFromSplitMemory(DeleteList[0]);
                    INSTAuthenticationProcessor.ProcessInstitueParentAllocationRequest(DeleteList[0], SelectedSplitInstruction, null, "P");
                }
                catch (Exception ex)
                {
                    ExceptionUtility.LogError(ex);
                }
                finally
                {
                    Enabledvisiblity = true;
                }
            }
            else
            {
                // Nothing to send.
                Enabledvisiblity = true;
            }

        }
        /// <summary>
        /// Applies a balance change: "A" subtracts remainderqty and "S" adds it, and the result is
        /// stored rounded to a whole number. A result below 0 or above Quantity is dropped
        /// silently, leaving the balance unchanged. Example: with a balance of 750, "S" with 250
        /// gives 1000; with Quantity 1000, "S" with 300 changes nothing.
        /// </summary>
        public void UpdateBalanceQuantity(string Addsub, string remainderqty)
        {
            double qty = Convert.ToDouble(BalanceQuantity);
            if (Addsub == "A")
            {
                qty -= Convert.ToDouble(remainderqty);
                if (qty < 0)
                {
                    return;
                }
            }
            else
            if (Addsub == "S")
            {
                qty += Convert.ToDouble(remainderqty);
                if (qty > Convert.ToDouble(Quantity))
                {
                    return;
                }
            }


            BalanceQuantity = qty.ToString("0");
        }
        /// <summary>
        /// Dry run of UpdateBalanceQuantity with the same arithmetic and limits. Instead of storing
        /// the result, it reports a breach with a message and a log entry. Callers check this first
        /// and call UpdateBalanceQuantity only on success.
        /// </summary>
        public bool CheckBalanceQuantity(string Addsub, string remainderqty)
        {
            double qty = Convert.ToDouble(BalanceQuantity);
            if (Addsub == "A")
            {
                qty -= Convert.ToDouble(remainderqty);
                if (qty < 0)
                {
                    // The message depends on the active mode, not on which limit was broken.
                    if (PercentQuantity) ReplyMessage = "Calculated Quantity cannot be greater than Balance Quantity";
                    else
                    if (AbsQuantity) ReplyMessage = "Calculated Quantity cannot be Less than or equal to zero";
                    else
                    if (AbsValue) ReplyMessage = "Calculated Quantity cannot be greater than Balance Quantity";
                    else
                    if (PercentValue) ReplyMessage = "Calculated Quantity cannot be Less than or equal to zero";
                    propertyNameAndValueText1 = "Parent Instruction ID: " + ParentInstructionID.ToString();
                    propertyNameAndValueText2 = "Scheme Name: " + SchemeName;
                    propertyNameAndValueText3 = string.Empty;
                    propertyNameAndValueText4 = string.Empty;
                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
            
            
                    return false;
                }
            }
            else
            if (Addsub == "S")
            {
                qty += Convert.ToDouble(remainderqty);
                if (qty > Convert.ToDouble(Quantity))
                {
                    if (PercentQuantity) ReplyMessage = "Calculated Quantity cannot be greater than Balance Quantity";
                    else
                    if (AbsQuantity) ReplyMessage = "Calculated Quantity cannot be Less than or equal to zero";
                    else
                    if (AbsValue) ReplyMessage = "Calculated Quantity cannot be greater than Balance Quantity";
                    else
                    if (PercentValue) ReplyMessage = "Calculated Quantity cannot be Less than or equal to zero";
                    propertyNameAndValueText1 = "Parent Instruction ID: " + ParentInstructionID.ToString();
                    propertyNameAndValueText2 = "Scheme Name: " + SchemeName;
                    propertyNameAndValueText3 = string.Empty;
                    propertyNameAndValueText4 = string.Empty;
                    CommonFunctions.WriteIntoInstitueErrorLogFile("Validation Error", Title, propertyNameAndValueText1, propertyNameAndValueText2, propertyNameAndValueText3, propertyNameAndValueText4, ReplyMessage, _parentInstructionIDSubmit, _splitInstructionIDSubmit);
            
            
                    return false;
                }
            }

            return true;
        }

    }
}
