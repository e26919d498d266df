/*
 * Data holders for parent-instruction allocation messages. There is a request stating the quantity
 * of a parent instruction allocated to a split instruction and scheme, with its response. A
 * download request is keyed by parent and split instruction IDs and has its own response, and a
 * UMS reply's list carries allocation entries. The allocation entry repeats the request's
 * allocation fields and adds member, trader and timestamp values. No type validates, converts or
 * cross-checks its values, so unset numbers read as 0 and unset strings and the list as null.
 */
using System;
using System.Collections.Generic;

namespace CommonFrontEnd.Model.ETIMessageStructure
{


    public class EOTParentAllocationRequest : EInstitutionInstructionBaseRequest
    {
        /// <summary>
        /// NoOfRecords and DeleteorNot are both shorts set by the caller; this request holds a
        /// single allocation, so NoOfRecords is not tied to any collection here.
        /// </summary>
        private short _noOfRecords, _deleteorNot;
        private int _splitInstructionID, _parentInstructionID, _boltMember, _boltTrader;
        /// <summary>
        /// AUDFlag and charFiller are strings with no length or value check here, so any value,
        /// including null, is accepted.
        /// </summary>
        private string _aUDFlag,  _charFiller;
        /// <summary>
        /// The quantity is a long, so values above the int limit of 2,147,483,647 fit, whereas the
        /// instruction IDs, member and trader are int.
        /// </summary>
        private long _allocatedQuantity;
        private string _schemeName;
        /// <summary>
        /// This filler group of int, short, long and string is matched by the same four properties
        /// on the response and on the allocation entry below.
        /// </summary>
        private int _intFiller1; private short _shortFiller1;private long _longFiller1; private string _charFiller1;

        public short NoOfRecords { get => _noOfRecords; set => _noOfRecords = value; }
        public short DeleteorNot { get => _deleteorNot; set => _deleteorNot = value; }
        public int SplitInstructionID { get => _splitInstructionID; set => _splitInstructionID = value; }
        public int ParentInstructionID { get => _parentInstructionID; set => _parentInstructionID = value; }
        public int BoltMember { get => _boltMember; set => _boltMember = value; }
        public int BoltTrader { get => _boltTrader; set => _boltTrader = value; }
        public string AUDFlag { get => _aUDFlag; set => _aUDFlag = value; }
        /// <summary>
        /// The property names charFiller and charFiller1 start in lower case, unlike the rest; a
        /// name-based property lookup must match that case.
        /// </summary>
        public string charFiller { get => _charFiller; set => _charFiller = value; }
        public long AllocatedQuantity { get => _allocatedQuantity; set => _allocatedQuantity = value; }
        public string SchemeName { get => _schemeName; set => _schemeName = value; }
        public int IntFiller1 { get => _intFiller1; set => _intFiller1 = value; }
        public short ShortFiller1 { get => _shortFiller1; set => _shortFiller1 = value; }
        public long LongFiller1 { get => _longFiller1; set => _longFiller1 = value; }
        public string charFiller1 { get => _charFiller1; set => _charFiller1 = value; }
    }

    public class EOTParentAllocationResponse : EInstitutionInstructionBaseReply
    {
        private int _replyCode;
        private string _instructionTimeStamp;
        private string _replyText;
        private int _intFiller1;private short _shortFiller1;private long _longFiller1;private string _charFiller1;

        public int ReplyCode { get => _replyCode; set => _replyCode = value; }
        public string InstructionTimeStamp { get => _instructionTimeStamp; set => _instructionTimeStamp = value; }
        public string ReplyText { get => _replyText; set => _replyText = value; }
        public int IntFiller1 { get => _intFiller1; set => _intFiller1 = value; }
        public short ShortFiller1 { get => _shortFiller1; set => _shortFiller1 = value; }
        public long LongFiller1 { get => _longFiller1; set => _longFiller1 = value; }
        public string charFiller1 { get => _charFiller1; set => _charFiller1 = value; }
    }

    /// <summary>
    /// Identifies one allocation by parent and split instruction IDs, both int; leaving either
    /// unset keeps it at 0.
    /// </summary>
    public class EInstitutePersonalDownloadParentAllocationRequest : EInstitutionInstructionBaseRequest
    {
        private int _parentInstructionID; 
        private int _splitInstructionID;
        private int _filler1; 
        private short _filler2;
        public int ParentInstructionID { get => _parentInstructionID; set => _parentInstructionID = value; }
        public int SplitInstructionID { get => _splitInstructionID; set => _splitInstructionID = value; }
        public int Filler1 { get => _filler1; set => _filler1 = value; }
        public short Filler2 { get => _filler2; set => _filler2 = value; }
    }

    public class EInstitutePersonalDownloadParentAllocationResponse : EInstitutionInstructionBaseReply
    {
        private int _replyCode;
        private string  _instructionTimeStamp;
        private string  _replyText;

        public int ReplyCode { get => _replyCode; set => _replyCode = value; }
        public string InstructionTimeStamp { get => _instructionTimeStamp; set => _instructionTimeStamp = value; }
        public string ReplyText { get => _replyText; set => _replyText = value; }
    }

    /// <summary>
    /// NoOfRecords is a short kept apart from ParentAllocationList. The list is typed as object, so
    /// its elements must be cast on read, and nothing stops entries of another type from being
    /// added. A count over 32,767 cannot be held: (short)40000 gives -25,536.
    /// </summary>
    public class ParentInstructionAllocationDetailsUMS : EInstitutionInstructionBaseReply
    {
        private short _noOfRecords, _filler;
        private List<Object> _parentAllocationList;

        public short NoOfRecords { get => _noOfRecords; set => _noOfRecords = value; }
        public short Filler { get => _filler; set => _filler = value; }
        public List<object> ParentAllocationList { get => _parentAllocationList; set => _parentAllocationList = value; }
    }

    /// <summary>
    /// Unlike the allocation request, this entry derives from neither base type. It adds
    /// InstMember, InstTrader and InstructionTimeStamp and has no NoOfRecords or DeleteorNot.
    /// </summary>
    public class EInstitutePersonalDownloadParentInstructionAllocation
    {
        private int _splitInstructionID,_parentInstructionID, _instMember, _instTrader, _boltMember, _boltTrader;
        private string _aUDFlag, _charFiller;
        private long _allocatedQuantity;
        private string _schemeName;
        private int _intFiller1;
        private short _shortFiller1;private long _longFiller1; private string _charFiller1; private string _instructionTimeStamp;

        public int SplitInstructionID { get => _splitInstructionID; set => _splitInstructionID = value; }
        public int ParentInstructionID { get => _parentInstructionID; set => _parentInstructionID = value; }
        public int InstMember { get => _instMember; set => _instMember = value; }
        public int InstTrader { get => _instTrader; set => _instTrader = value; }
        public int BoltMember { get => _boltMember; set => _boltMember = value; }
        public int BoltTrader { get => _boltTrader; set => _boltTrader = value; }
        public string AUDFlag { get => _aUDFlag; set => _aUDFlag = value; }
        public string charFiller { get => _charFiller; set => _charFiller = value; }
        public long AllocatedQuantity { get => _allocatedQuantity; set => _allocatedQuantity = value; }
        public string SchemeName { get => _schemeName; set => _schemeName = value; }
        public int IntFiller1 { get => _intFiller1; set => _intFiller1 = value; }
        public short ShortFiller1 { get => _shortFiller1; set => _shortFiller1 = value; }
        public long LongFiller1 { get => _longFiller1; set => _longFiller1 = value; }
        public string charFiller1 { get => _charFiller1; set => _charFiller1 = value; }
        public string InstructionTimeStamp { get => _instructionTimeStamp; set => _instructionTimeStamp = value; }
    }
}
