/*
 * A setup custom action that runs when the installation is committed and prepares the new BoltPro
 * folder under TARGETDIR. It finds the owner window, resolves the install path, and can ask the
 * user to pick an earlier Bolt/BoltPro folder, then copies the listed settings files from it. It
 * then writes the version and executable name into Profile\Tws.ini, carries the RSC TermId over
 * from the chosen bolt.ini, and restores every ".backup" file in three folders over its base name.
 * Any exception shows a message box and calls Rollback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
namespace SetupSupport
{
    /// <summary>
    /// Custom BoltPro installers, used for setup installation and uninstall.
    /// </summary>
    [System.ComponentModel.RunInstaller(true)]
    public class Installer : System.Configuration.Install.Installer
    {

        /// <summary>
        /// Install root, always ending in "BoltPro\"; every copy, ini write and restore path is
        /// built by appending to it.
        /// </summary>
        private string _targetDir;
        private const string IniSection = "Download Settings";
        private const string IniKey = "BOLTPROCURVER";
        private const string TwsExeName = "BOLTPROEXENAME";
        private const string IniFileName = "Tws.ini";
        private const string TermId = "TermId";
        private const string Rsc = "RSC";
        /// <summary>
        /// Folder picker for the old installation; it is created only when the user answers Yes to
        /// the import question.
        /// </summary>
        private FolderBrowserDialog _folderPath;
        /// <summary>
        /// Owner for every dialog, or null when no "CommonFrontEnd" window was found.
        /// </summary>
        private IWin32Window _win32Handle;
        /// <summary>
        /// Path of bolt.ini in the chosen old folder; it stays null when the import is skipped or
        /// cancelled, and the TermId copy is then skipped.
        /// </summary>
        private string _boltIniSource;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Looks up a top-level window by its title alone, because the class name is passed as
        /// null.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Writes one key into an ini file; the file is created if absent, but its folder must
        /// already exist.
        /// </summary>
        [DllImport("KERNEL32.DLL", SetLastError = true)]
        static extern int WritePrivateProfileString(
            string lpAppName,
            string lpKeyName,
            string lpString,
            string lpFilename);

        /// <summary>
        /// Reads one key into retVal, writing at most size characters including the terminating
        /// null, and returns Default when the key is missing.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(
            string section,
            string key,
            string Default,
            StringBuilder retVal,
            int size,
            string filePath);

        /// <summary>
        /// Maps a source path, relative to the old folder, to a target subfolder under _targetDir,
        /// where an empty value means the root. A "*" in the key makes the whole folder be copied
        /// by pattern.
        /// </summary>
        Dictionary<string, string> dicFiles = new Dictionary<string, string>();
        /// <summary>
        /// Keeps the folder picker loop running. It is cleared only on a valid pick or on Cancel.
        /// </summary>
        private bool _isWhileDone = true;
        /// <summary>
        /// Version stamp written into Tws.ini and used in the executable name.
        /// </summary>
        string _version = string.Empty;
        public Installer()
        {
            InitializeComponent();
            dicFiles.Add("Profile\\*",    /* Profile ini files */      "PROFILE"); 
            dicFiles.Add("Dload32.ini",   /* Setting profiles ini files */ "");
            dicFiles.Add("Bolt.ini",      /* Bolt.ini settings profiles  */ "");
            dicFiles.Add("Sub Systems\\ZALVITRO.REO",    /* Bolt REO in Sub Systems*/ "Sub Systems");
            dicFiles.Add("TWS32.HLP",     /* TWS HELP file */ ""); 
            dicFiles.Add("Sub Systems\\ATFILE.txt", /* Sub System Master Access file */ "Sub Systems");
        }

        #region Overrides

        /// <summary>
        /// Performs the installation.
        /// </summary>
        /// <param name="savedState">
        /// An <see cref="IDictionary"/> that contains the state of the computer 
        /// if the installation succeeds.
        /// </param>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand)]
        public override void Commit(IDictionary savedState)
        {
            
            try
            {
                // The base commit runs before any custom step, so the custom steps run only after
                // it returns without an exception.
                base.Commit(savedState);                

                // FindWindow returns zero when no window has this title, and then the dialogs open
                // without an owner (a null one: Mono's dialogs reject a zero handle).
                IntPtr win32MessageHwnd = FindWindow(null, "CommonFrontEnd");
                _win32Handle = win32MessageHwnd != IntPtr.Zero ? new WindowWrapper(win32MessageHwnd) : null;
                
                // Mono's installutil sets no Context: its parameters (/TARGETDIR=...) are then
                // read from the command line.
                if (Context == null)
                    Context = new InstallContext(null, Array.ConvertAll(Environment.GetCommandLineArgs(), a => a.TrimStart('/', '-')));
                // A missing TARGETDIR parameter leaves null here, which makes GetFullPath throw;
                // the catch below then rolls back.
                _targetDir = Context.Parameters["TARGETDIR"];
                _targetDir = Path.GetFullPath(_targetDir);
                // TARGETDIR is expected to end with a separator. For example, "C:\Apps\" becomes
                // "C:\Apps\BoltPro\".
                _targetDir += "BoltPro\\";

                 _version = "0115";

                // Yes opens the folder picker; No goes straight to the Tws.ini writes with no
                // import.
                if (DialogResult.Yes == MessageBox.Show(_win32Handle, "Do you want to copy existing Personal Settings/Location Id from existing Bolt/BoltPro folder?" + Environment.NewLine + Environment.NewLine +
                    "(Note: No need to copy Settings/Profiles, if you are reinstalling BoltPro application in same location (drive/folder) in which you have already installed previously.",
                    "BoltPro - TWS",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question))
                {

                    _folderPath = new FolderBrowserDialog 
                    { 
                        Description = "Select existing 'Bolt/BoltPro' folder for automatically copy your personal settings in new BoltPro setup. Otherwise click Cancel button to continue with default settings.",
                        ShowNewFolderButton = false,
                    };
                    
                    _folderPath.RootFolder = Environment.SpecialFolder.Desktop;
                    
                    // The dialog reopens after each rejected pick. Only a usable folder or Cancel
                    // ends the loop.
                    do 
                    {
                            if (DialogResult.OK == _folderPath.ShowDialog(_win32Handle))
                            {                           
                                    // The picked path gets a trailing "\" so it can be compared
                                    // with _targetDir, which always ends in one. Importing into
                                    // the install folder itself is refused.
                                    if ((Path.GetFullPath(_folderPath.SelectedPath + "\\")) == (Path.GetFullPath(_targetDir)))
                                    {

                                        MessageBox.Show(_win32Handle, "Import path and Install path can not be same.",
                                            "BoltPro - TWS",
                                             MessageBoxButtons.OK,
                                             MessageBoxIcon.Error);
                                    }
                                    else if (_folderPath.SelectedPath.Length > 512)
                                    {
                                    // Picks longer than 512 characters are rejected, and the loop
                                    // shows the picker again.
                                    MessageBox.Show(_win32Handle, "Select path is too long" + Environment.NewLine + _folderPath.SelectedPath,
                                            "BoltPro - TWS",
                                             MessageBoxButtons.OK,
                                             MessageBoxIcon.Error);
                                }                   
                               else
                                {
                                    _boltIniSource = _folderPath.SelectedPath + "\\bolt.ini";
                                    // Cleared before copying, so one valid pick ends the loop even
                                    // if the copy loop below throws.
                                    _isWhileDone = false;
                                    // Copy profiles from existing folder path to setup program path folder.
                                    foreach (string item in dicFiles.Keys)
                                    {
                                        string sourceFile, targetFile;
                                        sourceFile = _folderPath.SelectedPath + "\\" + item;
                                        // The dictionary value names the target subfolder, and an
                                        // empty value means the install root. For example, "Sub
                                        // Systems\ZALVITRO.REO" goes to _targetDir + "Sub
                                        // Systems\ZALVITRO.REO", and "Bolt.ini" goes straight under
                                        // _targetDir.
                                        targetFile = _targetDir + dicFiles[item] + "\\" + Path.GetFileName(item);
                                        // The target folder is created first because File.Copy
                                        // does not create folders. An empty value just makes sure
                                        // the root exists.
                                        if (!Directory.Exists(_targetDir + dicFiles[item]))
                                        {
                                            Directory.CreateDirectory(_targetDir + dicFiles[item]);
                                        }

                                        // A key with "*" never matches File.Exists, so it falls to
                                        // the pattern branch. A plain file missing from the old
                                        // folder is skipped.
                                        if (File.Exists(sourceFile) && (Directory.Exists(_targetDir + dicFiles[item])))
                                        {
                                            File.Copy(sourceFile, targetFile, true);
                                        }
                                        else if (sourceFile.Contains("*"))
                                        {
                                            // For "Profile\*" this splits into the folder
                                            // "<old>\Profile" and the pattern "*". Every file
                                            // found there is copied flat into _targetDir +
                                            // "PROFILE", and subfolders are not searched.
                                            string sourcePath = Path.GetDirectoryName(sourceFile);
                                            string searchPattern = Path.GetFileName(sourceFile);
                                            if (!string.IsNullOrEmpty(sourcePath) && !string.IsNullOrEmpty(searchPattern) && Directory.Exists(sourcePath))
                                            {
                                                var files = Directory.GetFiles(sourcePath, searchPattern);

                                                foreach (var file in files)
                                                {
                                                    if (File.Exists(file))
                                                    {
                                                        targetFile = _targetDir + dicFiles[item] + "\\" + Path.GetFileName(file);
                                                        File.Copy(file, targetFile, true);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Cancel keeps the installer's bundled settings and ends the loop
                                // without setting _boltIniSource.
                                MessageBox.Show(_win32Handle, "Default settings included in installer will preserve.",
                                    "BoltPro - TWS",
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Question);
                                _isWhileDone = false;
                            }
                    }
                    while (_isWhileDone);
                }

                // TWS.INI
                WritePrivateProfileString(IniSection, IniKey, this._version,
                    _targetDir + @"Profile\Tws.ini");
                // Both writes go to Profile\Tws.ini under Download Settings. With version "0115"
                // the executable name becomes "BoltPro0115.exe".
                WritePrivateProfileString(IniSection, TwsExeName, "BoltPro" + this._version + ".exe",
                    _targetDir + @"Profile\Tws.ini");

                #region Copy static configuration from earlier installed Bolt or BoltPro into Tws.ini

                //Get 'TermId' value and copy in Tws.ini
                StringBuilder _terminalId = new StringBuilder(20);
                // The capacity of 20 limits a copied TermId to 19 characters. If the key is absent
                // or the import was skipped, the builder stays empty and nothing is written.
                if (!string.IsNullOrEmpty(_boltIniSource))
                    GetPrivateProfileString("RSC","TermId","",_terminalId,20,_boltIniSource);
                if(_terminalId.Length>0)
                    WritePrivateProfileString(Rsc, TermId,
                    _terminalId.ToString(), _targetDir + @"Profile\Tws.ini");
                #endregion
                #region Copy cleanup

                // Each "name.ext.backup" is copied over "name.ext" in the same folder, overwriting
                // it. For example, "A.dat.backup" restores "A.dat". The ".backup" match is
                // case-sensitive, and the folder must exist for GetFiles.
                if (Directory.GetFiles(_targetDir + @"Master files").Length > 0)
                {
                    foreach (var files in Directory.GetFiles(_targetDir + @"Master files"))
                    {
                        string extension = Path.GetExtension(files);
                        if (!string.IsNullOrEmpty(extension) && extension.Equals(".backup"))
                        {
                            File.Copy(files, _targetDir + @"Master files\" + Path.GetFileNameWithoutExtension(files), true);
                        }
                        
                    }
                }

                // The same restore step for the Sub Systems folder.
                if (Directory.GetFiles(_targetDir + @"Sub Systems").Length > 0)
                {
                    foreach (var files in Directory.GetFiles(_targetDir + @"Sub Systems"))
                    {
                        string extension = Path.GetExtension(files);
                        if (!string.IsNullOrEmpty(extension) && extension.Equals(".backup"))
                        {
                            File.Copy(files, _targetDir + @"Sub Systems\" + Path.GetFileNameWithoutExtension(files), true);
                        }
                        
                    }
                }

                // The same restore step for the install root only, without searching subfolders.
                if (Directory.GetFiles(_targetDir).Length > 0)
                {
                    foreach (var files in Directory.GetFiles(_targetDir))
                    {
                        string extension = Path.GetExtension(files);
                        if (!string.IsNullOrEmpty(extension) && extension.Equals(".backup"))
                        {
                            File.Copy(files, _targetDir + Path.GetFileNameWithoutExtension(files), true);
                        }

                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                // The message box has no owner here. Any failure from the steps above, including a
                // failed copy, ends up here.
                MessageBox.Show(ex.Message + "\n" + ex.StackTrace);
                // The whole install is rolled back after the user dismisses the error.
                this.Rollback(savedState);
            }
        } 
        #endregion
     
        /// <summary>       
        /// Reads and writes existing ini file values with INI parameter.
        /// </summary>
        /// <param name="key">key name in section of ini file</param>
        /// <param name="newKey">enter folder name eg "PROFILE"</param>
        /// <param name="iniSource">existing file path</param>
        /// <param name="iniTarget">new bolt.ini target file path</param>
        private void IniConfiguration(string key,string newKey, string iniSource,string iniTarget)
        {
           // Reads key from the RSC section of iniSource and stores the value in the RSC section
           // of iniTarget under newKey, which lets a key be renamed while it is copied.
           StringBuilder _value = new StringBuilder();
           if(!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(iniSource))
                GetPrivateProfileString(Rsc,
                            key,
                            "",
                            _value,
                            64,
                            iniSource);
                    WritePrivateProfileString(Rsc,
                        newKey,
                        Convert.ToString(_value),
                        iniTarget);         
        }

        /// <summary>
        /// Releases the component container made in InitializeComponent before the base installer
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }

    /// <summary>
    /// Wraps a raw window handle, such as the one FindWindow returns, so it can serve as the owner
    /// of the MessageBox and FolderBrowserDialog calls.
    /// </summary>
    public class WindowWrapper : System.Windows.Forms.IWin32Window
    {
        public WindowWrapper(IntPtr handle)
        {
            this.Handle = handle;
        }

        public IntPtr Handle { get; private set; }
    }
}
