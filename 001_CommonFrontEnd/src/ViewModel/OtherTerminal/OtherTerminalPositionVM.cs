/*
 * Lists the other-terminal positions held in MainWindowVM.OtherTerminalPositionDictionary and lets
 * the user add or update one. The grid is an ObservableCollection built once from that dictionary,
 * with a filtered ICollectionView over it; replies reach the list through
 * INSTAuthenticationProcessor.objAddOrUpdateOTPositionCollection. Selecting a row loads the form
 * and switches it to update mode. SubmitPosition validates the form against the handed-over
 * instruction and computes the quantity and value increments. It then puts the resulting position
 * into MemoryManager.DummyOtherTerminalPositionDictionary before sending the request, so the
 * processor can apply it when the reply comes back.
 */
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.SharedMemories;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Data;

namespace CommonFrontEnd.ViewModel.OtherTerminal
{
    /// <summary>
    /// The positions (traded quantity and average price) reported for instructions handed over
    /// to another terminal: the grid of OtherTerminalPositionDictionary, its filters, and the
    /// add/update of one position, sent as EOtherTerminalPositionRequest.
    /// </summary>
    public class OtherTerminalPositionVM : BaseViewModel
    {
        public static string Title = "Other Terminal Position";
        /// <summary>
        /// Built on first access to GetInstance; construction snapshots the positions and
        /// subscribes to position updates.
        /// </summary>
        private static OtherTerminalPositionVM _getinstance;

        public static OtherTerminalPositionVM GetInstance
        {
            get
            {
                if (_getinstance == null)
                    _getinstance = new OtherTerminalPositionVM();
                return _getinstance;
            }
        }

        public OtherTerminalPositionVM()
        {
            // A snapshot of the dictionary at construction; after that the list changes only
            // through AddOrUpdatePosition.
            InstitutionInstructionPositionList = new ObservableCollection<OTPositionModel>(MainWindowVM.GetInstance.OtherTerminalPositionDictionary.Values);
            PositionView = CollectionViewSource.GetDefaultView(InstitutionInstructionPositionList);
            // Filtering is done in the view, so InstitutionInstructionPositionList always holds
            // every position, and each filter setter calls Refresh.
            PositionView.Filter = FilterPosition;
            // Subscribed after the list and view exist, so an update that arrives has a list to
            // land in.
            INSTAuthenticationProcessor.objAddOrUpdateOTPositionCollection += AddOrUpdatePosition;
        }

        #region Grid
        public ObservableCollection<OTPositionModel> InstitutionInstructionPositionList { get; private set; }
        public ICollectionView PositionView { get; private set; }

        private OTPositionModel _SelectedInstitutionInstruction;
        public OTPositionModel SelectedInstitutionInstruction
        {
            get { return _SelectedInstitutionInstruction; }
            set
            {
                _SelectedInstitutionInstruction = value;
                NotifyPropertyChanged("SelectedInstitutionInstruction");
                // A null selection leaves the form and the Add/Update buttons as they were.
                if (value != null)
                {
                    txtInstructionId = value.SplitInstructionID.ToString();
                    txtScripId = value.ScripID;
                    txtPosition = value.OtherTerminalTradedQuantity.ToString();
                    txtAvgPrice = value.OtherTerminalAvgPrice;
                    // BLANKVALUE is shown as an empty box, and any other volume as its number.
                    txtOTMktVol = value.OTMktVoll == MainWindowVM.BLANKVALUE ? string.Empty : value.OTMktVoll.ToString();
                    // A selected row can only be updated; ClearForm switches the form back to add
                    // mode.
                    IsEnableAdd = false;
                    IsEnableUpdate = true;
                }
            }
        }

        /// <summary>
        /// Called by the processor when a position reply was applied: the row of that key is
        /// replaced, or added.
        /// </summary>
        private void AddOrUpdatePosition(OTPositionModel position)
        {
            if (position == null)
                return;
            // A row is matched on both SplitInstructionID and UniqueIdentifierID. With no match,
            // FirstOrDefault gives null, IndexOf gives -1, and the position is appended.
            int index = InstitutionInstructionPositionList.IndexOf(InstitutionInstructionPositionList.FirstOrDefault(x => x.SplitInstructionID == position.SplitInstructionID && x.UniqueIdentifierID == position.UniqueIdentifierID));
            if (index >= 0)
                InstitutionInstructionPositionList[index] = position;
            else
                InstitutionInstructionPositionList.Add(position);
        }
        #endregion

        #region Filters
        private bool _OT = true;
        private bool _ZALVITRO = true;
        private string _SplitIDFilterTxt, _BrokerNametextbox, _DealerNametextbox, _ScripIDtextbox, _InstShortnametextbox, _BuySelltextbox;

        /// <summary>
        /// Every filter setter refreshes the view at once, so the grid updates as the user types.
        /// </summary>
        public bool OT { get { return _OT; } set { _OT = value; NotifyPropertyChanged("OT"); Refresh(); } }
        public bool ZALVITRO { get { return _ZALVITRO; } set { _ZALVITRO = value; NotifyPropertyChanged("ZALVITRO"); Refresh(); } }
        public string SplitIDFilterTxt { get { return _SplitIDFilterTxt; } set { _SplitIDFilterTxt = value; NotifyPropertyChanged("SplitIDFilterTxt"); Refresh(); } }
        public string BrokerNametextbox { get { return _BrokerNametextbox; } set { _BrokerNametextbox = value; NotifyPropertyChanged("BrokerNametextbox"); Refresh(); } }
        public string DealerNametextbox { get { return _DealerNametextbox; } set { _DealerNametextbox = value; NotifyPropertyChanged("DealerNametextbox"); Refresh(); } }
        public string ScripIDtextbox { get { return _ScripIDtextbox; } set { _ScripIDtextbox = value; NotifyPropertyChanged("ScripIDtextbox"); Refresh(); } }
        public string InstShortnametextbox { get { return _InstShortnametextbox; } set { _InstShortnametextbox = value; NotifyPropertyChanged("InstShortnametextbox"); Refresh(); } }
        public string BuySelltextbox { get { return _BuySelltextbox; } set { _BuySelltextbox = value; NotifyPropertyChanged("BuySelltextbox"); Refresh(); } }

        private void Refresh()
        {
            PositionView?.Refresh();
        }

        private static bool Starts(string value, string filter)
        {
            // An empty filter passes everything, and a null value counts as empty; the match is a
            // case-insensitive prefix, so "ab" matches "ABC".
            return string.IsNullOrEmpty(filter) || (value ?? string.Empty).StartsWith(filter, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Positions generated on the other terminal ("OT") or by the exchange link ("ZALVITRO")
        /// show by their check box; the text boxes filter by the start of each column.
        /// </summary>
        public bool FilterPosition(object item)
        {
            OTPositionModel position = item as OTPositionModel;
            if (position == null)
                return false;
            // The check boxes act only on the exact values "OT" and "ZALVITRO"; a position with
            // any other GeneratedFrom is not hidden by them.
            if (!OT && position.GeneratedFrom == "OT")
                return false;
            if (!ZALVITRO && position.GeneratedFrom == "ZALVITRO")
                return false;
            // The ID is matched as text, so filter "12" matches 12, 120 and 1234.
            return Starts(position.SplitInstructionID.ToString(), SplitIDFilterTxt)
                && Starts(position.MemberName, BrokerNametextbox)
                && Starts(position.DealerName, DealerNametextbox)
                && Starts(position.ScripID, ScripIDtextbox)
                && Starts(position.InstShortName, InstShortnametextbox)
                && Starts(position.BuyOrSell, BuySelltextbox);
        }
        #endregion

        #region Form
        private string _txtInstructionId, _txtScripId, _txtPosition, _txtAvgPrice, _txtOTMktVol, _txtReply;
        /// <summary>
        /// The form starts in add mode, with Update disabled.
        /// </summary>
        private bool _IsEnableScreen = true, _IsEnableAdd = true, _IsEnableUpdate;

        public string txtInstructionId { get { return _txtInstructionId; } set { _txtInstructionId = value; NotifyPropertyChanged("txtInstructionId"); } }
        public string txtScripId { get { return _txtScripId; } set { _txtScripId = value; NotifyPropertyChanged("txtScripId"); } }
        /// <summary>
        /// Non-digits are stripped as the value is set, so "1,200" becomes "1200" and "-5" becomes
        /// "5".
        /// </summary>
        public string txtPosition { get { return _txtPosition; } set { _txtPosition = value == null ? null : Regex.Replace(value, "[^0-9]+", ""); NotifyPropertyChanged("txtPosition"); } }
        public string txtAvgPrice { get { return _txtAvgPrice; } set { _txtAvgPrice = value; NotifyPropertyChanged("txtAvgPrice"); } }
        public string txtOTMktVol { get { return _txtOTMktVol; } set { _txtOTMktVol = value == null ? null : Regex.Replace(value, "[^0-9]+", ""); NotifyPropertyChanged("txtOTMktVol"); } }
        public string txtReply { get { return _txtReply; } set { _txtReply = value; NotifyPropertyChanged("txtReply"); } }
        public bool IsEnableScreen { get { return _IsEnableScreen; } set { _IsEnableScreen = value; NotifyPropertyChanged("IsEnableScreen"); } }
        public bool IsEnableAdd { get { return _IsEnableAdd; } set { _IsEnableAdd = value; NotifyPropertyChanged("IsEnableAdd"); } }
        public bool IsEnableUpdate { get { return _IsEnableUpdate; } set { _IsEnableUpdate = value; NotifyPropertyChanged("IsEnableUpdate"); } }

        private RelayCommand _AddCommand, _UpdateCommand;
        /// <summary>
        /// The flag tells SubmitPosition whether to take a new identifier ("A") or reuse the
        /// selected row's one ("U").
        /// </summary>
        public RelayCommand AddCommand => _AddCommand ?? (_AddCommand = new RelayCommand(e => SubmitPosition("A")));
        public RelayCommand UpdateCommand => _UpdateCommand ?? (_UpdateCommand = new RelayCommand(e => SubmitPosition("U")));

        /// <summary>
        /// Opens the form on the instruction handed over: its ID and scrip, and the grid filtered
        /// to its positions.
        /// </summary>
        public void PassToOtherTerminal(int splitInstructionID)
        {
            // The form is cleared first; the ID and scrip are filled in only for a known
            // instruction, but the split ID filter is always set, and that refreshes the grid.
            ClearForm();
            MainInstructionModel instruction;
            if (MainWindowVM.GetInstance.OtherTerminalInstructionMemory.TryGetValue(splitInstructionID, out instruction) && instruction != null)
            {
                txtInstructionId = splitInstructionID.ToString();
                txtScripId = instruction.ScripID;
            }
            SplitIDFilterTxt = splitInstructionID.ToString();
        }

        public void ClearForm()
        {
            // Resets the form to add mode; txtReply, the filters and the selection are left
            // unchanged.
            txtInstructionId = string.Empty;
            txtScripId = string.Empty;
            txtPosition = string.Empty;
            txtAvgPrice = string.Empty;
            txtOTMktVol = string.Empty;
            IsEnableAdd = true;
            IsEnableUpdate = false;
        }

        /// <summary>
        /// Checks the form and stages the position in MemoryManager.DummyOtherTerminalPositionDictionary
        /// (the reply applies it), then sends the request. An add takes the next identifier of
        /// the instruction; an update sends only the increase over the position it replaces.
        /// </summary>
        public bool SubmitPosition(string audFlag)
        {
            txtReply = string.Empty;
            int splitID;
            MainInstructionModel instruction;
            // The instruction must be in OtherTerminalInstructionMemory, because its pending
            // quantity, IDs and names go into the request.
            if (!int.TryParse(txtInstructionId, out splitID) || !MainWindowVM.GetInstance.OtherTerminalInstructionMemory.TryGetValue(splitID, out instruction) || instruction == null)
            {
                txtReply = "Instruction is not handed over to another terminal.";
                return false;
            }
            long quantity;
            decimal avgPrice;
            // The position box holds digits only, so it fails to parse only when it is empty or
            // too large for a long.
            if (!long.TryParse(txtPosition, out quantity) || quantity <= 0)
            {
                txtReply = "Enter a valid position.";
                return false;
            }
            if (!decimal.TryParse(txtAvgPrice, out avgPrice) || avgPrice <= 0)
            {
                txtReply = "Enter a valid average price.";
                return false;
            }
            // A blank box stays BLANKVALUE; since the box holds only digits, a parse fails only on
            // overflow, and a failed TryParse sets mktVol to 0.
            long mktVol = MainWindowVM.BLANKVALUE;
            if (!string.IsNullOrEmpty(txtOTMktVol))
                long.TryParse(txtOTMktVol, out mktVol);

            // An update needs the selected row, because the increments are measured from its
            // quantity and value.
            OTPositionModel previous = audFlag == "U" ? SelectedInstitutionInstruction : null;
            if (audFlag == "U" && previous == null)
            {
                txtReply = "Select the position to update.";
                return false;
            }
            long earlierQuantity = previous?.OtherTerminalTradedQuantity ?? 0;
            // Only the increase is checked against PendingQuantity; for example, a selected 300
            // with 500 entered gives an increment of 200. A lower entry gives a negative
            // increment, which passes the check.
            long increment = quantity - earlierQuantity;
            if (increment > instruction.PendingQuantity)
            {
                txtReply = "Position exceeds the quantity pending at the other terminal.";
                return false;
            }

            // The price is scaled by a fixed 100, not by a decimal count; for example, 101.25
            // gives 10125, and 500 × 10125 gives a value of 5062500.
            long avgPriceInPaise = (long)Math.Round(avgPrice * 100);
            long value = quantity * avgPriceInPaise;
            // An update keeps the selected row's identifier. An add counts the positions already
            // held for this instruction and adds 1, so with two existing the new one gets 3.
            int identifier = previous != null ? previous.UniqueIdentifierID
                : MainWindowVM.GetInstance.OtherTerminalPositionDictionary.Values.Count(x => x.SplitInstructionID == splitID) + 1;

            OTPositionModel staged = new OTPositionModel
            {
                AUDFlag = audFlag,
                SplitInstructionID = splitID,
                ParentInstructionID = instruction.ParentInstructionID,
                ScripID = instruction.ScripID,
                ScripCode = Convert.ToString(instruction.ScripCode),
                BuyOrSell = instruction.BuyOrSell,
                MemberName = instruction.MemberName,
                DealerName = instruction.DealerName,
                InstShortName = instruction.InstShortName,
                UniqueIdentifierID = identifier,
                OtherTerminalTradedQuantity = quantity,
                DG_CuTrdQty = instruction.TradedQuantity + increment,
                IncreamentalQuantity = increment,
                OtherTerminalAvgPriceInPaise = avgPriceInPaise,
                OtherTerminalAvgPrice = avgPrice.ToString("0.0000"),
                AvgValue = value,
                IncrementalAvgValue = value - (previous?.AvgValue ?? 0),
                GeneratedFrom = "OT",
                OTMktVoll = mktVol,
            };
            // This is a single slot, so a second submit before the reply replaces the staged
            // position.
            MemoryManager.DummyOtherTerminalPositionDictionary = staged;

            // The request carries one record; ScripCode and the scaled average rate are narrowed
            // to int here.
            EOtherTerminalPositionRequest request = new EOtherTerminalPositionRequest
            {
                NoOfRecords = 1,
                SplitInstructionID = splitID,
                ParentInstructionID = instruction.ParentInstructionID,
                ScripCode = Convert.ToInt32(instruction.ScripCode),
                AvgRate = (int)avgPriceInPaise,
                InstMember = UtilityLoginDetails.GETInstance.MemberId,
                InstTrader = UtilityLoginDetails.GETInstance.TraderId,
                UniqueIdentifierID = identifier,
                Qty = quantity,
                IncrementalQty = increment,
                TradeValue = value,
                IncrementalValue = staged.IncrementalAvgValue,
                MarketVolOT = mktVol,
            };
            // The form is disabled while the request is out.
            IsEnableScreen = false;
            INSTAuthenticationProcessor.OtherTerminalPositionRequest(request);
            // True means only that the request was handed to the processor; the result comes back
            // through AddOrUpdatePosition.
            return true;
        }
        #endregion
    }
}
