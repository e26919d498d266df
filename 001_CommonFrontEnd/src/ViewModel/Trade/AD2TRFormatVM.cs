/*
 * Lets the user choose between two trade file formats and saves the choice as a digit in the
 * settings file when the window is closed. The two boolean properties hold the selection. Setting
 * either one to true also writes 0 or 1 into the static Timevalue, and Timevalue is the value that
 * gets saved. The constructor sets the starting selection from the IsAD2TRFormat string in the
 * login details. The close command writes Timevalue through MainWindowVM.parser and then hides the
 * AD2TRFormat window.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.SharedMemories;
using Newtonsoft.Json;
using System;
using System.IO.Compression;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows;
using System.Windows.Threading;

namespace CommonFrontEnd.ViewModel.Trade
{
    class AD2TRFormatVM : BaseViewModel
    {
        #region Vaiabls and properties

        /// <summary>
        /// This field is static, so OptionWindow_Close saves whichever selection any instance made
        /// last.
        /// </summary>
        public static int Timevalue;
        public bool isOldformat
        {
            get => _isOldformat;
            set
            {
                _isOldformat = value;
                NotifyPropertyChanged("isOldformat");
                // Only a true value changes Timevalue, so a later false assignment, as in the
                // constructor, does not undo a selection.
                if (value)
                    Timevalue = 0;
            }
        }
        public bool isNewformat
        {
            get => _isNewformat;
            set
            {
                _isNewformat = value;
                NotifyPropertyChanged("isNewformat");
                if (value)
                    Timevalue = 1;
            }
        }
        bool _isOldformat = true;
        bool _isNewformat = false;
        #endregion

        #region Constructors
        public AD2TRFormatVM()
        {
            string FormatType = CommonFrontEnd.Global.UtilityLoginDetails.GETInstance.IsAD2TRFormat;
            if (String.IsNullOrEmpty(FormatType))
            {
                isOldformat = true;
                isNewformat = false;
            }

            if (FormatType == "0")
            {
                isOldformat = true;
                isNewformat = false;
            }

            // Any value other than empty, "0" or "1" runs no setter, which leaves the fields at
            // the old format and Timevalue unchanged.
            if (FormatType == "1")
            {
                isNewformat = true;
                isOldformat = false;
            }
        }
        #endregion

        #region commands

        private RelayCommand _btnCloseClick;

        public RelayCommand btnCloseClick
        {
            get => _btnCloseClick ?? (_btnCloseClick = new RelayCommand(e => OptionWindow_Close(e)));
        }

        private void OptionWindow_Close(object e)
        {
            try
            {
                View.Trade.AD2TRFormat local = Application.Current.Windows.OfType<View.Trade.AD2TRFormat>().FirstOrDefault();

                // If no AD2TRFormat window is open, nothing is saved.
                if (local != null)
                {
                    MainWindowVM.parser.AddSetting("AD2TRFileFormat", "AdminFormat", Timevalue.ToString());
                    MainWindowVM.parser.SaveSettings();
                    if (local.IsVisible)
                        local.Hide();
                }
            }
            catch (Exception Ex)
            {
                ExceptionUtility.LogError(Ex, -1);
            }
        }
        #endregion
    }
}
