/*
 * Holds four broker limit values as strings bound to a window, and sends them out as an institute
 * broker limits request. One shared instance serves the window. A save validates the fields and
 * sends them with tag 0. A fetch sends zeros with tag 1. Replies arrive through
 * ProcessLimitManagementResponse, which branches on the reply's MessageTag. Tag 0 replies only
 * show their text in ReplyBox. Tag 1 replies fill the four fields when the reply code is 0.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.View;
using CommonFrontEnd.ViewModel;
using System;
using System.Linq;
using System.Windows;
using CommonFrontEnd.View.Institution;

namespace CommonFrontEnd.ViewModel.Institution
{
    class LimitManagementVM : BaseViewModel
    {
        #region Variables

        private static LimitManagementVM _getinstance;
        /// <summary>
        /// Creates the instance on first access and returns the same one afterwards; the private
        /// constructor leaves this property as the only way to obtain it.
        /// </summary>
        public static LimitManagementVM GetInstance { get { if (_getinstance == null) { _getinstance = new LimitManagementVM(); } return _getinstance; } }

        #region Relay Command
        private RelayCommand _SaveLimitsBtn;
        /// <summary>
        /// Created on first access and cached, so the bound control always gets the same command
        /// object.
        /// </summary>
        public RelayCommand SaveLimitsBtn { get { return _SaveLimitsBtn ?? (_SaveLimitsBtn = new RelayCommand(e => SaveBtnClick())); } }

        private RelayCommand _CloseWindowsOnEscape;
        public RelayCommand CloseWindowsOnEscape { get { return _CloseWindowsOnEscape ?? (_CloseWindowsOnEscape = new RelayCommand((e) => CloseWindowsOnEscape_Click(e))); } }
        #endregion

        /// <summary>
        /// Replaced by a new processor on every SendRequest call.
        /// </summary>
        INSTAuthenticationProcessor InstituteBrokerLimitsRequest = null;

        private string _defaultInstBroker;
        public string DefaultInstBroker { get { return _defaultInstBroker; } set { _defaultInstBroker = value; NotifyPropertyChanged("DefaultInstBroker"); } }

        private string _dailyInstBroker;
        public string DailyInstBroker { get { return _dailyInstBroker; } set { _dailyInstBroker = value; NotifyPropertyChanged("DailyInstBroker"); } }

        private string _defaultNonInstBroker;
        public string DefaultNonInstBroker { get { return _defaultNonInstBroker; } set { _defaultNonInstBroker = value; NotifyPropertyChanged("DefaultNonInstBroker"); } }

        private string _dailyNonInstBroker;
        public string DailyNonInstBroker { get { return _dailyNonInstBroker; } set { _dailyNonInstBroker = value; NotifyPropertyChanged("DailyNonInstBroker"); } }


        /// <summary>
        /// Status text for the user; set by validation failures and responses, and cleared on
        /// escape or on a successful fetch.
        /// </summary>
        private string _replyBox;
        public string ReplyBox { get { return _replyBox; } set { _replyBox = value; NotifyPropertyChanged("ReplyBox"); } }

        /// <summary>
        /// Looked up again on each escape, so it reflects whichever view is open at that moment.
        /// </summary>
        private static LimitManagementView mWindow;
        #endregion

        #region init
        private bool _SaveEnabled = true;
        public bool SaveEnabled { get { return _SaveEnabled; } set { _SaveEnabled = value; NotifyPropertyChanged("SaveEnabled"); } }

        private LimitManagementVM()
        {
        }

        #endregion

        #region Methods

        public void CloseWindowsOnEscape_Click(object e)
        {
            // Takes the first open LimitManagementView, if any; when none is open the result is
            // null and the conditional call skips Close.
            mWindow = System.Windows.Application.Current.Windows.OfType<LimitManagementView>().FirstOrDefault();
            mWindow?.Close();
            // Clearing here means a reopened window does not show the previous message.
            ReplyBox = string.Empty;
        }
        private void SaveBtnClick()
        {            
            // Inclusive upper bound for every limit: 1000 passes, while 1001 in any field produces
            // the message below.
            var MinRange = 1000;      //max limit

            // All four fields must be non-empty and parse as whole numbers within the Int32
            // range; otherwise the message below is shown.
            int defInst, dailyNonInst, defNonInst, dailyInst;
            if (!string.IsNullOrEmpty(DefaultInstBroker) && !string.IsNullOrEmpty(DailyNonInstBroker) && !string.IsNullOrEmpty(DefaultNonInstBroker)
            && !string.IsNullOrEmpty(DailyInstBroker)
            && int.TryParse(DefaultInstBroker, out defInst) && int.TryParse(DailyNonInstBroker, out dailyNonInst)
            && int.TryParse(DefaultNonInstBroker, out defNonInst) && int.TryParse(DailyInstBroker, out dailyInst))
            {
                // Negative numbers pass this check.
                if (defInst <= MinRange && dailyNonInst <= MinRange &&
                defNonInst <= MinRange && dailyInst <= MinRange)
                {
                    // On a terminal that is not an institution terminal, valid input sends nothing
                    // and ReplyBox keeps its old text.
                    if (UtilityLoginDetails.GETInstance.IsInstTerminal)
                    {
                        LimitManagementModel _client = new LimitManagementModel();
                        _client.DailyInstBroker = dailyInst;
                        _client.DailyNonInstBroker = dailyNonInst;
                        _client.DefaultInstBroker = defInst;
                        _client.DefaultNonInstBroker = defNonInst;

                        // Tag 0 marks a save; its reply only updates ReplyBox, leaving the entered
                        // fields as typed.
                        SendRequest(_client, 0);
                    }
                }
                else
                {
                    ReplyBox = "Limits should be less than equal to " + MinRange + " Cr.";
                }
            }
            else
            {
                ReplyBox = "Please Enter Valid Values";
            }
        }

        /// <summary>
        /// Fetches the current limits: the four values go out as zero, and tag 1 routes the reply
        /// to the branch that fills the fields.
        /// </summary>
        public void InstituteRequestBrokerLimits()
        {
            if (UtilityLoginDetails.GETInstance.IsInstTerminal)
            {
                LimitManagementModel _client = new LimitManagementModel();
                _client.DailyInstBroker = 0;
                _client.DailyNonInstBroker = 0;
                _client.DefaultInstBroker = 0;
                _client.DefaultNonInstBroker = 0;
                SendRequest(_client, 1);
            }
        }

        /// <summary>
        /// Copies the model's four integers and the login identifiers into a fresh request message
        /// and hands it to a new processor. MsgTag is set as the MessageTag, and the reply handler
        /// keys on the same 0 and 1 values.
        /// </summary>
        private void SendRequest(LimitManagementModel Obj, uint MsgTag)
        {
            EInstituteBrokerLimitsRequest InstBrokerLimitsRequest = new EInstituteBrokerLimitsRequest();

            // Header values fixed for every call; only MessageTag and the source ids differ
            // between requests.
            InstBrokerLimitsRequest.MessageType = 4027;
            InstBrokerLimitsRequest.MessageTag = MsgTag;
            InstBrokerLimitsRequest.TargetMember = -1;
            InstBrokerLimitsRequest.TargetTrader = -1;
            // Source ids come from the shared login details, so they follow whoever is logged in
            // at send time.
            InstBrokerLimitsRequest.SourceMember = UtilityLoginDetails.GETInstance.InstId;
            InstBrokerLimitsRequest.SourceTrader = UtilityLoginDetails.GETInstance.DealerId;
            InstBrokerLimitsRequest.RandomKey = 0;

            InstBrokerLimitsRequest.DailyInstBroker = Obj.DailyInstBroker;
            InstBrokerLimitsRequest.DailyNonInstBroker = Obj.DailyNonInstBroker;
            InstBrokerLimitsRequest.DefaultInstBroker = Obj.DefaultInstBroker;
            InstBrokerLimitsRequest.DefaultNonInstBroker = Obj.DefaultNonInstBroker;

            InstituteBrokerLimitsRequest = new INSTAuthenticationProcessor();
            InstituteBrokerLimitsRequest.ProcessEInstituteBrokerLimitsRequest(InstBrokerLimitsRequest);
        }

        public void ProcessLimitManagementResponse(EInstituteBrokerLimitsResponse BrokerLimitsResponse)
        {
            // A null response is ignored and leaves every property unchanged.
            if (BrokerLimitsResponse != null)
            {
                switch (BrokerLimitsResponse.MessageTag)
                {
                    case 0:
                        ReplyBox = BrokerLimitsResponse.ReplyText;
                        break;
                    case 1:
                        // A nonzero reply code leaves the fields as they were and shows only the
                        // reply text.
                        if (BrokerLimitsResponse.ReplyCode == 0)
                        {
                            // Each setter raises PropertyChanged, so the bound fields refresh; a
                            // numeric limit of 500 appears as "500".
                            DefaultInstBroker = BrokerLimitsResponse.DefaultInstBroker.ToString();
                            DefaultNonInstBroker = BrokerLimitsResponse.DefaultNonInstBroker.ToString();
                            DailyInstBroker = BrokerLimitsResponse.DailyInstBroker.ToString();
                            DailyNonInstBroker = BrokerLimitsResponse.DailyNonInstBroker.ToString();
                            ReplyBox = string.Empty;
                        } else
                        {
                            ReplyBox = BrokerLimitsResponse.ReplyText;
                        }
                        
                        break;
                    // Any tag other than 0 or 1 is treated like a save reply, showing its text
                    // only.
                    default:
                        ReplyBox = BrokerLimitsResponse.ReplyText;
                        break;
                }
            }
        }

        #endregion
    }
}
