/*
 * Defines the settings request and its reply. EInstitutionSettingsRequest carries upload and
 * report timing options, local file paths and a block of SFTP connection values.
 * EInstitutionSettingsResponse returns a code and text. Each property passes straight through to
 * its field, so no path, port or timer value is parsed or validated here.
 */
using System;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EInstitutionSettingsRequest : EInstitutionInstructionBaseRequest
    {
        /// <summary>
        /// Several options here, such as IsSFTP and IsRandomization, are Int16 rather than bool, so
        /// any value from -32768 to 32767 can be stored, not only 0 and 1.
        /// </summary>
        private Int16 _BrokerMasterDailyUpload;
        private Int16 _DealerReferenceID;
        private Int16 _AutoReportGenIntervalTime;
        private Int16 _ParentFileUploadMethod;
        private Int32 _AutoRecallTimer;
        private String _InputFilePath;
        private String _OutputFilePath;
        private Int16 _IsRandomization;
        private Int16 _IsSFTP;
        private String _SFTPAddress;
        /// <summary>
        /// The port is a string, so it is not converted to a number or range-checked here.
        /// </summary>
        private String _SFTPPort;
        private String _SFTPUserName;
        /// <summary>
        /// The password is held as a plain string, and the getter returns it exactly as it was set.
        /// </summary>
        private String _SFTPPassword;
        private String _SFTPInputFilePath;
        private String _SFTPOutputFilePath;
        /// <summary>
        /// IsAnySFTPSettingsUpdated is stored like the other Int16 fields. This class never sets it
        /// when an SFTP property changes, so the caller has to set it.
        /// </summary>
        private Int16 _IsAnySFTPSettingsUpdated;
        private Int16 _IsSFTPPasswordless;

        #region Getter Setters
        public short BrokerMasterDailyUpload { get => _BrokerMasterDailyUpload; set => _BrokerMasterDailyUpload = value; }
        public short DealerReferenceID { get => _DealerReferenceID; set => _DealerReferenceID = value; }
        public short AutoReportGenIntervalTime { get => _AutoReportGenIntervalTime; set => _AutoReportGenIntervalTime = value; }
        public short ParentFileUploadMethod { get => _ParentFileUploadMethod; set => _ParentFileUploadMethod = value; }
        public int AutoRecallTimer { get => _AutoRecallTimer; set => _AutoRecallTimer = value; }
        public string InputFilePath { get => _InputFilePath; set => _InputFilePath = value; }
        public string OutputFilePath { get => _OutputFilePath; set => _OutputFilePath = value; }
        public short IsRandomization { get => _IsRandomization; set => _IsRandomization = value; }
        public short IsSFTP { get => _IsSFTP; set => _IsSFTP = value; }
        public string SFTPAddress { get => _SFTPAddress; set => _SFTPAddress = value; }
        public string SFTPPort { get => _SFTPPort; set => _SFTPPort = value; }
        public string SFTPUserName { get => _SFTPUserName; set => _SFTPUserName = value; }
        public string SFTPPassword { get => _SFTPPassword; set => _SFTPPassword = value; }
        public string SFTPInputFilePath { get => _SFTPInputFilePath; set => _SFTPInputFilePath = value; }
        public string SFTPOutputFilePath { get => _SFTPOutputFilePath; set => _SFTPOutputFilePath = value; }
        public short IsAnySFTPSettingsUpdated { get => _IsAnySFTPSettingsUpdated; set => _IsAnySFTPSettingsUpdated = value; }
        public short IsSFTPPasswordless { get => _IsSFTPPasswordless; set => _IsSFTPPasswordless = value; }
        #endregion
    }

    /// <summary>
    /// Reply for the settings request; beyond its base class it holds only a code and text.
    /// </summary>
    public class EInstitutionSettingsResponse : EInstitutionInstructionBaseReply
    {
        private Int32 _ReplyCode;
        private String _ReplyText;

        #region Getter Setters
        public int ReplyCode { get => _ReplyCode; set => _ReplyCode = value; }
        public string ReplyText { get => _ReplyText; set => _ReplyText = value; }
        #endregion
    }

}
