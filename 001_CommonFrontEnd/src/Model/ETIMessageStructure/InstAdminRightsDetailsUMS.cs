/*
 * Models a reply that lists admin rights rows. InstAdminRightsDetailsUMS holds an Int16 count and
 * an untyped list. EInstAdminRightsDetails describes one row with a user category, rights
 * category, right name and type, plus several typed filler fields. The list is null until
 * assigned, and readers must cast its items.
 */
using System;
using System.Collections.Generic;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class InstAdminRightsDetailsUMS : EInstitutionInstructionBaseReply
    {
        /// <summary>
        /// Int16 count; the class never compares it with the list's Count.
        /// </summary>
        private Int16 _noOfRecords;
        private Int16 _filler;
        private List<Object> _InstAdminRightsDetails;

        public short NoOfRecords { get => _noOfRecords; set => _noOfRecords = value; }
        public short Filler { get => _filler; set => _filler = value; }
        public List<object> InstAdminRightsDetails { get => _InstAdminRightsDetails; set => _InstAdminRightsDetails = value; }
    }

        /// <summary>
        /// Row type with no base class. Its filler fields come in pairs of Int64, Int32, Int16 and
        /// string, and nothing here gives them any meaning beyond storage.
        /// </summary>
        public class EInstAdminRightsDetails
        {
            private Int64 _longFiller1;
            private Int64 _longFiller2;
            private Int32 _intFiller1;
            private Int32 _intFiller2;
            private Int16 _shortFiller1;
            private Int16 _shortFiller2;
            private String _charFiller1;
            private String _charFiller2;
            private String _userCategory;
            private String _userRightsCategory;
            private String _userRightName;
            /// <summary>
            /// The right type is an Int16 stored as given; no set of allowed values is enforced
            /// here.
            /// </summary>
            private Int16 _userRightType;


        #region Getter Setter
        public long LongFiller1 { get => _longFiller1; set => _longFiller1 = value; }
        public long LongFiller2 { get => _longFiller2; set => _longFiller2 = value; }
        public int IntFiller1 { get => _intFiller1; set => _intFiller1 = value; }
        public int IntFiller2 { get => _intFiller2; set => _intFiller2 = value; }
        public short ShortFiller1 { get => _shortFiller1; set => _shortFiller1 = value; }
        public short ShortFiller2 { get => _shortFiller2; set => _shortFiller2 = value; }
        public string CharFiller1 { get => _charFiller1; set => _charFiller1 = value; }
        public string CharFiller2 { get => _charFiller2; set => _charFiller2 = value; }
        public string UserCategory { get => _userCategory; set => _userCategory = value; }
        public string UserRightsCategory { get => _userRightsCategory; set => _userRightsCategory = value; }
        public string UserRightName { get => _userRightName; set => _userRightName = value; }
        public short UserRightType { get => _userRightType; set => _userRightType = value; }
        #endregion
    }
}
