/*
 * Request carrying a full dealer record: member and dealer ids, status, type and role codes,
 * names, branch, email, two mobile numbers, two connection IPs, SebiRegNo, InternalID, an AUDFlag,
 * a UserRights string and three filler strings. Most fields match the dealer download record by
 * name and type, so values read from a download can be copied across one by one.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstDealerRegistrationRequest : EInstitutionInstructionBaseRequest
    {
        /// <summary>
        /// MemberID and DealerID are ints that default to 0, whereas the registration reply returns
        /// its DealerID as a long.
        /// </summary>
        private int _memberID;
        private int _dealerID;
        private short _userStatus;
        private short _userType;
        private string _instName;
        private string _dealerName;
        private string _shortName;
        private string _branch;
        private string _emailID;
        private string _priMobileNo;
        private string _secondaryMobNo;
        private string _connIP1;
        private string _connIP2;
        private string _filler;
        /// <summary>
        /// AUDFlag is a free string; no allowed values are checked here, so the caller must supply
        /// whatever the receiver expects.
        /// </summary>
        private string _aUDFlag;
        //For Role
        private short _role;
        private string _SebiRegNo;
        private string _InternalID;
        private string _filler1;
        private string _filler2;
        /// <summary>
        /// UserRights is a string here, and the request has no int Rights field, unlike the dealer
        /// download record, so Rights is not carried over when copying.
        /// </summary>
        private string _userRights;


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
        public string Filler { get => _filler; set => _filler = value; }
        public  string AUDFlag { get => _aUDFlag; set => _aUDFlag = value; }
        public short Role { get => _role; set => _role = value; }
        public string SebiRegNo { get => _SebiRegNo; set => _SebiRegNo = value; }
        public string InternalID { get => _InternalID; set => _InternalID = value; }
        public string Filler1 { get => _filler1; set => _filler1 = value; }
        public string Filler2 { get => _filler2; set => _filler2 = value; }
        public string UserRights { get => _userRights; set => _userRights = value; }
    }
}
