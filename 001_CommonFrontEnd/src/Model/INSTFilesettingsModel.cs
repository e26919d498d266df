/*
 * Bindable model holding file path, SFTP, upload, report, timer and session-end settings. It
 * derives from BaseViewModel, and apart from IsRandomization, each setter stores the value and
 * then calls NotifyPropertyChanged so bound views refresh. The constructor seeds its defaults
 * through the public setters, so those notifications also fire during construction. Fields the
 * constructor leaves alone keep their CLR defaults: 0 for the Int16 flags and null for most SFTP
 * strings.
 */
using System;
using System.Windows;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Model
{
    public class INSTFilesettingsModel : BaseViewModel
    {
        #region CTORS

        /// <summary>
        /// Only the properties assigned here get non-default starting values. SFTPAddress,
        /// SFTPPort, SFTPUserName and the two SFTP path properties stay null, so code that builds
        /// paths or connections from them must handle null. InputFilePath, OutputFilePath and
        /// SFTPPassword start as empty strings instead.
        /// </summary>
        public INSTFilesettingsModel()
        {
            this.BrokerMasterDailyUpload = 1;
            this.AutoReportGenIntervalTime = 1;
            this.DealerReferenceID = 1;
            this.ParentFileUploadMethod = 1;
            // 99999 exceeds Int16.MaxValue of 32767, so this default compiles only because
            // AutoRecallTimer is an int; narrowing it to Int16 like its neighbours would break
            // this line.
            this.AutoRecallTimer = 99999;
            this.InputFilePath = string.Empty;
            this.OutputFilePath = string.Empty;
            // TimeSpan(16, 00, 00) is sixteen hours measured from midnight, that is, a time of day
            // of 16:00:00 with no date part.
            this.SessionEndTime = new TimeSpan(16, 00, 00);
            this.SFTPPassword = string.Empty;
        }
        #endregion
        #region Variables

        private string _SFTPPassword;
        /// <summary>
        /// This initializer runs before the constructor body. Convert.ToInt16 turns the enum member
        /// into its underlying numeric value, so IsRandomization starts at whatever number
        /// Enumerations.IsRandomization.False has.
        /// </summary>
        private Int16 _IsRandomization=Convert.ToInt16(Enumerations.IsRandomization.False);
        private Int16 _BrokerMasterDailyUpload;
        /// <summary>
        /// These Int16 flags accept any Int16 value, since nothing in this class limits them. They
        /// start at 0 because the constructor never sets them.
        /// </summary>
        private Int16 _IsSFTP;
        private Int16 _IsAnySFTPSettingsUpdated;
        private Int16 _IsSFTPPasswordless;
        private string _SFTPAddress;
        /// <summary>
        /// The port is held as text and is neither parsed nor validated in this class.
        /// </summary>
        private string _SFTPPort;
        private string _SFTPUserName;
        private string _SFTPInputFilePath;
        private string _SFTPOutputFilePath;
        private Int16 _AutoReportGenIntervalTime;
        private Int16 _DealerReferenceID;
        private Int16 _ParentFileUploadMethod;
        private int _AutoRecallTimer;
        private string _InputFilePath;
        private string _OutputFilePath;
        private TimeSpan _SessionEndTime;
        #endregion
        #region Properties
        public string SFTPPassword
        {
            get { return _SFTPPassword; }
            set
            {
                _SFTPPassword = value;
                this.NotifyPropertyChanged("Password");
            }
        }

        public Int16 IsRandomization
        {
            get { return _IsRandomization; }
            set
            {
                _IsRandomization = value;
            }
        }

        public Int16 BrokerMasterDailyUpload
        {
            get { return _BrokerMasterDailyUpload; }
            set
            {
                _BrokerMasterDailyUpload = value;
                // The notification is raised on every assignment, even when the new value equals
                // the old one.
                this.NotifyPropertyChanged("BrokerMasterDailyUpload");
            }
        }

        public Int16 IsSFTP
        {
            get { return _IsSFTP; }
            set
            {
                _IsSFTP = value;
                this.NotifyPropertyChanged("IsSFTP");
            }
        }

        public Int16 IsAnySFTPSettingsUpdated
        {
            get { return _IsAnySFTPSettingsUpdated; }
            set
            {
                _IsAnySFTPSettingsUpdated = value;
                this.NotifyPropertyChanged("IsAnySFTPSettingsUpdated");
            }
        }

        public Int16 IsSFTPPasswordless
        {
            get { return _IsSFTPPasswordless; }
            set
            {
                _IsSFTPPasswordless = value;
                this.NotifyPropertyChanged("IsSFTPPasswordless");
            }
        }

        public string SFTPAddress
        {
            get { return _SFTPAddress; }
            set
            {
                _SFTPAddress = value;
                this.NotifyPropertyChanged("SFTPAddress");
            }
        }

        public string SFTPPort
        {
            get { return _SFTPPort; }
            set
            {
                _SFTPPort = value;
                this.NotifyPropertyChanged("SFTPPort");
            }
        }

        public string SFTPUserName
        {
            get { return _SFTPUserName; }
            set
            {
                _SFTPUserName = value;
                this.NotifyPropertyChanged("SFTPUserName");
            }
        }

        public string SFTPInputFilePath
        {
            get { return _SFTPInputFilePath; }
            set
            {
                _SFTPInputFilePath = value;
                this.NotifyPropertyChanged("SFTPInputFilePath");
            }
        }

        public string SFTPOutputFilePath
        {
            get { return _SFTPOutputFilePath; }
            set
            {
                _SFTPOutputFilePath = value;
                this.NotifyPropertyChanged("SFTPOutputFilePath");
            }
        }

        public Int16 AutoReportGenIntervalTime
        {
            get { return _AutoReportGenIntervalTime; }
            set
            {
                _AutoReportGenIntervalTime = value;
                this.NotifyPropertyChanged("AutoReportGenIntervalTime");
            }
        }

        public Int16 DealerReferenceID
        {
            get { return _DealerReferenceID; }
            set
            {
                _DealerReferenceID = value;
                this.NotifyPropertyChanged("DealerReferenceID");
            }
        }

        public Int16 ParentFileUploadMethod
        {
            get { return _ParentFileUploadMethod; }
            set
            {
                _ParentFileUploadMethod = value;
                this.NotifyPropertyChanged("ParentFileUploadMethod");
            }
        }

        public int AutoRecallTimer
        {
            get { return _AutoRecallTimer; }
            set
            {
                _AutoRecallTimer = value;
                this.NotifyPropertyChanged("AutoRecallTimer");
            }
        }

        public string InputFilePath
        {
            get { return _InputFilePath; }
            set
            {
                _InputFilePath = value;
                this.NotifyPropertyChanged("InputFilePath");
            }
        }

        public string OutputFilePath
        {
            get { return _OutputFilePath; }
            set
            {
                _OutputFilePath = value;
                this.NotifyPropertyChanged("OutputFilePath");
            }
        }

        public TimeSpan SessionEndTime
        {
            get { return _SessionEndTime; }
            set
            {
                _SessionEndTime = value;
                this.NotifyPropertyChanged("SessionEndTime");
            }
        }
        #endregion
    }
}
