/*
 * Backs the window that lists errors from a parent batch file load. On construction it copies the
 * shared error list into a bindable collection and, if no error file exists yet for the current
 * batch file name, writes a CSV in the configured output folder. Totals are static properties
 * announced through a static change event so bindings to them update. The Okay and Escape commands
 * close the window; the Escape path also saves its position, re-enables the owner and returns
 * focus to the main window.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace CommonFrontEnd.View.Institution
{
    public class ParentBatchLoadFileErrorsVM
    {
        private RelayCommand _CloseWindowsOnEscape;
        private ObservableCollection<string> _ErrorneousCollection;
        /// <summary>
        /// Initialized with an empty delegate so it can be raised without a null check; WPF listens
        /// to a static event with this name to refresh bindings to static properties.
        /// </summary>
        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged =
           delegate { };

        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string propertyName = "")
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        private static void NotifyStaticPropertyChanged(string propertyName)
        {
            StaticPropertyChanged(null, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Shared across instances; set to the first open window of this type by the constructor
        /// and by the Escape command.
        /// </summary>
        public static ParentBatchLoadFileErrors ParentBatchLoadFile = null;

        private static int _TotalCount = 0;
        public static int TotalCount
        {
            get
            {
                return _TotalCount;
            }
            set
            {
                _TotalCount = value;
                NotifyStaticPropertyChanged("TotalCount");
            }
        }

        private static int _Errorcount = 0;
        public static int Errorcount
        {
            get
            {
                return _Errorcount;
            }
            set
            {
                _Errorcount = value;
                NotifyStaticPropertyChanged("Errorcount");
            }
        }

        public RelayCommand CloseWindowsOnEscape
        {
            get
            {
                // Created on first access and reused afterwards.
                return _CloseWindowsOnEscape
                  ?? (_CloseWindowsOnEscape = new RelayCommand(
                      e => CloseWindowsOnEscape_Click(e)));
            }
        }

        public ObservableCollection<string> ErrorneousCollection
        {
            get { return _ErrorneousCollection; }
            set { _ErrorneousCollection = value; }
        }
        private RelayCommand _BtnOkay;
        public RelayCommand BtnOkay
        {
            get
            {
                return _BtnOkay
                  ?? (_BtnOkay = new RelayCommand(
                      e1 => OnClickOfOkayButton(e1)));
            }
        }
        private void OnClickOfOkayButton(object e)
        {
            // The command parameter is expected to be the window; any other value leaves the
            // window open.
            var ok = e as ParentBatchLoadFileErrors;
            if (ok != null) ok.Close();
            if (TotalCount == Errorcount)
            {

            }
        }
        private void CloseWindowsOnEscape_Click(object e)
        {
            // Looks the window up among the open windows instead of using the command parameter.
            ParentBatchLoadFile = Application.Current.Windows.OfType<ParentBatchLoadFileErrors>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(ParentBatchLoadFile);
            if (ParentBatchLoadFile.Owner != null)
            {
                ParentBatchLoadFile.Owner.IsEnabled = true;
                ParentBatchLoadFile.Owner.Focus();
                ParentBatchLoadFile.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(ParentBatchLoadFile?.Name);
            ParentBatchLoadFile?.Close();
            MainWindowVM.FocusOnMainWindow();
            if (TotalCount == Errorcount)
            {
            }
        }
        public ParentBatchLoadFileErrorsVM()
        {
            ParentBatchLoadFile = Application.Current.Windows.OfType<ParentBatchLoadFileErrors>().FirstOrDefault();
            // Loads the error data as soon as the view model is created.
            DisplayData();
        }
        public void DisplayData()
        {
            StringBuilder sb = new StringBuilder(255);
            StreamWriter swOutputError = null;
            string fileName = string.Empty;
            ErrorneousCollection = new ObservableCollection<string>();
            try
            {
                string outputpath = Processor.INST.INSTAuthenticationProcessor.iNSTFilesettingsModel.OutputFilePath; //pick from settings instead of any path
                fileName = InstitutionParentSplitInstructionViewModel.GetInstance.ParentBatchFileName;
                string name = "FileUpload_Errors_ " + fileName + ".csv";
                string outputfilename = Path.Combine(outputpath, name);
                if (!Directory.Exists(outputpath))
                {
                    Directory.CreateDirectory(outputpath);
                }
                // An existing file is left untouched, so the CSV is only written the first time
                // errors are shown for a given batch file name; the on-screen list is filled
                // either way.
                if (!File.Exists(outputfilename))
                {
                    swOutputError = File.CreateText(outputfilename);
                }
                foreach (string erroritems in ParentBatchVM.ErrorCollection)
                {
                    ErrorneousCollection.Add(erroritems);

                    if (swOutputError != null)
                    {
                        // The inner loop runs at most once: it pairs the error with the first
                        // remaining user ID and removes that ID. With IDs [A, B] and errors [e1,
                        // e2, e3], the file gets "A,Line e1" and "B,Line e2", and e3 is only shown
                        // on screen.
                        if (ParentBatchVM.GlobaleUserInstID.Count > 0)
                        {
                            for (int i = 0; i < ParentBatchVM.GlobaleUserInstID.Count; i++)
                            {
                                swOutputError.WriteLine(ParentBatchVM.GlobaleUserInstID[i] + "," + "Line " + erroritems);
                                ParentBatchVM.GlobaleUserInstID.RemoveAt(0);
                                break;
                            }
                        }
                    }
                }
                if (swOutputError != null)
                {
                    swOutputError.Flush();
                    swOutputError.Close();
                }


            }

            catch (Exception ex)
            {
                // Every exception is logged, and the collection keeps whatever was added before
                // the failure; only denied access to the output path is reported to the user.
                ExceptionUtility.LogError(ex);
                if (ex is UnauthorizedAccessException)
                {
                    MessageBox.Show("Parent Batch error file not created access to the output path is denied. Please change the output path", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
    }
}
