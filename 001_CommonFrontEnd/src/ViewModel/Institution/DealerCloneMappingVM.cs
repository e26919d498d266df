/*
 * Backs a window that copies one dealer's mapping onto other dealers. LoadDealerList fills the
 * shared CloneDealerList from MainWindowVM's dealer memory and records the source dealer. The user
 * ticks rows, optionally through SelectAllChckboxCommand. SubmitButton then checks the selection,
 * asks for confirmation and builds a comma-joined target string. ProcessDealerCloneMappingRequest
 * sends that string, and OnReceivingSubmitResponse4024 shows the reply. Most state is static, so
 * every binding and every caller of GetInstance sees the same list, title and error text.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.View.Institution;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Institution
{
    class DealerCloneMappingVM : DealerTraderModel
    {
        /// <summary>
        /// Matched against each dealer's UserStatusDescription with both sides lowercased, so
        /// "SUSPENDED" or "suspended" also excludes a dealer from the list.
        /// </summary>
        public const string Status = "Suspended";
        #region Properties

        #region Instance

        #region  PropertyChanged Event

        /// <summary>
        /// Created on the first read of GetInstance and reused afterwards.
        /// </summary>
        private static DealerCloneMappingVM _getinstance;
        /// <summary>
        /// Raised only by DealerIsChecked; the other properties notify through the static event
        /// instead.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                var args = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, args);
            }
        }
        /// <summary>
        /// Passes a null sender because static properties have no owning object; it relies on the
        /// no-op default handler below, so it never invokes a null delegate.
        /// </summary>
        public static void NotifyStaticPropertyChanged(string propertyName)
        {
            StaticPropertyChanged(null, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region  Private variable
        private CommonFrontEnd.Model.Institution.DealerCloneMappingModel _MySelectedItem;
        private static ObservableCollection<CommonFrontEnd.Model.Institution.DealerCloneMappingModel> _CloneDealerList = new ObservableCollection<DealerCloneMappingModel>();
        private static string _AppTitle = string.Empty;
        private static bool _SelectAllIsChecked = false;
        private bool _DealerIsChecked;
        private static string _errorMessage;
        #endregion

        public static DealerCloneMappingVM GetInstance
        {
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new DealerCloneMappingVM();
                }
                return _getinstance;
            }
        }

        /// <summary>
        /// WPF watches a static event with this name and signature to refresh bindings to static
        /// properties; the empty lambda keeps it non-null when nothing has subscribed.
        /// </summary>
        public static event EventHandler<System.ComponentModel.PropertyChangedEventArgs> StaticPropertyChanged = (a, b) => { };

        public CommonFrontEnd.Model.Institution.DealerCloneMappingModel MySelectedItem
        {
            get { return _MySelectedItem; }
            set
            {
                _MySelectedItem = value;
                // Although the property is per-instance, the change is announced on the static
                // event.
                NotifyStaticPropertyChanged("MySelectedItem");
            }
        }

        #endregion

        #region Dealer        

        public static ObservableCollection<CommonFrontEnd.Model.Institution.DealerCloneMappingModel> CloneDealerList
        {
            get { return _CloneDealerList; }
            set
            {
                _CloneDealerList = value;
                NotifyStaticPropertyChanged("CloneDealerList");
            }
        }
        #endregion

        public static string AppTitle
        {
            get { return _AppTitle; }
            set
            {
                _AppTitle = value;
                NotifyStaticPropertyChanged("AppTitle");
            }
        }

        public static bool SelectAllIsChecked
        {
            get { return _SelectAllIsChecked; }
            set
            {
                _SelectAllIsChecked = value;
                NotifyStaticPropertyChanged("SelectAllIsChecked");
            }
        }

        public bool DealerIsChecked
        {
            get { return _DealerIsChecked; }
            set
            {
                _DealerIsChecked = value;
                NotifyPropertyChanged("DealerIsChecked");
            }
        }


        public static string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                _errorMessage = value;
                NotifyStaticPropertyChanged("ErrorMessage");
            }
        }

        /// <summary>
        /// Built up by SubmitButtonClick and reset to empty after each request is sent. It starts
        /// as null, and concatenating null yields "", so the first append still works.
        /// </summary>
        public string selectedTarget { get; set; }
        /// <summary>
        /// Holds the identifier passed to LoadDealerList, which is the dealer excluded from the
        /// list and used as the clone source.
        /// </summary>
        public static int selectedSource { get; set; }
        #endregion

        #region Commands
        public static DealerCloneMapping objDealerCloneMapping = null;
        private RelayCommand _SubmitButton;
        /// <summary>
        /// Created on first access and then reused; the other commands follow the same pattern.
        /// </summary>
        public RelayCommand SubmitButton
        {
            get
            {
                return _SubmitButton
                    ?? (_SubmitButton = new RelayCommand(e => SubmitButtonClick()));
            }
        }

        private RelayCommand _closeWindowOnEscCommand;
        public RelayCommand CloseWindowOnEscCommand { get { return _closeWindowOnEscCommand ?? (_closeWindowOnEscCommand = new RelayCommand(e => CloseWindowOnEsc())); } }

        private RelayCommand _selectAllChckboxCommand;
        public RelayCommand SelectAllChckboxCommand { get { return _selectAllChckboxCommand ?? (_selectAllChckboxCommand = new RelayCommand(e => SelectAllDealerListChkbox())); } }

        #endregion

        #region Methods
        private INSTAuthenticationProcessor instituteAuthenticationRequestProcessor = null;

        /// <summary>
        /// Clears the error first so the text does not reappear when the window is opened again,
        /// then closes the first open DealerCloneMapping window, if any.
        /// </summary>
        private void CloseWindowOnEsc()
        {
            ErrorMessage = string.Empty;
            DealerCloneMapping window = Application.Current.Windows.OfType<DealerCloneMapping>().FirstOrDefault();
            if (window != null)
            {
                window.Close();
            }
        }

        /// <summary>
        /// Clears the list and the select-all flag before anything else. It fills rows only on an
        /// institution terminal with a non-empty dealer memory; otherwise the list stays empty and
        /// selectedSource keeps its previous value.
        /// </summary>
        public void LoadDealerList(int SelectedItem)
        {
            ErrorMessage = string.Empty;
            SelectAllIsChecked = false;
            if (CloneDealerList != null)
            {
                CloneDealerList.Clear();
                if (UtilityLoginDetails.GETInstance.IsInstTerminal)
                {
                    if (MainWindowVM.GetInstance.DealerMemory != null && MainWindowVM.GetInstance.DealerMemory.Any())
                    {
                        // Drops four kinds of dealer: InstAdmin users, fund managers, suspended
                        // dealers and the source dealer itself. The role is compared with spaces
                        // removed, so "Fund Manager" matches "fundmanager".
                        var ListDealer = MainWindowVM.GetInstance.DealerMemory.Where(c => c.Value.UserType.ToString().ToLower() != Enumerations.Role.InstAdmin.ToString().ToLower() && c.Value.Role.ToLower().Replace(" ", "") != Enumerations.Role.FundManager.ToString().ToLower() && c.Value.UserStatusDescription.ToLower() != Status.ToLower() && c.Value.Identifier != SelectedItem).Select(d => new { DealerID = d.Key });
                        foreach (var item in ListDealer)
                        {
                            CommonFrontEnd.Model.Institution.DealerCloneMappingModel dealer = new CommonFrontEnd.Model.Institution.DealerCloneMappingModel();
                            dealer.Identifier = MainWindowVM.GetInstance.DealerMemory[item.DealerID].Identifier;
                            dealer.DealerName = MainWindowVM.GetInstance.DealerMemory[item.DealerID].DealerName;
                            dealer.DealerTraderId = MainWindowVM.GetInstance.DealerMemory[item.DealerID].DealerTraderId;
                            // Display text for the row; for example, trader id 12 and name Alpha
                            // give "12 - Alpha".
                            dealer.DealerNameId = dealer.DealerTraderId + " - " + dealer.DealerName;
                            CloneDealerList.Add(dealer);
                        }
                        selectedSource = SelectedItem;
                    }
                }
            }
        }

        /// <summary>
        /// Sets every row's DealerIsChecked to match the header checkbox. It works on a ToList
        /// copy, so changes to the collection while the loop runs cannot disturb it.
        /// </summary>
        public void SelectAllDealerListChkbox()
        {
            if (SelectAllIsChecked)
                CloneDealerList.ToList().ForEach(c => c.DealerIsChecked = true);
            else
                CloneDealerList.ToList().ForEach(c => c.DealerIsChecked = false);
        }

        public void SubmitButtonClick()
        {
            // True when no row is ticked. This includes an empty list, where both counts are zero,
            // so submitting an empty list also shows this warning.
            if (CloneDealerList.Where(c => c.DealerIsChecked == false).Count() == CloneDealerList.Count)
            {
                MessageBox.Show(string.Format("Please select atleast 1 dealer to clone."), "Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            else if (CloneDealerList.Where(c => c.DealerIsChecked == true).Count() >= 100)
            {
                // The check above is ">= 100", so at most 99 dealers can be sent at once.
                MessageBox.Show(string.Format("Please select less than 100 dealers."), "Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            else
            {
                MessageBoxResult result = MessageBox.Show(string.Format("Any existing mapping for selected dealers will be overwritten. Do you want to continue ?"), "Warning", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                if (result == MessageBoxResult.OK)
                {
                    // The query is deferred, so it reads the checkbox states at the moment the
                    // loop runs.
                    var selectedItem = CloneDealerList.ToList().Where(c => c.DealerIsChecked == true).Select(d => d.Identifier.ToString());

                    if (selectedItem != null)
                    {
                        foreach (var item in selectedItem)
                        {
                            // Keeps only the last four characters of each identifier; identifiers
                            // 100123 and 100456 give "0123,0456,".
                            selectedTarget = selectedTarget + item.Substring(item.Length - 4) + ",";
                        }
                    }
                    // The trailing comma is removed only when more than one row is ticked; a
                    // single selection is sent as, for example, "0123,".
                    if (CloneDealerList.Where(d => d.DealerIsChecked == true).Count() > 1)
                    {
                        if (selectedTarget.EndsWith(","))
                        {
                            selectedTarget = selectedTarget.Remove(selectedTarget.Length - 1);
                        }
                    }

                    ProcessDealerCloneMappingRequest();
                }
                else if (result == MessageBoxResult.Cancel)
                {
                    return;
                }
            }
        }
        /// <summary>
        /// Reuses one processor across requests. The source member and trader come from the login
        /// details, while the target member and trader are fixed at -1. The target dealers travel
        /// as the comma string instead. Clearing selectedTarget afterwards stops the next submit
        /// from appending to this one.
        /// </summary>
        internal void ProcessDealerCloneMappingRequest()
        {
            if (instituteAuthenticationRequestProcessor == null)
            {
                instituteAuthenticationRequestProcessor = new INSTAuthenticationProcessor();
            }
            EInstituteDealerCloneMappingRequest objEDealerCloneMappingRequest = new EInstituteDealerCloneMappingRequest()
            {
                TargetMember = -1,
                TargetTrader = -1,
                SourceMember = UtilityLoginDetails.GETInstance.InstId,
                SourceTrader = UtilityLoginDetails.GETInstance.DealerId,
                RandomKey = 0,
                SourceDealerID = selectedSource,
                TargetDealerID = selectedTarget,
            };


            instituteAuthenticationRequestProcessor.ProcessInstituteDealerCloneMappingRequest(objEDealerCloneMappingRequest);
            this.selectedTarget = string.Empty;
        }
        /// <summary>
        /// A reply code of 0 shows the reply text. A positive code shows the text and an error box.
        /// A negative code shows only the error box, leaving ErrorMessage unchanged.
        /// </summary>
        internal void OnReceivingSubmitResponse4024(EInstituteDealerCloneMappingResponse eInstituteDealerCloneMappingResponse)
        {
            if (eInstituteDealerCloneMappingResponse.ReplyCode == 0)
            {
                ErrorMessage = eInstituteDealerCloneMappingResponse.ReplyText;
            }
            else
            {
                if (eInstituteDealerCloneMappingResponse.ReplyCode > 0)
                    ErrorMessage = eInstituteDealerCloneMappingResponse.ReplyText;
                MessageBox.Show("Dealer clone mapping failed.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// For DealerId 7 and name Alpha, this gives "Clone Mapping         Dealer : 7 - Alpha".
        /// </summary>
        public void UpdateTitle(int DealerId, string SelectedDealer)
        {
            AppTitle = string.Format("Clone Mapping" + "         " + "Dealer : " + DealerId + " - " + SelectedDealer);
        }
        #endregion
    }
}
