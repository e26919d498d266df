/*
 * A view model for the institution news window. On an INST terminal the dealer types news text;
 * Submit rejects blank text and otherwise builds a broadcast news request that is passed to
 * INSTAuthenticationProcessor. On a ZALVITRO terminal only an OK button is shown, and it hides the
 * window. GetInstance creates one cached instance on first read, and its constructor runs
 * EnableDisable, which reads the terminal flags from UtilityLoginDetails.GETInstance, so those
 * flags should be set before that first read. Each button handler looks up the open NewsWindow in
 * Application.Current.Windows and keeps it in the static objNewsWindow, which the view model
 * shares across calls.
 */
namespace CommonFrontEnd.ViewModel.Institution
{
    using Common;
    using Global;
    using Model.Institution;
    using Model.ETIMessageStructure;
    using Processor.INST;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using View.Institution;

    internal class NewsWindowVM : BaseViewModel
    {
        #region Variables & Initialization

        /// <summary>
        /// Backing field for GetInstance. It stays null until GetInstance is first read. The null
        /// check there takes no lock.
        /// </summary>
        public static NewsWindowVM _getinstance = null;
        /// <summary>
        /// Common Object Instance for NewsWindow
        /// </summary>
        public static NewsWindow objNewsWindow = null;
        /// <summary>
        /// To Check Request/UMS/REUTERS Message
        /// </summary>
        public bool NewsUMSmessage = false;

        #region Binding Variables

        /// <summary>
        /// Collection to hold the List of All the Institution News
        /// </summary>
        public static ObservableCollection<NewsWindowModel> _InstNewsCollection = new ObservableCollection<NewsWindowModel>();
        /// <summary>
        /// Static Object     
        /// </summary>
        public static ObservableCollection<NewsWindowModel> InstNewsCollection
        {
            // The collection is static, so every reader shares the same list of news items.
            get { return _InstNewsCollection; }
            // Replacing the whole collection raises the static change notification so that
            // bindings pick up the new object. Adding or removing items raises the collection's
            // own events instead.
            set { _InstNewsCollection = value; NotifyStaticPropertyChanged("InstNewsCollection"); }
        }
        /// <summary>
        /// Instance
        /// </summary>
        public static NewsWindowVM GetInstance
        {
            get
            {
                // Only the first read constructs the object, so EnableDisable sees the login flags
                // as they are at that moment. Later changes to the terminal type are not applied
                // unless EnableDisable is called again.
                if (_getinstance == null)
                {
                    _getinstance = new NewsWindowVM();
                }
                return _getinstance;
            }
        }
        private string _MessageTxt;
        public string MessageTxt
        {
            get { return _MessageTxt; }
            set
            {
                _MessageTxt = value;
                NotifyPropertyChanged("MessageTxt");
            }
        }
        /// <summary>
        /// This Holds Text Sent by Dealer as Institution News
        /// </summary>
        private string _SendMsgText;
        public string SendMsgText
        {
            get { return _SendMsgText; }
            set
            {
                _SendMsgText = value;
                NotifyPropertyChanged("SendMsgText");
            }
        }
        /// <summary>
        /// This holds the String which is shown as NEWS Error/Validation Message,
        /// e.g. when the entered news is blank.
        /// </summary>
        private string _ReplyMsg;
        public string ReplyMsg
        {
            get { return _ReplyMsg; }
            set
            {
                _ReplyMsg = value;
                NotifyPropertyChanged("ReplyMsg");
            }
        }
        /// <summary>
        /// The visibility properties hold the names of WPF Visibility values. The code here sets
        /// only "Visible" or "Collapsed".
        /// </summary>
        private string _SendMsgTxtVisibility;
        public string SendMsgTxtVisibility
        {
            get { return _SendMsgTxtVisibility; }
            set
            {
                _SendMsgTxtVisibility = value;
                NotifyPropertyChanged("SendMsgTxtVisibility");
            }
        }
        private string _MsgTxtVisibility;
        public string MsgTxtVisibility
        {
            get { return _MsgTxtVisibility; }
            set
            {
                _MsgTxtVisibility = value;
                NotifyPropertyChanged("MsgTxtVisibility");
            }
        }
        private string _SubmitBtnVisibility;
        public string SubmitBtnVisibility
        {
            get { return _SubmitBtnVisibility; }
            set
            {
                _SubmitBtnVisibility = value;
                NotifyPropertyChanged("SubmitBtnVisibility");
            }
        }
        private string _OKBtnVisibility;
        public string OKBtnVisibility
        {
            get { return _OKBtnVisibility; }
            set
            {
                _OKBtnVisibility = value;
                NotifyPropertyChanged("OKBtnVisibility");
            }
        }
        private string _ReplyTxtVisibility;
        public string ReplyTxtVisibility
        {
            get { return _ReplyTxtVisibility; }
            set
            {
                _ReplyTxtVisibility = value;
                NotifyPropertyChanged("ReplyTxtVisibility");
            }
        }
        /// <summary>
        /// This starts as true, so the news entry stays enabled unless the ZALVITRO branch of
        /// EnableDisable turns it off. The other enability flags start as false.
        /// </summary>
        private bool _SendMsgTxtEnability = true;
        public bool SendMsgTxtEnability
        {
            get { return _SendMsgTxtEnability; }
            set
            {
                _SendMsgTxtEnability = value;
                NotifyPropertyChanged("SendMsgTxtEnability");
            }
        }
        private bool _MsgTxtEnability;
        public bool MsgTxtEnability
        {
            get { return _MsgTxtEnability; }
            set
            {
                _MsgTxtEnability = value;
                NotifyPropertyChanged("MsgTxtEnability");
            }
        }
        private bool _SubmitBtnEnability;
        public bool SubmitBtnEnability
        {
            get { return _SubmitBtnEnability; }
            set
            {
                _SubmitBtnEnability = value;
                NotifyPropertyChanged("SubmitBtnEnability");
            }
        }
        private bool _OKBtnEnability;
        public bool OKBtnEnability
        {
            get { return _OKBtnEnability; }
            set
            {
                _OKBtnEnability = value;
                NotifyPropertyChanged("OKBtnEnability");
            }
        }
        private bool _ReplyTxtEnability;
        public bool ReplyTxtEnability
        {
            get { return _ReplyTxtEnability; }
            set
            {
                _ReplyTxtEnability = value;
                NotifyPropertyChanged("ReplyTxtEnability");
            }
        }
        #endregion

        #region Constructor
        public NewsWindowVM()
        {
            // Runs the terminal-specific layout once, when the instance is built.
            EnableDisable();
        }
        #endregion

        #region Commands

        private RelayCommand _CloseWindowOnEsc;
        public RelayCommand CloseWindowOnEsc
        {
            get
            {
                // The command is built on first read and cached. The command parameter e is
                // ignored.
                return _CloseWindowOnEsc ?? (_CloseWindowOnEsc = new RelayCommand(e =>
                {
                    CloseWindowOnEscClick();
                }));
            }
        }
        private RelayCommand _BtnSubmitClick;
        public RelayCommand BtnSubmitClick
        {
            get
            {
                return _BtnSubmitClick ?? (_BtnSubmitClick = new RelayCommand(e =>
                {
                    OnClickOfSubmitBtn();
                }));
            }
        }

        private RelayCommand _BtnOKClick;
        public RelayCommand BtnOKClick
        {
            get
            {
                return _BtnOKClick ?? (_BtnOKClick = new RelayCommand(e =>
                {
                    OnClickOfOKBtn();
                }));
            }
        }
        #endregion
        #endregion

        #region Window Closing

        /// <summary>
        /// When NewsWindow Closes Focus on Owner Window and REmoves From dictionary
        /// </summary>
        public void CloseWindowOnEscClick()
        {
            // Takes the first NewsWindow in the application's window list and stores it in the
            // shared static field.
            objNewsWindow = Application.Current.Windows.OfType<NewsWindow>().FirstOrDefault();
            // The reply text is cleared and the owner is re-enabled and brought forward only when
            // the window has an owner.
            if (objNewsWindow.Owner != null)
            {
                ReplyMsg = string.Empty;
                objNewsWindow.Owner.IsEnabled = true;
                objNewsWindow.Owner.Focus();
                objNewsWindow.Owner.Activate();
            }
            // The window is removed from the window dictionary by name and then hidden, not
            // closed, so the same window object stays alive.
            CommonFunctions.RemoveFromWindowsDict(objNewsWindow?.Name);
            objNewsWindow?.Hide();
            MainWindowVM.FocusOnMainWindow();
        }
        #endregion

        #region Check_News

        /// <summary>
        /// Validate User Inputs
        /// </summary>
        public bool Validate()
        {
            // Whitespace-only text counts as blank. For example, "   " fails and sets ReplyMsg to
            // the blank-news message.
            if (string.IsNullOrWhiteSpace(SendMsgText))
            {
                ReplyMsg = "Institution News cannot be blank.";
                return false;
            }
            return true;
        }
        /// <summary>
        /// Onclick Request: validates the entered news message and,
        /// when valid, sends the 4046 BCast News Request.
        /// </summary>
        public void OnClickOfSubmitBtn()
        {
            objNewsWindow = Application.Current.Windows.OfType<NewsWindow>().FirstOrDefault();
            // Clears any earlier validation message first, so a stale error does not remain after
            // a valid submit.
            ReplyMsg = string.Empty;
            if (Validate())
            {
                BCastNewsRequest();
            }
        }
        /// <summary>
        /// Clears the texts and Enables/Disables and Hides/Unhides the Controls
        /// depending on the terminal type:
        /// INST Terminal shows the Submit button and hides the OK button.
        /// ZALVITRO Terminal shows the OK button and hides the Submit button and the news entry.
        /// </summary>
        public void EnableDisable()
        {
            // Resets the entry and reply texts whenever the layout is applied.
            SendMsgText = string.Empty;
            ReplyMsg = string.Empty;
            // The INST flag is checked first, so if both flags are true the INST layout wins. If
            // neither flag is set, no control state changes and the field defaults remain.
            if (UtilityLoginDetails.GETInstance.IsInstTerminal)
            {
                MsgTxtEnability = true;
                OKBtnVisibility = "Collapsed";
                OKBtnEnability = false;
                SubmitBtnEnability = true;
                SubmitBtnVisibility = "Visible";
            }
            else if (UtilityLoginDetails.GETInstance.IsZalvitroTerminal)
            {
                // Unlike the INST branch, this branch also sets the reply and send-text controls.
                MsgTxtEnability = true;
                OKBtnVisibility = "Visible";
                OKBtnEnability = true;
                SubmitBtnEnability = false;
                SubmitBtnVisibility = "Collapsed";
                // On ZALVITRO terminals the news entry, reply text and Submit are collapsed and
                // disabled, which leaves only the OK button.
                ReplyTxtEnability = false;
                ReplyTxtVisibility = "Collapsed";
                SendMsgTxtEnability = false;
                SendMsgTxtVisibility = "Collapsed";
            }
        }
        /// <summary>
        /// OnClick Of OK Button Navigate to Current Window Hide the Window
        /// </summary>
        public void OnClickOfOKBtn()
        {
            objNewsWindow = Application.Current.Windows.OfType<NewsWindow>().FirstOrDefault();
            // Nothing happens when no NewsWindow is open.
            if (objNewsWindow!= null)
            {
                CommonFunctions.RemoveFromWindowsDict(objNewsWindow?.Name);
                objNewsWindow.Hide();
                // After hiding, focus returns to the application's main window, and the status is
                // refreshed from the INST login flag.
                Application.Current.MainWindow.Focus();
                MainWindowVM.GetInstance.SetStatus(UtilityLoginDetails.GETInstance.IsINSTLoggedIN);
            }
        }
        /// <summary>
        /// Request For Institution News Message BCast NEWS REquest
        /// </summary>
        public void BCastNewsRequest()
        {
            // Builds the request from the current SendMsgText and login details. It does not check
            // the text again, so callers are expected to run Validate first, as OnClickOfSubmitBtn
            // does.
            EBCastINSTNewsRequest objBCastINSTNewsRequest = new EBCastINSTNewsRequest();
            // The message tag identifies this as the broadcast news request named in the method's
            // summary.
            objBCastINSTNewsRequest.MessageTag = 4046;
            // The source member and trader come from the logged-in institution and dealer.
            objBCastINSTNewsRequest.SourceMember = UtilityLoginDetails.GETInstance.InstId;
            objBCastINSTNewsRequest.SourceTrader = UtilityLoginDetails.GETInstance.DealerId;
            // Target, key, sequence, timestamp and filler fields are fixed values here and do not
            // depend on the user's input.
            objBCastINSTNewsRequest.TargetMember = -1;
            objBCastINSTNewsRequest.TargetTrader = -1;
            objBCastINSTNewsRequest.RandomKey = 0;
            objBCastINSTNewsRequest.SequenceNo = 0;
            objBCastINSTNewsRequest.LocalTimeStamp = string.Empty;
            objBCastINSTNewsRequest.Filler1 = 0;
            // Each single quote is doubled and the result is trimmed. For example, " It's up "
            // becomes "It''s up". The Contains check only skips Replace; both branches trim.
            objBCastINSTNewsRequest.BCastNews = SendMsgText.Contains("'") ? SendMsgText.Replace("'", "''").Trim():SendMsgText.Trim();
            objBCastINSTNewsRequest.BCastNewsDate = string.Empty;
            // Hands the filled request to the processor. No result is read back here, and ReplyMsg
            // is not updated after sending.
            INSTAuthenticationProcessor.ProcessBCastNewsRequest(objBCastINSTNewsRequest);
        }
        #endregion
    }
}
