/*
 * Backs the admin window that builds, uploads and decodes the trader client master file.
 * FileUploadButton_Click checks the bound values and the Upload_Generate window's text boxes. In
 * mode 1 it calls GenerateBinaryFile, which writes Export\TraderClient.zalvitro from the three
 * entitlement dictionaries in MasterSharedMemory and pushes expiry, grace period and version back
 * into MasterSharedMemory. It then sends the file through TcpClientClass or SftpClientClass,
 * depending on a launcher setting, and calls MasterSharedMemory.UpdateVersion. ConvertToCSV_Click
 * reads a chosen file back with the same fixed-width layout and writes a CSV beside it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Admin;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Admin;
using BroadcastHelper;
using System.IO.Compression;
using Microsoft.Win32;
using System.Security.Cryptography;
using CommonFrontEnd.ViewModel.Settings;
using CommonFrontEnd.ViewModel.DigitalClock;

namespace CommonFrontEnd.ViewModel.Admin
{
    /// <summary>
    /// View model for the Upload_Generate window. Most setters raise NotifyPropertyChanged so bound
    /// controls refresh, and each command is created on its first get and reused after that.
    /// </summary>
    class UploadGenerateVM : BaseViewModel
    {
        DateTime _ExpiryDate;

        /// <summary>
        /// Written by the expiryDays setter and again by GenerateBinaryFile. This setter raises no
        /// change notification, so a binding on it does not refresh after those writes.
        /// </summary>
        public DateTime ExpiryDate
        {
            get { return _ExpiryDate; }
            set { _ExpiryDate = value; }
        }

        int _gracePeriod;
        /// <summary>
        /// Days written into the header right after the expiry date. FileUploadButton_Click accepts
        /// only a nonzero value of at most 30, and the constructor starts it at 5.
        /// </summary>
        public int gracePeriod
        {
            get { return _gracePeriod; }
            set { _gracePeriod = value; NotifyPropertyChanged("gracePeriod"); }
        }

        string _expiryString;

        /// <summary>
        /// Display text for the expiry date in dd/MM/yyyy form, kept in step by the expiryDays
        /// setter and the constructor. The file itself stores the date with a two-digit year.
        /// </summary>
        public string expiryString
        {
            get { return _expiryString; }
            set { _expiryString = value; NotifyPropertyChanged("expiryString"); }
        }

        bool _versionChecked;

        /// <summary>
        /// Used only when releaseCheck is false, because that flag is tested first.
        /// GenerateBinaryFile then moves version to the next whole number, for example 1.57 becomes
        /// 2.00.
        /// </summary>
        public bool versionChecked
        {
            get { return _versionChecked; }
            set { _versionChecked = value; NotifyPropertyChanged("versionChecked"); }
        }

        bool _releaseCheck;

        /// <summary>
        /// When true, GenerateBinaryFile adds 0.01 to version, for example 1.00 becomes 1.01. The
        /// constructor sets it true, so this is the default step.
        /// </summary>
        public bool releaseCheck
        {
            get { return _releaseCheck; }
            set { _releaseCheck = value; NotifyPropertyChanged("releaseCheck"); }
        }

        /// <summary>
        /// Text stored in the 20-character version field of the header and copied to
        /// MasterSharedMemory.Version. GenerateBinaryFile changes it only when it parses as a
        /// float; otherwise it is written unchanged.
        /// </summary>
        public string version
        {
            get { return _version; }
            set { _version = value; NotifyPropertyChanged("version"); }
        }

        int _expiryDays;

        public int expiryDays
        {
            get { return _expiryDays; }
            set
            {
                _expiryDays = value;
                NotifyPropertyChanged("expiryDays");
                // A nonzero value sets both expiryString and ExpiryDate to TodaysDateTime plus
                // that many days, so 30 gives the date thirty days ahead and a negative value
                // gives a past date. Zero only clears expiryString and leaves ExpiryDate as it
                // was, and validation later rejects it.
                if (expiryDays != 0)
                {
                    // Both the string and ExpiryDate are based on TodaysDateTime from the login
                    // details, not on the machine clock.
                    DateTime nowDate = UtilityLoginDetails.GETInstance.TodaysDateTime;
                    nowDate = nowDate.AddDays(expiryDays);
                    expiryString = nowDate.ToString("dd/MM/yyyy");
                    nowDate = UtilityLoginDetails.GETInstance.TodaysDateTime;
                    ExpiryDate = nowDate.AddDays(expiryDays);
                }

                else
                    expiryString = "";
            }
        }

        #region "Button"

        private RelayCommand _Back;

        /// <summary>
        /// Passes its command parameter unchanged to
        /// TraderEntitlementMenuVM.ScripBlockUnblock_Click and touches no state of this view model.
        /// </summary>
        public RelayCommand Back
        {
            get { return _Back ?? (_Back = new RelayCommand((e) => Back_click(e))); }
        }

        private void Back_click(object e)
        {
            TraderEntitlementMenuVM.ScripBlockUnblock_Click(e);
        }


        private string _ReplyTextMsg;

        /// <summary>
        /// Status line shown after an upload or conversion. ConvertToCSV_Click clears it first.
        /// FileUploadButton_Click writes it when generation fails, when an upload reports success
        /// and, on the TCP route, when the upload fails.
        /// </summary>
        public string ReplyTextMsg
        {
            get { return _ReplyTextMsg; }
            set { _ReplyTextMsg = value; NotifyPropertyChanged("ReplyTextMsg"); }
        }

        private RelayCommand _FileUploadButton;

        public RelayCommand FileUploadButton
        {
            // Runs mode 1 of FileUploadButton_Click, which regenerates the file and then uploads
            // it. The command parameter is ignored.
            get { return _FileUploadButton ?? (_FileUploadButton = new RelayCommand((e) => FileUploadButton_Click(1))); }
        }

        private RelayCommand _ManualFileUpload;

        public RelayCommand ManualFileUpload
        {
            // Runs mode 2, which skips GenerateBinaryFile, so neither the file nor the version
            // changes before the upload. The number 2 is also what UpdateVersion receives at the
            // end of the click.
            get { return _ManualFileUpload ?? (_ManualFileUpload = new RelayCommand((e) => FileUploadButton_Click(2))); }
        }

        private RelayCommand _ConvertToCSV;

        public RelayCommand ConvertToCSV
        {
            // Needs no earlier generation in this session, because it decodes whichever file the
            // user picks in the dialog.
            get { return _ConvertToCSV ?? (_ConvertToCSV = new RelayCommand((e) => ConvertToCSV_Click())); }
        }
        #endregion
        /// <summary>
        /// e = 1 generates a new file and then uploads it. e = 2 uploads the existing
        /// Export\TraderClient.zalvitro as it is. A validation failure or a missing extranet IP
        /// returns early, so UpdateVersion at the end is skipped. A generation failure also returns
        /// early. Any other exception is logged and still reaches UpdateVersion.
        /// </summary>
        private void FileUploadButton_Click(short e)
        {
            // Guards the copy of the generated file into LogFiles\Admin near the end of the try
            // block.
            bool uploadSucess = true;
            // The window's button is disabled first, and the finally block re-enables it on every
            // exit from this try block, including the validation returns below.
            try
            {
                ((Upload_Generate)Application.Current?.Windows.OfType<Upload_Generate>().FirstOrDefault())?.button.IsEnabled = false;
                #region validation

                // Generation and upload need at least one trader entitlement. With an empty trader
                // dictionary nothing is written or sent.
                if (MasterSharedMemory.objTraderEntitlementDictBase.Count == 0)
                {
                    MessageBox.Show("Please Upload Trader File", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // Both the raw text and the bound value are checked, so empty text or an
                // expiryDays of 0 stops the run. If the window is not found, the text test is
                // false and only expiryDays decides.
                if (((Upload_Generate)Application.Current?.Windows.OfType<Upload_Generate>().FirstOrDefault())?.textBox1.Text == "" || expiryDays == 0)
                {
                    MessageBox.Show("Please Input Expiry Period", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // Same double check for the grace period box: empty text or a bound value of 0
                // stops here.
                if (((Upload_Generate)Application.Current?.Windows.OfType<Upload_Generate>().FirstOrDefault())?.textBox1_Copy.Text == "" || gracePeriod == 0)
                {
                    MessageBox.Show("Please Input Grace Period", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // With the check above, the accepted grace period is a nonzero number of days no
                // greater than 30. For example, 31 is rejected here.
                if (gracePeriod > 30)
                {
                    MessageBox.Show("Grace Period cannot be more than 30 days", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                #endregion

                // generate new version no
                if (e == 1)
                {
                    // GenerateBinaryFile puts both version copies back when it fails, so returning
                    // here leaves version and MasterSharedMemory.Version as they were before the
                    // click.
                    if (!GenerateBinaryFile())
                    {
                        ReplyTextMsg = "File could not be generated.";
                        return;
                    }
                }

                // A log writer is opened only when the needed extranet IP is missing. Each such
                // message is appended to Export\ExtranetLog.txt after a date prefix.
                StreamWriter log = null;
                // The full path keeps its trailing separator, so file names below are appended to
                // di's text directly, giving for example ...\Export\TraderClient.zalvitro.
                DirectoryInfo di = new DirectoryInfo(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, @"Export/")));
                string logFile = di?.ToString() + @"ExtranetLog.txt";
                string timeNow = UtilityLoginDetails.GETInstance.TodaysDateTime.ToString("dd-MM-yyy");
                string userName = string.Empty;
                string passwd = string.Empty;
                string host = string.Empty;
                // A peer flag of 1 selects the primary extranet IP, and any other value selects
                // the secondary one.
                int peerConnected = 1;
                if (UtilityLoginDetails.GETInstance.IsPeerConnected == 1)
                    peerConnected = 1;
                else
                    peerConnected = 0;

                if (peerConnected == 1)
                {
                    if (ViewModel.Settings.BoltSettingsVM.PrimaryExtranetIP == "0.0.0.0" || ViewModel.Settings.BoltSettingsVM.PrimaryExtranetIP == string.Empty)
                    {
                        string msg = "Couldn't find the Primary ExtranetDload IP For Uploading File.";
                        log = new StreamWriter(logFile, true, Encoding.UTF8);
                        log.WriteLine(timeNow + " " + msg);
                        log.Close();
                        return;
                    }
                    else
                    {
                        // On the primary route host carries the IP for the SFTP branch and passwd
                        // stays empty.
                        userName = "ftp://" + ViewModel.Settings.BoltSettingsVM.PrimaryExtranetIP + ":21";
                        host = ViewModel.Settings.BoltSettingsVM.PrimaryExtranetIP;
                    }
                }
                else
                {
                    if (ViewModel.Settings.BoltSettingsVM.SecondaryExtranetIP == "0.0.0.0" || ViewModel.Settings.BoltSettingsVM.SecondaryExtranetIP == string.Empty)
                    {
                        string msg = "Couldn't find the Secondary ExtranetDload IP For Uploading File.";
                        log = new StreamWriter(logFile, true, Encoding.UTF8);
                        log.WriteLine(timeNow + " " + msg);
                        log.Close();
                        return;
                    }
                    else
                    {
                        userName = "ftp://" + ViewModel.Settings.BoltSettingsVM.SecondaryExtranetIP + ":21";
                        // On the secondary route the IP goes into passwd and host stays empty. The
                        // SFTP branch passes passwd on as sftpDrHost and host as both sftpHost and
                        // sftpPrHost.
                        passwd = ViewModel.Settings.BoltSettingsVM.SecondaryExtranetIP;
                    }
                }

                int cons = 0;
                // The MASTER key of LAUNCHER-LEASED/INTERNET picks the transport: 1 uses the TCP
                // request below, and any other number uses SFTP. A non-numeric value throws
                // FormatException, which the outer catch logs.
                cons = Convert.ToInt16(MainWindowVM.parser.GetSetting("LAUNCHER-LEASED/INTERNET", "MASTER"));
                if (cons == 1)
                {
                    string strMode = "";
                    string strTCPServerIPAddr = "";
                    // Ports are fixed here; only the addresses come from the ini files.
                    string strTCPServerPort = "22333";
                    string strFTPServerIPAddr = "";
                    string strFTPServerPort = "8001";
                    string strExtranetIPAddr1 = "";
                    string strExtranetIPAddr2 = "";
                    string strExtranetPort1 = "21";

                    // Any CONNECTMODE other than exactly Production reads the INTERNET_S section
                    // instead of INTERNET.
                    strMode = MainWindowVM.parser.GetSetting("SETTINGS-LEASED/INTERNET", "CONNECTMODE");

                    if (strMode == "Production")
                    {
                        // EQTHOST1 is used when the peer flag is 1 and EQTHOST3 otherwise,
                        // matching the primary or secondary choice made earlier.
                        if (UtilityLoginDetails.GETInstance.IsPeerConnected == 1)
                            strTCPServerIPAddr = MainWindowVM.ParserBoltIni.GetSetting("INTERNET", "EQTHOST1");
                        else
                            strTCPServerIPAddr = MainWindowVM.ParserBoltIni.GetSetting("INTERNET", "EQTHOST3");
                        strExtranetIPAddr1 = MainWindowVM.ParserBoltIni.GetSetting("INTERNET", "PrimaryEXTRANET");
                        strExtranetIPAddr2 = MainWindowVM.ParserBoltIni.GetSetting("INTERNET", "SecondaryEXTRANET");
                    }
                    else
                    {
                        if (UtilityLoginDetails.GETInstance.IsPeerConnected == 1)
                            strTCPServerIPAddr = MainWindowVM.ParserBoltIni.GetSetting("INTERNET_S", "EQTHOST1");
                        else
                            strTCPServerIPAddr = MainWindowVM.ParserBoltIni.GetSetting("INTERNET_S", "EQTHOST3");
                        strExtranetIPAddr1 = MainWindowVM.ParserBoltIni.GetSetting("INTERNET_S", "PrimaryEXTRANET");
                        strExtranetIPAddr2 = MainWindowVM.ParserBoltIni.GetSetting("INTERNET_S", "SecondaryEXTRANET");
                    }

                    string memberID = "";
                    string traderID = "";
                    memberID = UtilityLoginDetails.GETInstance.MemberId.ToString();
                    traderID = UtilityLoginDetails.GETInstance.TraderId.ToString();

                    // StartUpload receives one TERequestData that describes the addresses, ports,
                    // member, trader and file size. It reports a message and a port back through
                    // its ref arguments.
                    TcpClientClass cTCPClientClass = new TcpClientClass();

                    byte[] bytes = new byte[15];
                    int _ntempLength, _ntempResult;

                    TERequestData cObjTCLIENT_STATUS_TYPE = new TERequestData();

                    cObjTCLIENT_STATUS_TYPE.MemberId = Convert.ToInt32(memberID);
                    cObjTCLIENT_STATUS_TYPE.TraderId = Convert.ToInt32(traderID);
                    // Each address field is a 15-byte array holding the ASCII bytes of the text
                    // cut to 15 characters, with unused bytes left zero. For example, an
                    // 11-character address fills 11 bytes and leaves 4 zero bytes.
                    _ntempLength = (strTCPServerIPAddr.Length > 15) ? 15 : strTCPServerIPAddr.Length;
                    _ntempResult = System.Text.Encoding.ASCII.GetBytes(strTCPServerIPAddr, 0, _ntempLength, bytes, 0);
                    string data = System.Text.Encoding.UTF8.GetString(bytes, 0, 15);
                    cObjTCLIENT_STATUS_TYPE.TcpServerIpAddr = bytes;
                    cObjTCLIENT_STATUS_TYPE.TcpServerPort = Convert.ToInt32(strTCPServerPort);
                    // A new array is needed for each field because the previous one is now held by
                    // the request object, and refilling it would change that field too.
                    bytes = new byte[15];
                    _ntempLength = (strFTPServerIPAddr.Length > 15) ? 15 : strFTPServerIPAddr.Length;
                    _ntempResult = System.Text.Encoding.ASCII.GetBytes(strFTPServerIPAddr, 0, _ntempLength, bytes, 0);
                    data = System.Text.Encoding.UTF8.GetString(bytes, 0, 15);
                    cObjTCLIENT_STATUS_TYPE.FtpServerIpAddr = bytes;
                    cObjTCLIENT_STATUS_TYPE.FtpServerPort = Convert.ToInt32(strFTPServerPort);
                    bytes = new byte[15];
                    _ntempLength = (strExtranetIPAddr1.Length > 15) ? 15 : strExtranetIPAddr1.Length;
                    _ntempResult = System.Text.Encoding.ASCII.GetBytes(strExtranetIPAddr1, 0, _ntempLength, bytes, 0);
                    data = System.Text.Encoding.UTF8.GetString(bytes, 0, 15);
                    cObjTCLIENT_STATUS_TYPE.ExtranetIpAddr1 = bytes;
                    cObjTCLIENT_STATUS_TYPE.ExtranetPort1 = Convert.ToInt32(strExtranetPort1);
                    bytes = new byte[15];
                    _ntempLength = (strExtranetIPAddr2.Length > 15) ? 15 : strExtranetIPAddr2.Length;
                    _ntempResult = System.Text.Encoding.ASCII.GetBytes(strExtranetIPAddr2, 0, _ntempLength, bytes, 0);
                    data = System.Text.Encoding.UTF8.GetString(bytes, 0, 15);
                    cObjTCLIENT_STATUS_TYPE.ExtranetIpAddr2 = bytes;
                    // The second extranet port also takes strExtranetPort1, so both extranet ports
                    // are 21.
                    cObjTCLIENT_STATUS_TYPE.ExtranetPort2 = Convert.ToInt32(strExtranetPort1);
                    // Both type codes are fixed to 1 for this request, and FileNameType 1 also
                    // selects the .zalvitro file for the size just below.
                    cObjTCLIENT_STATUS_TYPE.DnldUpldType = 1;
                    cObjTCLIENT_STATUS_TYPE.FileNameType = 1;

                    FileInfo fi;

                    // FileNameType is set to 1 just above, so the size is always taken from the
                    // .zalvitro file. A missing file throws here and is logged.
                    if (cObjTCLIENT_STATUS_TYPE.FileNameType == 1)
                        fi = new FileInfo(di?.ToString() + "TraderClient.zalvitro");
                    else
                        fi = new FileInfo(di?.ToString() + "TraderClient.zip");


                    // FileSize is the byte length of the file on disk at this point. In mode 2
                    // that is whatever file is already in Export.
                    cObjTCLIENT_STATUS_TYPE.FileSize = fi.Length;

                    string outputPathCOmpressed = string.Empty, outputFile = string.Empty;

                    outputPathCOmpressed = di?.ToString();
                    outputFile = "TraderClient.zalvitro";

                    string retMsg = string.Empty;
                    int retTcpPort = 0;
                    // The result decides ReplyTextMsg. On failure, the text that StartUpload
                    // returned in retMsg is shown as it is.
                    bool success = cTCPClientClass.StartUpload(cObjTCLIENT_STATUS_TYPE, ref retMsg, ref retTcpPort);

                    if (success)
                    {
                        uploadSucess = true;
                        if (e == 1)
                            ReplyTextMsg = ("File Generated at path : " + outputPathCOmpressed + @"\" + outputFile + " and uploaded successfully on ExtranetDload.");
                        else if (e == 2)
                            ReplyTextMsg = ("File uploaded successfully on ExtranetDload.");
                    }
                    else
                        ReplyTextMsg = (retMsg);

                    // The zip is rebuilt from the current .zalvitro file whether or not the upload
                    // succeeded. Any old zip is deleted first because opening with
                    // ZipArchiveMode.Create throws when the file already exists.
                    string outputFile1 = di?.ToString() + "TraderClient.zip";
                    if (File.Exists(outputFile1))
                        File.Delete(outputFile1);

                    using (ZipArchive archive = ZipFile.Open(outputFile1, ZipArchiveMode.Create))
                    {
                        // The entry name is the bare file name, so the archive holds
                        // TraderClient.zalvitro at its root.
                        archive.CreateEntryFromFile(outputPathCOmpressed + outputFile, outputFile);
                    }

                }
                else
                {

                    // connectCompleted starts true, so the SFTP block runs on this route. It is
                    // set false afterwards only when the connection is not up.
                    bool connectCompleted = true;

                    if (connectCompleted)
                    {
                        // Connect is called only after the member, trader, hosts, port and
                        // credentials are all assigned, and IsConnected is checked afterwards.
                        SftpClientClass sfctpclient = new SftpClientClass();
                        sfctpclient.memberId = UtilityLoginDetails.GETInstance.MemberId;
                        sfctpclient.traderId = UtilityLoginDetails.GETInstance.TraderId;

                        sfctpclient.sftpHost = host;
                        sfctpclient.sftpPrHost = host;
                        sfctpclient.sftpDrHost = passwd;
                        // The port and the credentials come from CommonFunctions (BOLT.ini
                        // SFTPPORT, 2222 when missing, SFTPUSER, SFTPPASSWORD).
                        sfctpclient.sftpPort = Convert.ToInt32(CommonFunctions.SFTPPort);
                        sfctpclient.sftpUserId = CommonFunctions.SFTPUser;
                        sfctpclient.sftpUserAuth = CommonFunctions.SFTPPassword;
                        sfctpclient.Connect();
                        if (sfctpclient.clientSftpConn.IsConnected)
                        {
                            // Files go into a remote folder named after the member ID, for example
                            // member 1234 gives the remote path 1234\.
                            string remoteDir = UtilityLoginDetails.GETInstance.MemberId.ToString() + @"\";
                            string content = "TraderClient.zalvitro";
                            string localDir = di?.ToString();
                            string fileName = "TraderClient.zalvitro";
                            string fileName1 = "TraderClient.zip";
                            // The .zalvitro file is sent first. The zip is then rebuilt from it
                            // and sent second, and the outcome of the zip upload does not change
                            // the message.
                            if (sfctpclient.PutFile(remoteDir, content, localDir, fileName))
                            {
                                uploadSucess = true;
                                if (e == 1)
                                    ReplyTextMsg = ("File Generated at path : " + localDir + fileName + " and uploaded successfully on ExtranetDload.");
                                else if (e == 2)
                                    ReplyTextMsg = ("File uploaded successfully on ExtranetDload.");
                            }
                            // As on the TCP route, any old zip is removed before rebuilding,
                            // because create mode needs a file that does not exist yet.
                            if (File.Exists(localDir + fileName1))
                                File.Delete(localDir + fileName1);

                            using (ZipArchive archive = ZipFile.Open(localDir + fileName1, ZipArchiveMode.Create))
                            {
                                archive.CreateEntryFromFile(localDir + fileName, fileName);
                            }

                            content = "TraderClient.zip";

                            if (sfctpclient.PutFile(remoteDir, content, localDir, fileName1))
                            {

                            }
                            // Disconnect runs only on the connected path, after both PutFile
                            // calls.
                            sfctpclient.clientSftpConn.Disconnect();
                        }
                        else
                            connectCompleted = false;
                    }

                }

                // Keeps a copy under LogFiles\Admin named with date and time, for example
                // TraderClient_050624_14-30-05.zalvitro. The seconds in the name keep copies on
                // the same day apart, and a same-second name is overwritten.
                if (uploadSucess)
                {
                    // The day part comes from the login details clock and the time part from the
                    // digital clock view model. Together they form the name of the archived copy.
                    string timestamp = UtilityLoginDetails.GETInstance.TodaysDateTime.ToString("ddMMyy");
                    string timestamp1 = CustomDigitalWindowVM.GetInstance.CustomTodaysTime.ToString("HH-mm-ss");
                    string loc = @"\LogFiles\Admin\TraderClient_" + timestamp + "_" + timestamp1 + ".zalvitro";
                    string strCmdText = System.IO.Directory.GetCurrentDirectory();
                    // The archive folder is created under the current directory on first use.
                    if (!System.IO.Directory.Exists(strCmdText + @"\LogFiles\Admin"))
                    {
                        Directory.CreateDirectory(strCmdText + @"\LogFiles\Admin");
                    }
                    // The overwrite flag is true, so a copy with the same name is replaced instead
                    // of throwing. A missing Export file throws here, and the catch logs it.
                    File.Copy(strCmdText + @"\Export\TraderClient.zalvitro", strCmdText + loc, true);
                }
            }
            catch (Exception ex)
            {
                // Errors anywhere above, including network and file errors, are only logged. The
                // user sees whatever ReplyTextMsg was last set to.
                ExceptionUtility.LogError(ex);
            }
            finally
            {
                ((Upload_Generate)Application.Current?.Windows.OfType<Upload_Generate>().FirstOrDefault())?.button.IsEnabled = true;
            }
            // Receives the same mode number, 1 or 2, that chose whether generation ran.
            MasterSharedMemory.UpdateVersion(e);
        }

        /// <summary>
        /// Starts as 00.00, but the constructor replaces it with the stored setting or with 1.00.
        /// </summary>
        string _version = "00.00";

        /// <summary>
        /// Assigning expiryDays runs its setter, which already fills expiryString and ExpiryDate.
        /// The next lines rebuild expiryString in the same dd/MM/yyyy form.
        /// </summary>
        public UploadGenerateVM()
        {
            expiryDays = 30;
            gracePeriod = 5;
            DateTime stopDate = UtilityLoginDetails.GETInstance.TodaysDateTime.AddDays(expiryDays);
            expiryString = stopDate.ToString("dd") + "/" + stopDate.ToString("MM") + "/" + stopDate.ToString("yyyy");
            // An empty or missing Client Master Version setting falls back to 1.00, which the
            // first release-style generation turns into 1.01.
            version = MainWindowVM.parser.GetSetting("Client Master", "Version");
            if (version == null || version == string.Empty)
                version = "1.00";

            releaseCheck = true;
        }

        /// <summary>
        /// Writes Export\TraderClient.zalvitro, replacing any existing file. The layout is a fixed
        /// header followed by trader, client and scrip records in that order. ConvertToCSV_Click
        /// reads this exact layout back, so any width or order change must be made in both places.
        /// </summary>
        public bool GenerateBinaryFile()
        {
            // Both version copies are saved before anything changes, so the catch blocks can put
            // them back if writing fails.
            string previousVersion = version;
            var previousSharedVersion = MasterSharedMemory.Version;
            // generate new version no
            if (releaseCheck)
            {
                float outputval;
                if (float.TryParse(version, out outputval))
                    version = (Math.Round(outputval + 0.01, 2)).ToString("N2");
            }
            else if (versionChecked)
            {
                float outputval;
                if (float.TryParse(version, out outputval))
                    version = (((int)outputval) + 1).ToString("N2");
            }

            // The writer and the stream are both closed in the finally block, so no handle stays
            // open after an exception partway through.
            BinaryWriter br = null;
            FileStream fs = null;
            try
            {
                #region "generating binary file"
                if (!Directory.Exists(Directory.GetCurrentDirectory() + @"\Export"))
                {
                    Directory.CreateDirectory(Directory.GetCurrentDirectory() + @"\Export");

                }

                // FileMode.Create truncates any existing file, so the previous content is gone as
                // soon as this line runs, before any record is written.
                fs = File.Open(System.IO.Directory.GetCurrentDirectory() + @"\Export\TraderClient.zalvitro", FileMode.Create, FileAccess.ReadWrite);

                if (fs != null)
                    br = new BinaryWriter(fs);
                else
                {
                    MessageBox.Show("File cannot be created", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }



                #region writing header                


                // The stored expiry date is DateTime.Now plus expiryDays, while the creation date
                // written two lines later uses TodaysDateTime.
                ExpiryDate = DateTime.Now.AddDays(expiryDays);

                // dd/MM/yy with literal slashes is exactly 8 characters, so the padding to 8 adds
                // nothing, and the reader takes these 8 characters as they are.
                string filExpiDate = ExpiryDate.ToString("dd") + @"/" + ExpiryDate.ToString("MM") + @"/" + ExpiryDate.ToString("yy");

                // These three shared values are updated before the body is written. The catch
                // blocks restore Version but not FileExpiryDate or GracePeriod.
                MasterSharedMemory.FileExpiryDate = filExpiDate;
                MasterSharedMemory.GracePeriod = gracePeriod;
                MasterSharedMemory.Version = version;
                // Header order: 8 characters of expiry date, an Int32 grace period, 8 characters
                // of creation date, 20 characters of version, then three Int32 counts for traders,
                // clients and scrips. Widths are character counts, and BinaryReader.ReadChars
                // counts characters the same way.
                br.Write(filExpiDate.PadRight(8, '\0').ToCharArray());
                br.Write(gracePeriod);
                filExpiDate = UtilityLoginDetails.GETInstance.TodaysDateTime.ToString("dd") + @"/" + UtilityLoginDetails.GETInstance.TodaysDateTime.ToString("MM") + @"/" + UtilityLoginDetails.GETInstance.TodaysDateTime.ToString("yy");
                br.Write(filExpiDate.PadRight(8, '\0').ToCharArray());
                // The version text must fit in 20 characters. PadRight only lengthens, so a longer
                // text would be written in full and shift every later field.
                br.Write(version.ToString().PadRight(20, '\0').ToCharArray());
                // The counts tell the reader how many records of each kind follow, so they must
                // equal the number of records the loops below write.
                br.Write((int)MasterSharedMemory.objTraderEntitlementDictBase.Count());
                br.Write((int)MasterSharedMemory.objClientEntitlementDictBase.Count());
                br.Write((int)MasterSharedMemory.objScripEntitlementDictBase.Count());


                #endregion

                #region writing body

                #region Trader

                // Traders are written in ascending TraderIdSort order. Each record holds 30
                // characters of branch, 30 of group, an Int32 trader ID, a 3-character view code,
                // 1 view-level character and an Int32 flag word.
                foreach (var tra in (MasterSharedMemory.objTraderEntitlementDictBase.Values.ToList().OrderBy((x => x.TraderIdSort))))
                {
                    char[] br1 = tra.Branch.PadRight(30, '\0').ToCharArray();
                    br.Write(br1);
                    br1 = tra.TraderGroup.PadRight(30, '\0').ToCharArray();
                    br.Write(br1);
                    br.Write(tra.TraderIdSort);

                    // ClientView and OrderRights are folded into one number from 0 to 8: three
                    // times the view index plus the rights index. Views are Only Admin, Admin +
                    // Trader Profiled and Only Trader Profiled; rights are Warning, Not Allowed
                    // and No Restriction. For example, Admin + Trader Profiled with Not Allowed
                    // gives 4, written as 004.
                    StringBuilder sbb = new StringBuilder();

                    if (tra.ClientView == "Only Admin Clients" && tra.OrderRights == "Warning")
                    {
                        sbb.Append(0);
                    }
                    else if (tra.ClientView == "Only Admin Clients" && tra.OrderRights == "Not Allowed")
                    {
                        sbb.Append(1);
                    }
                    else if (tra.ClientView == "Only Admin Clients" && tra.OrderRights == "No Restriction")
                    {
                        sbb.Append(2);
                    }
                    else if (tra.ClientView == "Admin + Trader Profiled" && tra.OrderRights == "Warning")
                    {
                        sbb.Append(3);
                    }
                    else if (tra.ClientView == "Admin + Trader Profiled" && tra.OrderRights == "Not Allowed")
                    {
                        sbb.Append(4);
                    }
                    else if (tra.ClientView == "Admin + Trader Profiled" && tra.OrderRights == "No Restriction")
                    {
                        sbb.Append(5);
                    }
                    else if (tra.ClientView == "Only Trader Profiled" && tra.OrderRights == "Warning")
                    {
                        sbb.Append(6);
                    }
                    else if (tra.ClientView == "Only Trader Profiled" && tra.OrderRights == "Not Allowed")
                    {
                        sbb.Append(7);
                    }
                    else if (tra.ClientView == "Only Trader Profiled" && tra.OrderRights == "No Restriction")
                    {
                        sbb.Append(8);
                    }
                    // If no pair matched, the builder is empty and PadLeft writes 000, which the
                    // reader decodes as Only Admin Clients with Warning.
                    br.Write((sbb.ToString().PadLeft(3, '0')).ToCharArray());

                    // One character marks the view level: T for mapped clients, A for all clients,
                    // and N when the value is null or empty.
                    if (tra.ClientViewAT == "Only Mapped Clients")
                        br.Write('T');
                    else if (tra.ClientViewAT == "All Clients")
                        br.Write('A');
                    else if (tra.ClientViewAT == null || tra.ClientViewAT == "")
                        br.Write('N');

                    // Each trader flag takes two bits in a 16-character binary string whose index
                    // 15 is the lowest bit. An allowed flag sets the higher bit of its pair, and a
                    // blocked flag sets the lower one.
                    char[] Bit16 = new char[16]; //16 bit

                    if (tra.FourLAllow == true)
                    {
                        // 4L uses bits 0 and 1, so allowed gives value 2 and blocked gives 1. The
                        // reader tests only bit 0 to detect blocked.
                        Bit16[15] = '0';
                        Bit16[14] = '1';
                    }
                    else
                    {
                        Bit16[15] = '1';
                        Bit16[14] = '0';
                    }

                    // *** 6L Allow/Block Flag ***

                    if (tra.SixLAllow == true)
                    {
                        // 6L uses bits 2 and 3, so blocked sets 4, the mask the reader checks.
                        Bit16[13] = '0';
                        Bit16[12] = '1';
                    }
                    else
                    {
                        Bit16[13] = '1';
                        Bit16[12] = '0';
                    }

                    // *** filler Allow/Block Flag ***

                    if (tra.filler == "True")
                    {
                        // filler is a string here and counts as allowed only when it is exactly
                        // True. Any other text, null included, is written as blocked, which sets
                        // bit 4 (value 16).
                        Bit16[11] = '0';
                        Bit16[10] = '1';
                    }
                    else
                    {
                        Bit16[11] = '1';
                        Bit16[10] = '0';
                    }

                    // *** Auction Allow/Block Flag ***

                    if (tra.AuctionAllow == true)
                    {
                        // A blocked auction flag sets bit 6 (value 64).
                        Bit16[9] = '0';
                        Bit16[8] = '1';
                    }
                    else
                    {
                        Bit16[9] = '1';
                        Bit16[8] = '0';
                    }

                    // *** BlockDeal Allow/Block Flag ***

                    if (tra.BlockDealAllow == true)
                    {
                        // A blocked block-deal flag sets bit 8 (value 256).
                        Bit16[7] = '0';
                        Bit16[6] = '1';
                    }
                    else
                    {
                        Bit16[7] = '1';
                        Bit16[6] = '0';
                    }

                    // *** ODD lot Allow/Block Flag ***

                    if (tra.ODDlotAllow == true)
                    {
                        // A blocked odd-lot flag sets bit 10 (value 1024).
                        Bit16[5] = '0';
                        Bit16[4] = '1';
                    }
                    else
                    {
                        Bit16[5] = '1';
                        Bit16[4] = '0';
                    }

                    // *** Inst Trading Allow/Block Flag ***

                    if (tra.InstTradingAllow == true)
                    {
                        // A blocked institutional-trading flag sets bit 12 (value 4096).
                        Bit16[3] = '0';
                        Bit16[2] = '1';
                    }
                    else
                    {
                        Bit16[3] = '1';
                        Bit16[2] = '0';
                    }

                    // *** NotApplicable Block Allow/Block Flag ***

                    if (tra.NotApplicable == true)
                    {
                        // A blocked NotApplicable flag sets bit 14 (value 16384), the highest pair
                        // in the word.
                        Bit16[1] = '0';
                        Bit16[0] = '1';
                    }
                    else
                    {
                        Bit16[1] = '1';
                        Bit16[0] = '0';
                    }
                    //Write to file
                    int rand = Convert.ToInt32(new string(Bit16), 2);
                    // Every position is filled, so the string is always 16 binary digits. With
                    // every flag allowed the word is 1010101010101010, which is 43690; with every
                    // flag blocked it is 21845.
                    br.Write(rand);
                }
                #endregion

                #region Client

                // Clients are written in ClientID order. Each record holds 12 characters of ID, 21
                // of first name, 20 of last name, 8 of type, 1 status character, 15 of mobile, 51
                // of email, 500 of mapped traders, and an Int32 of 1.
                foreach (var client in (MasterSharedMemory.objClientEntitlementDictBase.Values.ToList().OrderBy(x => x.ClientID)))
                {
                    char[] cli = client.ClientID.PadRight(12, '\0').ToCharArray();
                    br.Write(cli);
                    cli = client.FNAme.PadRight(21, '\0').ToCharArray();
                    br.Write(cli);
                    cli = client.LName.PadRight(20, '\0').ToCharArray();
                    br.Write(cli);
                    cli = client.Clienttype.PadRight(8, '\0').ToCharArray();
                    br.Write(cli);
                    // Status becomes a digit from 1 to 5. Any other text writes a zero character,
                    // which the reader shows as Not Assigned.
                    switch (client.Status)
                    {
                        case "Active":
                            br.Write('1');
                            break;
                        case "Debarred":
                            br.Write('2');
                            break;
                        case "Inactive":
                            br.Write('3');
                            break;
                        case "Only HO Allowed":
                            br.Write('4');
                            break;
                        case "Only Sell Allowed":
                            br.Write('5');
                            break;
                        default:
                            br.Write('\0');
                            break;
                    }
                    // Null mobile, email and mapped-trader values are replaced with empty strings
                    // on the shared client model itself, so padding always has a string to work
                    // on.
                    if (client.Mobile == null)
                        client.Mobile = "";


                    cli = client.Mobile?.PadRight(15, '\0').ToCharArray();
                    br.Write(cli);
                    if (client.EmailAdress == null)
                        client.EmailAdress = "";
                    cli = client.EmailAdress?.PadRight(51, '\0').ToCharArray();
                    br.Write(cli);
                    if (client.Mappedtraders == null)
                        client.Mappedtraders = "";
                    cli = client.Mappedtraders?.PadRight(500, '\0').ToCharArray();
                    br.Write(cli);
                    // The trailing Int32 1 ends each client record, and the reader reads and
                    // discards it.
                    br.Write(1);
                }
                #endregion

                #region Scrip

                // Scrips are written in dictionary order, not sorted. Each record holds 10
                // characters of level, 30 of name, an Int32 member-level flag, 8000 characters of
                // blocked scrips, 55 of blocked groups, 200 of allowed scrips and an Int32 flag
                // word.
                foreach (var scrip in (MasterSharedMemory.objScripEntitlementDictBase.Values))
                {
                    char[] scri = scrip.level.PadRight(10, '\0').ToCharArray();
                    br.Write(scri);
                    scri = scrip.name.PadRight(30, '\0').ToCharArray();
                    br.Write(scri);
                    // The member-level flag is stored as an Int32: 1 for true and 0 for false.
                    if (scrip.isMemberLevelApply)
                    {
                        br.Write(Convert.ToInt32(true));
                    }
                    else
                    {
                        br.Write(Convert.ToInt32(false));
                    }


                    // Lists are joined with slashes and no trailing slash, so A, B, C becomes
                    // A/B/C. A null list makes the loop condition false at once, so the field is
                    // all padding.
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < scrip.BlockedScripList?.Count; i++)
                    {
                        if (i == scrip.BlockedScripList.Count - 1)
                            sb.Append(scrip.BlockedScripList[i]);
                        else
                            sb.Append(scrip.BlockedScripList[i] + @"/");
                    }
                    // The joined blocked-scrip text must fit in 8000 characters, because PadRight
                    // does not shorten longer text.
                    br.Write(sb.ToString().PadRight(8000, '\0').ToCharArray());
                    StringBuilder sb1 = new StringBuilder();
                    for (int i = 0; i < scrip.groupBlock?.Count; i++)
                    {
                        if (i == scrip.groupBlock.Count - 1)
                            sb1.Append(scrip.groupBlock[i]);
                        else
                            sb1.Append(scrip.groupBlock[i] + @"/");
                    }
                    // Blocked groups use the same join and must fit in 55 characters.
                    br.Write(sb1.ToString().PadRight(55, '\0').ToCharArray());
                    StringBuilder sb2 = new StringBuilder();
                    for (int i = 0; i < scrip.allowScrips?.Count; i++)
                    {
                        if (i == scrip.allowScrips.Count - 1)
                            sb2.Append(scrip.allowScrips[i]);
                        else
                            sb2.Append(scrip.allowScrips[i] + @"/");
                    }
                    // Allowed scrips use the same join and must fit in a 200-character field.
                    br.Write(sb2.ToString().PadRight(200, '\0').ToCharArray());

                    // Same two-bit layout as the trader word, but here a blocked flag sets the
                    // higher bit of its pair. GSM0 uses bits 0 and 1, so blocked gives value 2 and
                    // open gives 1.
                    char[] Bit32 = new char[32];                      //32 bit

                    // *** GSM0 Block/Unblock Flag ***

                    if (scrip.GSM0Block == true)
                    {
                        Bit32[31] = '0';
                        Bit32[30] = '1';
                    }
                    else
                    {
                        Bit32[31] = '1';
                        Bit32[30] = '0';
                    }

                    // *** GSM1 Block/Unblock Flag ***

                    if (scrip.GSM1Block == true)
                    {
                        // GSM1 blocked sets bit 3 (value 8). Each later pair sits two bits higher,
                        // up to IRP2 at bits 24 and 25, whose blocked value is 0x02000000.
                        Bit32[29] = '0';
                        Bit32[28] = '1';
                    }
                    else
                    {
                        Bit32[29] = '1';
                        Bit32[28] = '0';
                    }

                    // *** GSM2 Block/Unblock Flag ***

                    if (scrip.GSM2Block == true)
                    {
                        Bit32[27] = '0';
                        Bit32[26] = '1';
                    }
                    else
                    {
                        Bit32[27] = '1';
                        Bit32[26] = '0';
                    }

                    // *** GSM3 Block/Unblock Flag ***

                    if (scrip.GSM3Block == true)
                    {
                        Bit32[25] = '0';
                        Bit32[24] = '1';
                    }
                    else
                    {
                        Bit32[25] = '1';
                        Bit32[24] = '0';
                    }

                    // *** GSM4 Block/Unblock Flag ***

                    if (scrip.GSM4Block == true)
                    {
                        Bit32[23] = '0';
                        Bit32[22] = '1';
                    }
                    else
                    {
                        Bit32[23] = '1';
                        Bit32[22] = '0';
                    }

                    // *** GSM5 Block/Unblock Flag ***

                    if (scrip.GSM5Block == true)
                    {
                        Bit32[21] = '0';
                        Bit32[20] = '1';
                    }
                    else
                    {
                        Bit32[21] = '1';
                        Bit32[20] = '0';
                    }

                    // *** GSM6 Block/Unblock Flag ***

                    if (scrip.GSM6Block == true)
                    {
                        Bit32[19] = '0';
                        Bit32[18] = '1';
                    }
                    else
                    {
                        Bit32[19] = '1';
                        Bit32[18] = '0';
                    }

                    // *** SMS1 Block/Unblock Flag ***

                    if (scrip.SMS1Block == true)
                    {
                        Bit32[17] = '0';
                        Bit32[16] = '1';
                    }
                    else
                    {
                        Bit32[17] = '1';
                        Bit32[16] = '0';
                    }

                    // *** ASM_LT1 Block/Unblock Flag ***

                    if (scrip.ASM_LT1Block == true)
                    {
                        // ASM_LT1 blocked sets bit 17, which is the mask 0x00020000 in the reader.
                        Bit32[15] = '0';
                        Bit32[14] = '1';
                    }
                    else
                    {
                        Bit32[15] = '1';
                        Bit32[14] = '0';
                    }

                    // *** ASM_LT2 Block/Unblock Flag ***

                    if (scrip.ASM_LT2Block == true)
                    {
                        Bit32[13] = '0';
                        Bit32[12] = '1';
                    }
                    else
                    {
                        Bit32[13] = '1';
                        Bit32[12] = '0';
                    }

                    // *** IRP0 Block/Unblock Flag ***

                    if (scrip.IRP0Block == true)
                    {
                        Bit32[11] = '0';
                        Bit32[10] = '1';
                    }
                    else
                    {
                        Bit32[11] = '1';
                        Bit32[10] = '0';
                    }

                    // *** IRP1 Block/Unblock Flag ***

                    if (scrip.IRP1Block == true)
                    {
                        Bit32[9] = '0';
                        Bit32[8] = '1';
                    }
                    else
                    {
                        Bit32[9] = '1';
                        Bit32[8] = '0';
                    }

                    // *** IRP2 Block/Unblock Flag ***

                    if (scrip.IRP2Block == true)
                    {
                        Bit32[7] = '0';
                        Bit32[6] = '1';
                    }
                    else
                    {
                        Bit32[7] = '1';
                        Bit32[6] = '0';
                    }

                    // *** ASM_ST1 Block/Unblock Flag ***

                    if (scrip.ASM_ST1Block == true)
                        Bit32[5] = '1';
                    else
                        Bit32[5] = '0';

                    // *** ASM_ST2 Block/Unblock Flag ***

                    if (scrip.ASM_ST2Block == true)
                        Bit32[4] = '1';
                    else
                        Bit32[4] = '0';

                    // *** ASM_LT3 Block/Unblock Flag ***

                    if (scrip.ASM_LT3Block == true)
                        Bit32[3] = '1';
                    else
                        Bit32[3] = '0';

                    // *** ASM_LT4 Block/Unblock Flag ***

                    if (scrip.ASM_LT4Block == true) { Bit32[2] = '1'; }
                    else
                        Bit32[2] = '0';

                    // The last four flags take one bit each, ASM_ST1 at bit 26 up to ASM_LT4 at
                    // bit 29, and are set only when blocked. The top two characters are fixed at
                    // 0, so bits 30 and 31 stay clear and the value is never negative.
                    Bit32[1] = '0';

                    Bit32[0] = '0';

                    // With no flag blocked the word is 0x01555555. Blocking GSM0 alone clears bit
                    // 0 and sets bit 1, giving 0x01555556.
                    int rand = Convert.ToInt32(new string(Bit32), 2);
                    br.Write(rand);
                }
                #endregion
                #endregion

                // Closing here pushes the written bytes to the file before the success message is
                // shown.
                br.Close();

                #endregion

            }
            catch (IOException ex)
            {
                // On an IO error, such as the file being locked, both version copies return to
                // their saved values, and false tells the caller to stop.
                ExceptionUtility.LogError(ex);
                version = previousVersion;
                MasterSharedMemory.Version = previousSharedVersion;
                return false;
            }
            catch (Exception ex)
            {
                // Any other exception, for example a null branch or name on a record, is handled
                // the same way.
                ExceptionUtility.LogError(ex);
                version = previousVersion;
                MasterSharedMemory.Version = previousSharedVersion;
                return false;
            }
            finally
            {
                // Both handles are closed on every path, including after the close at the end of
                // the try block.
                if (fs != null)
                    fs.Close();
                if (br != null)
                    br.Close();
            }

            // Shown only when generation succeeded: after an error above it returns false.
            MessageBox.Show("“TraderClient” file has been generated and being uploaded on “Extranet Dload”. The file will be available for automatic download for your traders. \n" +
                            "Users (who have poor connectivity with extranet dload / VSAT users) may not get automatic download of this file. Please send this file to those users and suggest them to copy in “Master files” folder of “BOLT” folder.", "Info", MessageBoxButton.OK);
            // true lets FileUploadButton_Click go on to the upload.
            return true;
        }

        /// <summary>
        /// Lets the user pick a .zalvitro file and writes a CSV next to it. It reads the same
        /// fixed-width layout that GenerateBinaryFile writes, so every ReadChars width and
        /// ReadInt32 here must match a write there in the same order. One mismatch shifts every
        /// field after it.
        /// </summary>
        void ConvertToCSV_Click()
        {
            ReplyTextMsg = "";
            try
            {

                // Maps each ClientID to its mapped traders while clients are read, so that section
                // can be written after the scrips. A repeated ClientID makes Add throw; the inner
                // catch logs it and the CSV stays partial.
                Dictionary<string, string> tmp = new Dictionary<string, string>();
                OpenFileDialog openDialog = new OpenFileDialog();
                // The dialog starts in the User folder under the current directory.
                // GetDirectoryName drops the trailing separator from the full path.
                openDialog.InitialDirectory = Path.Combine(@Path.GetDirectoryName(System.IO.Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, @"User/"))));
                openDialog.DefaultExt = ".zalvitro";
                openDialog.Filter = "Client Master(.ZALVITRO)|*.ZALVITRO";
                openDialog.ReadOnlyChecked = true;
                openDialog.Title = "LOAD FILE!";
                var result = openDialog.ShowDialog();

                BinaryReader reader = null;
                FileStream Fs = null;
                StreamWriter txtFile = null;
                // Cancelling the dialog does nothing else and leaves ReplyTextMsg empty.
                if (result == true)
                {
                    try
                    {
                        string fileName = openDialog.FileName;
                        // Only the last four characters are replaced, not the whole extension. For
                        // example, "TraderClient.zalvitro" becomes "TraderClient.torl.csv".
                        fileName = fileName.Remove(fileName.Length - 4, 4);
                        fileName += ".csv";

                        // The source is opened for reading before the old CSV is deleted, so a
                        // missing source fails before anything is removed.
                        Fs = new FileStream(openDialog.FileName, FileMode.Open, FileAccess.Read);
                        reader = new BinaryReader(Fs);
                        if (File.Exists(fileName))
                            File.Delete(fileName);
                        txtFile = File.CreateText(fileName);

                        // An empty source skips all decoding but still leaves an empty CSV and the
                        // success message.
                        if (Fs != null && Fs.Position < Fs.Length)
                        {


                            #region Header
                            //Header
                            string fileExpiryDate = new string(reader.ReadChars(8));
                            // The grace period is read only to keep the position in step; it is
                            // not written to the CSV.
                            int graperiod = reader.ReadInt32();

                            string currentdate = new string(reader.ReadChars(8));
                            // Padding zeros are removed from the version, while the two dates are
                            // kept exactly as read.
                            string version = new string(reader.ReadChars(20)).Replace("\0", "");

                            txtFile.Write(@"Expiry Date: " + fileExpiryDate.ToString() + @" , Creation Date: " + currentdate.ToString() + @" , Version: " +
                                          version.ToString());
                            #endregion

                            txtFile.WriteLine();

                            #region trader
                            //Trader
                            txtFile.WriteLine(@"Branch,Trader Group,Trader ID,Client View on trader terminal,Order placement outside client master , View clients on level – Trader(T) /All (A),4L ,6L  Block,Filler,Auction Block ,BlockDeal Block,Odd lot Block,Institutional Trading Block ,Not Applicable");
                            // The three counts come at the end of the header, so all three are
                            // read before the trader rows even though the client and scrip counts
                            // are used later.
                            int tradercount = reader.ReadInt32();
                            int clientCount = reader.ReadInt32();
                            int scripCount = reader.ReadInt32();

                            for (int tr = 0; tr < tradercount; tr++)
                            {
                                TraderEntitlementModel trader = new TraderEntitlementModel();
                                // Text fields drop their padding zeros and are upper-cased before
                                // printing.
                                trader.Branch = new string(reader.ReadChars(30)).Replace("\0", "").ToUpper();
                                trader.TraderGroup = new string(reader.ReadChars(30)).Replace("\0", "").ToUpper();
                                trader.TraderIdSort = reader.ReadInt32();
                                trader.TraderId = trader.TraderIdSort.ToString();

                                // The 3-character code is turned back into the two settings with
                                // the same table the writer uses. Text that does not parse, or a
                                // number outside 0 to 8, leaves both null, and they print as empty
                                // fields.
                                char[] cha = reader.ReadChars(3);
                                int num;
                                if (Int32.TryParse(new string(cha), out num))
                                {
                                    switch (num)
                                    {
                                        case 0:
                                            trader.ClientView = "Only Admin Clients";
                                            trader.OrderRights = "Warning";
                                            break;
                                        case 1:
                                            trader.ClientView = "Only Admin Clients";
                                            trader.OrderRights = "Not Allowed";
                                            break;
                                        case 2:
                                            trader.ClientView = "Only Admin Clients";
                                            trader.OrderRights = "No Restriction";
                                            break;
                                        case 3:
                                            trader.ClientView = "Admin + Trader Profiled";
                                            trader.OrderRights = "Warning";
                                            break;
                                        case 4:
                                            trader.ClientView = "Admin + Trader Profiled";
                                            trader.OrderRights = "Not Allowed";
                                            break;
                                        case 5:
                                            trader.ClientView = "Admin + Trader Profiled";
                                            trader.OrderRights = "No Restriction";
                                            break;
                                        case 6:
                                            trader.ClientView = "Only Trader Profiled";
                                            trader.OrderRights = "Warning";
                                            break;
                                        case 7:
                                            trader.ClientView = "Only Trader Profiled";
                                            trader.OrderRights = "Not Allowed";
                                            break;
                                        case 8:
                                            trader.ClientView = "Only Trader Profiled";
                                            trader.OrderRights = "No Restriction";
                                            break;

                                    }
                                }

                                // The view-level character is matched in either case. N or any
                                // other character becomes an empty string, while the raw character
                                // is what goes into the CSV.
                                char cv = reader.ReadChar();
                                if (cv == 'A' || cv == 'a')
                                {
                                    trader.ClientViewAT = "All Clients";
                                }
                                else if (cv == 'T' || cv == 't')
                                {
                                    trader.ClientViewAT = "Only Mapped Clients";
                                }
                                else
                                    trader.ClientViewAT = "";
                                //Fourl
                                int AB = reader.ReadInt32();
                                // A set lower bit in a pair means blocked, so the tests use 1, 4,
                                // 16, 64, 256, 1024, 4096 and 16384. For example, 43690 has none
                                // of these set, so every flag comes out allowed.
                                trader.FourLAllow = (((AB & 1) == 1) ? false : true);
                                //Sixl
                                trader.SixLAllow = (((AB & 4) == 4) ? false : true);
                                //filler
                                trader.filler = (((AB & 16) == 16) ? false : true).ToString();
                                //Auction
                                trader.AuctionAllow = (((AB & 64) == 64) ? false : true);
                                //BLockDeal
                                trader.BlockDealAllow = (((AB & 256) == 256) ? false : true);
                                //ODD
                                trader.ODDlotAllow = (((AB & 1024) == 1024) ? false : true);
                                //Inst
                                trader.InstTradingAllow = (((AB & 4096) == 4096) ? false : true);
                                //NA
                                trader.NotApplicable = (((AB & 16384) == 16384) ? false : true);

                                // Flags print as 1 for allowed and 0 for blocked, except filler,
                                // which prints True or False.
                                txtFile.WriteLine(
                                    trader.Branch + @"," + trader.TraderGroup + "," + trader.TraderId + "," + trader.ClientView
                                    + "," + trader.OrderRights + "," + cv.ToString() + "," + (trader.FourLAllow ? @"1" : @"0") + "," + (trader.SixLAllow ? @"1" : @"0") + "," +
                                    trader.filler + "," + (trader.AuctionAllow ? @"1" : @"0") + "," + (trader.BlockDealAllow ? @"1" : @"0") + ","
                                    + (trader.ODDlotAllow ? @"1" : @"0") + "," + (trader.InstTradingAllow ? @"1" : @"0") + "," + (trader.NotApplicable ? @"1" : @"0"));
                            }
                            #endregion

                            txtFile.WriteLine();

                            #region client
                            {
                                //Client
                                txtFile.WriteLine(@"Client Code ,First Name ,Last Name,Client type ,Trading Status (Active-1/ Blocked-2/ Inactive-3/Only HO Allowed- 4/Only sell allowed - 5), Filler,Mobile No,Email ID");
                                for (int tr = 0; tr < clientCount; tr++)
                                {
                                    ClientEntitlementModel client = new ClientEntitlementModel();
                                    // Only the ID, the names and the type are upper-cased; mobile,
                                    // email and mapped traders keep their case.
                                    client.ClientID = new string(reader.ReadChars(12)).Replace("\0", "").ToUpper();
                                    client.FNAme = new string(reader.ReadChars(21)).Replace("\0", "").ToUpper();
                                    client.LName = new string(reader.ReadChars(20)).Replace("\0", "").ToUpper();

                                    client.Clienttype = new string(reader.ReadChars(8)).Replace("\0", "").ToUpper();
                                    //txt1 assigned to so that we dont have to call ReadChar() twice for assigning to if/else and switch
                                    char txt1 = reader.ReadChar();
                                    switch (txt1)
                                    {
                                        case '1':
                                            client.Status = "Active";
                                            break;
                                        case '2':
                                            client.Status = "Debarred";
                                            break;
                                        case '3':
                                            client.Status = "Inactive";
                                            break;
                                        case '4':
                                            client.Status = "Only HO Allowed";
                                            break;
                                        case '5':
                                            client.Status = "Only Sell Allowed";
                                            break;
                                        default:
                                            client.Status = "Not Assigned";
                                            break;
                                    }

                                    client.Mobile = new string(reader.ReadChars(15)).Replace("\0", "");
                                    client.EmailAdress = new string(reader.ReadChars(51)).Replace("\0", "");
                                    client.Mappedtraders = new string(reader.ReadChars(500)).Replace("\0", "");
                                    // Discards the trailing Int32 the writer puts after each
                                    // client record.
                                    reader.ReadInt32();

                                    tmp.Add(client.ClientID, client.Mappedtraders);

                                    txtFile.WriteLine(client.ClientID + @"," + client.FNAme + @"," + client.LName + @"," + client.Clienttype + @"," + client.Status + @",0," + client.Mobile + @"," +
                                                      client.EmailAdress);
                                }
                            }
                            #endregion


                            #region scrip

                            txtFile.WriteLine();
                            //Scrip
                            txtFile.WriteLine(@"Level(Member/Trader),Level ID(Trader ID/Member ID),Member Level Apply ,Block Scrips ,Block Groups ,Allowed scrips within block groups");
                            for (int Var = 0; Var < scripCount; Var++)
                            {
                                ScripEntitlementModel Scrip = new ScripEntitlementModel();
                                Scrip.level = new string(reader.ReadChars(10)).Replace("\0", "");
                                Scrip.name = new string(reader.ReadChars(30)).Replace("\0", "");

                                // Any nonzero Int32 reads as true.
                                int trueOrfalse = reader.ReadInt32();
                                Scrip.isMemberLevelApply = System.Convert.ToBoolean(trueOrfalse);

                                // The three list fields are read as joined text and printed
                                // unchanged, with their slash separators.
                                string bl = new string(reader.ReadChars(8000)).Replace("\0", "");

                                string st = new string(reader.ReadChars(55)).Replace("\0", "");
                                string st1 = new string(reader.ReadChars(200)).Replace("\0", "");

                                // The flag word must be read to reach the next record. Each mask
                                // is the higher bit of a two-bit pair, the bit the writer sets for
                                // blocked, for example 0x2 for GSM0.
                                int sm = reader.ReadInt32();
                                Scrip.GSM0Block = ((sm & 0x00000002) == 0x00000002);
                                Scrip.GSM1Block = ((sm & 0x00000008) == 0x00000008);
                                Scrip.GSM2Block = ((sm & 0x00000020) == 0x00000020);
                                Scrip.GSM3Block = ((sm & 0x00000080) == 0x00000080);
                                Scrip.GSM4Block = ((sm & 0x00000200) == 0x00000200);
                                Scrip.GSM5Block = ((sm & 0x00000800) == 0x00000800);
                                Scrip.GSM6Block = ((sm & 0x00002000) == 0x00002000);
                                Scrip.SMS1Block = ((sm & 0x00008000) == 0x00008000);
                                Scrip.ASM_LT1Block = ((sm & 0x00020000) == 0x00020000);
                                Scrip.ASM_LT2Block = ((sm & 0x00080000) == 0x00080000);
                                Scrip.IRP0Block = ((sm & 0x00200000) == 0x00200000);
                                Scrip.IRP1Block = ((sm & 0x00800000) == 0x00800000);
                                Scrip.IRP2Block = ((sm & 0x02000000) == 0x02000000);

                                // The member-level flag prints as True or False.
                                txtFile.WriteLine(Scrip.level + "," + Scrip.name + "," + Scrip.isMemberLevelApply.ToString() + "," + bl + "," + st + "," + st1);
                            }

                        #endregion
                            #region

                            txtFile.WriteLine();
                            txtFile.WriteLine("Client Code ,Mapped Traders");
                            // Writes one line per client with the mapped-trader text read from its
                            // 500-character field.
                            foreach (var item in tmp)
                            {
                                txtFile.WriteLine(item.Key+","+item.Value);
                            }
                            #endregion
                        }

                        // Set only when every read and write above completed. After a caught error
                        // the message stays empty.
                        ReplyTextMsg = "File Converted to CSV at path : " + fileName;
                    }
                    catch (IOException)
                    {
                        // Covers a locked source or CSV file and also reading past the end.
                        // EndOfStreamException derives from IOException, so a truncated file shows
                        // this same message.
                        MessageBox.Show("The file may be open in another application, please close the file and try again.", "Warning", MessageBoxButton.OK,
                            MessageBoxImage.Information);
                    }
                    catch (Exception ex)
                    {
                        ExceptionUtility.LogError(ex);
                    }
                    finally
                    {
                        // Closing the reader also closes Fs. The CSV is flushed before it is
                        // closed, so everything written so far reaches the disk, even after an
                        // error.
                        if (reader != null)
                            reader.Close();
                        if (txtFile != null)
                        {
                            txtFile.Flush();
                            txtFile.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs failures around the dialog itself, outside the inner try block.
                ExceptionUtility.LogError(ex);
            }
        }


    }
}
