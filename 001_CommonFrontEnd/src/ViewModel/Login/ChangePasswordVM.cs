/*
 * Takes the old, new and confirm passwords from the view's password boxes and checks them. It then
 * sends the change either through the partial ChangeInstitutionPassword or as an exchange
 * ChangePasswordRequest. The new password is held in _newPassword until
 * MemoryManager.ChangePassordResAction delivers a reply. A reply code of 0 then makes it the
 * session's decrypted password and clears the grace login flag.
 */
using System;
using System.Windows.Controls;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.Processor;
using CommonFrontEnd.SharedMemories;

namespace CommonFrontEnd.ViewModel.Login
{
    /// <summary>
    /// The user's own password change (also forced when the password expired): to the institution
    /// server for a logged-in institution terminal, otherwise to the exchange.
    /// </summary>
    public partial class ChangePasswordVM : BaseViewModel
    {
        private string _txtReply;
        private RelayCommand _btnChangeClick;

        public ChangePasswordVM()
        {
            // The reply comes through this event, not as a return value of the send.
            MemoryManager.ChangePassordResAction += OnChangePasswordReply;
        }

        public string txtReply
        {
            get { return _txtReply; }
            set { _txtReply = value; NotifyPropertyChanged("txtReply"); }
        }

        /// <summary>
        /// Its parameter is the Tuple of the old, new and confirm password boxes.
        /// </summary>
        public RelayCommand btnChangeClick
        {
            get
            {
                return _btnChangeClick ?? (_btnChangeClick = new RelayCommand(e =>
                {
                    // Any other parameter does nothing and leaves txtReply unchanged.
                    var boxes = e as Tuple<object, object, object>;
                    if (boxes != null)
                        ChangePassword(Text(boxes.Item1), Text(boxes.Item2), Text(boxes.Item3));
                }));
            }
        }

        private static string Text(object passwordBox)
        {
            var box = passwordBox as PasswordBox;
            // A plain string is taken as it is; anything else gives null, which ChangePassword
            // reports as missing or mismatched.
            return box != null ? box.Password : passwordBox as string;
        }

        /// <summary>
        /// Kept until the reply comes, so only an accepted change updates the session password; a
        /// later request overwrites it.
        /// </summary>
        private string _newPassword;

        public void ChangePassword(string oldPassword, string newPassword, string confirmPassword)
        {
            try
            {
                if (string.IsNullOrEmpty(oldPassword) || string.IsNullOrEmpty(newPassword))
                {
                    txtReply = "Enter the old and the new password";
                    return;
                }
                // Ordinal comparison, so case and trailing spaces count.
                if (newPassword != confirmPassword)
                {
                    txtReply = "New Password and Confirm Password don't match";
                    return;
                }
                _newPassword = newPassword;
                UtilityLoginDetails login = UtilityLoginDetails.GETInstance;
                login.passwordreset = "ch";
                // Both flags must be set; an institution terminal not yet logged in to its server
                // takes the exchange path.
                if (login.IsInstTerminal && login.IsINSTLoggedIN)
                    ChangeInstitutionPassword(oldPassword, newPassword);
                else
                {
                    var request = new ChangePasswordRequest();
                    request.MemberID = (uint)login.MemberId;
                    request.TraderID = (uint)login.TraderId;
                    request.Password = oldPassword;
                    request.NewPassword = newPassword;
                    request.Filler_c = "";
                    login.RequestTraderId = login.TraderId;
                    new LoginRequestProcessor(new CommonFrontEnd.Processor.ChangePassword()).ProcessRequest(request);
                }
                // This reports only that the request was sent; the reply handler overwrites this
                // text.
                txtReply = "Change password request sent";
            }
            catch (Exception ex)
            {
                // Errors are only logged, and txtReply keeps whatever it held.
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// The change on the institution server (ChangePasswordVM.INST.cs).
        /// </summary>
        partial void ChangeInstitutionPassword(string oldPassword, string newPassword);

        /// <summary>
        /// A new password accepted becomes the session's; the reply text is shown either way.
        /// </summary>
        private void OnChangePasswordReply(ChangePasswordReply reply)
        {
            txtReply = reply.ReplyMsg;
            // The null check covers a reply arriving before this instance sent any request.
            if (reply.ReplyCode == 0 && _newPassword != null)
            {
                UtilityLoginDetails.GETInstance.DecryptedPassword = _newPassword;
                UtilityLoginDetails.GETInstance.IsGraceLoggedIn = false;
            }
        }
    }
}
