/*
 * Edits and stores the market report frequency: the value is read from the "RSC" section of the
 * ini file at MainWindowVM.TwsINIPath, shown in a text box, and pushed into
 * UtilityApplicationDetails.GetInstance.MarketMoverFrequency. Editing follows a fixed cycle:
 * Modify unlocks the box and buttons, Save validates the value and writes it back, and Cancel or
 * Esc reloads the stored value and closes the window. The enable flags are static and raise
 * StaticPropertyChanged, so every instance and every binding sees the same edit state. The text is
 * kept digits-only as it changes.
 */
using System;
using System.Linq;
using System.Windows;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using System.Windows.Forms;
using System.ComponentModel;
using CommonFrontEnd.View.Settings;


namespace CommonFrontEnd.ViewModel.Settings
{
    class MarketReportFrequencyVM : System.ComponentModel.INotifyPropertyChanged
    {
        #region Properties
        /// <summary>
        /// Starting value; BindData replaces it only when the ini file holds a non-empty setting,
        /// so "6" stays when the key is absent.
        /// </summary>
        private string _txtMarketReportFreqency = "6";

        private bool _IsEnabledMarketReportFreqency = false;

        /// <summary>
        /// Static, so all instances share one edit state; the values are bool.TrueString or
        /// bool.FalseString strings, and CancelChanges and CloseWindowOnEsc compare them as
        /// strings.
        /// </summary>
        static string _CtrEnable;

        static string _BtnModifyEnable;
        static string _BtnSaveEnable;
        static string _BtnCancelEnable;

        public string txtMarketReportFreqency
        {
            get { return _txtMarketReportFreqency; }
            set
            {
                _txtMarketReportFreqency = value;
                NotifyPropertyChanged("txtMarketReportFreqency");
            }
        }

        public bool IsEnabledMarketReportFreqency
        {
            get { return _IsEnabledMarketReportFreqency = false; }
            set
            {
                _IsEnabledMarketReportFreqency = value;
                NotifyPropertyChanged("IsEnabledMarketReportFreqency");
            }
        }



        public static string CtrEnable
        {
            get { return _CtrEnable; }
            set
            {
                _CtrEnable = value;
                MarketReportFrequencyVM.NotifyStaticPropertyChanged("CtrEnable");
            }
        }

        public static string BtnModifyEnable
        {
            get { return _BtnModifyEnable; }
            set
            {
                _BtnModifyEnable = value;
                MarketReportFrequencyVM.NotifyStaticPropertyChanged("BtnModifyEnable");
            }
        }

        public static string BtnSaveEnable
        {
            get { return _BtnSaveEnable; }
            set
            {
                _BtnSaveEnable = value;
                MarketReportFrequencyVM.NotifyStaticPropertyChanged("BtnSaveEnable");
            }
        }

        public static string BtnCancelEnable
        {
            get { return _BtnCancelEnable; }
            set
            {
                _BtnCancelEnable = value;
                MarketReportFrequencyVM.NotifyStaticPropertyChanged("BtnCancelEnable");
            }
        }
        #endregion

        #region RelayCommand

        private RelayCommand _BoltSettingClosing;

        public RelayCommand BoltSettingClosing
        {
            get
            {
                // Each command is created on first read and then reused for the life of this
                // instance.
                return _BoltSettingClosing ?? (_BoltSettingClosing = new RelayCommand(e => this.BoltSetting_Closing(e)));
            }
        }

        private RelayCommand _txtMarketReportFreqencyChange;

        public RelayCommand txtMarketReportFreqencyChange
        {
            get
            {
                // Bound to text changes so the box is cleaned after every edit, before Save runs
                // Validation.
                return _txtMarketReportFreqencyChange ?? (_txtMarketReportFreqencyChange = new RelayCommand(e => this.MarketReportFreqencyChangeChanged(e)));
            }
        }

        private RelayCommand _btnModify_Click;

        public RelayCommand btnModify_Click
        {
            get
            {
                return _btnModify_Click ?? (_btnModify_Click = new RelayCommand(e => this.ModifyChanges(e)));
            }
        }


        private RelayCommand _btnSave_Click;

        public RelayCommand btnSave_Click
        {
            get
            {
                return _btnSave_Click ?? (_btnSave_Click = new RelayCommand(e => this.SaveChanges(e)));

            }
        }

        private RelayCommand _btnCancel_Click;

        public RelayCommand btnCancel_Click
        {
            get
            {
                return _btnCancel_Click ?? (_btnCancel_Click = new RelayCommand(e => this.CancelChanges(e)));
            }
        }


        private RelayCommand _CloseOnEsc;
        public RelayCommand CloseOnEsc
        {
            get
            {
                return _CloseOnEsc ?? (_CloseOnEsc = new RelayCommand(e => this.CloseWindowOnEsc()));
            }
        }
        #endregion


        /// <summary>
        /// BindData runs first so the stored value is shown before the window is set to its
        /// read-only state, with only Modify enabled.
        /// </summary>
        public MarketReportFrequencyVM()
        {
            BindData();
            CtrEnable = bool.FalseString;
            BtnModifyEnable = bool.TrueString;
            BtnCancelEnable = bool.FalseString;
            BtnSaveEnable = bool.FalseString;

        }
        #region Functions

        private void MarketReportFreqencyChangeChanged(object e)
        {
            // Drops every run of non-digits, e.g. "1a2 " becomes "12" and "-5" becomes "5", so a
            // minus sign can never reach Validation.
            txtMarketReportFreqency = System.Text.RegularExpressions.Regex.Replace(txtMarketReportFreqency, "[^0-9]+", "");
        }

        /// <summary>
        /// Reads through its own IniParser on the ini path rather than the shared
        /// MainWindowVM.parser that SaveChanges writes with.
        /// </summary>
        private void BindData()
        {
            IniParser parser = new IniParser(MainWindowVM.TwsINIPath.ToString());
            if(!(String.IsNullOrEmpty(parser.GetSetting("RSC", "MARKET REPORT FRQUENCY"))))
               txtMarketReportFreqency = parser.GetSetting("RSC", "MARKET REPORT FRQUENCY").Trim();
            // Convert.ToInt16 throws FormatException on non-digit text and OverflowException above
            // 32767; nothing here catches either.
            if (!String.IsNullOrEmpty(txtMarketReportFreqency))
                UtilityApplicationDetails.GetInstance.MarketMoverFrequency = Convert.ToInt16(txtMarketReportFreqency.Trim());
        }

        /// <summary>
        /// Unlocks the text box and enables Save and Cancel; Modify stays enabled.
        /// </summary>
        private void ModifyChanges(object e)
        {
            BtnModifyEnable = bool.TrueString;
            BtnCancelEnable = bool.TrueString;
            BtnSaveEnable = bool.TrueString;
            CtrEnable = bool.TrueString;
        }

        private void SaveChanges(object e)
        {
            // An invalid value leaves the ini file and the edit state unchanged, so the user can
            // correct it and save again.
            if (!Validation()) return;

            // The in-memory setting is saved to disk at once, before the runtime frequency is
            // updated below.
            MainWindowVM.parser.AddSetting("RSC", "MARKET REPORT FRQUENCY", txtMarketReportFreqency);
            MainWindowVM.parser.SaveSettings(MainWindowVM.TwsINIPath.ToString());

            if (!String.IsNullOrEmpty(txtMarketReportFreqency))
                UtilityApplicationDetails.GetInstance.MarketMoverFrequency = Convert.ToInt16(txtMarketReportFreqency.Trim());

            CtrEnable = bool.FalseString;
            BtnModifyEnable = bool.TrueString;
            BtnSaveEnable = bool.FalseString;
            BtnCancelEnable = bool.FalseString;
        }

        /// <summary>
        /// Accepts only whole numbers from 1 to 99 and shows an error box otherwise. For example,
        /// "12" passes; "0" and "150" fail the range check; "40000" fails short.TryParse, becomes 0
        /// and is rejected.
        /// </summary>
        private bool Validation()
        {
            int Value = 0;
            if (string.IsNullOrEmpty(txtMarketReportFreqency))
            {
                System.Windows.Forms.MessageBox.Show("Please enter valid Market Report Frequency", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            else
            {
                short parsedValue;
                Value = short.TryParse(txtMarketReportFreqency, out parsedValue) ? parsedValue : 0;
                if (Value <= 0 || Value > 99)
                {
                    System.Windows.Forms.MessageBox.Show("Please enter valid Market Report Frequency", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Whichever state it starts from, the view ends read-only with Modify enabled and the
        /// stored value reloaded, so unsaved edits are lost. The window is then closed if it is
        /// open.
        /// </summary>
        private void CloseWindowOnEsc()
        {
            if (CtrEnable == bool.TrueString)
            {
                CtrEnable = bool.FalseString;
                BtnModifyEnable = bool.TrueString;
                BindData();
            }
            else
            {
                CtrEnable = bool.FalseString;
                BtnModifyEnable = bool.TrueString;
                BindData();
            }

            // Finds the first open window of this type; when none is open the result is null and
            // nothing is closed.
            MarketReportFrequencySetting Settings = System.Windows.Application.Current.Windows.OfType<MarketReportFrequencySetting>().FirstOrDefault();
            if (Settings != null)
            {
                Settings.Close();
            }
        }

        /// <summary>
        /// Does the same as CloseWindowOnEsc: discards edits by reloading from the ini file, then
        /// closes the window.
        /// </summary>
        private void CancelChanges(object e)
        {
            if (CtrEnable == bool.TrueString)
            {
                CtrEnable = bool.FalseString;
                BtnModifyEnable = bool.TrueString;
                BindData();
            }
            else
            {
                CtrEnable = bool.FalseString;
                BtnModifyEnable = bool.TrueString;
                BindData();

            }

            MarketReportFrequencySetting Settings = System.Windows.Application.Current.Windows.OfType<MarketReportFrequencySetting>().FirstOrDefault();
            if (Settings != null)
            {
                Settings.Close();
            }

        }

        /// <summary>
        /// Hides the window instead of closing it, so the same window object stays available and
        /// can be shown again.
        /// </summary>
        private void BoltSetting_Closing(object e)
        {
            MarketReportFrequencySetting Settings = System.Windows.Application.Current.Windows.OfType<MarketReportFrequencySetting>().FirstOrDefault();
            if (Settings != null)
            {
                Settings.Hide();
            }
        }
        #endregion

        #region property changed
        /// <summary>
        /// Static members have no instance, so the event is raised with a null sender.
        /// </summary>
        static void NotifyStaticPropertyChanged(string propertyName)
        {
            if (StaticPropertyChanged == null)
                return;
            StaticPropertyChanged(null, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName = "")
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region OverridenEvents
        /// <summary>
        /// Starts with an empty delegate, so the event is never null unless every handler,
        /// including that one, is removed.
        /// </summary>
        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged =
            delegate { };
        #endregion

    }
}
