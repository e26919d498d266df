/*
 * Holds one settings record: upload and recall timing values, input and output file paths,
 * DealerReferenceID, session end time, a randomization code and a group of SFTP connection
 * settings. Every member is a plain field-backed property, so nothing here validates paths, ports
 * or times.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EINSTSettingsPersonalDownloadUMS
    {
        private short _BrokerMasterDailyUpload;
        /// <summary>
        /// AutoRecallTimer is an int while AutoReportGenIntervalTime is a short, which caps that
        /// interval at 32767 in whatever unit callers use.
        /// </summary>
        private int _AutoRecallTimer;
        private string _InputFilePath;
        private short _DealerReferenceID;
        private string _OutputFilePath;
        private short _AutoReportGenIntervalTime;
        private short _ParentFileUploadMethod;
        /// <summary>
        /// SessionEndTime is stored as text, not a time type, so callers parse it themselves.
        /// </summary>
        private string _SessionEndTime;
        private short _IsRandomization;
        /// <summary>
        /// IsSFTP, IsSFTPPasswordless, IsRandomization and BrokerMasterDailyUpload are short codes
        /// rather than bools, so any short value is accepted as given.
        /// </summary>
        private short _IsSFTP;
        private string _SFTPAddress;
        /// <summary>
        /// SFTPPort is a string, so callers must parse it before using it as a port number and must
        /// handle text that is not numeric.
        /// </summary>
        private string _SFTPPort;
        private string _SFTPUserName;
        private string _SFTPPassword;
        private string _SFTPInputFilePath;
        private string _SFTPOutputFilePath;
        private short _IsSFTPPasswordless;



        public short BrokerMasterDailyUpload { get => _BrokerMasterDailyUpload; set => _BrokerMasterDailyUpload = value; }
        public int AutoRecallTimer { get => _AutoRecallTimer; set => _AutoRecallTimer = value; }
        public string InputFilePath { get => _InputFilePath; set => _InputFilePath = value; }
        public short DealerReferenceID { get => _DealerReferenceID; set => _DealerReferenceID = value; }
        public string OutputFilePath { get => _OutputFilePath; set => _OutputFilePath = value; }
        public short AutoReportGenIntervalTime { get => _AutoReportGenIntervalTime; set => _AutoReportGenIntervalTime = value; }
        public short ParentFileUploadMethod { get => _ParentFileUploadMethod; set => _ParentFileUploadMethod = value; }
        public string SessionEndTime { get => _SessionEndTime; set => _SessionEndTime = value; }
        public short IsRandomization { get => _IsRandomization; set => _IsRandomization = value; }
        public short IsSFTP { get => _IsSFTP; set => _IsSFTP = value; }
        public string SFTPAddress { get => _SFTPAddress; set => _SFTPAddress = value; }
        public string SFTPPort { get => _SFTPPort; set => _SFTPPort = value; }
        public string SFTPUserName { get => _SFTPUserName; set => _SFTPUserName = value; }
        public string SFTPPassword { get => _SFTPPassword; set => _SFTPPassword = value; }
        public string SFTPInputFilePath { get => _SFTPInputFilePath; set => _SFTPInputFilePath = value; }
        public string SFTPOutputFilePath { get => _SFTPOutputFilePath; set => _SFTPOutputFilePath = value; }
        public short IsSFTPPasswordless { get => _IsSFTPPasswordless; set => _IsSFTPPasswordless = value; }
    }
}
