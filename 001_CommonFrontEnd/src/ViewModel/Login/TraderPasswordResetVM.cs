using System;
using System.ComponentModel;
using System.Windows.Controls;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Processor;
using CommonFrontEnd.SharedMemories;

namespace CommonFrontEnd.ViewModel.Login
{
    /// <summary>
    /// An admin sets the password of one of its traders: on the exchange (TraderPasswordReset),
    /// or for a logged-in institution terminal its dealer's on the institution server. "Change
    /// Default Password" switches from resetting to the default password to setting a new one.
    /// </summary>
    public partial class TraderPasswordResetVM : INotifyPropertyChanged
    {
        private static string _txtReply;
        private static string _btnChangeDefaultPasswordEnabled = true.ToString();
        private string _TraderId;
        private RelayCommand _btnApplyClick;
        private RelayCommand _btnChangeDefaultPasswordClick;

        public event PropertyChangedEventHandler PropertyChanged;
        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged = delegate { };

        public TraderPasswordResetVM()
        {
            MemoryManager.TradePasswordResetAction += OnResetReply;
        }

        public static string txtReply
        {
            get { return _txtReply; }
            set { _txtReply = value; StaticPropertyChanged(null, new PropertyChangedEventArgs("txtReply")); }
        }

        /// <summary>
        /// "True" while the default password is reset; "False" once a new password is to be set.
        /// </summary>
        public static string btnChangeDefaultPasswordEnabled
        {
            get { return _btnChangeDefaultPasswordEnabled; }
            set { _btnChangeDefaultPasswordEnabled = value; StaticPropertyChanged(null, new PropertyChangedEventArgs("btnChangeDefaultPasswordEnabled")); }
        }

        public string TraderId
        {
            get { return _TraderId; }
            set { _TraderId = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("TraderId")); }
        }

        /// <summary>
        /// Its parameter is the Tuple of the default, new and confirm password boxes.
        /// </summary>
        public RelayCommand btnApplyClick
        {
            get
            {
                return _btnApplyClick ?? (_btnApplyClick = new RelayCommand(e =>
                {
                    var boxes = e as Tuple<object, object, object>;
                    if (boxes != null)
                        ResetPassword(Text(boxes.Item1), Text(boxes.Item2), Text(boxes.Item3));
                }));
            }
        }

        public RelayCommand btnChangeDefaultPasswordClick
        {
            get { return _btnChangeDefaultPasswordClick ?? (_btnChangeDefaultPasswordClick = new RelayCommand(e => btnChangeDefaultPasswordEnabled = false.ToString())); }
        }

        private static string Text(object passwordBox)
        {
            var box = passwordBox as PasswordBox;
            return box != null ? box.Password : passwordBox as string;
        }

        /// <summary>
        /// The default password resets; after "Change Default Password" the new one (twice) is set.
        /// </summary>
        public void ResetPassword(string defaultPassword, string newPassword, string confirmPassword)
        {
            try
            {
                int traderId;
                if (!int.TryParse(TraderId, out traderId))
                {
                    txtReply = "Enter Trader Id";
                    return;
                }
                string password = defaultPassword;
                if (btnChangeDefaultPasswordEnabled == false.ToString())
                {
                    if (string.IsNullOrEmpty(newPassword) || newPassword != confirmPassword)
                    {
                        txtReply = "New Password and Confirm Password don't match";
                        return;
                    }
                    password = newPassword;
                }
                if (string.IsNullOrEmpty(password))
                {
                    txtReply = "Enter Password";
                    return;
                }
                UtilityLoginDetails login = UtilityLoginDetails.GETInstance;
                login.passwordreset = "tr";
                if (UsesInstitutionServer)
                    ResetOnInstitution(traderId, password);
                else
                {
                    var request = new ChangePasswordRequest();
                    request.MemberID = (uint)login.MemberId;
                    request.TraderID = (uint)traderId;
                    request.NewPassword = password;
                    new LoginRequestProcessor(new TraderPasswordReset()).ProcessRequest(request);
                }
                txtReply = "Password reset request sent";
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// The reset on the institution server (TraderPasswordResetVM.INST.cs).
        /// </summary>
        partial void ResetOnInstitution(int dealerId, string password);

        protected virtual bool UsesInstitutionServer
        {
            get { return UtilityLoginDetails.GETInstance.IsInstTerminal && UtilityLoginDetails.GETInstance.IsINSTLoggedIN; }
        }

        private void OnResetReply(ChangePasswordReply reply)
        {
            txtReply = reply.ReplyMsg;
        }
    }
}
