/*
 * Keeps the e-mail page's server, port, SSL flag, user name and address lists as keys of the Email
 * Profiling section, loading them through the base class when constructed. SaveEmailProfile_Click,
 * run by the SaveEmailProfile command, checks the server, then the port, then the address lists,
 * and writes the section only when all pass; each outcome lands in Message.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.View.Profiling;
using System.Net.Mail;

namespace CommonFrontEnd.ViewModel.Profiling
{
    /// <summary>
    /// E-mail profiling (ProfileSettings tab 2): the mail server and the addresses reports are
    /// mailed from and to. Stored in Tws.ini [Email Profiling].
    /// </summary>
    public class EmailProfilingVM : ProfilingIniVM
    {
        private readonly EmailProfiling view;

        /// <summary>
        /// The base class stores every Get/Set property under this section, each as a key named
        /// after the property.
        /// </summary>
        protected override string Section { get { return "Email Profiling"; } }

        public EmailProfilingVM(EmailProfiling view)
        {
            this.view = view;
            // Set before Load, which assigns only keys present in the file, so a profile without
            // SmtpPort shows 25.
            SmtpPort = "25";
            Load();
        }

        public string SmtpServer { get { return Get(); } set { Set(value); } }
        public string SmtpPort { get { return Get(); } set { Set(value); } }
        public bool EnableSsl { get { return GetFlag(); } set { SetFlag(value); } }
        public string UserName { get { return Get(); } set { Set(value); } }
        public string FromAddress { get { return Get(); } set { Set(value); } }
        public string ToAddress { get { return Get(); } set { Set(value); } }
        public string CcAddress { get { return Get(); } set { Set(value); } }

        private string _Message;
        public string Message
        {
            get { return _Message; }
            set { _Message = value; NotifyPropertyChanged("Message"); }
        }

        private RelayCommand _SaveEmailProfile;
        public RelayCommand SaveEmailProfile
        {
            get { return _SaveEmailProfile ?? (_SaveEmailProfile = new RelayCommand(e => SaveEmailProfile_Click())); }
        }

        /// <summary>
        /// The server and the from and to addresses are needed; each address list is checked.
        /// </summary>
        public bool SaveEmailProfile_Click()
        {
            int port;
            if (string.IsNullOrWhiteSpace(SmtpServer))
                return Saved(false, "Enter the mail server");
            // Blank or non-numeric text fails TryParse; a number outside 1 to 65535, such as 0 or
            // 70000, is refused too.
            if (!int.TryParse(SmtpPort, out port) || port <= 0 || port > 65535)
                return Saved(false, "Enter a valid port");
            // From and to need at least one address; cc may be blank, but if filled each entry
            // must parse.
            if (!ValidAddresses(FromAddress, false) || !ValidAddresses(ToAddress, false) || !ValidAddresses(CcAddress, true))
                return Saved(false, "Enter valid e-mail addresses");
            Save();
            return Saved(true, "E-mail Profile Saved Successfully");
        }

        private static bool ValidAddresses(string addresses, bool optional)
        {
            if (string.IsNullOrWhiteSpace(addresses))
                return optional;
            foreach (string address in addresses.Split(new[] { ',', ';' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                MailAddress parsed;
                if (!MailAddress.TryCreate(address.Trim(), out parsed))
                    return false;
            }
            return true;
        }

        private bool Saved(bool result, string message)
        {
            Message = message;
            return result;
        }
    }
}
