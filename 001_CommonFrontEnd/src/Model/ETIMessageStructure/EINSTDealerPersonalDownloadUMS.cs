/*
 * Holds one dealer record from a download list: member and dealer ids, status and type codes,
 * names, branch, email, two mobile numbers, two connection IPs, role, rights, InternalID and three
 * filler strings. All members are plain field-backed properties without validation, so strings
 * default to null and numbers to 0 until a reader assigns them.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EINSTDealerPErsonalDownloadUMS
    {
        private int _memberID;
        private int _dealerID;
        /// <summary>
        /// UserStatus, UserType and Role are raw short codes, so any short value is stored exactly
        /// as given.
        /// </summary>
        private  short _userStatus;
        private short _userType;
        private string _instName;
        private string _dealerName;
        private string _shortName;
        private string _branch;
        private string _emailID;
        private string _priMobileNo;
        private string _secondaryMobNo;
        /// <summary>
        /// ConnIP1 and ConnIP2 are plain strings; no address format is checked here, and an unset
        /// one stays null.
        /// </summary>
        private string _connIP1;
        private string _connIP2;
        private string _filler3;
        private short _role;
        /// <summary>
        /// Rights is an int while UserRights is a separate string; the two are independent fields
        /// and nothing here derives one from the other or keeps them in step.
        /// </summary>
        private int _rights;
        private string _InternalID;
        private string _filler1;
        private string _filler2;
        private string _UserRights;



        public int MemberID { get => _memberID; set => _memberID = value; }
        public int DealerID { get => _dealerID; set => _dealerID = value; }
        public short UserStatus { get => _userStatus; set => _userStatus = value; }
        public short UserType { get => _userType; set => _userType = value; }
        public string InstName { get => _instName; set => _instName = value; }
        public string DealerName { get => _dealerName; set => _dealerName = value; }
        public string ShortName { get => _shortName; set => _shortName = value; }
        public string Branch { get => _branch; set => _branch = value; }
        public string EmailID { get => _emailID; set => _emailID = value; }
        public string PriMobileNo { get => _priMobileNo; set => _priMobileNo = value; }
        public string SecondaryMobNo { get => _secondaryMobNo; set => _secondaryMobNo = value; }
        public string ConnIP1 { get => _connIP1; set => _connIP1 = value; }
        public string ConnIP2 { get => _connIP2; set => _connIP2 = value; }
        public string Filler3 { get => _filler3; set => _filler3 = value; }
        public short Role { get => _role; set => _role = value; }
        public int Rights { get => _rights; set => _rights = value; }
        public string InternalID { get => _InternalID; set => _InternalID = value; }
        public string Filler1 { get => _filler1; set => _filler1 = value; }
        public string Filler2 { get => _filler2; set => _filler2 = value; }

        public string UserRights { get => _UserRights; set => _UserRights = value; }
    }
}
