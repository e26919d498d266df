using CommonFrontEnd.Model.OTP;
using CommonFrontEnd.SharedMemories;

namespace CommonFrontEnd.ViewModel.OTP
{
    /// <summary>
    /// The exchange's replies to the admin's Get (the trader's registered mobile number, e-mail and
    /// bypass flag) and Submit, handed on by OTPAdminSend and OTPAdminSubmitClick.
    /// </summary>
    partial class AdminOTPVM
    {
        private AdminOTPVM()
        {
            MemoryManager.AdminOTPModelAction += OnTraderDetails;
            MemoryManager.OTPAdminReplyAction += OnSubmitReply;
        }

        private void OnTraderDetails(AdminOTPModelReply reply)
        {
            MobileNumber = reply.MobileNo;
            ConfirmMobileNumber = reply.AltMobileNo;
            EmailID = reply.EmailId;
            Bypass = reply.BypassFlag;
            isGetEnable = true;
        }

        private void OnSubmitReply(AdminOTPSubmitReplyModel reply)
        {
            ReplyTextBox = reply.ReplyCode == 0 ? "Details submitted successfully." : "Details could not be submitted.";
            isSubmitEnable = true;
        }
    }
}
