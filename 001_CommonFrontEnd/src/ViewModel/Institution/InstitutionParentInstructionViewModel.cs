/*
 * Backs the form that enters one parent instruction, and edits or clones an existing one. It also
 * shows the last traded price of the chosen scrip through a static callback that the constructor
 * points at this instance. Submit validates the text fields, derives the pending quantity for a
 * change, fills the identity fields from the login and the chosen dealer, and stages the model in
 * MemoryManager before sending. The 4031 reply handler reads that staged model back, stores it
 * under the server's ID with an empty split list, and refreshes the parent/split workspace when it
 * is open. A second submit is refused until IsParentInstructionSubmited is true again.
 */
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Institution;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Institution
{
    /// <summary>
    /// Creates, changes (dealer, quantity, prices) or clones one parent instruction. The record
    /// sent is kept in MemoryManager.DummyParentInstructionModel until the reply (4031) gives it
    /// its ID and puts it in ParentInstructionMemory.
    /// </summary>
    public class InstitutionParentInstructionViewModel : BaseViewModel
    {
        /// <summary>
        /// Created on first read and shared, so the clone action and the workspace refresh act on
        /// the same form state.
        /// </summary>
        private static InstitutionParentInstructionViewModel _getInstance;
        public static InstitutionParentInstructionViewModel GetInstance
        {
            get
            {
                if (_getInstance == null)
                    _getInstance = new InstitutionParentInstructionViewModel();
                return _getInstance;
            }
        }

        /// <summary>Set by the member query; the screen shows the LTP of the scrip chosen.</summary>
        public static Action<ScripDetails> LTPValueForParentInstruction;

        public InstitutionParentInstructionViewModel()
        {
            // The static callback follows the most recently constructed instance, since each
            // constructor replaces it.
            LTPValueForParentInstruction = OnLTP;
        }

        /// <summary>
        /// Created on the first Submit and reused after that.
        /// </summary>
        private INSTAuthenticationProcessor _processor;

        #region Properties
        private string _Title = "Parent Instruction";
        private int _SelectedParentInstructionId;
        private string _ScripId, _ScripCode, _BuySell = "B", _Quantity, _SplitQuantity, _Price, _ConditionPrice, _Account, _Remarks, _InternalRemarks, _ReplyMessage, _LTP;
        private PriceConditionType _SelectedPriceCondition = PriceConditionType.CAP;
        /// <summary>
        /// IsParentInstructionSubmited starts true so the first submit is allowed.
        /// </summary>
        private bool _IsUpdateParentInstruction, _IsCloneParent, _IsEnableDealer = true, _IsParentInstructionSubmited = true, _ExecutionIntimation;
        private FundManagerLookup _SelectedDealer;

        public string Title { get { return _Title; } set { _Title = value; NotifyPropertyChanged("Title"); } }
        /// <summary>
        /// Setting an ID loads that parent into the form. Clear and the reply handler write the
        /// backing field directly so the form is not reloaded.
        /// </summary>
        public int SelectedParentInstructionId { get { return _SelectedParentInstructionId; } set { _SelectedParentInstructionId = value; NotifyPropertyChanged("SelectedParentInstructionId"); LoadSelectedParent(); } }
        public string ScripId { get { return _ScripId; } set { _ScripId = value; NotifyPropertyChanged("ScripId"); } }
        public string ScripCode { get { return _ScripCode; } set { _ScripCode = value; NotifyPropertyChanged("ScripCode"); } }
        public string BuySell { get { return _BuySell; } set { _BuySell = value; NotifyPropertyChanged("BuySell"); } }
        public string Quantity { get { return _Quantity; } set { _Quantity = value; NotifyPropertyChanged("Quantity"); } }
        /// <summary>The parent's pending (not yet split) quantity.</summary>
        public string SplitQuantity { get { return _SplitQuantity; } set { _SplitQuantity = value; NotifyPropertyChanged("SplitQuantity"); } }
        public string Price { get { return _Price; } set { _Price = value; NotifyPropertyChanged("Price"); } }
        public string ConditionPrice { get { return _ConditionPrice; } set { _ConditionPrice = value; NotifyPropertyChanged("ConditionPrice"); } }
        public PriceConditionType SelectedPriceCondition { get { return _SelectedPriceCondition; } set { _SelectedPriceCondition = value; NotifyPropertyChanged("SelectedPriceCondition"); } }
        /// <summary>
        /// Every value of PriceConditionType, in enum order.
        /// </summary>
        public Array PriceConditionList => Enum.GetValues(typeof(PriceConditionType));
        public string[] BuySellList => new[] { "B", "S" };
        public string Account { get { return _Account; } set { _Account = value; NotifyPropertyChanged("Account"); } }
        public string Remarks { get { return _Remarks; } set { _Remarks = value; NotifyPropertyChanged("Remarks"); } }
        public string InternalRemarks { get { return _InternalRemarks; } set { _InternalRemarks = value; NotifyPropertyChanged("InternalRemarks"); } }
        public bool ExecutionIntimation { get { return _ExecutionIntimation; } set { _ExecutionIntimation = value; NotifyPropertyChanged("ExecutionIntimation"); } }
        public string LTP { get { return _LTP; } set { _LTP = value; NotifyPropertyChanged("LTP"); } }
        public string ReplyMessage { get { return _ReplyMessage; } set { _ReplyMessage = value; NotifyPropertyChanged("ReplyMessage"); } }
        public bool IsUpdateParentInstruction { get { return _IsUpdateParentInstruction; } set { _IsUpdateParentInstruction = value; NotifyPropertyChanged("IsUpdateParentInstruction"); } }
        public bool IsCloneParent { get { return _IsCloneParent; } set { _IsCloneParent = value; NotifyPropertyChanged("IsCloneParent"); } }
        public bool IsEnableDealer { get { return _IsEnableDealer; } set { _IsEnableDealer = value; NotifyPropertyChanged("IsEnableDealer"); } }
        /// <summary>False from sending until the reply came in; a second submit waits for it.</summary>
        public bool IsParentInstructionSubmited { get { return _IsParentInstructionSubmited; } set { _IsParentInstructionSubmited = value; NotifyPropertyChanged("IsParentInstructionSubmited"); } }

        /// <summary>The dealers the parent can be entered on behalf of (DealerMemory).</summary>
        public ObservableCollection<FundManagerLookup> DealerList
        {
            get
            {
                // A new collection is built from DealerMemory on every read, pairing each dealer's
                // Identifier with its name; Submit looks the chosen dealer up again by that
                // Identifier.
                return new ObservableCollection<FundManagerLookup>(MainWindowVM.GetInstance.DealerMemory.Values
                    .Select(x => new FundManagerLookup { DealerIdentifier = x.Identifier, DealerName = x.DealerName }));
            }
        }
        public FundManagerLookup SelectedDealer { get { return _SelectedDealer; } set { _SelectedDealer = value; NotifyPropertyChanged("SelectedDealer"); } }

        private RelayCommand _SubmitCommand, _ClearCommand;
        public RelayCommand SubmitCommand => _SubmitCommand ?? (_SubmitCommand = new RelayCommand(e => Submit()));
        public RelayCommand ClearCommand => _ClearCommand ?? (_ClearCommand = new RelayCommand(e => Clear()));
        #endregion

        private void OnLTP(ScripDetails scrip)
        {
            // Only a price for the scrip on the form is shown; the code is compared as text. The
            // rate is in hundredths, so 123450 shows as "1234.50".
            if (scrip != null && Convert.ToString(scrip.ScriptCode_ZalvitroToken_NseToken) == ScripCode)
                LTP = (scrip.lastTradeRateL / 100.0m).ToString("0.00");
        }

        /// <summary>Fills the form from the parent chosen for a change.</summary>
        private void LoadSelectedParent()
        {
            ParentInstructionModel parent;
            // An unknown ID, or a null entry, leaves the form as it is.
            if (!MainWindowVM.GetInstance.ParentInstructionMemory.TryGetValue(SelectedParentInstructionId, out parent) || parent == null)
                return;
            FillFrom(parent);
        }

        private void FillFrom(ParentInstructionModel parent)
        {
            ScripId = parent.ScripID;
            ScripCode = parent.ScripCode;
            BuySell = parent.BuyOrSell;
            Quantity = parent.Quantity;
            // The form's split quantity shows the parent's pending quantity, not its total.
            SplitQuantity = parent.PendingQuantity;
            Price = parent.Price;
            ConditionPrice = parent.ConditionPrice;
            SelectedPriceCondition = parent.PriceCondition;
            Account = parent.Account;
            Remarks = parent.Remarks;
            InternalRemarks = parent.InternalRemarks;
            ExecutionIntimation = parent.ExecutionIntimation;
        }

        public void Clear()
        {
            // Resets every text field and flag to the defaults of a new entry. The ID is cleared
            // through its field so no load runs, and the chosen dealer stays as it was.
            ScripId = ScripCode = Quantity = SplitQuantity = Price = ConditionPrice = Account = Remarks = InternalRemarks = ReplyMessage = LTP = string.Empty;
            BuySell = "B";
            SelectedPriceCondition = PriceConditionType.CAP;
            ExecutionIntimation = false;
            IsUpdateParentInstruction = false;
            IsCloneParent = false;
            IsEnableDealer = true;
            _SelectedParentInstructionId = 0;
            Title = "Parent Instruction";
        }

        /// <summary>
        /// Opens the form on a copy of a parent (batch "clone" rows): the same scrip, side and
        /// prices entered again as a new parent for the dealer given.
        /// </summary>
        public void CloneParentInstruction(ParentInstructionModel parent, FundManagerLookup dealer)
        {
            if (parent == null)
                return;
            Clear();
            FillFrom(parent);
            // The copy is a new parent with nothing split, so its split quantity is the full
            // quantity rather than the source's pending quantity.
            SplitQuantity = parent.Quantity;
            SelectedDealer = dealer;
            // With IsCloneParent set, Submit sends an add ("A") with ID 0, even if the form was on
            // a change.
            IsCloneParent = true;
            Title = "Clone Parent Instruction";
            // Reuses an open parent-instruction window, or creates one, but only while an
            // Application is running.
            Window window = Application.Current?.Windows.OfType<InstitutionParentInstructionView>().FirstOrDefault();
            if (Application.Current != null)
            {
                if (window == null)
                    window = new InstitutionParentInstructionView();
                window.Show();
                window.Activate();
            }
        }

        /// <summary>
        /// Checks the form, builds the parent (a new one, or the change of the selected one) and
        /// sends it. Returns false with ReplyMessage set when a field is wrong.
        /// </summary>
        public bool Submit()
        {
            ReplyMessage = string.Empty;
            // Stops a second parent from replacing the staged model before the reply to the first
            // has been handled.
            if (!IsParentInstructionSubmited)
            {
                ReplyMessage = "The previous parent instruction is still waiting for its reply.";
                return false;
            }
            long quantity;
            decimal price, conditionPrice;
            if (string.IsNullOrWhiteSpace(ScripCode))
            {
                ReplyMessage = "Select a scrip.";
                return false;
            }
            if (BuySell != "B" && BuySell != "S")
            {
                ReplyMessage = "Select Buy or Sell.";
                return false;
            }
            // The quantity must be a whole number above zero; a decimal such as "10.5" is
            // rejected.
            if (!long.TryParse(Quantity, out quantity) || quantity <= 0)
            {
                ReplyMessage = "Enter a valid quantity.";
                return false;
            }
            // A blank price or condition price counts as 0; any negative value is rejected.
            if (!decimal.TryParse(string.IsNullOrWhiteSpace(Price) ? "0" : Price, out price) || price < 0)
            {
                ReplyMessage = "Enter a valid price.";
                return false;
            }
            if (!decimal.TryParse(string.IsNullOrWhiteSpace(ConditionPrice) ? "0" : ConditionPrice, out conditionPrice) || conditionPrice < 0)
            {
                ReplyMessage = "Enter a valid condition price.";
                return false;
            }

            ParentInstructionModel existing = null;
            string audFlag = "A";
            // Only a change that is not a clone needs the parent to exist in memory; everything
            // else is an add.
            if (IsUpdateParentInstruction && !IsCloneParent)
            {
                if (!MainWindowVM.GetInstance.ParentInstructionMemory.TryGetValue(SelectedParentInstructionId, out existing) || existing == null)
                {
                    ReplyMessage = "Parent instruction not found.";
                    return false;
                }
                audFlag = "U";
            }

            UtilityLoginDetails login = UtilityLoginDetails.GETInstance;
            ParentInstructionModel model = new ParentInstructionModel();
            model.ParentInstructionID = existing?.ParentInstructionID ?? 0;
            model.ScripCode = ScripCode;
            model.ScripID = ScripId;
            model.BuyOrSell = BuySell;
            model.Quantity = quantity.ToString();
            // A change keeps what is split already: the pending quantity moves by the change in
            // quantity. For example 1000 with 400 pending changed to 1200 leaves 600 pending.
            long pending = quantity;
            if (existing != null)
            {
                long oldQuantity, oldPending;
                // A value that does not parse counts as 0. Example of a cut that is too large:
                // 1000 with 400 pending changed to 500 gives 400 + (500 − 1000) = −100, which is
                // rejected.
                long.TryParse(existing.Quantity, out oldQuantity);
                long.TryParse(existing.PendingQuantity, out oldPending);
                pending = oldPending + (quantity - oldQuantity);
                if (pending < 0)
                {
                    ReplyMessage = "Quantity is less than the quantity already split.";
                    return false;
                }
            }
            model.PendingQuantity = pending.ToString();
            // Prices are sent with two decimals, so "12.5" goes as "12.50".
            model.Price = price.ToString("0.00");
            model.ConditionPrice = conditionPrice.ToString("0.00");
            model.PriceCondition = SelectedPriceCondition;
            model.Account = Account ?? string.Empty;
            model.Remarks = Remarks ?? string.Empty;
            model.InternalRemarks = InternalRemarks ?? string.Empty;
            model.ExecutionIntimation = ExecutionIntimation;
            model.AUDFlag = audFlag;
            // A change carries the parent's last time stamp; an add sends an empty one.
            model.LastUpdated = existing?.LastUpdated ?? string.Empty;
            model.UserId = login.InstId;
            model.DealerId = Convert.ToInt32(login.DealerId);
            model.InstMember = login.InstId;
            model.InstTrader = Convert.ToInt32(login.DealerId);
            model.BoltMember = -1;
            model.BoltTrader = -1;
            // A change keeps who created the parent; only the updated-by fields take the current
            // login.
            model.CreatedMemberBy = existing?.CreatedMemberBy ?? login.InstId;
            model.CreatedTraderBy = existing?.CreatedTraderBy ?? Convert.ToInt32(login.DealerId);
            model.UpdatedMemberBy = login.InstId;
            model.UpdatedTraderBy = Convert.ToInt32(login.DealerId);
            model.FundManagerId = -1;
            model.FundManagerName = string.Empty;
            DealerTraderModel dealer;
            // When a dealer is chosen and found in DealerMemory, the instruction is entered on
            // that dealer's behalf: its member and trader IDs replace the login's.
            if (SelectedDealer != null && MainWindowVM.GetInstance.DealerMemory.TryGetValue(SelectedDealer.DealerIdentifier, out dealer))
            {
                model.InstMember = dealer.UserMemberId;
                model.InstTrader = dealer.DealerTraderId;
                model.OnBehalfDealer = dealer.DealerName;
            }
            // A change keeps the parent's status; an add leaves it null.
            model.InstructionStatus = existing?.InstructionStatus;

            // The model is staged for the 4031 handler, and the form is marked busy before the
            // request goes out, so the reply always finds what was sent.
            MemoryManager.DummyParentInstructionModel = model;
            IsParentInstructionSubmited = false;
            if (_processor == null)
                _processor = new INSTAuthenticationProcessor();
            _processor.ProcessInstitueParentInstructionRequest(model, audFlag, false);
            return true;
        }

        /// <summary>
        /// The server took the parent: the record sent gets the ID and time stamp of the reply and
        /// goes into ParentInstructionMemory (a change replaces the values kept).
        /// </summary>
        public void OnRecievingSubmitResponse4031(EInstituteParentInstructionResponse response)
        {
            ParentInstructionModel sent = MemoryManager.DummyParentInstructionModel;
            // With no reply or no staged model there is nothing to store, and memory stays
            // unchanged.
            if (response == null || sent == null)
                return;
            sent.ParentInstructionID = response.ParentInstructionID;
            sent.LastUpdated = response.InstructionTimeStamp;
            // A delete reply keeps the parent in memory, marked deleted and with nothing pending.
            if (sent.AUDFlag == "D")
            {
                sent.IsDeleted = true;
                sent.PendingQuantity = "0";
            }
            // Stored under the server's ID, replacing any older entry. A split-ID list is only
            // created when none exists, so the splits of a changed parent are kept.
            MainWindowVM.GetInstance.ParentInstructionMemory[response.ParentInstructionID] = sent;
            if (!MainWindowVM.GetInstance.ParentIDSplitIDpairMemory.ContainsKey(response.ParentInstructionID))
                MainWindowVM.GetInstance.ParentIDSplitIDpairMemory[response.ParentInstructionID] = new System.Collections.Generic.List<int>();
            // The field is written directly so the form is not reloaded from the entry just
            // stored.
            _SelectedParentInstructionId = response.ParentInstructionID;
            SplitQuantity = sent.PendingQuantity;
            // Any flag other than "A", a delete included, is reported as "updated".
            ReplyMessage = sent.AUDFlag == "A" ? "Parent instruction " + response.ParentInstructionID + " added." : "Parent instruction " + response.ParentInstructionID + " updated.";

            RefreshOpenWorkspace();
        }

        /// <summary>The open parent/split workspace lists the parent (kept apart: it names the window).</summary>
        private static void RefreshOpenWorkspace()
        {
            // The workspace list is only reloaded while its window is open.
            if (Application.Current != null && Application.Current.Windows.OfType<InstitutionParentSplitInstructionView>().Any())
                InstitutionParentSplitInstructionViewModel.GetInstance.LoadParentInstructionList();
        }
    }
}
