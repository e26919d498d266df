/*
 * Drives a window that turns log files into comma or pipe separated output. A single shared
 * instance comes from GETInstance, and its commands open a file dialog for INST or BoltPro logs.
 * Each loader stores the full path in fileName and the lowercased base name in BrowseTextbox, and
 * sets InstBtnFlag to record which loader ran. For INST files, the Convert command compares parts
 * of BrowseTextbox with the logged-in ids before passing fileName and "," or "|" to Readlogfiles;
 * BoltPro files go straight through. The chosen format lives in IsCSVFileFormat, and every
 * assignment writes it to the settings file.
 */
using CommonFrontEnd.Model;
using System;
using System.Linq;
using CommonFrontEnd.Common;
using System.IO;
using System.Windows;
using CommonFrontEnd.Global;
using System.Windows.Forms;
using Renci.SshNet.Messages;
using Renci.SshNet;
using CommonFrontEnd.View.Institution;
using CommonFrontEnd.SocketConnection;
using System.Collections.Concurrent;
using static CommonFrontEnd.Common.Enumerations;
using static CommonFrontEnd.ViewModel.MainWindowVM;
using MessageBox = System.Windows.MessageBox;

namespace CommonFrontEnd.ViewModel.Institution
{
    class ViewTransactionVM : BaseViewModel
    {
        /// <summary>
        /// Created on the first read of GETInstance. The constructor is also public, so other
        /// instances can exist, each with its own fileName and flags but all sharing the static
        /// previousPath.
        /// </summary>
        private static ViewTransactionVM mobjInstance = null;
        public static ViewTransactionVM GETInstance
        {
            get
            {
                if (mobjInstance == null)
                    mobjInstance = new ViewTransactionVM();

                return mobjInstance;
            }
        }
        /// <summary>
        /// Holds the lowercased file name without folder or extension, set by the load commands.
        /// Convert reads it both to test for a selection and for the id check.
        /// </summary>
        public string BrowseTextbox
        {
            get { return _BrowseTextbox; }
            set { _BrowseTextbox = value; NotifyPropertyChanged("BrowseTextbox"); }
        }
        public bool IsCSVFileFormat
        {
            get { return _isCSVFileFormat; }
            // Every assignment, even of the value already held, calls SaveFileCheck and rewrites
            // the settings file.
            set { _isCSVFileFormat = value; NotifyPropertyChanged("IsCSVFileFormat"); SaveFileCheck(); }
        }
        /// <summary>
        /// Full path of the last accepted file. Convert passes this, not BrowseTextbox, to
        /// Readlogfiles.
        /// </summary>
        public string fileName = string.Empty;
        /// <summary>
        /// This is static, so every instance shares it. Both loaders set it to the folder of any
        /// file picked, including a file that is then rejected.
        /// </summary>
        public static string previousPath = string.Empty;
        #region Commands
        private string _BrowseTextbox;
        private bool _isCSVFileFormat = true;
        private RelayCommand _BtnLoadFile;
        private RelayCommand _LoadBoltProFile;
        private RelayCommand _BtnConvertFile;
        private RelayCommand _myLocationChanged;
        private RelayCommand _closeWindowOnEscCommand;

        public RelayCommand BtnLoadFile
        {
            get
            {
                // Each command is built on its first read, and the same instance is returned after
                // that.
                return _BtnLoadFile
              ?? (_BtnLoadFile
                    = new RelayCommand(e1 => OnClickOfLoadButton()));
            }
        }
        public RelayCommand LoadBoltProFile
        {
            get
            {
                return _LoadBoltProFile
              ?? (_LoadBoltProFile
                    = new RelayCommand(e1 => OnClickOfLoadBoltProFile()));
            }
        }
        public RelayCommand BtnConvertFile
        {
            get
            {
                return _BtnConvertFile
              ?? (_BtnConvertFile
                    = new RelayCommand(e1 => OnClickOfConvertButton()));
            }
        }
        public RelayCommand myLocationChanged
        {
            get
            {
                return _myLocationChanged
              ?? (_myLocationChanged
                    = new RelayCommand(e => CommonFunctions.SetWindowsLocation(e)));
            }
        }
        public RelayCommand CloseWindowOnEscCommand
        {
            get
            {
                return _closeWindowOnEscCommand
              ?? (_closeWindowOnEscCommand
                    = new RelayCommand(e => CloseWindowOnEsc()));
            }
        }
        #endregion
        public ViewTransactionVM()
        {
            // A missing setting counts as "True" for CSV and "false" for pipe. A stored value that
            // is not true or false, in any letter case, makes Convert.ToBoolean throw
            // FormatException.
            bool csvCheck = Convert.ToBoolean(MainWindowVM.parser.GetSetting("Login Settings", "INSTCSVCHECK") == null ? "True" : MainWindowVM.parser.GetSetting("Login Settings", "INSTCSVCHECK"));
            bool Pipecheck = Convert.ToBoolean(MainWindowVM.parser.GetSetting("Login Settings", "INSTPIPECHECK") == null ? "false" : MainWindowVM.parser.GetSetting("Login Settings", "INSTPIPECHECK"));
            // CSV wins when both settings are true; for example, INSTCSVCHECK false and
            // INSTPIPECHECK true gives pipe format. When both read false, no branch runs, the
            // field keeps its initial true and nothing is saved. When csvCheck is true, the
            // assignment goes through the setter and saves the settings during construction.
            if (csvCheck)
            {
                IsCSVFileFormat = true;
            }
            else if(Pipecheck)
                {
                IsCSVFileFormat = false;
            }
        }
        /// <summary>
        /// Write the user last visited file format
        /// </summary>
        public void SaveFileCheck()
        {
            try
            {
                // The two keys are written as opposite values with a save after each one, so after
                // both saves they always disagree.
                if (IsCSVFileFormat == true)
                {
                    MainWindowVM.parser.AddSetting("Login Settings", "INSTCSVCHECK", "true");
                    MainWindowVM.parser.SaveSettings(TwsINIPath.ToString());

                    MainWindowVM.parser.AddSetting("Login Settings", "INSTPIPECHECK", "false");
                    MainWindowVM.parser.SaveSettings(TwsINIPath.ToString());
                }
                else
                {
                    MainWindowVM.parser.AddSetting("Login Settings", "INSTCSVCHECK", "false");
                    MainWindowVM.parser.SaveSettings(TwsINIPath.ToString());

                    MainWindowVM.parser.AddSetting("Login Settings", "INSTPIPECHECK", "true");
                    MainWindowVM.parser.SaveSettings(TwsINIPath.ToString());
                }
            }
            catch (Exception ex)
            {
                // Failures from the parser or the save are logged and swallowed, so the in-memory
                // format stands even when it was not written.
                ExceptionUtility.LogError(ex, -1);
            }
        }
        /// <summary>
        /// Open a log file for BoltPro
        /// </summary>
        private void OnClickOfLoadBoltProFile()
        {
            // The folder is resolved against the current working directory, so it moves if that
            // directory changes; the dialog only starts there.
            DirectoryInfo path = new DirectoryInfo(System.IO.Path.GetFullPath(System.IO.Path.Combine(Environment.CurrentDirectory, @"LogFiles/BoltProLogging/")));
            // No filter and no extension check here, so any file can be picked. Picking a file
            // resets InstBtnFlag, so Convert treats it as a BoltPro file.
            OpenFileDialog openFileDialog3 = new OpenFileDialog();
            openFileDialog3.InitialDirectory = path.ToString();
            openFileDialog3.Title = "Browse BoltPro log Files";
            openFileDialog3.FilterIndex = 1;
            openFileDialog3.CheckFileExists = true;
            if (openFileDialog3.ShowDialog() == DialogResult.OK)
            {
                previousPath = Path.GetDirectoryName(openFileDialog3.FileName);
                fileName = openFileDialog3.FileName;
                InstBtnFlag = false;
                string filenameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
                // For a BoltPro file, Convert only checks that this name is not empty.
                BrowseTextbox = filenameWithoutExtension.ToLower();
            }
        }
        /// <summary>
        /// Open log file for Institution.
        /// </summary>
        private void OnClickOfLoadButton()
        {
            // This is set before the dialog opens, so it stays true even when the dialog is
            // cancelled or the file is rejected. The next Convert then follows the INST path with
            // whatever fileName and BrowseTextbox already hold.
            InstBtnFlag = true;
            DirectoryInfo path = new DirectoryInfo(System.IO.Path.GetFullPath(System.IO.Path.Combine(Environment.CurrentDirectory, @"LogFiles/INSTLogging/")));
            OpenFileDialog openFileDialog3 = new OpenFileDialog();
            openFileDialog3.InitialDirectory = path.ToString();
            openFileDialog3.Title = "Browse INST log Files";
            // DefaultExt adds .log only to names typed without an extension. FilterIndex 1 starts
            // the dialog on the filter's first entry, which shows only .log files.
            openFileDialog3.DefaultExt = "log";
            openFileDialog3.FilterIndex = 1;
            openFileDialog3.CheckFileExists = true;
            openFileDialog3.Filter = "LoG files (*.log)|*.log|All files (*.*)|*.*";
            if (openFileDialog3.ShowDialog() == DialogResult.OK)
            {
                previousPath = Path.GetDirectoryName(openFileDialog3.FileName);
                string extension = System.IO.Path.GetExtension(openFileDialog3.FileName);
                // The filter also offers "All files", so the extension is checked again here,
                // without regard to case. When this rejects the file, previousPath already holds
                // the new folder while fileName and BrowseTextbox keep their earlier values.
                if (!extension.ToUpper().Equals(".LOG"))
                {
                    MessageBox.Show("Upload log File format", "Invalid File", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                fileName = openFileDialog3.FileName;
                //Get file name without extention
                string filenameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
                // Lowercasing changes only letters, not the digit parts that Convert compares.
                BrowseTextbox = filenameWithoutExtension.ToLower();
            }
        }

        /// <summary>
        /// Convert the log file into CSV or pipe separated format.
        /// </summary>
        private void OnClickOfConvertButton()
        {
            // This is true only after the INST loader has run and no later BoltPro load or INST
            // conversion has reset it. INST files go through the id check below; everything else
            // goes through the BoltPro branch at the end.
            if (InstBtnFlag == true)
            {
                if (!string.IsNullOrEmpty(BrowseTextbox))
                {
                    //Allow only own log files to read
                    if (IsCSVFileFormat)
                    {
                        // The name is split on '_'. Part 1 must equal the institution or member id
                        // padded to five digits, and part 2 the dealer or trader id padded to
                        // three. Example: ids 42 and 7 match a name like "x_00042_007". A name
                        // with fewer parts than the ones compared is not converted.
                        string[] substrings = BrowseTextbox.Split('_');
                        // Institution terminals compare against InstId and DealerId; other logins
                        // compare against MemberId and TraderId. The admin roles, InstAdmin and
                        // Admin, check only part 1, while other roles check parts 1 and 2.
                        if(UtilityLoginDetails.GETInstance.IsInstTerminal)
                        {
                            if(UtilityLoginDetails.GETInstance.Role == Enumerations.Role.InstAdmin.ToString())
                            {
                                // This if has no else. When the name has no part 1, control falls
                                // through to clear BrowseTextbox and reset InstBtnFlag, without
                                // converting or showing a message.
                                if (substrings != null && substrings.Length > 1)
                                {
                                    // D5 pads to at least five digits and never truncates: 42
                                    // gives "00042", while 123456 stays "123456" and can only
                                    // match a six-digit part. The comparison is exact and ordinal.
                                    bool INSTIDMatch = substrings[1] == (UtilityLoginDetails.GETInstance.InstId.ToString("D5"));
                                    if ( INSTIDMatch)
                                    {
                                        Readlogfiles(fileName, ",");
                                    }
                                    else
                                    {
                                        MessageBox.Show("User can convert own file [" + UtilityLoginDetails.GETInstance.InstId + "]. Please select the proper file.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                        // This returns before the clearing below, so BrowseTextbox
                                        // still shows the rejected name.
                                        InstBtnFlag = false;
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                // Parts 1 and 2 are both needed. A shorter name returns at once
                                // with no message, leaving BrowseTextbox and InstBtnFlag as they
                                // were.
                                if (substrings != null && substrings.Length > 2)
                                {
                                    bool INSTIDMatch = substrings[1] == (UtilityLoginDetails.GETInstance.InstId.ToString("D5"));
                                    // D3 pads to at least three digits, so dealer 7 gives "007".
                                    bool DealerIDMatch = substrings[2] == (UtilityLoginDetails.GETInstance.DealerId.ToString("D3"));
                                    if (INSTIDMatch && DealerIDMatch)
                                    {
                                        Readlogfiles(fileName, ",");
                                    }
                                    else
                                    {
                                        MessageBox.Show("User can convert own file [" + UtilityLoginDetails.GETInstance.InstId + "/" + UtilityLoginDetails.GETInstance.DealerId + "]. Please select the proper file.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                        InstBtnFlag = false;
                                        return;
                                    }
                                }
                                else
                                {
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // These are the same checks as the institution branch, but using the
                            // member and trader ids.
                            if (UtilityLoginDetails.GETInstance.Role == Enumerations.Role.Admin.ToString())
                            {
                                if (substrings != null && substrings.Length > 1)
                                {
                                    bool INSTIDMatch = substrings[1] == (UtilityLoginDetails.GETInstance.MemberId.ToString("D5"));
                                    if ( INSTIDMatch)
                                    {
                                        Readlogfiles(fileName, ",");
                                    }
                                    else
                                    {
                                        MessageBox.Show("User can convert own file [" + UtilityLoginDetails.GETInstance.MemberId + "]. Please select the proper file.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                        InstBtnFlag = false;
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                if (substrings != null && substrings.Length > 2)
                                {
                                    bool INSTIDMatch = substrings[1] == (UtilityLoginDetails.GETInstance.MemberId.ToString("D5"));
                                    bool DealerIDMatch = substrings[2] == (UtilityLoginDetails.GETInstance.TraderId.ToString("D3"));
                                    if (INSTIDMatch && DealerIDMatch)
                                    {
                                        Readlogfiles(fileName, ",");
                                    }
                                    else
                                    {
                                        MessageBox.Show("User can convert own file [" + UtilityLoginDetails.GETInstance.MemberId + "/" + UtilityLoginDetails.GETInstance.TraderId + "]. Please select the proper file.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                        InstBtnFlag = false;
                                        return;
                                    }
                                }
                                else
                                {
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        // The pipe branch repeats the CSV checks with the same ids and part
                        // counts; the delimiter passed to Readlogfiles is "|" instead of ",".
                        string[] substrings = BrowseTextbox.Split('_');
                        if (UtilityLoginDetails.GETInstance.IsInstTerminal)
                        {
                            if (UtilityLoginDetails.GETInstance.Role == Enumerations.Role.InstAdmin.ToString())
                            {
                                if (substrings != null && substrings.Length > 1)
                                {
                                    bool INSTIDMatch = substrings[1] == (UtilityLoginDetails.GETInstance.InstId.ToString("D5"));
                                    if (INSTIDMatch)
                                    {
                                        Readlogfiles(fileName, "|");
                                    }
                                    else
                                    {
                                        MessageBox.Show("User can convert own file [" + UtilityLoginDetails.GETInstance.InstId + "]. Please select the proper file.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                        InstBtnFlag = false;
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                if (substrings != null && substrings.Length > 2)
                                {
                                    bool INSTIDMatch = substrings[1] == (UtilityLoginDetails.GETInstance.InstId.ToString("D5"));
                                    bool DealerIDMatch = substrings[2] == (UtilityLoginDetails.GETInstance.DealerId.ToString("D3"));
                                    if (INSTIDMatch && DealerIDMatch)
                                    {
                                        Readlogfiles(fileName, "|");
                                    }
                                    else
                                    {
                                        MessageBox.Show("User can convert own file [" + UtilityLoginDetails.GETInstance.InstId + "/" + UtilityLoginDetails.GETInstance.DealerId + "]. Please select the proper file.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                        InstBtnFlag = false;
                                        return;
                                    }
                                }
                                else
                                {
                                    return;
                                }
                            }
                        }
                        else
                        {
                            if (UtilityLoginDetails.GETInstance.Role == Enumerations.Role.Admin.ToString())
                            {
                                if (substrings != null && substrings.Length > 1)
                                {
                                    bool INSTIDMatch = substrings[1] == (UtilityLoginDetails.GETInstance.MemberId.ToString("D5"));
                                    if (INSTIDMatch)
                                    {
                                        Readlogfiles(fileName, "|");
                                    }
                                    else
                                    {
                                        MessageBox.Show("User can convert own file [" + UtilityLoginDetails.GETInstance.MemberId + "]. Please select the proper file.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                if (substrings != null && substrings.Length > 2)
                                {
                                    bool INSTIDMatch = substrings[1] == (UtilityLoginDetails.GETInstance.MemberId.ToString("D5"));
                                    bool DealerIDMatch = substrings[2] == (UtilityLoginDetails.GETInstance.TraderId.ToString("D3"));
                                    if (INSTIDMatch && DealerIDMatch)
                                    {
                                        Readlogfiles(fileName, "|");
                                    }
                                    else
                                    {
                                        MessageBox.Show("User can convert own file [" + UtilityLoginDetails.GETInstance.MemberId + "/" + UtilityLoginDetails.GETInstance.TraderId + "]. Please select the proper file.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                        InstBtnFlag = false;
                                        return;
                                    }
                                }
                                else
                                {
                                    return;
                                }
                            }
                        }
                    }
                    // Reached after a successful conversion, or when an admin name had no part 1.
                    // Clearing the name means Convert does nothing further until a file is loaded
                    // again.
                    BrowseTextbox = string.Empty;
                }
                else
                {
                    // This message appears when no file is loaded. The flag is then reset below,
                    // so the next Convert goes to the BoltPro branch, which does nothing with an
                    // empty name.
                    MessageBox.Show("Please select a file");
                }
                // Every path that reaches this line leaves InstBtnFlag false; the early returns
                // above skip it.
                InstBtnFlag = false;
            }
            else
            {
                //READ LOG FILES FOR BOLTPRO
                if (!string.IsNullOrEmpty(BrowseTextbox))
                {
                    // No name check applies here, and BrowseTextbox is not cleared afterwards, so
                    // pressing Convert again converts the same fileName again.
                    if (IsCSVFileFormat)
                    {
                        Readlogfiles(fileName, ",");
                    }
                    else
                    {
                        Readlogfiles(fileName, "|");
                    }
                }
            }
        }

        /// <summary>
        /// Close the window when Esc is pressed.
        /// </summary>
        private void CloseWindowOnEsc()
        {
            // Takes the first open ViewTransaction, if there is one.
            ViewTransaction oViewTransaction = System.Windows.Application.Current.Windows.OfType<ViewTransaction>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(oViewTransaction);
            // Hide does not raise Closing, so this method repeats the work of the window's Closing
            // handler: it saves the location, re-enables and focuses the owner, and removes the
            // window from the dictionary.
            if (oViewTransaction.Owner != null)
            {
                oViewTransaction.Owner.IsEnabled = true;
                oViewTransaction.Owner.Focus();
                oViewTransaction.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(oViewTransaction?.Name);
            // The window is hidden rather than closed, so the object stays alive and can be shown
            // again.
            oViewTransaction?.Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        /// <summary>
        /// True after the INST loader, false after the BoltPro loader and after an INST conversion
        /// ends; it decides which branch Convert takes.
        /// </summary>
        public bool InstBtnFlag = false;
        public bool BoltProBtnFlag = false;
    }

}
