using CommonFrontEnd.ViewModel.Login;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// An institution admin sets a dealer's password (default or new) on the institution server.
    /// </summary>
    public class DealerPasswordResetVM : TraderPasswordResetVM
    {
        private static DealerPasswordResetVM _getInstance;

        public static DealerPasswordResetVM getInstance
        {
            get { return _getInstance ?? (_getInstance = new DealerPasswordResetVM()); }
        }

        protected override bool UsesInstitutionServer
        {
            get { return true; }
        }
    }
}
