/*
 * Backs the WPF alert-settings window for three kinds of alert: large value and volume thresholds
 * per group or market watch, new high/low options per group, and price or percentage bands per
 * scrip. Saved settings come in through Load_Alerts_Method from the alerts INI file and through
 * Load_CustomScripAlert_Method from a CSV file. The Add/Update commands merge the editor fields
 * into three static collections, and Apply_Alerts_Method writes them back to the INI file.
 * SetAlertMemory copies the collections, with scaled thresholds, into the SubscribeAlertMemory
 * dictionaries so the settings take effect. Many methods reach the open AlertCatcherSetting
 * window's grids directly, so that window must exist while they run.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Alerts;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.UDPCin.Request.Signon;
using CommonFrontEnd.View.Alerts;
using Microsoft.Win32;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SubscribeList;
using System.Text.RegularExpressions;


namespace CommonFrontEnd.ViewModel.Alerts
{
    /// <summary>
    /// Instance properties raise PropertyChanged, while the static collections and the static
    /// EnableOrderEntryCheck raise StaticPropertyChanged, which is the event name and signature WPF
    /// looks for when binding to static properties. Most editor fields are plain backing-field
    /// properties, but several setters also reload other fields or flip enable flags. Assigning one
    /// property can therefore cascade into others, and the comments on those setters give the order
    /// that matters.
    /// </summary>
    public class AlertCatcherSettingVM : INotifyPropertyChanged
    {
        #region VolQtyAlerts

        /// <summary>
        /// Enables the large value/volume editors. The DisableAlertCheck setter sets it to the
        /// opposite of that flag. Apply_Alerts_Method turns it on when entering modify mode and off
        /// when applying, in both cases only while the disable box is clear.
        /// </summary>
        private bool _isValQtyEnable;
        public bool isValQtyEnable
        {
            get { return this._isValQtyEnable; }
            set
            {
                this._isValQtyEnable = value;
                this.NotifyPropertyChanged("isValQtyEnable");
            }
        }

        /// <summary>
        /// Enables the disable checkbox for value/volume alerts. Apply_Alerts_Method turns it on in
        /// modify mode and off again on apply, so the disable choice can only change between those
        /// two clicks.
        /// </summary>
        private bool _BtnDisableAlertEnable;
        public bool BtnDisableAlertEnable
        {
            get { return this._BtnDisableAlertEnable; }
            set
            {
                this._BtnDisableAlertEnable = value;
                this.NotifyPropertyChanged("BtnDisableAlertEnable");
            }
        }

        private bool _DisableAlertCheck;
        /// <summary>
        /// True means value/volume alerts are switched off. Setting it also flips isValQtyEnable,
        /// so checking it locks the editors at once. SetAlertMemory publishes it under the
        /// "VOL-QTY" key and skips rebuilding the value/volume dictionaries while it is true.
        /// Apply_Alerts_Method stores it as DISABLED in the VOL-QTY ALERTS section.
        /// </summary>
        public bool DisableAlertCheck
        {
            get { return this._DisableAlertCheck; }
            set
            {
                this._DisableAlertCheck = value;
                this.NotifyPropertyChanged("DisableAlertCheck");
                this.isValQtyEnable = !value;
            }
        }
        /// <summary>
        /// Static copy of SoundAlertCheck, kept current by that property's setter, so the sound
        /// choice can be read without an instance of this view model.
        /// </summary>
        public static bool VolQtySoundAlert;

        private bool _SoundAlertCheck;
        public bool SoundAlertCheck
        {
            get { return this._SoundAlertCheck; }
            set
            {
                this._SoundAlertCheck = value;
                this.NotifyPropertyChanged("SoundAlertCheck");
                VolQtySoundAlert = value;
            }
        }
        /// <summary>
        /// Stored as GROUPALERT in the INI file on apply and published by SetAlertMemory under the
        /// "VOL-QTY_GROUP" key. No method in this class branches on it.
        /// </summary>
        private bool _GroupAlertCheck;
        public bool GroupAlertCheck
        {
            get { return this._GroupAlertCheck; }
            set
            {
                this._GroupAlertCheck = value;
                this.NotifyPropertyChanged("GroupAlertCheck");
            }
        }
        /// <summary>
        /// isAnyChecked and isBothChecked act as a pair of radio options: every place in this class
        /// that sets one sets the other to its opposite, and Any is the default.
        /// AddUpd_ValQty_Method uses them to choose which validation runs and whether the new row
        /// is tagged "Both" or "Any".
        /// </summary>
        private bool _isAnyChecked = true;
        public bool isAnyChecked
        {
            get { return this._isAnyChecked; }
            set
            {
                this._isAnyChecked = value;
                this.NotifyPropertyChanged("isAnyChecked");
            }
        }
        private bool _isBothChecked = false;
        public bool isBothChecked
        {
            get { return this._isBothChecked; }
            set
            {
                this._isBothChecked = value;
                this.NotifyPropertyChanged("isBothChecked");
            }
        }

        /// <summary>
        /// Selecting the group option shows the group picker, hides the market-watch picker and
        /// reloads the editor from any saved row for the current group. Setting it to false only
        /// stores the value; switching the other way is done by the ValQtyMktWatchCheck setter.
        /// </summary>
        private bool _ValQtyGroupCheck;
        public bool ValQtyGroupCheck
        {
            get { return this._ValQtyGroupCheck; }
            set
            {
                this._ValQtyGroupCheck = value;
                if (value)
                {
                    this.GroupBoxVisible = "Visible";
                    this.MktWatchBoxVisible = "Hidden";
                    this.PopulateValQtyData(true);
                }

                this.NotifyPropertyChanged("ValQtyGroupCheck");
            }
        }

        /// <summary>
        /// Holds a visibility name as text, "Visible" or "Hidden". The two radio setters always
        /// assign GroupBoxVisible and MktWatchBoxVisible opposite values.
        /// </summary>
        private string _GroupBoxVisible;
        public string GroupBoxVisible
        {
            get { return this._GroupBoxVisible; }
            set
            {
                this._GroupBoxVisible = value;
                this.NotifyPropertyChanged("GroupBoxVisible");
            }
        }

        /// <summary>
        /// Counterpart of ValQtyGroupCheck for market watches: when set true it swaps the picker
        /// visibility the other way and reloads the editor from the saved row for the selected
        /// market-watch file.
        /// </summary>
        private bool _ValQtyMktWatchCheck;
        public bool ValQtyMktWatchCheck
        {
            get { return this._ValQtyMktWatchCheck; }
            set
            {
                this._ValQtyMktWatchCheck = value;
                if (value)
                {
                    this.MktWatchBoxVisible = "Visible";
                    this.GroupBoxVisible = "Hidden";
                    this.PopulateValQtyData(false);
                }

                this.NotifyPropertyChanged("ValQtyMktWatchCheck");
            }
        }

        private string _MktWatchBoxVisible;
        public string MktWatchBoxVisible
        {
            get { return this._MktWatchBoxVisible; }
            set
            {
                this._MktWatchBoxVisible = value;
                this.NotifyPropertyChanged("MktWatchBoxVisible");
            }
        }
        /// <summary>
        /// Changing the group reloads Valuestr, Qtystr and the Any/Both pair from the saved group
        /// row, or clears them when the group has none, before the change is announced to bindings.
        /// </summary>
        private string _GroupSelectedValQty;
        public string GroupSelectedValQty
        {
            get { return this._GroupSelectedValQty; }
            set
            {
                this._GroupSelectedValQty = value;
                this.PopulateValQtyData(value, true);
                this.NotifyPropertyChanged("GroupSelectedValQty");
            }
        }
        /// <summary>
        /// Selected market-watch file name without its .csv extension. Setting it reloads the
        /// editor from the saved market-watch row of that name, in the same way a group change
        /// does.
        /// </summary>
        private string _AlertScripProfComboSelectedItem;
        public string AlertScripProfComboSelectedItem
        {
            get { return this._AlertScripProfComboSelectedItem; }
            set
            {
                this._AlertScripProfComboSelectedItem = value;
                this.PopulateValQtyData(value, false);
                this.NotifyPropertyChanged("AlertScripProfComboSelectedItem");
            }
        }

        /// <summary>
        /// Values and Qty hold the parsed thresholds; Valuestr and Qtystr hold the text the user
        /// edits. AddUpd_ValQty_Method parses the text into the longs, and the populate methods
        /// write both forms back.
        /// </summary>
        private long _Values;
        public long Values
        {
            get { return this._Values; }
            set
            {
                this._Values = value;
                this.NotifyPropertyChanged("Values");
            }
        }
        private string _Valuestr;
        public string Valuestr
        {
            get { return this._Valuestr; }
            set
            {
                this._Valuestr = value;
                this.NotifyPropertyChanged("Valuestr");
            }
        }
        private long _Qty;
        public long Qty
        {
            get { return this._Qty; }
            set
            {
                this._Qty = value;
                this.NotifyPropertyChanged("Qty");
            }
        }
        private string _Qtystr;
        public string Qtystr
        {
            get { return this._Qtystr; }
            set
            {
                this._Qtystr = value;
                this.NotifyPropertyChanged("Qtystr");
            }
        }

        /// <summary>
        /// Saved value/volume rows, identified by name together with IsSelectedGroup. The field is
        /// static, but the constructor assigns a fresh collection each time an instance is built,
        /// so a new view model starts with no rows and refills them from the INI file.
        /// </summary>
        private static ObservableCollection<LargeValueQtyModel> _LargeAndQtyAlertCollection;
        public static ObservableCollection<LargeValueQtyModel> LargeValQtyAlertCollection
        {
            get { return _LargeAndQtyAlertCollection; }
            set
            {
                _LargeAndQtyAlertCollection = value;
                NotifyStaticPropertyChanged("LargeValQtyAlertCollection");
            }
        }

        /// <summary>
        /// Selecting a grid row loads it into the editor through PopulateValQtyData. That call sets
        /// the radio and picker, whose setters call UnselectAll on the grid, so the grid's
        /// selection is cleared while the row is loaded.
        /// </summary>
        private LargeValueQtyModel _SelectedValQtyItem;
        public LargeValueQtyModel SelectedValQtyItem
        {
            get { return this._SelectedValQtyItem; }
            set
            {
                this._SelectedValQtyItem = value;
                this.NotifyPropertyChanged("SelectedValQtyItem");
                this.PopulateValQtyData(value);
            }
        }
        private RelayCommand _AddUpd_ValQty;
        /// <summary>
        /// Each command is created on first read and cached, so every binding shares one instance;
        /// every command property in this class follows the same pattern.
        /// </summary>
        public RelayCommand AddUpd_ValQty
        {
            get
            {
                if (this._AddUpd_ValQty == null)
                    this._AddUpd_ValQty = new RelayCommand(e1 => this.AddUpd_ValQty_Method());

                return this._AddUpd_ValQty;
            }
        }

        private RelayCommand _Delete_ValQty;
        public RelayCommand Delete_ValQty
        {
            get
            {
                if (this._Delete_ValQty == null)
                    this._Delete_ValQty = new RelayCommand(Obj => this.Delete_ValQty_Method());

                return this._Delete_ValQty;
            }
        }
        #endregion

        #region HighLowAlerts

        /// <summary>
        /// Enables the high/low editors. The DisableAlertCheckForHighLow setter keeps it opposite
        /// to that flag, and Apply_Alerts_Method toggles it between modify and apply.
        /// </summary>
        private bool _isHighLowEnable;
        public bool isHighLowEnable
        {
            get { return this._isHighLowEnable; }
            set
            {
                this._isHighLowEnable = value;
                this.NotifyPropertyChanged("isHighLowEnable");
            }
        }
        /// <summary>
        /// Visibility name for the 52-week option, set by HideShow52WkForGroup whenever a high/low
        /// group is loaded.
        /// </summary>
        private string _is52wkVisibled;
        public string is52wkVisibled
        {
            get { return this._is52wkVisibled; }
            set
            {
                this._is52wkVisibled = value;
                this.NotifyPropertyChanged("is52wkVisibled");
            }
        }
        private bool _DisableAlertCheckForHighLow;
        /// <summary>
        /// Disabling high/low alerts locks the editors and, through the branches below, recomputes
        /// the two percent-change enable flags. Both branches work out isChgPerValEnv the same way:
        /// it is true only when HighLowCheck and HighLowPerChgCheck are set and alerts are not
        /// disabled. For example, with both boxes ticked, clearing the disable flag turns both
        /// flags on and setting it turns both off. Unlike the HighLowCheck setter, this does not
        /// look at isModifySelected.
        /// </summary>
        public bool DisableAlertCheckForHighLow
        {
            get { return this._DisableAlertCheckForHighLow; }
            set
            {
                this._DisableAlertCheckForHighLow = value;
                this.NotifyPropertyChanged("DisableAlertCheckForHighLow");
                this.isHighLowEnable = !value;

                if (this.HighLowCheck && !this.DisableAlertCheckForHighLow)
                {
                    this.isChgPerEnv = true;
                    if (this.HighLowCheck && !this.DisableAlertCheckForHighLow && this.HighLowPerChgCheck)
                        this.isChgPerValEnv = true;
                    else
                        this.isChgPerValEnv = false;
                }
                else
                {
                    this.isChgPerEnv = false;
                    if (this.HighLowCheck && !this.DisableAlertCheckForHighLow && this.HighLowPerChgCheck)
                        this.isChgPerValEnv = true;
                    else
                        this.isChgPerValEnv = false;
                }
            }
        }
        private bool _BtnDisableAlertCheckForHighLowEnable;
        public bool BtnDisableAlertCheckForHighLowEnable
        {
            get { return this._BtnDisableAlertCheckForHighLowEnable; }
            set
            {
                this._BtnDisableAlertCheckForHighLowEnable = value;
                this.NotifyPropertyChanged("BtnDisableAlertCheckForHighLowEnable");
            }
        }

        /// <summary>
        /// Changing the high/low group reloads its checkboxes from the saved row, or clears them
        /// when there is none, and shows or hides the 52-week option for that group.
        /// </summary>
        private string _GroupSelectedHighLow;
        public string GroupSelectedHighLow
        {
            get { return this._GroupSelectedHighLow; }
            set
            {
                this._GroupSelectedHighLow = value;
                this.PopulateHighLowData(value);
                this.NotifyPropertyChanged("GroupSelectedHighLow");
            }
        }

        private bool _HighLowCheck;
        /// <summary>
        /// The percent-change checkbox is enabled only in modify mode while high/low alerts are on.
        /// Any other case, including unticking, also clears HighLowPerChgCheck, which in turn
        /// empties HighLowPerChg. The populate methods therefore assign HighLowCheck before the
        /// percent-change fields, so their later assignments restore the saved values.
        /// </summary>
        public bool HighLowCheck
        {
            get { return this._HighLowCheck; }
            set
            {
                this._HighLowCheck = value;
                if (value && this.isModifySelected == true && !this.DisableAlertCheckForHighLow)
                    this.isChgPerEnv = true;
                else
                {
                    this.isChgPerEnv = false;
                    this.HighLowPerChgCheck = false;
                }
                this.NotifyPropertyChanged("HighLowCheck");
            }
        }

        /// <summary>
        /// Enables the percent-change checkbox; set by the HighLowCheck and
        /// DisableAlertCheckForHighLow setters and by Apply_Alerts_Method.
        /// </summary>
        private bool _isChgPerEnv;
        public bool isChgPerEnv
        {
            get { return _isChgPerEnv; }
            set
            {
                _isChgPerEnv = value;
                NotifyPropertyChanged("isChgPerEnv");
            }
        }
        private bool _HighLowPerChgCheck;
        /// <summary>
        /// The percent text box is enabled only when this is ticked in modify mode with high/low
        /// alerts on; otherwise the box is disabled and its text is cleared. For example, loading a
        /// saved group outside modify mode sets this true, which empties HighLowPerChg here, and
        /// the caller then writes the saved text back.
        /// </summary>
        public bool HighLowPerChgCheck
        {
            get { return this._HighLowPerChgCheck; }
            set
            {
                this._HighLowPerChgCheck = value;
                if (value && this.isModifySelected == true && !this.DisableAlertCheckForHighLow)
                    this.isChgPerValEnv = true;
                else
                {
                    this.isChgPerValEnv = false;
                    this.HighLowPerChg = string.Empty;
                }
                this.NotifyPropertyChanged("HighLowPerChgCheck");


            }
        }
        /// <summary>
        /// Enables the percent-change value text box.
        /// </summary>
        private bool _isChgPerValEnv;
        public bool isChgPerValEnv
        {
            get { return _isChgPerValEnv; }
            set
            {
                _isChgPerValEnv = value;
                NotifyPropertyChanged("isChgPerValEnv");
            }
        }

        /// <summary>
        /// Percent-change threshold kept as text. AddUpd_HighLow_Method reformats it to one decimal
        /// place and writes the result back here, and SetAlertMemory parses it as a decimal.
        /// </summary>
        private string _HighLowPerChg;
        public string HighLowPerChg
        {
            get { return this._HighLowPerChg; }
            set
            {
                this._HighLowPerChg = value;
                this.NotifyPropertyChanged("HighLowPerChg");
            }
        }
        /// <summary>
        /// Stored in each high/low row as "Y" or "N", like UpperLowerCheck below.
        /// </summary>
        private bool _HighLow52WkCheck;
        public bool HighLow52WkCheck
        {
            get { return this._HighLow52WkCheck; }
            set
            {
                this._HighLow52WkCheck = value;
                this.NotifyPropertyChanged("HighLow52WkCheck");
            }
        }

        private bool _UpperLowerCheck;
        public bool UpperLowerCheck
        {
            get { return this._UpperLowerCheck; }
            set
            {
                this._UpperLowerCheck = value;
                this.NotifyPropertyChanged("UpperLowerCheck");
            }
        }

        /// <summary>
        /// Selecting a high/low grid row loads it into the editor. The load sets
        /// GroupSelectedHighLow, whose setter clears the grid selection before the row's own fields
        /// are copied in.
        /// </summary>
        private HighLowAlertModel _SelectedHighLowItem;
        public HighLowAlertModel SelectedHighLowItem
        {
            get { return this._SelectedHighLowItem; }
            set
            {
                this._SelectedHighLowItem = value;
                this.PopulateHighLowData(value);
                this.NotifyPropertyChanged("SelectedHighLowItem");
            }
        }
        private RelayCommand _AddUpd_HighLow;
        public RelayCommand AddUpd_HighLow
        {
            get
            {
                if (this._AddUpd_HighLow == null)
                    this._AddUpd_HighLow = new RelayCommand(Obj => this.AddUpd_HighLow_Method());

                return this._AddUpd_HighLow;
            }
        }

        private RelayCommand _Delete_HighLow;
        public RelayCommand Delete_HighLow
        {
            get
            {
                if (this._Delete_HighLow == null)
                    this._Delete_HighLow = new RelayCommand(Obj => this.Delete_HighLow_Method());

                return this._Delete_HighLow;
            }
        }

        /// <summary>
        /// Saved high/low rows, at most one per group because AddUpd_HighLow_Method replaces a row
        /// with the same Group. Like the other static collections, it is replaced each time the
        /// constructor runs.
        /// </summary>
        private static ObservableCollection<HighLowAlertModel> _AlertSettHighLowCollection;
        public static ObservableCollection<HighLowAlertModel> AlertSettHighLowCollection
        {
            get { return _AlertSettHighLowCollection; }
            set
            {
                _AlertSettHighLowCollection = value;
                NotifyStaticPropertyChanged("AlertSettHighLowCollection");
            }
        }

        #endregion
        #region ScripAlert

        /// <summary>
        /// Enables the custom scrip editors; turned on by Modify and off by Apply in
        /// Apply_Alerts_Method.
        /// </summary>
        private bool _isCustomScripEnable;
        public bool isCustomScripEnable
        {
            get { return this._isCustomScripEnable; }
            set
            {
                this._isCustomScripEnable = value;
                this.NotifyPropertyChanged("isCustomScripEnable");
            }
        }

        private string _ScripSelected;
        /// <summary>
        /// Changing the scrip loads its saved band into the editor, or resets the editor to an
        /// empty percentage band, before the change is announced.
        /// </summary>
        public string ScripSelected
        {
            get { return this._ScripSelected; }
            set
            {
                this._ScripSelected = value;
                this.PopulateScripAlertData(value);
                this.NotifyPropertyChanged("ScripSelected");
            }
        }

        private bool _PriceCheck;
        /// <summary>
        /// Choosing price mode relabels the range captions, hides the percent signs and loads the
        /// current scrip's saved lower and upper price strings into the text boxes. Setting it to
        /// false only stores the value; PercentageCheck does the switch the other way.
        /// </summary>
        public bool PriceCheck
        {
            get { return this._PriceCheck; }
            set
            {
                this._PriceCheck = value;
                this.NotifyPropertyChanged("PriceCheck");
                if (value)
                {
                    this.NegativePercentageLabel = "Hidden";
                    this.PositivePercentageLabel = "Hidden";
                    this.LessThanContent = "LTP Crosses Below \nLower Price";
                    this.MoreThanContent = "LTP Crosses Above \nUpper Price";
                    this.PopulateScripDataForPriceCheck();
                }

            }
        }
        private bool _PercentageCheck;
        /// <summary>
        /// Percentage mode shows the percent signs, relabels the captions and loads the saved
        /// percentages. Switching mode shows the other form of the same row: a percentage row of 2
        /// and 3 on a previous close of 2500.00 shows 2450 and 2575 in price mode, while a price
        /// row shows 0 and 0 in percentage mode because its percentages are stored as zero.
        /// </summary>
        public bool PercentageCheck
        {
            get { return this._PercentageCheck; }
            set
            {
                this._PercentageCheck = value;
                this.NotifyPropertyChanged("PercentageCheck");
                if (value)
                {
                    this.NegativePercentageLabel = "Visible";
                    this.PositivePercentageLabel = "Visible";
                    this.LessThanContent = "LTP % Change \nLess Than";
                    this.MoreThanContent = "LTP % Change \nMore Than";
                    this.PopulateScripDataForPercentageCheck();
                }

            }
        }
        private string _NegativePercentageLabel;
        public string NegativePercentageLabel
        {
            get { return this._NegativePercentageLabel; }
            set
            {
                this._NegativePercentageLabel = value;
                this.NotifyPropertyChanged("NegativePercentageLabel");
            }
        }

        private string _PositivePercentageLabel;
        public string PositivePercentageLabel
        {
            get { return this._PositivePercentageLabel; }
            set
            {
                this._PositivePercentageLabel = value;
                this.NotifyPropertyChanged("PositivePercentageLabel");
            }
        }

        private string _LessThanContent;
        public string LessThanContent
        {
            get { return this._LessThanContent; }
            set
            {
                this._LessThanContent = value;
                this.NotifyPropertyChanged("LessThanContent");
            }
        }
        private string _MoreThanContent;
        public string MoreThanContent
        {
            get { return this._MoreThanContent; }
            set
            {
                this._MoreThanContent = value;
                this.NotifyPropertyChanged("MoreThanContent");
            }
        }
        /// <summary>
        /// In price mode LowerRange and HigherRange are prices as typed; in percentage mode they
        /// are percentages, the lower one entered as a positive number. AddUpd_ScripAlert_Method
        /// parses LowerRangeStr and HigherRangeStr into them.
        /// </summary>
        private double _LowerRange;
        public double LowerRange
        {
            get { return this._LowerRange; }
            set
            {
                this._LowerRange = value;
                this.NotifyPropertyChanged("LowerRange");
            }
        }
        private double _HigherRange;

        public double HigherRange
        {
            get { return this._HigherRange; }
            set
            {
                this._HigherRange = value;
                this.NotifyPropertyChanged("HigherRange");
            }
        }
        private string _LowerRangeStr;
        public string LowerRangeStr
        {
            get { return this._LowerRangeStr; }
            set
            {
                this._LowerRangeStr = value;
                this.NotifyPropertyChanged("LowerRangeStr");
            }
        }
        private string _HigherRangeStr;

        public string HigherRangeStr
        {
            get { return this._HigherRangeStr; }
            set
            {
                this._HigherRangeStr = value;
                this.NotifyPropertyChanged("HigherRangeStr");
            }
        }

        private ScripAlertModel _SelectedScripItem;
        /// <summary>
        /// Before a clicked row is loaded, Calculate_UpperLowerOnClick recomputes the stored prices
        /// of a percentage row from the latest previous close, so the price strings reflect current
        /// market data. The row is then loaded into the editor; that load sets ScripSelected, whose
        /// setter clears the grid's selection.
        /// </summary>
        public ScripAlertModel SelectedScripItem
        {
            get { return this._SelectedScripItem; }
            set
            {
                this._SelectedScripItem = value;
                if (value != null)
                    this.Calculate_UpperLowerOnClick(_SelectedScripItem.ScripId);
                this.NotifyPropertyChanged("SelectedScripItem");
                this.PopulateScripAlertData(value);
            }
        }
        private RelayCommand _AddUpd_ScripAlert;
        public RelayCommand AddUpd_ScripAlert
        {
            get
            {
                if (this._AddUpd_ScripAlert == null)
                    this._AddUpd_ScripAlert = new RelayCommand(Obj => this.AddUpd_ScripAlert_Method());

                return this._AddUpd_ScripAlert;
            }
        }

        private RelayCommand _Delete_ScripAlert;
        public RelayCommand Delete_ScripAlert
        {
            get
            {
                if (this._Delete_ScripAlert == null)
                    this._Delete_ScripAlert = new RelayCommand(Obj => this.Delete_ScripAlert_Method());

                return this._Delete_ScripAlert;
            }
        }
        /// <summary>
        /// Saves through the static method with AutoFile false, so a save dialog is shown and an
        /// empty list only produces a message.
        /// </summary>
        private RelayCommand _SaveAlerts;
        public RelayCommand SaveAlerts
        {
            get
            {
                if (this._SaveAlerts == null)
                    this._SaveAlerts = new RelayCommand(Obj => Save_CustomScripAlert_Method(false));

                return this._SaveAlerts;
            }
        }
        private RelayCommand _LoadAlerts;
        /// <summary>
        /// Loads with AutoFile false: the user first confirms that the current rows will be
        /// replaced and then picks a CSV file.
        /// </summary>
        public RelayCommand LoadAlerts
        {
            get
            {
                if (this._LoadAlerts == null)
                    this._LoadAlerts = new RelayCommand(Obj => Load_CustomScripAlert_Method(false));

                return this._LoadAlerts;
            }
        }
        /// <summary>
        /// Bound to the Escape key; hides the window rather than closing it.
        /// </summary>
        private RelayCommand _CloseWindowsOnEscape;
        public RelayCommand CloseWindowsOnEscape
        {
            get
            {
                if (this._CloseWindowsOnEscape == null)
                    this._CloseWindowsOnEscape = new RelayCommand(e => this.EscapeUsingUserControl(e));

                return this._CloseWindowsOnEscape;
            }
        }
        /// <summary>
        /// One command serves both the Modify and Apply button states; Apply_Alerts_Method decides
        /// which by reading the button text.
        /// </summary>
        private RelayCommand _Apply_Alerts;
        public RelayCommand Apply_Alerts
        {
            get
            {
                if (this._Apply_Alerts == null)
                    this._Apply_Alerts = new RelayCommand(Obj => this.Apply_Alerts_Method());

                return this._Apply_Alerts;
            }
        }

        /// <summary>
        /// Double-clicking a scrip row opens the best-five view for that row's scrip code.
        /// </summary>
        private RelayCommand _DataGridDoubleClick_ScripAlert;
        public RelayCommand DataGridDoubleClick_ScripAlert
        {
            get
            {
                if (this._DataGridDoubleClick_ScripAlert == null)
                    this._DataGridDoubleClick_ScripAlert = new RelayCommand(e => this.DataGrid_DoubleClick_ScripAlert());

                return this._DataGridDoubleClick_ScripAlert;
            }
        }


        /// <summary>
        /// Same label as btnModifyApplyContent without the access-key underscore;
        /// Apply_Alerts_Method keeps the two in step.
        /// </summary>
        private string _btnModifyApplyContent2 = "Modify Alerts";
        public string btnModifyApplyContent2
        {
            get { return this._btnModifyApplyContent2; }
            set
            {
                this._btnModifyApplyContent2 = value;
                this.NotifyPropertyChanged("btnModifyApplyContent2");
            }
        }

        /// <summary>
        /// This label is also the mode state: Apply_Alerts_Method compares it with "_Modify Alerts"
        /// to choose between entering modify mode and applying, so the literal here and the one
        /// there must stay identical. The underscore marks the WPF access key.
        /// </summary>
        private string _btnModifyApplyContent = "_Modify Alerts";
        public string btnModifyApplyContent
        {
            get { return this._btnModifyApplyContent; }
            set
            {
                this._btnModifyApplyContent = value;
                this.NotifyPropertyChanged("btnModifyApplyContent");
            }
        }

        /// <summary>
        /// Opens the font dialog for the grids of the separate AlertCatcher window; the handler is
        /// static and does not use this instance.
        /// </summary>
        private RelayCommand _FontSelect;
        public RelayCommand FontSelect
        {
            get
            {
                if (this._FontSelect == null)
                    this._FontSelect = new RelayCommand(e => FontSelection());

                return this._FontSelect;
            }
        }

        private RelayCommand _AlertHistorySave;
        /// <summary>
        /// Runs AlertHistory_Show, which copies the alert log to a file the user picks.
        /// </summary>
        public RelayCommand AlertHistorySave
        {
            get
            {
                if (this._AlertHistorySave == null)
                    this._AlertHistorySave = new RelayCommand(Obj => this.AlertHistory_Show());
                return this._AlertHistorySave;
            }
        }

        /// <summary>
        /// Cleared while AlertHistory_Show runs and set back in its finally block, even when the
        /// copy fails.
        /// </summary>
        private bool _AlertHistoryBtnEnable;
        public bool AlertHistoryBtnEnable
        {
            get { return this._AlertHistoryBtnEnable; }
            set
            {
                this._AlertHistoryBtnEnable = value;
                this.NotifyPropertyChanged("AlertHistoryBtnEnable");
            }
        }
        #endregion
        #region OtherAlerts

        /// <summary>
        /// Static copy of SoundScripAlertCheck, kept current by that property's setter, for readers
        /// that have no instance.
        /// </summary>
        public static bool LtpSoundAlert;
        private bool _SoundScripAlertCheck;
        /// <summary>
        /// Stored as SOUND in the SCRIP ALERTS section on apply and read back by
        /// Load_Alerts_Method.
        /// </summary>
        public bool SoundScripAlertCheck
        {
            get { return this._SoundScripAlertCheck; }
            set
            {
                this._SoundScripAlertCheck = value;
                this.NotifyPropertyChanged("SoundScripAlertCheck");
                LtpSoundAlert = value;
            }
        }


        #endregion

        #region ScripAlert

        /// <summary>
        /// Saved custom scrip rows. AddUpd_ScripAlert_Method keeps one row per ScripId by
        /// replacing, but Load_CustomScripAlert_Method appends each CSV line as read.
        /// SetAlertMemory keys the rows by ScripCode, and the CSV save and load methods write and
        /// read this collection.
        /// </summary>
        private static ObservableCollection<ScripAlertModel> _AlertSettScripAlertCollection;
        public static ObservableCollection<ScripAlertModel> AlertSettScripAlertCollection
        {
            get { return _AlertSettScripAlertCollection; }
            set
            {
                _AlertSettScripAlertCollection = value;
                NotifyStaticPropertyChanged("AlertSettScripAlertCollection");
            }
        }
        #endregion

        /// <summary>
        /// Market-watch file names found under Profile/MarketWatch, without extension.
        /// Load_Alerts_Method only accepts a saved market-watch row whose name appears in this
        /// list.
        /// </summary>
        private ObservableCollection<string> _AlertScripProfilingCombo;
        public ObservableCollection<string> AlertScripProfilingCombo
        {
            get
            { return _AlertScripProfilingCombo; }
            set
            {
                _AlertScripProfilingCombo = value;
                NotifyPropertyChanged("AlertScripProfilingCombo");
            }
        }

        private List<String> _AlertSettComboGroup;
        /// <summary>
        /// Group names taken from the MasterSharedMemory.GroupWiseLimitDict keys and sorted.
        /// Load_Alerts_Method probes INI keys only for these groups, so saved settings for a group
        /// absent from the list are not loaded.
        /// </summary>
        public List<String> AlertSettComboGroup
        {
            get
            {
                return _AlertSettComboGroup;
            }
            set
            {
                _AlertSettComboGroup = value;
                NotifyPropertyChanged("AlertSettComboGroup");
            }
        }

        private List<String> _AlertSettComboScrip;
        /// <summary>
        /// Scrip ids offered for custom alerts, filled and sorted by DisplayScripDropDown.
        /// </summary>
        public List<String> AlertSettComboScrip
        {
            get
            {
                return _AlertSettComboScrip;
            }
            set
            {
                _AlertSettComboScrip = value;
                NotifyPropertyChanged("AlertSettComboScrip");
            }
        }



        private bool _Enable4L6LCheck;
        /// <summary>
        /// Unlike most settings, this one is saved the moment it changes: the setter writes
        /// ENABLE4L6LALERTS to the INI file and to the alert memory without waiting for Apply.
        /// TryAdd inserts the key when it is absent and the indexer then overwrites it, so the
        /// memory always ends up holding the new value. Load_Alerts_Method assigns this property
        /// too, which writes the loaded value straight back.
        /// </summary>
        public bool Enable4L6LCheck
        {
            get
            {
                return _Enable4L6LCheck;
            }
            set
            {
                _Enable4L6LCheck = value;
                TitleBarHelperClass.WritePrivateProfileString("ALERTS PROFILE", "ENABLE4L6LALERTS", value.ToString(), MainWindowVM.AlertsINIPath.ToString());
                SubscribeAlertMemory.objAlertCatcherSet.TryAdd("ENABLE4L6L", value);
                SubscribeAlertMemory.objAlertCatcherSet["ENABLE4L6L"] = value;
                NotifyPropertyChanged("Enable4L6LCheck");

            }
        }

        private static bool _EnableOrderEntryCheck;
        /// <summary>
        /// Static, so it can be reached without an instance. Every assignment, including the one in
        /// Load_Alerts_Method, writes SELECTORDERENTRYCHECK to the INI file at once and raises
        /// StaticPropertyChanged.
        /// </summary>
        public static bool EnableOrderEntryCheck
        {
            get
            {
                return _EnableOrderEntryCheck;
            }
            set
            {
                _EnableOrderEntryCheck = value;
                TitleBarHelperClass.WritePrivateProfileString("ALERTS PROFILE", "SELECTORDERENTRYCHECK", value.ToString(), MainWindowVM.AlertsINIPath.ToString());
                NotifyStaticPropertyChanged("EnableOrderEntryCheck");
            }
        }

        private bool _isModifySelected;
        /// <summary>
        /// True between pressing Modify and pressing Apply. The HighLowCheck and HighLowPerChgCheck
        /// setters only enable the percent-change controls while it is true.
        /// </summary>
        public bool isModifySelected
        {
            get
            {
                return _isModifySelected;
            }
            set
            {
                _isModifySelected = value;
                NotifyPropertyChanged("isModifySelected");
            }
        }

        /// <summary>
        /// Order matters here. The collections are replaced first because the dropdown fillers
        /// trigger populate methods that read them. Both dropdowns must be filled before
        /// Load_Alerts_Method, which only creates rows for known groups and market-watch files.
        /// DisplayGroupDropDown indexes element 0, so an empty group dictionary throws. Several
        /// setters reached from here call into the AlertCatcherSetting window's grids, so that
        /// window must already be open when the view model is built.
        /// </summary>
        public AlertCatcherSettingVM()
        {
            LargeValQtyAlertCollection = new ObservableCollection<LargeValueQtyModel>();
            AlertSettHighLowCollection = new ObservableCollection<HighLowAlertModel>();
            AlertSettScripAlertCollection = new ObservableCollection<ScripAlertModel>();
            AlertScripProfilingCombo = new ObservableCollection<string>();
            AlertSettComboGroup = new List<string>();
            AlertSettComboScrip = new List<String>();


            PopulatingScripProfilingDropDown();
            DisplayGroupDropDown();
            
            // When the alerts INI file is absent, Profile/DefaultAlertSetting.ini under the
            // current directory is copied into its place before anything is read, so a first run
            // starts from the default settings.
            if (!File.Exists(MainWindowVM.AlertsINIPath.ToString()))
            {
                DirectoryInfo DefaultAlertIni = new DirectoryInfo(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, "Profile/DefaultAlertSetting.ini")));
                if (File.Exists(DefaultAlertIni.ToString()))
                    File.Copy(DefaultAlertIni.ToString(), MainWindowVM.AlertsINIPath.ToString(), true);
             }

            Load_Alerts_Method();        
            // The group pickers were already set by DisplayGroupDropDown while the collections
            // were still empty; assigning them again after Load_Alerts_Method reloads the editors
            // from the rows just read. SetAlertMemory at the end publishes the loaded settings, so
            // alerts are active without the user pressing Apply.
            ValQtyGroupCheck = true;
            GroupSelectedValQty = this.AlertSettComboGroup[0];
            GroupSelectedHighLow = this.AlertSettComboGroup[0];
            PercentageCheck = true;
            LowerRangeStr = string.Empty;
            HigherRangeStr = string.Empty;
            // The default scrip CSV is read before DisplayScripDropDown selects the first scrip,
            // so that selection can show the scrip's saved band. When Profile/DefaultAlerts.CSV
            // does not exist the load returns quietly and the list stays empty.
            Load_CustomScripAlert_Method(true);
            DisplayScripDropDown();
            SetAlertMemory();
            AlertHistoryBtnEnable = true;
        }

        /// <summary>
        /// The window is hidden, not closed, so it and this view model, together with any unapplied
        /// edits, remain for the next time it is shown. Its owner is re-enabled, focused and
        /// activated first so control returns there, and the window is passed to
        /// CommonFunctions.SetWindowsLocation and removed from the common window list before it is
        /// hidden.
        /// </summary>
        private void EscapeUsingUserControl(object e)
        {
            AlertCatcherSetting window = Application.Current.Windows.OfType<AlertCatcherSetting>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(window);
            if (window.Owner != null)
            {
                window.Owner.IsEnabled = true;
                window.Owner.Focus();
                window.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(window?.Name);
            window?.Hide();
            MainWindowVM.FocusOnMainWindow.Invoke();
        }


        /// <summary>
        /// Lists the .csv files directly inside Profile/MarketWatch under the current directory and
        /// selects the first, which reloads the market-watch editor. Names are added in the order
        /// Directory.EnumerateFiles returns them, without sorting. If the folder is absent or
        /// unreadable, the exception is logged and the list stays empty, leaving
        /// AlertScripProfComboSelectedItem null, which AddUpd_ValQty_Method reports in market-watch
        /// mode.
        /// </summary>
        public void PopulatingScripProfilingDropDown()
        {
            try
            {
                AlertScripProfilingCombo.Clear();
                string fileExt = "*.csv";

                DirectoryInfo ScripProfilingScripsFile = new DirectoryInfo(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, "Profile/MarketWatch/")));
                IEnumerable<string> ScripProfWatchFiles = Directory.EnumerateFiles(ScripProfilingScripsFile.ToString(), fileExt).
                    Select(fullFilename => Path.GetFileNameWithoutExtension(fullFilename));

                foreach (string scripFile in ScripProfWatchFiles)
                {
                    AlertScripProfilingCombo.Add(scripFile);
                }
                if (AlertScripProfilingCombo.Count > 0)
                    this.AlertScripProfComboSelectedItem = AlertScripProfilingCombo[0];
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// Validates the editor, builds a row, merges it into LargeValQtyAlertCollection and
        /// selects it in the grid. In Any mode at least one of value and quantity must be given and
        /// not "0"; in Both mode each must be. For example, Any with an empty value and quantity
        /// "500" passes and is saved with value 0, while Both with value "10" and an empty quantity
        /// is refused with the volume message. Each failure shows a message and returns without
        /// touching the collection.
        /// </summary>
        private void AddUpd_ValQty_Method()
        {
            #region Validate and Populate
            LargeValueQtyModel alertValueModel;

            // Market-watch mode needs a selected market-watch file; the list is empty when
            // Profile/MarketWatch holds no .csv files.
            if (ValQtyGroupCheck == false && AlertScripProfComboSelectedItem == null)
            {
                MessageBox.Show("No Market Watch Present For User. Please Configure It From Scrip Profile Screen.", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            if (isAnyChecked)
            {
                if (string.IsNullOrEmpty(Valuestr) && string.IsNullOrEmpty(Qtystr))
                {
                    MessageBox.Show("Value Not Provided for Large Value or Large Volume Alert.  ", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                if (Valuestr == "0" && Qtystr == "0")
                {
                    MessageBox.Show("Value Not Provided for Large Value or Large Volume Alert.  ", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                if (string.IsNullOrEmpty(Valuestr) && Qtystr == "0")
                {
                    MessageBox.Show("Value Not Provided for Large Value or Large Volume Alert.  ", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                if (Valuestr == "0" && string.IsNullOrEmpty(Qtystr))
                {
                    MessageBox.Show("Value Not Provided for Large Value or Large Volume Alert.  ", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }

            }
            // Both mode repeats the shared cases and then checks each side on its own, so the
            // message names the side that is missing, value first and then volume.
            if (isBothChecked)
            {
                if (string.IsNullOrEmpty(Valuestr) && string.IsNullOrEmpty(Qtystr))
                {
                    MessageBox.Show("Value Not Provided for Large Value and Large Volume Alert.  ", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                if (Valuestr == "0" && Qtystr == "0")
                {
                    MessageBox.Show("Value Not Provided for Large Value and Large Volume Alert.  ", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                if (string.IsNullOrEmpty(Valuestr) && Qtystr == "0")
                {
                    MessageBox.Show("Value Not Provided for Large Value and Large Volume Alert.  ", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                if (Valuestr == "0" && string.IsNullOrEmpty(Qtystr))
                {
                    MessageBox.Show("Value Not Provided for Large Value and Large Volume Alert.  ", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                if (string.IsNullOrEmpty(Valuestr))
                {
                    MessageBox.Show("Value Not Provided for Large Value Alert.  ", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                if (Valuestr == "0")
                {
                    MessageBox.Show("Value Not Provided for Large Value Alert.  ", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                if (string.IsNullOrEmpty(Qtystr))
                {
                    MessageBox.Show("Value Not Provided for Large Volume Alert.  ", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                if (Qtystr == "0")
                {
                    MessageBox.Show("Value Not Provided for Large Volume Alert.  ", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
            }

            alertValueModel = new LargeValueQtyModel();
            // Empty text becomes 0; other text goes through Convert.ToInt64, which throws a
            // FormatException on non-numeric input.
            if (!string.IsNullOrEmpty(Qtystr))
                Qty = Convert.ToInt64(Qtystr);
            else
                Qty = 0;

            if (!string.IsNullOrEmpty(Valuestr))
                Values = Convert.ToInt64(Valuestr);
            else
                Values = 0;

            alertValueModel.ValuesForGroup = Values;
            alertValueModel.QtyForGroup = Qty;

            // AlertTypeForLargeValQty is the text form of BothAlert, "Both" or "Any";
            // Load_Alerts_Method derives it the same way from the saved flag.
            if (isBothChecked)
            {
                alertValueModel.BothAlert = true;
                alertValueModel.AlertTypeForLargeValQty = "Both";
            }
            else
            {
                alertValueModel.BothAlert = false;
                alertValueModel.AlertTypeForLargeValQty = "Any";
            }

            // A row is identified by its name together with IsSelectedGroup, so a group and a
            // market watch that share a name are separate rows.
            if (ValQtyGroupCheck)
            {
                alertValueModel.GroupForLargeValueAndQty = GroupSelectedValQty;
                alertValueModel.IsSelectedGroup = true;
            }
            else
            {
                alertValueModel.GroupForLargeValueAndQty = AlertScripProfComboSelectedItem;
                alertValueModel.IsSelectedGroup = false;
            }
            // Merging rules: a group row replaces the saved row for the same group. A market-watch
            // row replaces the saved market-watch row when the names match, and asks before
            // replacing it when they differ. Either way the loop stops there, and if the user
            // answers No nothing is added. This method therefore never adds a second market-watch
            // row, which matches the single LVQ_MKTWCH_NAME key Apply_Alerts_Method writes.
            bool CheckState = false;
            for (int i = 0; i < LargeValQtyAlertCollection.Count; i++)
            {
                if (LargeValQtyAlertCollection[i].IsSelectedGroup == true)
                {
                    if (LargeValQtyAlertCollection[i].GroupForLargeValueAndQty == alertValueModel.GroupForLargeValueAndQty)
                    {
                        if (LargeValQtyAlertCollection[i].IsSelectedGroup == alertValueModel.IsSelectedGroup)
                        {
                            CheckState = true;
                            LargeValQtyAlertCollection[i] = alertValueModel;
                            break;
                        }
                    }
                }
                else
                {
                    if (LargeValQtyAlertCollection[i].IsSelectedGroup == alertValueModel.IsSelectedGroup)
                    {
                        if (LargeValQtyAlertCollection[i].GroupForLargeValueAndQty == alertValueModel.GroupForLargeValueAndQty)
                        {
                            LargeValQtyAlertCollection[i] = alertValueModel;
                        }
                        else
                        {
                            if (MessageBoxResult.Yes == MessageBox.Show("Do you want to replace existing MarketWatch?", "Message", MessageBoxButton.YesNo))
                                LargeValQtyAlertCollection[i] = alertValueModel;
                        }
                        CheckState = true;
                        break;
                    }
                }
            }
            // Reached only when no row matched, so the first entry for a name is appended at the
            // end of the collection.
            if (!CheckState)
                LargeValQtyAlertCollection.Add(alertValueModel);

            #endregion
            // Finds the row just stored and selects it in the window's grid. SelectedItem is set
            // to null first so that selecting the row always counts as a change; the row is then
            // scrolled into view and the grid takes focus.
            if (LargeValQtyAlertCollection != null && LargeValQtyAlertCollection.Count > 0)
            {
                int indexToSelect = LargeValQtyAlertCollection.IndexOf(LargeValQtyAlertCollection.Where(x => x.GroupForLargeValueAndQty == alertValueModel.GroupForLargeValueAndQty && x.IsSelectedGroup == alertValueModel.IsSelectedGroup).FirstOrDefault());
                if (indexToSelect >= 0)
                {
                    DataGrid dataGrid = null;
                    dataGrid = Application.Current.Windows.OfType<AlertCatcherSetting>().FirstOrDefault().ValQtyAlertGrid;
                    Application.Current.Windows.OfType<AlertCatcherSetting>().FirstOrDefault().ValQtyAlertGrid.UnselectAll();
                    dataGrid.SelectedItem = null;
                    dataGrid.SelectedItem = LargeValQtyAlertCollection[indexToSelect];
                    dataGrid.ScrollIntoView(LargeValQtyAlertCollection[indexToSelect]);
                    dataGrid.Focus();
                }
            }
        }

        /// <summary>
        /// Removes the selected row without asking. If it is the row the editor currently shows,
        /// the editor resets to empty text with Any selected. Because &amp;&amp; binds tighter than
        /// ||, the test reads: a group row named like the selected group, or a market-watch row
        /// named like the selected market-watch file. Only the collection changes here; the alert
        /// memory and the INI file are rewritten on the next Apply.
        /// </summary>
        public void Delete_ValQty_Method()
        {
            if (SelectedValQtyItem == null)
            {
                MessageBox.Show("Please Select the Group/MarketWatch  to delete", "Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            if (SelectedValQtyItem != null)
            {
                string deletedGroupName = SelectedValQtyItem.GroupForLargeValueAndQty;
                bool IsForGroup = SelectedValQtyItem.IsSelectedGroup;
                LargeValQtyAlertCollection.Remove(SelectedValQtyItem);

                if (IsForGroup && deletedGroupName == GroupSelectedValQty || IsForGroup == false && deletedGroupName == AlertScripProfComboSelectedItem)
                {
                    Values = 0;
                    Qty = 0;
                    Valuestr = string.Empty;
                    Qtystr = string.Empty;
                    isBothChecked = false;
                    isAnyChecked = true;
                }
            }
        }

        /// <summary>
        /// Reloads the value/volume editor for the picker the mode uses: the group picker when
        /// IsGroupSelected is true, the market-watch picker otherwise. It looks for a row with that
        /// name and the same kind; when found it copies value, quantity and Any/Both, and when not
        /// found, or when the picker is empty, it clears the fields with Any selected. The grid
        /// selection is cleared only when there is a name to look up.
        /// </summary>
        public void PopulateValQtyData(bool IsGroupSelected)
        {
            string GroupToSearch;
            if (IsGroupSelected)
                GroupToSearch = GroupSelectedValQty;
            else
                GroupToSearch = AlertScripProfComboSelectedItem;

            if (GroupToSearch != null)
            {
                Application.Current.Windows.OfType<AlertCatcherSetting>().FirstOrDefault().ValQtyAlertGrid.UnselectAll();
                bool CheckState = false;
                for (int i = 0; i < LargeValQtyAlertCollection.Count; i++)
                {
                    if (LargeValQtyAlertCollection[i].GroupForLargeValueAndQty == GroupToSearch && LargeValQtyAlertCollection[i].IsSelectedGroup == IsGroupSelected)
                    {
                        CheckState = true;
                        Values = LargeValQtyAlertCollection[i].ValuesForGroup;
                        Qty = LargeValQtyAlertCollection[i].QtyForGroup;
                        Valuestr = Values.ToString();
                        Qtystr = Qty.ToString();
                        if (LargeValQtyAlertCollection[i].BothAlert)
                        {
                            isBothChecked = true;
                            isAnyChecked = false;
                        }
                        else
                        {
                            isBothChecked = false;
                            isAnyChecked = true;
                        }
                        break;
                    }
                }
                if (!CheckState)
                {
                    Values = 0;
                    Qty = 0;
                    Valuestr = string.Empty;
                    Qtystr = string.Empty;
                    isBothChecked = false;
                    isAnyChecked = true;
                }
            }
            else
            {
                Values = 0;
                Qty = 0;
                Valuestr = string.Empty;
                Qtystr = string.Empty;
                isBothChecked = false;
                isAnyChecked = true;
            }

        }

        /// <summary>
        /// Same lookup as the overload above, with the name passed in by the two picker setters. A
        /// null name leaves the fields untouched instead of clearing them. Loaded numbers are
        /// written back as plain text, so a saved quantity of 0 shows as "0" rather than an empty
        /// box.
        /// </summary>
        public void PopulateValQtyData(string Group, bool IsGroupSelected)
        {
            if (Group != null)
            {
                Application.Current.Windows.OfType<AlertCatcherSetting>().FirstOrDefault().ValQtyAlertGrid.UnselectAll();
                bool CheckState = false;
                for (int i = 0; i < LargeValQtyAlertCollection.Count; i++)
                {
                    if (LargeValQtyAlertCollection[i].GroupForLargeValueAndQty == Group && LargeValQtyAlertCollection[i].IsSelectedGroup == IsGroupSelected)
                    {
                        CheckState = true;
                        Values = LargeValQtyAlertCollection[i].ValuesForGroup;
                        Qty = LargeValQtyAlertCollection[i].QtyForGroup;
                        Valuestr = Values.ToString();
                        Qtystr = Qty.ToString();
                        if (LargeValQtyAlertCollection[i].BothAlert)
                        {
                            isBothChecked = true;
                            isAnyChecked = false;
                        }
                        else
                        {
                            isBothChecked = false;
                            isAnyChecked = true;
                        }
                        break;
                    }
                }
                if (!CheckState)
                {
                    Values = 0;
                    Qty = 0;
                    Valuestr = string.Empty;
                    Qtystr = string.Empty;
                    isBothChecked = false;
                    isAnyChecked = true;
                }
            }

        }

        /// <summary>
        /// Loads a grid row into the editor. Setting the radio and the picker first runs the other
        /// overloads, which look the row up again in the collection; the direct copies below then
        /// set the same fields from the row passed in. A null row, as when the grid selection is
        /// cleared, changes nothing.
        /// </summary>
        public void PopulateValQtyData(LargeValueQtyModel alertValueModel)
        {
            if (alertValueModel != null)
            {
                if (alertValueModel.IsSelectedGroup)
                {
                    ValQtyGroupCheck = true;
                    GroupSelectedValQty = alertValueModel.GroupForLargeValueAndQty;
                }
                else
                {
                    ValQtyMktWatchCheck = true;
                    AlertScripProfComboSelectedItem = alertValueModel.GroupForLargeValueAndQty;
                }
                Values = alertValueModel.ValuesForGroup;
                Qty = alertValueModel.QtyForGroup;
                Valuestr = Values.ToString();
                Qtystr = Qty.ToString();
                if (alertValueModel.BothAlert)
                {
                    isBothChecked = true;
                    isAnyChecked = false;
                }
                else
                {
                    isBothChecked = false;
                    isAnyChecked = true;
                }
            }
        }

        /// <summary>
        /// Adds each group key from MasterSharedMemory.GroupWiseLimitDict once, sorts the list with
        /// the default string comparer and selects the first entry for both the value/volume and
        /// high/low pickers. An empty dictionary leaves the list empty, and indexing element 0 then
        /// throws. Items are added to the existing List, which raises no change notification of its
        /// own.
        /// </summary>
        public void DisplayGroupDropDown()
        {
            foreach (string group in MasterSharedMemory.GroupWiseLimitDict.Keys.ToList())
            {
                if (!this.AlertSettComboGroup.Contains(group))
                    this.AlertSettComboGroup.Add(group);
            }
            this.AlertSettComboGroup.Sort();
            GroupSelectedValQty = this.AlertSettComboGroup[0];
            GroupSelectedHighLow = this.AlertSettComboGroup[0];
        }

        /// <summary>
        /// Builds a high/low row from the four checkboxes and the percent text and merges it by
        /// Group, replacing the existing row for that group or appending a new one. The percent
        /// text is checked only when its box is ticked, and at least one of new high/low, 52-week
        /// and upper/lower must be on; percent change on its own is refused. The merged row is then
        /// selected in the grid as in AddUpd_ValQty_Method.
        /// </summary>
        private void AddUpd_HighLow_Method()
        {
            HighLowAlertModel objHLCollData = new HighLowAlertModel();
            objHLCollData.Group = GroupSelectedHighLow;
            objHLCollData.HighLow = HighLowCheck ? "Y" : "N";

            objHLCollData.HighLowPerChgCheckValue = HighLowPerChgCheck ? "Y" : "N";
            if (HighLowPerChgCheck)
            {
                // These tests run on the text as typed, catching "0" and an empty box; values such
                // as "0.00" or "0.04" are caught after the reformat below turns them into "0.0".
                if (HighLowPerChg == "0")
                {
                    MessageBox.Show("Invalid ChangePercent  ", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                if (HighLowPerChg == "")
                {
                    MessageBox.Show("Invalid ChangePercent  ", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                if (string.IsNullOrEmpty(Convert.ToString(HighLowPerChg)))
                {
                    MessageBox.Show("Invalid ChangePercent  ", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                // Reformats the text to one decimal place and writes it back to the bound
                // property, so the editor shows the normalised value even when a later check
                // refuses it. For example, "5" becomes "5.0" and "0.04" becomes "0.0". Text that
                // both starts and ends with a dot, such as ".", skips the reformat and is refused
                // below. Non-numeric text makes Convert.ToDecimal throw a FormatException.
                if (!HighLowPerChg.StartsWith(".") || !HighLowPerChg.EndsWith("."))
                {
                    HighLowPerChg = string.Format("{0:0.0}", Convert.ToDecimal(HighLowPerChg));
                }
                if (HighLowPerChg == "0.00")
                {
                    MessageBox.Show("Invalid ChangePercent  ", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                if (HighLowPerChg == "0.0")
                {
                    MessageBox.Show("Invalid ChangePercent  ", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                if (!string.IsNullOrEmpty(Convert.ToString(HighLowPerChg)))
                {
                    if (Convert.ToString(HighLowPerChg).Contains("-") && Convert.ToString(HighLowPerChg).StartsWith("-") && Convert.ToString(HighLowPerChg).EndsWith("-"))
                    {
                        MessageBox.Show("Invalid ChangePercent - Contains negative number", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand); return;
                    }
                    if (Convert.ToString(HighLowPerChg).Contains(".") && Convert.ToString(HighLowPerChg).StartsWith(".") && Convert.ToString(HighLowPerChg).EndsWith("."))
                    {
                        MessageBox.Show("Invalid ChangePercent - - Contains only 1 decimal", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand); return;
                    }
                    else if (Convert.ToDecimal(Convert.ToString(HighLowPerChg)) * 100 > 9999)
                    {
                        MessageBox.Show("Invalid ChangePercent - can't be greater than  99.99", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand); return;
                    }
                }
            }
            // An unticked percent box stores an empty string, which Apply_Alerts_Method skips when
            // writing the INI file and SetAlertMemory skips when parsing.
            objHLCollData.HighLowPerChg = (HighLowPerChgCheck) ? HighLowPerChg : ""; ;

            objHLCollData.HighLow52Wk = HighLow52WkCheck ? "Y" : "N";

            objHLCollData.UpperLower = UpperLowerCheck ? "Y" : "N";

            bool CheckState = false;
            if (objHLCollData.UpperLower == "N" && objHLCollData.HighLow52Wk == "N" && objHLCollData.HighLow == "N")
            { MessageBox.Show("Please select type of alert", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand); return; }
            // Rows are matched on Group alone, so each group keeps at most one high/low row and a
            // second add for it replaces the first.
            for (int i = 0; i < AlertSettHighLowCollection.Count; i++)
            {
                if (AlertSettHighLowCollection[i].Group == objHLCollData.Group)
                {
                    CheckState = true;

                    AlertSettHighLowCollection[i] = objHLCollData;
                    break;
                }
            }
            if (!CheckState)
                AlertSettHighLowCollection.Add(objHLCollData);

            if (AlertSettHighLowCollection != null && AlertSettHighLowCollection.Count > 0)
            {
                int indexToSelect = AlertSettHighLowCollection.IndexOf(AlertSettHighLowCollection.Where(x => x.Group == objHLCollData.Group).FirstOrDefault());
                if (indexToSelect >= 0)
                {
                    DataGrid dataGrid = null;
                    dataGrid = Application.Current.Windows.OfType<AlertCatcherSetting>().FirstOrDefault().HighLowAlertGrid;
                    Application.Current.Windows.OfType<AlertCatcherSetting>().FirstOrDefault().HighLowAlertGrid.UnselectAll();
                    dataGrid.SelectedItem = null;
                    dataGrid.SelectedItem = AlertSettHighLowCollection[indexToSelect];
                    dataGrid.ScrollIntoView(AlertSettHighLowCollection[indexToSelect]);
                    dataGrid.Focus();
                }
            }
        }

        /// <summary>
        /// Removes the selected high/low row without a confirmation prompt and, if the row belongs
        /// to the group shown in the editor, clears all four checkboxes and the percent text. The
        /// alert memory is rebuilt from the collection only on the next Apply.
        /// </summary>
        public void Delete_HighLow_Method()
        {
            if (SelectedHighLowItem == null)
            {
                MessageBox.Show("Please Select the Group to delete", "Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            if (SelectedHighLowItem != null)
            {
                string deletedGroupName = SelectedHighLowItem.Group;

                AlertSettHighLowCollection.Remove(SelectedHighLowItem);

                if (deletedGroupName == GroupSelectedHighLow)
                {
                    HighLowCheck = false;
                    HighLowPerChgCheck = false;
                    HighLowPerChg = "";
                    HighLow52WkCheck = false;
                    UpperLowerCheck = false;
                }
            }

        }

        /// <summary>
        /// Loads a group's saved flags into the editor, or clears them when the group has no row.
        /// The order of assignments matters: the HighLowCheck setter may clear the percent-change
        /// box and text, so those are assigned afterwards to restore the saved values. A null group
        /// changes nothing, not even the 52-week visibility.
        /// </summary>
        public void PopulateHighLowData(string Group)
        {
            if (Group != null)
            {
                HideShow52WkForGroup(Group);
                Application.Current.Windows.OfType<AlertCatcherSetting>().FirstOrDefault().HighLowAlertGrid.UnselectAll();
                bool CheckState = false;
                for (int i = 0; i < AlertSettHighLowCollection.Count; i++)
                {
                    if (AlertSettHighLowCollection[i].Group == Group)
                    {
                        CheckState = true;
                        HighLowCheck = (AlertSettHighLowCollection[i].HighLow == "Y") ? true : false;
                        HighLowPerChgCheck = (AlertSettHighLowCollection[i].HighLowPerChgCheckValue == "Y") ? true : false;
                        HighLowPerChg = AlertSettHighLowCollection[i].HighLowPerChg;
                        HighLow52WkCheck = (AlertSettHighLowCollection[i].HighLow52Wk == "Y") ? true : false;
                        UpperLowerCheck = (AlertSettHighLowCollection[i].UpperLower == "Y") ? true : false;
                        break;
                    }
                }
                if (!CheckState)
                {
                    HighLowCheck = false;
                    HighLowPerChgCheck = false;
                    HighLowPerChg = "";
                    HighLow52WkCheck = false;
                    UpperLowerCheck = false;
                }
            }
        }

        /// <summary>
        /// Loads a clicked row. Setting GroupSelectedHighLow runs the string overload, which
        /// reloads the same group from the collection and clears the grid selection; the row's own
        /// values are then copied in the same order.
        /// </summary>
        public void PopulateHighLowData(HighLowAlertModel objHLCollData)
        {
            if (objHLCollData != null)
            {
                HideShow52WkForGroup(objHLCollData.Group);
                GroupSelectedHighLow = objHLCollData.Group;
                HighLowCheck = (objHLCollData.HighLow == "Y") ? true : false;
                HighLowPerChgCheck = (objHLCollData.HighLowPerChgCheckValue == "Y") ? true : false;
                HighLowPerChg = objHLCollData.HighLowPerChg;
                HighLow52WkCheck = (objHLCollData.HighLow52Wk == "Y") ? true : false;
                UpperLowerCheck = (objHLCollData.UpperLower == "Y") ? true : false;
            }
        }

        /// <summary>
        /// Groups "CD", "CM" and "DF" hide the 52-week option and every other group shows it. Only
        /// the visibility changes, so a saved HighLow52Wk value for those groups is kept.
        /// </summary>
        public void HideShow52WkForGroup(string Group)
        {
            if (Group == "CD" || Group == "CM" || Group == "DF")
                is52wkVisibled = "Hidden";
            else
                is52wkVisibled = "Visible";
        }

        /// <summary>
        /// Fills the scrip picker with the distinct ScripId values of instruments of type 'E', 'D'
        /// or 'C' in MasterSharedMemory.objMastertxtDictBaseZALVITRO, sorted, and selects the
        /// first; setting ScripSelected loads that scrip's saved band into the editor. When no
        /// instrument matches, the list stays empty and indexing element 0 throws.
        /// </summary>
        public void DisplayScripDropDown()
        {
            foreach (var data in (MasterSharedMemory.objMastertxtDictBaseZALVITRO.Values.Where(x => x.InstrumentType == 'E' || x.InstrumentType == 'D' || x.InstrumentType == 'C'))
                .Select(x => x.ScripId).ToList())
            {
                string scripId = data;
                if (!this.AlertSettComboScrip.Contains(scripId))
                    this.AlertSettComboScrip.Add(scripId);
            }
            this.AlertSettComboScrip.Sort();
            ScripSelected = this.AlertSettComboScrip[0];
            this.PopulateScripAlertData(ScripSelected);
        }

        /// <summary>
        /// Recomputes the stored lower and upper prices of percentage rows for one scrip from its
        /// previous close; price rows are left alone. The previous close comes from
        /// BroadcastMasterMemory.objScripDetailsConDict when it holds the scrip, else from
        /// MasterSharedMemory.objDicDP, else 0. Prices are integers scaled by 10 to the scrip's
        /// precision: at precision 2, a previous close of 250000 with percentages 2 and 3 gives
        /// 245000 and 257500, shown as "2450.00" and "2575.00".
        /// </summary>
        private void Calculate_UpperLowerOnClick(string ScripId)
        {
            if (ScripId == null)
                return;
            for (int i = 0; i < AlertSettScripAlertCollection.Count; i++)
            {
                if (AlertSettScripAlertCollection[i].ScripId == ScripId)
                {
                    if (!AlertSettScripAlertCollection[i].PriceSelected)
                    {
                        long scripCode = AlertSettScripAlertCollection[i].ScripCode;
                        long PrevClosingPrice = 0;
                        int precision = MasterSharedMemory.objScripMasterDictAll[scripCode].Precision;
                        if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.ContainsKey((int)scripCode))
                            PrevClosingPrice = BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(int)scripCode].PrevClosePrice_l;
                        else if (MasterSharedMemory.objDicDP.ContainsKey((int)scripCode))
                            PrevClosingPrice = MasterSharedMemory.objDicDP[(int)scripCode].PreviousClosePrice;
                        AlertSettScripAlertCollection[i].LowerPrice = Convert.ToInt64(Convert.ToDouble(PrevClosingPrice) - (Convert.ToDouble(PrevClosingPrice) * AlertSettScripAlertCollection[i].LowerPercentage) / 100);
                        AlertSettScripAlertCollection[i].UpperPrice = Convert.ToInt64(Convert.ToDecimal(PrevClosingPrice) + (Convert.ToDecimal(PrevClosingPrice * AlertSettScripAlertCollection[i].UpperPercentage) / 100));

                        // A zero percentage marks a side without a band, so its price is forced to
                        // 0 instead of being left equal to the previous close.
                        if (AlertSettScripAlertCollection[i].LowerPercentage == 0)
                            AlertSettScripAlertCollection[i].LowerPrice = 0;
                        if (AlertSettScripAlertCollection[i].UpperPercentage == 0)
                            AlertSettScripAlertCollection[i].UpperPrice = 0;
                        if (AlertSettScripAlertCollection[i].LowerPercentage == 0 && AlertSettScripAlertCollection[i].UpperPercentage == 0)
                        {
                            AlertSettScripAlertCollection[i].LowerPrice = 0;
                            AlertSettScripAlertCollection[i].UpperPrice = 0;
                        }
                        // Price strings are rebuilt only for precision 4 or 2; for any other
                        // precision the existing strings remain.
                        if (precision == 4)
                        {
                            AlertSettScripAlertCollection[i].LowerPriceString = string.Format("{0:0.0000}", Convert.ToDecimal(AlertSettScripAlertCollection[i].LowerPrice / Math.Pow(10, precision)));
                            AlertSettScripAlertCollection[i].UpperPriceString = string.Format("{0:0.0000}", Convert.ToDecimal(AlertSettScripAlertCollection[i].UpperPrice / Math.Pow(10, precision)));
                        }
                        else if (precision == 2)
                        {
                            AlertSettScripAlertCollection[i].LowerPriceString = string.Format("{0:0.00}", Convert.ToDecimal(AlertSettScripAlertCollection[i].LowerPrice / Math.Pow(10, precision)));
                            AlertSettScripAlertCollection[i].UpperPriceString = string.Format("{0:0.00}", Convert.ToDecimal(AlertSettScripAlertCollection[i].UpperPrice / Math.Pow(10, precision)));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a scrip alert from the editor, validates it for the chosen mode, fills the prices
        /// and display strings, merges it by ScripId and selects it in the grid. The precision is
        /// fetched before validation, so Power is 10 to that precision; precision 2 gives 100, and
        /// a typed price of 2450.5 is stored as 245050.
        /// </summary>
        private void AddUpd_ScripAlert_Method()
        {
            ScripAlertModel objScripAlertCollData = new ScripAlertModel();
            objScripAlertCollData.ScripId = ScripSelected;

            // CommonFunctions.GetScripCodeFromScripID turns the selected id into the numeric code
            // used as the key for precision, previous close and the alert memory.
            objScripAlertCollData.ScripCode = CommonFunctions.GetScripCodeFromScripID(objScripAlertCollData.ScripId);

            objScripAlertCollData.TrgState = "";
            objScripAlertCollData.TrgTime = "";

            int precision = MasterSharedMemory.objScripMasterDictAll[objScripAlertCollData.ScripCode].Precision;
            double Power = Math.Pow(10, precision);

            #region CheckForValidations
            // Price mode needs at least one side. An empty side is stored as price 0, an exact "0"
            // is refused, and negative text or text that starts and ends with a dot is refused.
            // Prices have no upper limit here, unlike the 99.99 cap on percentages below.
            if (PriceCheck)
            {

                if (string.IsNullOrEmpty(LowerRangeStr) && string.IsNullOrEmpty(HigherRangeStr))
                {
                    MessageBox.Show("Invalid Price  ", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand); return;
                }
                if (LowerRangeStr == "0")
                {
                    MessageBox.Show("Invalid Price  ", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand); return;
                }
                if (HigherRangeStr == "0")
                {
                    MessageBox.Show("Invalid Price - Contains negative number", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand); return;
                }
                if (!string.IsNullOrEmpty(Convert.ToString(LowerRangeStr)))
                {
                    if (Convert.ToString(LowerRangeStr).Trim().StartsWith("-"))
                    {
                        MessageBox.Show("Invalid Price - Contains negative number", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand); return;
                    }
                    if (Convert.ToString(LowerRangeStr).Contains(".") && Convert.ToString(LowerRangeStr).StartsWith(".") && Convert.ToString(LowerRangeStr).EndsWith("."))
                    {
                        MessageBox.Show("Invalid Price - - Contains only 1 decimal", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand); return;
                    }
                }
                if (!string.IsNullOrEmpty(Convert.ToString(HigherRangeStr)))
                {
                    if (Convert.ToString(HigherRangeStr).Trim().StartsWith("-"))
                    {
                        MessageBox.Show("Invalid Price - Contains negative number", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand); return;
                    }
                    if (Convert.ToString(HigherRangeStr).Contains(".") && Convert.ToString(HigherRangeStr).StartsWith(".") && Convert.ToString(HigherRangeStr).EndsWith("."))
                    {
                        MessageBox.Show("Invalid Price - - Contains only 1 decimal", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand); return;
                    }
                }

                if (!string.IsNullOrEmpty(LowerRangeStr))
                {
                    LowerRange = Convert.ToDouble(LowerRangeStr);
                }
                else
                {
                    LowerRange = 0;
                }
                if (!string.IsNullOrEmpty(HigherRangeStr))
                {
                    HigherRange = Convert.ToDouble(HigherRangeStr);
                }
                else
                    HigherRange = 0;

                LowerRange = Convert.ToDouble(LowerRange);
                HigherRange = Convert.ToDouble(HigherRange);


                // Typed prices are scaled to integers. Percentages are set to 0 for a price row,
                // which is why switching such a row to percentage mode shows 0 and 0.
                objScripAlertCollData.LowerPrice = Convert.ToInt64((LowerRange) * Power);
                objScripAlertCollData.UpperPrice = Convert.ToInt64((HigherRange) * Power);
                objScripAlertCollData.LowerPercentage = 0;
                objScripAlertCollData.UpperPercentage = 0;
                objScripAlertCollData.PriceSelected = true;
            }
            else
            {

                // Percentage mode takes both sides as positive numbers up to 99.99, the lower one
                // measured below the previous close. Example: lower "2" and upper "3" on a
                // previous close of 250000 at precision 2 give LowerPrice 245000 and UpperPrice
                // 257500, with LowerPercentageString "2.00", UpperPercentageString "3.00" and
                // LowerPercentageNegString "-2.00".
                if (string.IsNullOrEmpty(LowerRangeStr) && string.IsNullOrEmpty(HigherRangeStr))
                {
                    MessageBox.Show("Invalid percentage  ", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand); return;
                }
                if (LowerRangeStr == "0")
                {
                    MessageBox.Show("Invalid percentage  ", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand); return;
                }
                if (HigherRangeStr == "0")
                {
                    MessageBox.Show("Invalid percentage   ", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand); return;
                }
                if (!string.IsNullOrEmpty(Convert.ToString(LowerRangeStr)))
                {
                    if (Convert.ToString(LowerRangeStr).Trim().StartsWith("-"))
                    {
                        MessageBox.Show("Invalid percentage - Contains negative number", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand); return;
                    }
                    if (Convert.ToString(LowerRangeStr).Contains(".") && Convert.ToString(LowerRangeStr).StartsWith(".") && Convert.ToString(LowerRangeStr).EndsWith("."))
                    {
                        MessageBox.Show("Invalid percentage - - Contains only 1 decimal", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand); return;
                    }
                    else if (Convert.ToDecimal(Convert.ToString(LowerRangeStr)) * 100 > 9999)
                    {
                        MessageBox.Show("Invalid percentage - can't be greater than  99.99", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand); return;
                    }
                }
                if (!string.IsNullOrEmpty(Convert.ToString(HigherRangeStr)))
                {
                    if (Convert.ToString(HigherRangeStr).Trim().StartsWith("-"))
                    {
                        MessageBox.Show("Invalid percentage - Contains negative number", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand); return;
                    }
                    if (Convert.ToString(HigherRangeStr).Contains(".") && Convert.ToString(HigherRangeStr).StartsWith(".") && Convert.ToString(HigherRangeStr).EndsWith("."))
                    {
                        MessageBox.Show("Invalid percentage - - Contains only 1 decimal", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand); return;
                    }
                    else if (Convert.ToDecimal(Convert.ToString(HigherRangeStr)) * 100 > 9999)
                    {
                        MessageBox.Show("Invalid percentage - can't be greater than  99.99", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand); return;
                    }
                }
                if (!string.IsNullOrEmpty(LowerRangeStr))
                {
                    LowerRange = Convert.ToDouble(LowerRangeStr);
                }
                else
                    LowerRange = 0;
                if (!string.IsNullOrEmpty(HigherRangeStr))
                {
                    HigherRange = Convert.ToDouble(HigherRangeStr);
                }
                else
                    HigherRange = 0;
                // The previous close is looked up in the same order as in
                // Calculate_UpperLowerOnClick: the broadcast dictionary first, then objDicDP,
                // otherwise 0, in which case every computed price is 0.
                long PrevClosePrice = 0;
                objScripAlertCollData.LowerPercentage = LowerRange;
                objScripAlertCollData.UpperPercentage = HigherRange;

                //calculated Upper and Lower
                if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.ContainsKey((int)objScripAlertCollData.ScripCode))
                    PrevClosePrice = BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(int)objScripAlertCollData.ScripCode].PrevClosePrice_l;
                else if (MasterSharedMemory.objDicDP.ContainsKey((int)objScripAlertCollData.ScripCode))
                    PrevClosePrice = MasterSharedMemory.objDicDP[(int)objScripAlertCollData.ScripCode].PreviousClosePrice;

                objScripAlertCollData.LowerPrice = Convert.ToInt64(Convert.ToDouble(PrevClosePrice) - (Convert.ToDouble(PrevClosePrice) * objScripAlertCollData.LowerPercentage) / 100);
                objScripAlertCollData.UpperPrice = Convert.ToInt64(Convert.ToDecimal(PrevClosePrice) + (Convert.ToDecimal(PrevClosePrice * objScripAlertCollData.UpperPercentage) / 100));
                objScripAlertCollData.PriceSelected = false;

                // A side left empty parses to 0 and gets price 0, so that side stores 0 rather
                // than the previous close.
                if (LowerRange == 0)
                {
                    objScripAlertCollData.LowerPrice = 0;
                }
                if (HigherRange == 0)
                {
                    objScripAlertCollData.UpperPrice = 0;
                }
                if (LowerRange == 0 && HigherRange == 0)
                {
                    objScripAlertCollData.LowerPrice = 0;
                    objScripAlertCollData.UpperPrice = 0;
                }
            }
            if (precision == 4)
            {
                // Display strings divide the scaled price back by 10 to the precision, so 245050
                // at precision 2 shows as "2450.50". For other precisions the strings stay unset.
                objScripAlertCollData.LowerPriceString = string.Format("{0:0.0000}", Convert.ToDecimal(objScripAlertCollData.LowerPrice / Math.Pow(10, precision)));
                objScripAlertCollData.UpperPriceString = string.Format("{0:0.0000}", Convert.ToDecimal(objScripAlertCollData.UpperPrice / Math.Pow(10, precision)));
            }
            else if (precision == 2)
            {
                objScripAlertCollData.LowerPriceString = string.Format("{0:0.00}", Convert.ToDecimal(objScripAlertCollData.LowerPrice / Math.Pow(10, precision)));
                objScripAlertCollData.UpperPriceString = string.Format("{0:0.00}", Convert.ToDecimal(objScripAlertCollData.UpperPrice / Math.Pow(10, precision)));
            }
            // The negated lower percentage string is what Save_CustomScripAlert_Method writes to
            // the CSV, so a lower band of 2 is saved as -2.00.
            objScripAlertCollData.LowerPercentageString = string.Format("{0:0.00}", Convert.ToDecimal(objScripAlertCollData.LowerPercentage));
            objScripAlertCollData.UpperPercentageString = string.Format("{0:0.00}", Convert.ToDecimal(objScripAlertCollData.UpperPercentage));
            objScripAlertCollData.LowerPercentageNegString = string.Format("{0:0.00}", Convert.ToDecimal(-objScripAlertCollData.LowerPercentage));

            #endregion
            // Matching on ScripId keeps one row per scrip, so a second add for the same scrip
            // replaces the first instead of appending.
            bool CheckState = false;
            for (int i = 0; i < AlertSettScripAlertCollection.Count; i++)
            {
                if (AlertSettScripAlertCollection[i].ScripId == objScripAlertCollData.ScripId)
                {
                    CheckState = true;
                    AlertSettScripAlertCollection[i] = objScripAlertCollData;
                    break;
                }
            }
            if (!CheckState)
                AlertSettScripAlertCollection.Add(objScripAlertCollData);

            if (AlertSettScripAlertCollection != null && AlertSettScripAlertCollection.Count > 0)
            {
                int indexToSelect = AlertSettScripAlertCollection.IndexOf(AlertSettScripAlertCollection.Where(x => x.ScripId == objScripAlertCollData.ScripId).FirstOrDefault());
                if (indexToSelect >= 0)
                {
                    DataGrid dataGrid = null;
                    dataGrid = Application.Current.Windows.OfType<AlertCatcherSetting>().FirstOrDefault().ScripAlertGrid;
                    Application.Current.Windows.OfType<AlertCatcherSetting>().FirstOrDefault().ScripAlertGrid.UnselectAll();
                    dataGrid.SelectedItem = null;
                    dataGrid.SelectedItem = AlertSettScripAlertCollection[indexToSelect];
                    dataGrid.ScrollIntoView(AlertSettScripAlertCollection[indexToSelect]);
                    dataGrid.Focus();
                }
            }
        }

        /// <summary>
        /// Asks before removing the selected scrip row. If the editor shows that scrip, it returns
        /// to percentage mode with empty ranges. PercentageCheck is set first because its setter
        /// reloads values, which finds nothing now that the row is gone, and the explicit clears
        /// then empty the fields.
        /// </summary>
        public void Delete_ScripAlert_Method()
        {
            if (SelectedScripItem == null)
            {
                MessageBox.Show("Please Select the Scrip to delete", "Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            if (SelectedScripItem != null)
            {
                if (MessageBox.Show("Do you wish to delete the record(s)?", "Warning", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
                {
                    string deletedScripName = SelectedScripItem.ScripId;
                    AlertSettScripAlertCollection.Remove(SelectedScripItem);
                    if (deletedScripName == ScripSelected)
                    {
                        PercentageCheck = true;
                        LowerRange = 0;
                        HigherRange = 0;
                        LowerRangeStr = string.Empty;
                        HigherRangeStr = string.Empty;
                    }
                }
            }

        }

        public void PopulateScripDataForPriceCheck()
        {

            for (int i = 0; i < AlertSettScripAlertCollection.Count; i++)
            {
                if (AlertSettScripAlertCollection[i].ScripId == ScripSelected)
                {
                    LowerRange = Convert.ToDouble(AlertSettScripAlertCollection[i].LowerPriceString);
                    HigherRange = Convert.ToDouble(AlertSettScripAlertCollection[i].UpperPriceString);
                    LowerRangeStr = LowerRange.ToString();
                    HigherRangeStr = HigherRange.ToString();
                }
            }

        }
        /// <summary>
        /// Same as the price version, but copies the stored percentages, which are 0 for price
        /// rows.
        /// </summary>
        public void PopulateScripDataForPercentageCheck()
        {
            for (int i = 0; i < AlertSettScripAlertCollection.Count; i++)
            {
                if (AlertSettScripAlertCollection[i].ScripId == ScripSelected)
                {
                    LowerRange = Convert.ToDouble(AlertSettScripAlertCollection[i].LowerPercentage);
                    HigherRange = Convert.ToDouble(AlertSettScripAlertCollection[i].UpperPercentage);
                    LowerRangeStr = LowerRange.ToString();
                    HigherRangeStr = HigherRange.ToString();
                }
            }

        }

        /// <summary>
        /// Loads the editor for a scrip id: price rows show their price strings, percentage rows
        /// their positive percentages, and a scrip without a row resets to percentage mode with
        /// empty text. The PriceCheck and PercentageCheck setters each reload from the collection
        /// when set true, and the explicit assignments that follow write the same values again. A
        /// null id leaves the editor unchanged.
        /// </summary>
        public void PopulateScripAlertData(string ScripId)
        {
            if (ScripId != null)
            {
                Application.Current.Windows.OfType<AlertCatcherSetting>().FirstOrDefault().ScripAlertGrid.UnselectAll();
                bool CheckState = false;
                for (int i = 0; i < AlertSettScripAlertCollection.Count; i++)
                {
                    if (AlertSettScripAlertCollection[i].ScripId == ScripId)
                    {
                        CheckState = true;
                        if (AlertSettScripAlertCollection[i].PriceSelected)
                        {
                            PriceCheck = true;
                            PercentageCheck = false;
                            LowerRange = Convert.ToDouble(AlertSettScripAlertCollection[i].LowerPriceString);
                            HigherRange = Convert.ToDouble(AlertSettScripAlertCollection[i].UpperPriceString);
                            LowerRangeStr = LowerRange.ToString();
                            HigherRangeStr = HigherRange.ToString();

                        }
                        else
                        {
                            PriceCheck = false;
                            PercentageCheck = true;

                            LowerRange = Convert.ToDouble(AlertSettScripAlertCollection[i].LowerPercentage);
                            HigherRange = Convert.ToDouble(AlertSettScripAlertCollection[i].UpperPercentage);
                            LowerRangeStr = LowerRange.ToString();
                            HigherRangeStr = HigherRange.ToString();
                        }
                        break;
                    }
                }
                if (!CheckState)
                {
                    PriceCheck = false;
                    PercentageCheck = true;
                    LowerRange = 0;
                    HigherRange = 0;
                    LowerRangeStr = "";
                    HigherRangeStr = "";
                }
            }
        }

        /// <summary>
        /// Loads a clicked row. Setting ScripSelected first runs the string overload, which reloads
        /// the same scrip from the collection and clears the grid selection. For price rows the
        /// stored price strings are copied into the text boxes and parsed into the ranges only when
        /// the precision is 4 or 2; otherwise the values from that first load remain.
        /// </summary>
        public void PopulateScripAlertData(ScripAlertModel objScripAlertCollData)
        {
            if (objScripAlertCollData != null)
            {
                int precision = MasterSharedMemory.objScripMasterDictAll[objScripAlertCollData.ScripCode].Precision;
                ScripSelected = objScripAlertCollData.ScripId;
                if (objScripAlertCollData.PriceSelected)
                {
                    PriceCheck = true;
                    PercentageCheck = false;
                    if (precision == 4)
                    {
                        LowerRangeStr = string.Format("{0:0.0000}", objScripAlertCollData.LowerPriceString);
                        HigherRangeStr = string.Format("{0:0.0000}", objScripAlertCollData.UpperPriceString);
                        LowerRange = Convert.ToDouble(LowerRangeStr);
                        HigherRange = Convert.ToDouble(HigherRangeStr);
                    }
                    else if (precision == 2)
                    {
                        LowerRangeStr = string.Format("{0:0.00}", objScripAlertCollData.LowerPriceString);
                        HigherRangeStr = string.Format("{0:0.00}", objScripAlertCollData.UpperPriceString);
                        LowerRange = Convert.ToDouble(LowerRangeStr);
                        HigherRange = Convert.ToDouble(HigherRangeStr);
                    }
                }
                else
                {
                    PriceCheck = false;
                    PercentageCheck = true;

                    LowerRange = Convert.ToDouble(objScripAlertCollData.LowerPercentage);
                    HigherRange = Convert.ToDouble(objScripAlertCollData.UpperPercentage);
                    LowerRangeStr = LowerRange.ToString();
                    HigherRangeStr = HigherRange.ToString();
                }

            }
        }

        /// <summary>
        /// Writes every scrip row to a seven-column CSV file. With AutoFile the target is
        /// Profile/DefaultAlerts.CSV under the current directory, written without a dialog even
        /// when there are no rows, so an empty list overwrites it with just the header. Otherwise
        /// the user picks the file, and an empty list only gets a message.
        /// Load_CustomScripAlert_Method reads this layout, and the constructor reads the AutoFile
        /// path at startup.
        /// </summary>
        public static void Save_CustomScripAlert_Method(bool AutoFile)
        {
            string strFilePath = string.Empty;
            bool? savedlg = true;
            if (AutoFile || AlertSettScripAlertCollection.Count > 0)
            {
                StreamWriter sw = null;
                SaveFileDialog objSaveFiledlg = new SaveFileDialog();
                objSaveFiledlg.DefaultExt = ".csv";
                objSaveFiledlg.FilterIndex = 1;
                objSaveFiledlg.Filter = "CSV Files(.csv)|*.csv|DOT(.txt)|*.txt";
                if (AutoFile)
                {
                    objSaveFiledlg.FileName = "DefaultAlerts.CSV";
                    objSaveFiledlg.InitialDirectory = Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, "Profile/"));
                    strFilePath = objSaveFiledlg.InitialDirectory + objSaveFiledlg.FileName;
                }
                else
                {
                    savedlg = objSaveFiledlg.ShowDialog();
                    strFilePath = objSaveFiledlg.FileName;
                }
                if (savedlg == true)
                {
                    try
                    {
                        // The target file is overwritten rather than appended to, and is written
                        // as UTF-8.
                        using (sw = new StreamWriter(strFilePath, false, Encoding.UTF8))
                        {
                            sw.WriteLine(
                            "Scrip ID" + "," +
                            "Percentage Less than" + "," +
                            "Percentage More than" + "," +
                            "LTP Less than" + "," +
                            "LTP More than" + "," +
                            "Trigger Status" + "," +
                            "Trigger Time");

                            // Price rows write zero percentages and their price strings;
                            // percentage rows write the negated lower percentage, the upper
                            // percentage and zero prices. For example, a percentage row of 2 and 3
                            // with no trigger data becomes "-2.00,3.00,0.00,0.00,," after the
                            // scrip id, and the loader recognises it as a percentage row from the
                            // two zero prices and restores 2 with Math.Abs.
                            foreach (var item in AlertSettScripAlertCollection)
                            {
                                if (item.PriceSelected)
                                    sw.WriteLine(item.ScripId + "," + "0.0" + "," + "0.0" + "," + item.LowerPriceString + "," + item.UpperPriceString + "," + item.TrgState + "," + item.TrgTime);
                                else
                                    sw.WriteLine(item.ScripId + "," + item.LowerPercentageNegString + "," + item.UpperPercentageString + "," + "0.00" + "," + "0.00" + "," + item.TrgState + "," + item.TrgTime);
                            }
                        }
                        if (!AutoFile)
                            MessageBox.Show("Records Saved in file : " + objSaveFiledlg.FileName.ToString(), "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    catch (IOException ex)
                    {
                        // An IOException is logged and reported with the file-in-use message; any
                        // other failure gets the generic export message.
                        ExceptionUtility.LogError(ex);
                        MessageBox.Show("File is being used by another process", "Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                    catch (Exception ex)
                    {
                        ExceptionUtility.LogError(ex);
                        MessageBox.Show("Error in Exporting data to CSV", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    finally
                    {
                        if (sw != null)
                        {
                            sw.Close();
                        }
                    }
                }
            }
            else
            {
                if (!AutoFile)
                    MessageBox.Show("No records ", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        /// <summary>
        /// Replaces the scrip rows with those in a CSV written in the Save_CustomScripAlert_Method
        /// layout. With AutoFile it reads Profile/DefaultAlerts.CSV quietly and returns if that
        /// file does not exist; otherwise the user confirms, picks a file, and anything not ending
        /// in .csv is refused. The collection is cleared before the file is opened, so if opening
        /// fails the scrip list stays empty. Bad lines are skipped one by one.
        /// </summary>
        public void Load_CustomScripAlert_Method(bool AutoFile)
        {
            #region DECLARATIONS
            string filename;
            string strFilePath = string.Empty;
            FileStream fs = null;
            StreamReader sr = null;
            // AutoFile builds the default path from the dialog's InitialDirectory and FileName
            // without ever showing the dialog.
            var openfileDlg = new System.Windows.Forms.OpenFileDialog();
            openfileDlg.InitialDirectory = Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, "Profile/"));
            openfileDlg.Title = "Browse CSV Files";
            openfileDlg.DefaultExt = "csv";
            openfileDlg.FilterIndex = 1;
            openfileDlg.CheckFileExists = true;
            openfileDlg.Filter = "CSV files (*.csv)|*.csv";
            #endregion

            #region DEFAULTFILE

            if (AutoFile)
            {
                openfileDlg.FileName = "DefaultAlerts.CSV";
                strFilePath = (openfileDlg.InitialDirectory + openfileDlg.FileName);
                if (!File.Exists(strFilePath)) return;
            }
            else
            {
                if (MessageBox.Show("All the Records will be Deleted.\n Do you wish to continue?", "Alerts Warning", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
                {
                    if (openfileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        strFilePath = openfileDlg.FileName;
                        String fileExt = Path.GetExtension(openfileDlg.FileName);
                        // The extension test upper-cases the text first, so .csv and .CSV both
                        // pass.
                        if (!fileExt.ToUpper().Equals(".CSV"))
                        {
                            MessageBox.Show("Upload CSV File format", "Invalid File", MessageBoxButton.OK, MessageBoxImage.Information);
                            return;
                        }
                    }
                    else
                        return;
                }
                else
                    return;
            }

            AlertSettScripAlertCollection.Clear();
            #endregion



            filename = openfileDlg.FileName;

            try
            {
                // FileShare.ReadWrite lets the file be read while another program still has it
                // open for writing.
                fs = File.Open(strFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                sr = new StreamReader(fs);
            }
            catch (Exception)
            {
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
                if (sr != null)
                {
                    sr.Close();
                    sr = null;
                }
                if (AutoFile)
                    MessageBox.Show("File already in use \nClose and Relogin the BoltPro", "Message", MessageBoxButton.OK, MessageBoxImage.Information);
                else
                    MessageBox.Show("File already in use \nClose and Reload the File", "Invalid File", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            try
            {
                bool isInvalidFileFormat = false;
                string strline;
                String[] Headerline = new String[8];
                List<String> showFile = new List<String>();
                try
                {
                    while ((strline = sr.ReadLine()) != null)
                    {
                        showFile.Add(strline);
                    }

                    // The header must have exactly seven comma-separated names that, after
                    // CommonFunctions.ConvertDatatoFormat, match the header
                    // Save_CustomScripAlert_Method writes. An empty file makes showFile[0] throw,
                    // which the catch below reports as an invalid file format.
                    Headerline = showFile[0].Split(',');

                    int ColLength = Headerline.Length;
                    var Removedata = new string[ColLength];

                    if (ColLength < 7 || ColLength > 7)
                    {
                        isInvalidFileFormat = true;
                    }
                    else
                    {
                        Headerline = CommonFunctions.ConvertDatatoFormat(Headerline);
                        if (ColLength == 7)
                        {
                            if (Headerline[0] != "Scrip ID" || Headerline[1] != "Percentage Less than" || Headerline[2] != "Percentage More than" || Headerline[3] != "LTP Less than"
                                || Headerline[4] != "LTP More than" || Headerline[5] != "Trigger Status" || Headerline[6] != "Trigger Time")
                            {
                                isInvalidFileFormat = true;
                            }
                        }
                    }


                    if (isInvalidFileFormat)
                        MessageBox.Show("Invalid File Format", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    else
                    {
                        string ErrMsg = string.Empty;
                        string ErrInValue = string.Empty;
                        string ScripId = string.Empty;
                        StringBuilder reBuff;
                        int i = 1;
                        while (i < showFile.Count)
                        {
                            reBuff = new StringBuilder();
                            try
                            {
                                // Each line is copied into a seven-slot array reset to empty
                                // strings, so a short line leaves its trailing fields empty. A
                                // line with more than seven fields makes Array.Copy throw, and the
                                // per-line catch logs it and moves on to the next line.
                                for (int h = 0; h < 7; h++)
                                {
                                    Removedata[h] = "";
                                }
                                int noOfcolRemoveFileData = showFile[i].Split(',').Length;
                                System.Array.Copy(showFile[i].Split(','), 0, Removedata, 0, noOfcolRemoveFileData);

                                Removedata = CommonFunctions.ConvertDatatoFormat(Removedata);

                                ScripAlertModel empData = new ScripAlertModel();
                                int precision;
                                ErrMsg = string.Empty;
                                long scripCode = 0;

                                // A line whose four number fields are not all empty but all parse
                                // to zero carries no band and is refused, with a message only on a
                                // manual load. The line number in that message counts the first
                                // data line as 1.
                                if (!(string.IsNullOrEmpty(Removedata[1]) && string.IsNullOrEmpty(Removedata[2]) && string.IsNullOrEmpty(Removedata[3]) && string.IsNullOrEmpty(Removedata[4])) && Convert.ToDouble(Removedata[1]) / 1 == 0 && Convert.ToDouble(Removedata[2]) / 1 == 0 && Convert.ToDouble(Removedata[3]) / 1 == 0 && Convert.ToDouble(Removedata[4]) / 1 == 0)
                                {
                                    if (!AutoFile)
                                    {
                                        MessageBox.Show("Invalid Data in file, line no. " + i, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                                    }
                                }
                                //----------ScripID validation----------
                                else if (Validations.ValidateScripID1(Removedata[0].Trim(), ref ErrMsg, ref ErrInValue))
                                {
                                    scripCode = CommonFunctions.GetScripCodeFromScripID(Removedata[0].Trim());
                                    empData.ScripCode = scripCode;
                                    empData.ScripId = Removedata[0].Trim();
                                    precision = MasterSharedMemory.objScripMasterDictAll[empData.ScripCode].Precision;
                                    // Zero in both price columns marks a percentage row. Its lower
                                    // percentage is made positive with Math.Abs because the file
                                    // stores it negated, and its prices are recomputed from the
                                    // previous close in the same lookup order as
                                    // AddUpd_ScripAlert_Method. Anything else is a price row whose
                                    // two prices are scaled by 10 to the precision, so 2450.50 at
                                    // precision 2 becomes 245050.
                                    if ((Removedata[3] == "0.00" || Removedata[3] == "0.0" || Removedata[3] == "0") && (Removedata[4] == "0.00" || Removedata[4] == "0.0" || Removedata[4] == "0"))
                                    {
                                        empData.PriceSelected = false;
                                        empData.LowerPrice = 0;
                                        empData.UpperPrice = 0;
                                        empData.LowerPercentage = Math.Abs(Convert.ToDouble(Removedata[1]));
                                        empData.UpperPercentage = Convert.ToDouble(Removedata[2]);
                                        long PrevClosePrice = 0;
                                        long SelectedScripCode = empData.ScripCode;

                                        if (BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict.ContainsKey((int)SelectedScripCode))
                                            PrevClosePrice = BroadcastMaster.BroadcastMasterMemory.objScripDetailsConDict[(int)SelectedScripCode].PrevClosePrice_l;
                                        else if (MasterSharedMemory.objDicDP.ContainsKey((int)SelectedScripCode))
                                            PrevClosePrice = MasterSharedMemory.objDicDP[(int)SelectedScripCode].PreviousClosePrice;

                                        if (empData.LowerPercentage == 0)
                                            empData.LowerPrice = 0;
                                        else
                                            empData.LowerPrice = Convert.ToInt64(Convert.ToDouble(PrevClosePrice) - (Convert.ToDouble(PrevClosePrice) * empData.LowerPercentage) / 100);

                                        if (empData.UpperPercentage == 0)
                                            empData.UpperPrice = 0;
                                        else
                                            empData.UpperPrice = Convert.ToInt64(Convert.ToDecimal(PrevClosePrice) + (Convert.ToDecimal(PrevClosePrice * empData.UpperPercentage) / 100));

                                        if (empData.LowerPercentage == 0 && empData.UpperPercentage == 0)
                                        {
                                            empData.LowerPrice = 0;
                                            empData.UpperPrice = 0;
                                        }
                                    }
                                    else
                                    {

                                        double CustomScrip = 0;
                                        empData.PriceSelected = true;
                                        CustomScrip = Convert.ToDouble(Removedata[3]);
                                        CustomScrip = CustomScrip * Math.Pow(10, precision);
                                        empData.LowerPrice = Convert.ToInt64(CustomScrip);
                                        CustomScrip = Convert.ToDouble(Removedata[4]);
                                        CustomScrip = CustomScrip * Math.Pow(10, precision);
                                        empData.UpperPrice = Convert.ToInt64(CustomScrip);

                                        empData.LowerPercentage = 0;
                                        empData.UpperPercentage = 0;
                                    }

                                    // Trigger state and time are kept exactly as read; rows added
                                    // through the editor start with both empty.
                                    empData.TrgState = Removedata[5];
                                    empData.TrgTime = Removedata[6];

                                    if (precision == 4)
                                    {
                                        empData.LowerPriceString = string.Format("{0:0.0000}", Convert.ToDecimal(empData.LowerPrice / Math.Pow(10, precision)));
                                        empData.UpperPriceString = string.Format("{0:0.0000}", Convert.ToDecimal(empData.UpperPrice / Math.Pow(10, precision)));
                                    }
                                    else if (precision == 2)
                                    {
                                        empData.LowerPriceString = string.Format("{0:0.00}", Convert.ToDecimal(empData.LowerPrice / Math.Pow(10, precision)));
                                        empData.UpperPriceString = string.Format("{0:0.00}", Convert.ToDecimal(empData.UpperPrice / Math.Pow(10, precision)));
                                    }
                                    empData.LowerPercentageString = string.Format("{0:0.00}", Convert.ToDecimal(empData.LowerPercentage));
                                    empData.UpperPercentageString = string.Format("{0:0.00}", Convert.ToDecimal(empData.UpperPercentage));
                                    empData.LowerPercentageNegString = string.Format("{0:0.00}", Convert.ToDecimal(-empData.LowerPercentage));
                                    // Rows are appended as read with no duplicate check, so a file
                                    // naming a scrip twice yields two rows for it.
                                    AlertSettScripAlertCollection.Add(empData);
                                }
                                else
                                {
                                    reBuff.AppendLine(i + " Error: " + ErrMsg);
                                }
                            }
                            catch (Exception ex)
                            {
                                ExceptionUtility.LogError(ex);
                            }

                            i++;
                        }

                        // Only a manual load reports an empty result; the startup load stays
                        // silent.
                        if (!AutoFile && AlertSettScripAlertCollection.Count <= 0) { MessageBox.Show("No Records loaded", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand); }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionUtility.LogError(ex);
                    isInvalidFileFormat = true;
                    MessageBox.Show("Invalid File Format", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                finally
                {
                    if (fs != null)
                    {
                        fs.Close();
                        fs = null;
                    }
                    if (sr != null)
                    {
                        sr.Close();
                        sr = null;
                    }
                }
            }

            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
                throw;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
                if (sr != null)
                {
                    sr.Close();
                    sr = null;
                }
            }
        }

        /// <summary>
        /// Publishes the settings held in the collections to SubscribeAlertMemory. Each flag is
        /// stored with TryAdd followed by the indexer, so it is inserted or overwritten. The
        /// value/volume and high/low dictionaries are cleared and rebuilt only while their disable
        /// flag is off; when it is on, only the flag is updated and the earlier entries stay in
        /// place.
        /// </summary>
        public void SetAlertMemory()
        {
            #region VOLQTY
            SubscribeAlertMemory.objAlertCatcherSet.TryAdd("VOL-QTY_GROUP", GroupAlertCheck);
            SubscribeAlertMemory.objAlertCatcherSet["VOL-QTY_GROUP"] = GroupAlertCheck;

            SubscribeAlertMemory.objAlertCatcherSet.TryAdd("VOL-QTY", DisableAlertCheck);
            SubscribeAlertMemory.objAlertCatcherSet["VOL-QTY"] = DisableAlertCheck;
            if (!DisableAlertCheck)
            {
                SubscribeAlertMemory.objValueQtyGroup.Clear();
                SubscribeAlertMemory.objValueQtyMktWatch.Clear();

                for (int i = 0; i < LargeValQtyAlertCollection.Count; i++)
                {
                    if (LargeValQtyAlertCollection[i].IsSelectedGroup)
                    {
                        ValueQtyDataClass Temp = new ValueQtyDataClass();
                        // Thresholds are scaled before publishing: the value is multiplied by
                        // 10000000 and the quantity by 100, so a saved value of 5 and quantity of
                        // 1000 are published as 50000000 and 100000. Market-watch rows below are
                        // scaled the same way.
                        Temp.Value = LargeValQtyAlertCollection[i].ValuesForGroup * 10000000;
                        Temp.Quantity = LargeValQtyAlertCollection[i].QtyForGroup * 100;
                        Temp.BothCheck = LargeValQtyAlertCollection[i].BothAlert;
                        SubscribeAlertMemory.objValueQtyGroup.TryAdd(LargeValQtyAlertCollection[i].GroupForLargeValueAndQty, Temp);
                    }
                    else
                    {
                        // A market-watch row is expanded into one entry per scrip code listed in
                        // its file, all sharing the row's thresholds. TryAdd keeps the first entry
                        // when a code repeats.
                        List<long> ScripIDs = new List<long>();
                        ScripIDs = GetScripIdfromMarketWatch(LargeValQtyAlertCollection[i].GroupForLargeValueAndQty);
                        foreach (long scripcode in ScripIDs)
                        {
                            ValueQtyDataClass Temp = new ValueQtyDataClass();
                            Temp.Value = LargeValQtyAlertCollection[i].ValuesForGroup * 10000000;
                            Temp.Quantity = LargeValQtyAlertCollection[i].QtyForGroup * 100;
                            Temp.BothCheck = LargeValQtyAlertCollection[i].BothAlert;
                            SubscribeAlertMemory.objValueQtyMktWatch.TryAdd(scripcode, Temp);
                        }
                    }
                }
            }
            #endregion
            #region HIGH-LOW
            SubscribeAlertMemory.objAlertCatcherSet.TryAdd("HIGH-LOW", DisableAlertCheckForHighLow);
            SubscribeAlertMemory.objAlertCatcherSet["HIGH-LOW"] = DisableAlertCheckForHighLow;
            if (!DisableAlertCheckForHighLow)
            {
                SubscribeAlertMemory.objHighLowGroup.Clear();
                for (int i = 0; i < AlertSettHighLowCollection.Count; i++)
                {
                    HighLowDataClass Temp = new HighLowDataClass();
                    Temp.HighLow = (AlertSettHighLowCollection[i].HighLow == "Y") ? true : false;
                    Temp.HighLowPerChg = (AlertSettHighLowCollection[i].HighLowPerChgCheckValue == "Y") ? true : false;
                    // An empty percent text leaves HighLowPerChgValue at its default; text such as
                    // "5.0" is published as 5.0.
                    if (!string.IsNullOrEmpty(AlertSettHighLowCollection[i].HighLowPerChg))
                        Temp.HighLowPerChgValue = Convert.ToDecimal(AlertSettHighLowCollection[i].HighLowPerChg);
                    Temp.HighLow52Wk = (AlertSettHighLowCollection[i].HighLow52Wk == "Y") ? true : false;
                    Temp.UpperLower = (AlertSettHighLowCollection[i].UpperLower == "Y") ? true : false;
                    SubscribeAlertMemory.objHighLowGroup.TryAdd(AlertSettHighLowCollection[i].Group, Temp);
                }
            }
            #endregion
            #region CUSTOMSCRIP
            // Custom scrip alerts have no disable flag here, so their dictionary is always cleared
            // and rebuilt. The lower percentage is published negated, so a band of 2 below becomes
            // -2. Rows are keyed by ScripCode, and TryAdd keeps the first when two loaded rows
            // share a code.
            SubscribeAlertMemory.objCustomScrip.Clear();
            foreach (ScripAlertModel objScripAlertCollData in AlertSettScripAlertCollection)
            {
                CustomScripDataClass Temp = new CustomScripDataClass();
                Temp.LowerPercentage = -objScripAlertCollData.LowerPercentage;
                Temp.UpperPercentage = objScripAlertCollData.UpperPercentage;
                Temp.LowerPrice = objScripAlertCollData.LowerPrice;
                Temp.UpperPrice = objScripAlertCollData.UpperPrice;
                Temp.PriceSelected = objScripAlertCollData.PriceSelected;
                SubscribeAlertMemory.objCustomScrip.TryAdd(objScripAlertCollData.ScripCode, Temp);
            }
            #endregion
        }
        /// <summary>
        /// Opens the best-five view for the selected scrip's code and then queries it; nothing
        /// happens when no row is selected or its id is blank. Convert.ToInt32 throws an
        /// OverflowException for a code beyond the int range.
        /// </summary>
        private void DataGrid_DoubleClick_ScripAlert()
        {
            if (SelectedScripItem != null && !string.IsNullOrWhiteSpace(SelectedScripItem.ScripId))
            {
                CommonFunctions.CallBestFiveUsingScripCode(Convert.ToInt32(SelectedScripItem.ScripCode));
                BestFiveVM.MemberQueryBF();
            }
        }

        /// <summary>
        /// Get scrip id detail from market watch file name
        /// </summary>
        public List<long> GetScripIdfromMarketWatch(string name)
        {
            List<long> scripCodeList = new List<long>();
            FileStream fs = null;
            StreamReader fileStreamReader = null;
            string[] ReadData = null;
            DirectoryInfo MWFile = new DirectoryInfo(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, "Profile/MarketWatch/")));
            string fileName = Path.Combine(MWFile.ToString(), name);

            if (File.Exists(fileName + ".csv"))
            {
                try
                {
                    fs = File.Open(fileName + ".csv", FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    fileStreamReader = new StreamReader(fs, Encoding.Default);
                    List<string> lstRead = new List<string>();
                    while (!fileStreamReader.EndOfStream)
                    {
                        lstRead.Add(fileStreamReader.ReadLine());
                    }
                    ReadData = lstRead.ToArray();
                }
                catch (IOException ex)
                {
                    ExceptionUtility.LogError(ex);
                    MessageBox.Show("The selected file might be in use by some other application. please close the file and try again.", "Information", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                catch (Exception ex1)
                {
                    ExceptionUtility.LogError(ex1);
                }
                finally
                {
                    if (fs != null) fs.Close();
                    if (fileStreamReader != null) fileStreamReader.Close();
                }
            }
            else
            {
                return scripCodeList;
            }

            if (ReadData != null)
            {
                int k = 0;
                int validScripCounter = 0;
                while (k < ReadData.GetLength(0))
                {
                    // A line with exactly two fields takes the second field as the scrip code.
                    // Longer lines look the code up from the first field on the ZALVITRO equity
                    // segment.
                    string[] ScripData = ReadData[k].Split(',');
                    // For example, a two-field line whose second field is 500123 gives code
                    // 500123, which is kept only if CommonFunctions.ValidScripOrNot accepts it.
                    long javaScripCode = 0;
                    // A line whose first or second field is empty gives code 0 and is skipped, as
                    // is any code that CommonFunctions.ValidScripOrNot rejects.
                    if (!string.IsNullOrEmpty(ScripData[0]) && !string.IsNullOrEmpty(ScripData[1]))
                    {
                        if (ScripData.Length == 2)
                            javaScripCode = Convert.ToInt32(ScripData[1]);
                        else
                            javaScripCode = Convert.ToInt32(CommonFunctions.GetScripCode(ScripData[0], Enumerations.Exchange.ZALVITRO, Enumerations.Segment.Equity));
                    }
                    else
                        javaScripCode = 0;
                    if (javaScripCode == 0) { //wrong scrip
                    }
                    else
                    {
                        if (javaScripCode != 0 && CommonFunctions.ValidScripOrNot(javaScripCode) == false)//wrong scrip
                        { }
                        else
                        {
                            scripCodeList.Add(javaScripCode);
                        }
                    }
                    k++;
                }
            }
            return scripCodeList;
        }

        /// <summary>
        /// Toggles between modify and apply by the button text. Modify enables each editor whose
        /// disable flag is off, unlocks the disable checkboxes and the custom scrip editor, and
        /// switches the label to Apply. Apply locks everything again, publishes the collections
        /// through SetAlertMemory before any file writes, and stores the value/volume, high/low and
        /// scrip sound settings in the INI file at MainWindowVM.AlertsINIPath.
        /// </summary>
        public void Apply_Alerts_Method()
        {
            #region ModifyAppl_yAlerts

            if (btnModifyApplyContent == "_Modify Alerts")
            {
                if (!DisableAlertCheck)
                    isValQtyEnable = true;
                if (!DisableAlertCheckForHighLow)
                    isHighLowEnable = true;
                // Percent-change controls are enabled only when their checkboxes are already
                // ticked; the HighLowCheck and HighLowPerChgCheck setters handle later changes
                // made while in modify mode.
                if (!DisableAlertCheckForHighLow)
                {
                    if (HighLowCheck)
                        isChgPerEnv = true;
                    if (HighLowPerChgCheck)
                        isChgPerValEnv = true;
                }
                BtnDisableAlertEnable = true;
                BtnDisableAlertCheckForHighLowEnable = true;
                isCustomScripEnable = true;
                btnModifyApplyContent = "Appl_y Alerts";
                btnModifyApplyContent2 = "Apply Alerts";
                isModifySelected = true;
            }
            #endregion
            #region ApplyAlerts
            else
            {
                if (!DisableAlertCheck)
                    isValQtyEnable = false;
                if (!DisableAlertCheckForHighLow)
                    isHighLowEnable = false;
                if (!DisableAlertCheckForHighLow)
                {
                    isChgPerEnv = false;
                    isChgPerValEnv = false;
                }

                BtnDisableAlertEnable = false;
                BtnDisableAlertCheckForHighLowEnable = false;
                isCustomScripEnable = false;
                btnModifyApplyContent = "_Modify Alerts";
                btnModifyApplyContent2 = "Modify Alerts";
                isModifySelected = false;
                // Profile/Alerts.ini under the current directory is deleted before the keys are
                // written, so when that is the file at MainWindowVM.AlertsINIPath it is rebuilt
                // with only the current rows, and removed rows leave no keys behind.
                DirectoryInfo AlertsProfile = new DirectoryInfo(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, "Profile/Alerts.ini")));
                if (File.Exists(AlertsProfile.ToString()))

                {
                    File.Delete(AlertsProfile.ToString());
                }
                // SetAlertMemory runs before the INI writes, so the running alerts use the new
                // settings as soon as Apply is pressed.
                SetAlertMemory();
                #region VOLQTY
                TitleBarHelperClass.WritePrivateProfileString("VOL-QTY ALERTS", "DISABLED", DisableAlertCheck.ToString(), MainWindowVM.AlertsINIPath.ToString());
                TitleBarHelperClass.WritePrivateProfileString("VOL-QTY ALERTS", "SOUND", SoundAlertCheck.ToString(), MainWindowVM.AlertsINIPath.ToString());
                TitleBarHelperClass.WritePrivateProfileString("VOL-QTY ALERTS", "GROUPALERT", GroupAlertCheck.ToString(), MainWindowVM.AlertsINIPath.ToString());

                // Key names carry the row name: group "A" is stored under LVQ_GROUP_VALUE_A,
                // LVQ_GROUP_QUANTITY_A and LVQ_GROUP_BOTH_A, and a market watch under the
                // LVQ_MKTWCH_ prefixes. Values are written unscaled; scaling happens only in
                // SetAlertMemory. Load_Alerts_Method rebuilds the rows from these same names.
                if (LargeValQtyAlertCollection.Count > 0)
                {
                    for (int i = 0; i < LargeValQtyAlertCollection.Count; i++)
                    {
                        string Value = string.Empty;
                        string Quantity = string.Empty;
                        string Both = string.Empty;
                        if (LargeValQtyAlertCollection[i].IsSelectedGroup)
                        {
                            Value = "LVQ_GROUP_VALUE_" + LargeValQtyAlertCollection[i].GroupForLargeValueAndQty;
                            Quantity = "LVQ_GROUP_QUANTITY_" + LargeValQtyAlertCollection[i].GroupForLargeValueAndQty;
                            Both = "LVQ_GROUP_BOTH_" + LargeValQtyAlertCollection[i].GroupForLargeValueAndQty;
                        }
                        else
                        {
                            Value = "LVQ_MKTWCH_VALUE_" + LargeValQtyAlertCollection[i].GroupForLargeValueAndQty;
                            Quantity = "LVQ_MKTWCH_QUANTITY_" + LargeValQtyAlertCollection[i].GroupForLargeValueAndQty;
                            Both = "LVQ_MKTWCH_BOTH_" + LargeValQtyAlertCollection[i].GroupForLargeValueAndQty;
                            // Load_Alerts_Method reads this single name back to find which
                            // LVQ_MKTWCH_ keys to load.
                            TitleBarHelperClass.WritePrivateProfileString("VOL-QTY ALERTS", "LVQ_MKTWCH_NAME", LargeValQtyAlertCollection[i].GroupForLargeValueAndQty, MainWindowVM.AlertsINIPath.ToString());
                        }
                        TitleBarHelperClass.WritePrivateProfileString("VOL-QTY ALERTS", Value, LargeValQtyAlertCollection[i].ValuesForGroup.ToString(), MainWindowVM.AlertsINIPath.ToString());
                        TitleBarHelperClass.WritePrivateProfileString("VOL-QTY ALERTS", Quantity, LargeValQtyAlertCollection[i].QtyForGroup.ToString(), MainWindowVM.AlertsINIPath.ToString());
                        TitleBarHelperClass.WritePrivateProfileString("VOL-QTY ALERTS", Both, LargeValQtyAlertCollection[i].BothAlert.ToString(), MainWindowVM.AlertsINIPath.ToString());
                    }
                }
                #endregion
                #region HIGH-LOW
                TitleBarHelperClass.WritePrivateProfileString("HIGH-LOW ALERTS", "DISABLED", DisableAlertCheckForHighLow.ToString(), MainWindowVM.AlertsINIPath.ToString());

                if (AlertSettHighLowCollection.Count > 0)
                {
                    for (int i = 0; i < AlertSettHighLowCollection.Count; i++)
                    {
                        string IsNewHighLow = string.Empty;
                        string IsNewHighLowChange = string.Empty;
                        string IsNewHighLowChangeValue = string.Empty;
                        string Is52WkHighLow = string.Empty;
                        string IsUpperLowerCkt = string.Empty;
                        // High/low keys join the HL_GROUP_ prefixes with the group name and store
                        // the "Y"/"N" strings directly. The percent value key is written only when
                        // the row has text, matching the optional read in Load_Alerts_Method.
                        IsNewHighLow = "HL_GROUP_NEWHL_" + AlertSettHighLowCollection[i].Group;
                        IsNewHighLowChange = "HL_GROUP_NEWHL%CHG_" + AlertSettHighLowCollection[i].Group;
                        IsNewHighLowChangeValue = "HL_GROUP_NEWHL%CHG_VAL_" + AlertSettHighLowCollection[i].Group;
                        Is52WkHighLow = "HL_GROUP_52WHL_" + AlertSettHighLowCollection[i].Group;
                        IsUpperLowerCkt = "HL_GROUP_ULCKT_" + AlertSettHighLowCollection[i].Group;
                        TitleBarHelperClass.WritePrivateProfileString("HIGH-LOW ALERTS", IsNewHighLow, AlertSettHighLowCollection[i].HighLow, MainWindowVM.AlertsINIPath.ToString());
                        TitleBarHelperClass.WritePrivateProfileString("HIGH-LOW ALERTS", IsNewHighLowChange, AlertSettHighLowCollection[i].HighLowPerChgCheckValue, MainWindowVM.AlertsINIPath.ToString());
                        if (AlertSettHighLowCollection[i].HighLowPerChg != "")
                            TitleBarHelperClass.WritePrivateProfileString("HIGH-LOW ALERTS", IsNewHighLowChangeValue, AlertSettHighLowCollection[i].HighLowPerChg, MainWindowVM.AlertsINIPath.ToString());
                        TitleBarHelperClass.WritePrivateProfileString("HIGH-LOW ALERTS", Is52WkHighLow, AlertSettHighLowCollection[i].HighLow52Wk, MainWindowVM.AlertsINIPath.ToString());
                        TitleBarHelperClass.WritePrivateProfileString("HIGH-LOW ALERTS", IsUpperLowerCkt, AlertSettHighLowCollection[i].UpperLower, MainWindowVM.AlertsINIPath.ToString());
                    }
                }

                #endregion
                #region SCRIP ALERTS
                TitleBarHelperClass.WritePrivateProfileString("SCRIP ALERTS", "SOUND", SoundScripAlertCheck.ToString(), MainWindowVM.AlertsINIPath.ToString());

                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Rebuilds the value/volume and high/low rows and the sound and profile flags from the INI
        /// file at MainWindowVM.AlertsINIPath. It relies on AlertSettComboGroup and
        /// AlertScripProfilingCombo being filled already, since rows are created only for names in
        /// those lists. Each read passes an empty default, and empty results are treated as absent.
        /// Numbers and flags go through Convert.ToInt64 and Convert.ToBoolean, which throw on
        /// malformed text, and nothing here catches that.
        /// </summary>
        public void Load_Alerts_Method()
        {
            #region VOLQTY
            string Value = string.Empty;
            string Quantity = string.Empty;
            string Both = string.Empty;
            string IsDisable = string.Empty;
            string IsGroup = string.Empty;
            string MWName = string.Empty;
            string BothValue = string.Empty;

            // One 255-character buffer is reused for every read, so its text is copied out with
            // ToString right after each call, before the next read reuses it.
            StringBuilder val = new StringBuilder(255);
            TitleBarHelperClass.GetPrivateProfileString("VOL-QTY ALERTS", "DISABLED", "", val, 255, MainWindowVM.AlertsINIPath.ToString());
            IsDisable = val.ToString();
            // Only a true value is applied; a false or absent DISABLED keeps the default of false
            // that a new instance starts with.
            if (!string.IsNullOrEmpty(IsDisable))
            {
                if (Convert.ToBoolean(IsDisable))
                    DisableAlertCheck = true;
            }

            TitleBarHelperClass.GetPrivateProfileString("VOL-QTY ALERTS", "SOUND", "", val, 255, MainWindowVM.AlertsINIPath.ToString());
            IsDisable = val.ToString();
            if (!string.IsNullOrEmpty(IsDisable))
            {
                // Assigning SoundAlertCheck also updates the static VolQtySoundAlert through its
                // setter, so loading refreshes both.
                SoundAlertCheck = Convert.ToBoolean(IsDisable) ? true : false;
            }
            else
                SoundAlertCheck = false;

            TitleBarHelperClass.GetPrivateProfileString("VOL-QTY ALERTS", "GROUPALERT", "", val, 255, MainWindowVM.AlertsINIPath.ToString());
            IsDisable = val.ToString();
            if (!string.IsNullOrEmpty(IsDisable))
            {
                GroupAlertCheck = Convert.ToBoolean(IsDisable) ? true : false;
            }
            else
                GroupAlertCheck = false;

            TitleBarHelperClass.GetPrivateProfileString("VOL-QTY ALERTS", "LVQ_MKTWCH_NAME", "", val, 255, MainWindowVM.AlertsINIPath.ToString());
            MWName = val.ToString();
            if (MWName != null && MWName != "")
            {
                // Here IsDisable carries the value text, IsGroup the quantity text and BothValue
                // the Both flag; a row is created when any of the three keys has text.
                Value = "LVQ_MKTWCH_VALUE_" + MWName;
                Quantity = "LVQ_MKTWCH_QUANTITY_" + MWName;
                Both = "LVQ_MKTWCH_BOTH_" + MWName;
                TitleBarHelperClass.GetPrivateProfileString("VOL-QTY ALERTS", Value, "", val, 255, MainWindowVM.AlertsINIPath.ToString());
                IsDisable = val.ToString();
                TitleBarHelperClass.GetPrivateProfileString("VOL-QTY ALERTS", Quantity, "", val, 255, MainWindowVM.AlertsINIPath.ToString());
                IsGroup = val.ToString();
                TitleBarHelperClass.GetPrivateProfileString("VOL-QTY ALERTS", Both, "", val, 255, MainWindowVM.AlertsINIPath.ToString());
                BothValue = val.ToString();

                if ((IsDisable != null && IsDisable != "") || (IsGroup != null && IsGroup != "") || (BothValue != null && BothValue != ""))
                {
                    LargeValueQtyModel objValueModel = new LargeValueQtyModel();
                    objValueModel.GroupForLargeValueAndQty = MWName;
                    if (IsDisable != null && IsDisable != "")
                        objValueModel.ValuesForGroup = Convert.ToInt64(IsDisable);
                    if (IsGroup != null && IsGroup != "")
                        objValueModel.QtyForGroup = Convert.ToInt64(IsGroup);
                    if (BothValue != null && BothValue != "")
                        objValueModel.BothAlert = Convert.ToBoolean(BothValue);

                    if (objValueModel.BothAlert)
                        objValueModel.AlertTypeForLargeValQty = "Both";
                    else
                        objValueModel.AlertTypeForLargeValQty = "Any";

                    objValueModel.IsSelectedGroup = false;
                    //while executing this block AlertScripProfComboSelectedObject might not get Loaded so added below condition
                    if (AlertScripProfilingCombo.Count > 0 && AlertScripProfilingCombo.Contains(MWName))
                        LargeValQtyAlertCollection.Add(objValueModel);


                }
            }
            // Every known group is probed for its three LVQ_GROUP_ keys, and groups with none of
            // them set get no row.
            foreach (string group in this.AlertSettComboGroup.ToList())
            {
                Value = string.Empty;
                Quantity = string.Empty;
                Both = string.Empty;
                IsDisable = string.Empty;
                IsGroup = string.Empty;
                BothValue = string.Empty;

                Value = "LVQ_GROUP_VALUE_" + group;
                Quantity = "LVQ_GROUP_QUANTITY_" + group;
                Both = "LVQ_GROUP_BOTH_" + group;
                TitleBarHelperClass.GetPrivateProfileString("VOL-QTY ALERTS", Value, "", val, 255, MainWindowVM.AlertsINIPath.ToString());
                IsDisable = val.ToString();
                TitleBarHelperClass.GetPrivateProfileString("VOL-QTY ALERTS", Quantity, "", val, 255, MainWindowVM.AlertsINIPath.ToString());
                IsGroup = val.ToString();
                TitleBarHelperClass.GetPrivateProfileString("VOL-QTY ALERTS", Both, "", val, 255, MainWindowVM.AlertsINIPath.ToString());
                BothValue = val.ToString();

                if ((IsDisable != null && IsDisable != "") || (IsGroup != null && IsGroup != "") || (BothValue != null && BothValue != ""))
                {
                    LargeValueQtyModel objValueModel = new LargeValueQtyModel();
                    objValueModel.GroupForLargeValueAndQty = group;
                    if (IsDisable != null && IsDisable != "")
                        objValueModel.ValuesForGroup = Convert.ToInt64(IsDisable);
                    if (IsGroup != null && IsGroup != "")
                        objValueModel.QtyForGroup = Convert.ToInt64(IsGroup);
                    if (BothValue != null && BothValue != "")
                        objValueModel.BothAlert = Convert.ToBoolean(BothValue);

                    if (objValueModel.BothAlert)
                        objValueModel.AlertTypeForLargeValQty = "Both";
                    else
                        objValueModel.AlertTypeForLargeValQty = "Any";

                    objValueModel.IsSelectedGroup = true;
                    LargeValQtyAlertCollection.Add(objValueModel);
                }
            }
            #endregion
            #region HIGH-LOW
            // As for value/volume, only a true DISABLED is applied; setting it also recomputes the
            // percent-change enable flags through its setter.
            TitleBarHelperClass.GetPrivateProfileString("HIGH-LOW ALERTS", "DISABLED", "", val, 255, MainWindowVM.AlertsINIPath.ToString());
            IsDisable = val.ToString();
            if (!string.IsNullOrEmpty(IsDisable))
            {
                if (Convert.ToBoolean(IsDisable))
                    DisableAlertCheckForHighLow = true;
            }

            foreach (string group in this.AlertSettComboGroup.ToList())
            {
                string IsNewHighLow = string.Empty;
                string IsNewHighLowChange = string.Empty;
                string IsNewHighLowChangeValue = string.Empty;
                string Is52WkHighLow = string.Empty;
                string IsUpperLowerCkt = string.Empty;

                string IsNewHighLowRtn = string.Empty;
                string IsNewHighLowChangeRtn = string.Empty;
                string IsNewHighLowChangeValueRtn = string.Empty;
                string Is52WkHighLowRtn = string.Empty;
                string IsUpperLowerCktRtn = string.Empty;

                IsNewHighLow = "HL_GROUP_NEWHL_" + group;
                IsNewHighLowChange = "HL_GROUP_NEWHL%CHG_" + group;
                IsNewHighLowChangeValue = "HL_GROUP_NEWHL%CHG_VAL_" + group;
                Is52WkHighLow = "HL_GROUP_52WHL_" + group;
                IsUpperLowerCkt = "HL_GROUP_ULCKT_" + group;
                TitleBarHelperClass.GetPrivateProfileString("HIGH-LOW ALERTS", IsNewHighLow, "", val, 255, MainWindowVM.AlertsINIPath.ToString());
                IsNewHighLowRtn = val.ToString();
                TitleBarHelperClass.GetPrivateProfileString("HIGH-LOW ALERTS", IsNewHighLowChange, "", val, 255, MainWindowVM.AlertsINIPath.ToString());
                IsNewHighLowChangeRtn = val.ToString();
                TitleBarHelperClass.GetPrivateProfileString("HIGH-LOW ALERTS", IsNewHighLowChangeValue, "", val, 255, MainWindowVM.AlertsINIPath.ToString());
                IsNewHighLowChangeValueRtn = val.ToString();
                TitleBarHelperClass.GetPrivateProfileString("HIGH-LOW ALERTS", Is52WkHighLow, "", val, 255, MainWindowVM.AlertsINIPath.ToString());
                Is52WkHighLowRtn = val.ToString();
                TitleBarHelperClass.GetPrivateProfileString("HIGH-LOW ALERTS", IsUpperLowerCkt, "", val, 255, MainWindowVM.AlertsINIPath.ToString());
                IsUpperLowerCktRtn = val.ToString();

                // A high/low row is created when any of its five keys has text; fields whose key
                // is absent keep the model's defaults.
                if ((IsNewHighLowRtn != null && IsNewHighLowRtn != "") || (IsNewHighLowChangeRtn != null && IsNewHighLowChangeRtn != "") ||
                    (IsNewHighLowChangeValueRtn != null && IsNewHighLowChangeValueRtn != "") || (Is52WkHighLowRtn != null && Is52WkHighLowRtn != "") || (IsUpperLowerCktRtn != null && IsUpperLowerCktRtn != ""))
                {
                    HighLowAlertModel objHLColl = new HighLowAlertModel();
                    objHLColl.Group = group;
                    if (IsNewHighLowRtn != null && IsNewHighLowRtn != "")
                        objHLColl.HighLow = IsNewHighLowRtn;
                    if (IsNewHighLowChangeRtn != null && IsNewHighLowChangeRtn != "")
                        objHLColl.HighLowPerChgCheckValue = IsNewHighLowChangeRtn;
                    if (IsNewHighLowChangeValueRtn != null && IsNewHighLowChangeValueRtn != "")
                        objHLColl.HighLowPerChg = IsNewHighLowChangeValueRtn;
                    if (Is52WkHighLowRtn != null && Is52WkHighLowRtn != "")
                        objHLColl.HighLow52Wk = Is52WkHighLowRtn;
                    if (IsUpperLowerCktRtn != null && IsUpperLowerCktRtn != "")
                        objHLColl.UpperLower = IsUpperLowerCktRtn;
                    AlertSettHighLowCollection.Add(objHLColl);
                }
            }
            #endregion
            #region SCRIP ALERTS
            TitleBarHelperClass.GetPrivateProfileString("SCRIP ALERTS", "SOUND", "", val, 255, MainWindowVM.AlertsINIPath.ToString());
            IsDisable = val.ToString();
            if (!string.IsNullOrEmpty(IsDisable))
            {
                // Assigning SoundScripAlertCheck also updates the static LtpSoundAlert through its
                // setter.
                SoundScripAlertCheck = Convert.ToBoolean(IsDisable) ? true : false;
            }
            else
                SoundScripAlertCheck = false;
            #endregion
            #region 4L and 6L
            TitleBarHelperClass.GetPrivateProfileString("ALERTS PROFILE", "ENABLE4L6LALERTS", "", val, 255, MainWindowVM.AlertsINIPath.ToString());
            IsDisable = val.ToString();
            // Assigning Enable4L6LCheck writes the value back to the INI file and to the alert
            // memory through its setter, so loading also publishes it.
            if (!string.IsNullOrEmpty(IsDisable))
            {
                Enable4L6LCheck = Convert.ToBoolean(IsDisable) ? true : false;
            }
            else
                Enable4L6LCheck = false;
            #endregion
            #region SELECTORDERENTRY
            TitleBarHelperClass.GetPrivateProfileString("ALERTS PROFILE", "SELECTORDERENTRYCHECK", "", val, 255, MainWindowVM.AlertsINIPath.ToString());
            IsDisable = val.ToString();
            // An absent SELECTORDERENTRYCHECK key defaults to true, and the setter then writes
            // that true into the INI file.
            if (!string.IsNullOrEmpty(IsDisable))
            {
                EnableOrderEntryCheck = Convert.ToBoolean(IsDisable) ? true : false;
            }
            else
                EnableOrderEntryCheck = true;
            #endregion
        }



        /// <summary>
        /// Lets the user pick a font for the two grids of the AlertCatcher window, which is a
        /// different window from the settings one, and saves the choice through
        /// MainWindowVM.ParserDefaultCPR. When the CPR file exists, the dialog starts from the
        /// saved FontFamily text. Cancel changes nothing, and the dialog is disposed at the end in
        /// either case.
        /// </summary>
        public static void FontSelection()
        {

            AlertCatcher alertCatcher = Application.Current.Windows.OfType<AlertCatcher>().FirstOrDefault();
            DataGrid dataGridView1 = alertCatcher.VolumeQtyDatagrid;
            DataGrid dataGridView2 = alertCatcher.HighLowDataGrid;
            System.Windows.Forms.FontDialog FontSelction = new System.Windows.Forms.FontDialog();
            if (File.Exists(MainWindowVM.CPRPath.ToString()))
            {
                System.Drawing.FontConverter fc = new System.Drawing.FontConverter();
                string FontString = MainWindowVM.ParserDefaultCPR.GetSetting("ALERTCATCHER", "FontFamily");
                if (FontString != null)
                    FontSelction.Font = fc.ConvertFromString(FontString) as System.Drawing.Font;
            }

            FontSelction.ShowEffects = false;

            if (FontSelction.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
            {
                dataGridView1.FontFamily = new FontFamily(FontSelction.Font.Name);
                // The dialog reports size in points while WPF uses device-independent units of
                // 1/96 inch, so the size is scaled by 96/72: 12 pt becomes 16. The scaled number
                // is what gets saved, and DefaultFontSelection applies it directly.
                dataGridView1.FontSize = FontSelction.Font.Size * 96.0 / 72.0;
                dataGridView1.FontWeight = FontSelction.Font.Bold ? System.Windows.FontWeights.Bold : System.Windows.FontWeights.Regular;
                dataGridView1.FontStyle = FontSelction.Font.Italic ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;

                dataGridView2.FontFamily = new FontFamily(FontSelction.Font.Name);
                dataGridView2.FontSize = FontSelction.Font.Size * 96.0 / 72.0;
                dataGridView2.FontWeight = FontSelction.Font.Bold ? System.Windows.FontWeights.Bold : System.Windows.FontWeights.Regular;
                dataGridView2.FontStyle = FontSelction.Font.Italic ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;

                // Setting each column width to 0, forcing a layout pass and then switching to
                // SizeToCells makes the columns measure again for the new font instead of keeping
                // their old widths.
                foreach (DataGridColumn col in dataGridView1.Columns)
                {
                    col.Width = 0;
                    dataGridView1.UpdateLayout();
                    col.Width = new DataGridLength(1.0, DataGridLengthUnitType.SizeToCells);
                }
                foreach (DataGridColumn col in dataGridView2.Columns)
                {
                    col.Width = 0;
                    dataGridView2.UpdateLayout();
                    col.Width = new DataGridLength(1.0, DataGridLengthUnitType.SizeToCells);
                }

                // Settings are read from the first grid only, since both grids were given the same
                // font.
                MainWindowVM.ParserDefaultCPR.AddSetting("ALERTCATCHER", "FontFamily", dataGridView1.FontFamily.Source);
                MainWindowVM.ParserDefaultCPR.AddSetting("ALERTCATCHER", "FontSize", dataGridView1.FontSize.ToString());
                MainWindowVM.ParserDefaultCPR.AddSetting("ALERTCATCHER", "FontWeight", dataGridView1.FontWeight.ToString());
                MainWindowVM.ParserDefaultCPR.AddSetting("ALERTCATCHER", "FontStyle", dataGridView1.FontStyle.ToString());

                MainWindowVM.ParserDefaultCPR.SaveSettings();
            }
            FontSelction.Dispose();
        }

        /// <summary>
        /// Applies the saved font to both AlertCatcher grids; the AlertCatcher window must be open.
        /// </summary>
        public static void ApplyDefaultStyle()
        {
            AlertCatcher alertCatcher = Application.Current.Windows.OfType<AlertCatcher>().FirstOrDefault();
            DefaultFontSelection(alertCatcher.VolumeQtyDatagrid);
            DefaultFontSelection(alertCatcher.HighLowDataGrid);
        }

        public static void DefaultFontSelection(DataGrid dataGridView1)
        {
            DataGrid dataGridView = dataGridView1;

            string fontFamily = MainWindowVM.ParserDefaultCPR.GetSetting("ALERTCATCHER", "FontFamily") != null ? MainWindowVM.ParserDefaultCPR.GetSetting("ALERTCATCHER", "FontFamily") : "Segoe UI";
            string fontSize = MainWindowVM.ParserDefaultCPR.GetSetting("ALERTCATCHER", "FontSize") != null ? MainWindowVM.ParserDefaultCPR.GetSetting("ALERTCATCHER", "FontSize") : "14";
            string fontWeight = MainWindowVM.ParserDefaultCPR.GetSetting("ALERTCATCHER", "FontWeight") != null ? MainWindowVM.ParserDefaultCPR.GetSetting("ALERTCATCHER", "FontWeight") : "SemiBold";
            string fontStyle = MainWindowVM.ParserDefaultCPR.GetSetting("ALERTCATCHER", "FontStyle") != null ? MainWindowVM.ParserDefaultCPR.GetSetting("ALERTCATCHER", "FontStyle") : "Normal";

            dataGridView.FontFamily = new FontFamily(fontFamily);
            dataGridView.FontSize = Convert.ToDouble(fontSize);

            if (!string.IsNullOrEmpty(fontWeight))
            {
                if (fontWeight == "Bold")
                {
                    dataGridView.FontWeight = System.Windows.FontWeights.Bold;
                }
                else if (fontWeight == "SemiBold")
                {
                    dataGridView.FontWeight = System.Windows.FontWeights.SemiBold;
                }
                else
                {
                    dataGridView.FontWeight = System.Windows.FontWeights.Regular;
                }
            }
            if (!string.IsNullOrEmpty(fontStyle))
            {
                if (fontStyle == "Italic")
                {
                    dataGridView.FontStyle = System.Windows.FontStyles.Italic;
                }
                else
                {
                    dataGridView.FontStyle = System.Windows.FontStyles.Normal;
                }
            }
        }

        /// <summary>
        /// Copies LogFiles/Tws/ALERTSLOG.CSV under the current directory to a file the user
        /// chooses. The log folder is created if absent, so an absent log produces the not-present
        /// message rather than an exception. The button flag is cleared for the duration and
        /// restored in the finally block.
        /// </summary>
        public void AlertHistory_Show()
        {
            AlertHistoryBtnEnable = false;
            DirectoryInfo alertsLogFile = null;
            string srcFilePath = string.Empty;
            string destFilePath;
            string fileName;
            fileName = "ALERTSLOG.CSV";
            try
            {
                alertsLogFile = new DirectoryInfo(Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, "LogFiles/Tws/")));
                if (!Directory.Exists(alertsLogFile.ToString()))
                {
                    Directory.CreateDirectory(alertsLogFile.ToString());
                }
                srcFilePath = alertsLogFile.ToString() + fileName;
                if (File.Exists(srcFilePath))
                {
                    var msg = new SaveFileDialog();
                    msg.DefaultExt = ".CSV";
                    msg.Filter = "CSV Files (.CSV)|*.CSV";
                    var show = msg.ShowDialog();
                    destFilePath = msg.FileName.ToString();
                    if (show == true)
                    {
                        // Choosing the log's own path is refused, because File.Copy cannot copy a
                        // file onto itself.
                        if (string.Compare(srcFilePath, destFilePath) == 0)
                            MessageBox.Show("Filename should not be same as " + fileName, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                        else
                        {
                            File.Copy(srcFilePath, destFilePath, true);
                            MessageBox.Show("Alert History log saved in file : \"" + msg.FileName.ToString() + "\"", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Alert History log file is not Present", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            catch (IOException ex)
            {
                ExceptionUtility.LogError(ex);
                MessageBox.Show("File is being used by another process, please close it and try again", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
                MessageBox.Show("Error in Exporting data to CSV", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            finally
            {
                AlertHistoryBtnEnable = true;
            }
        }



        /// <summary>
        /// Initialised with an empty delegate so NotifyStaticPropertyChanged can raise it without a
        /// null check; the sender is null because the properties are static.
        /// </summary>
        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged = delegate { };

        public static void NotifyStaticPropertyChanged(string propertyName)
        {
            StaticPropertyChanged(null, new PropertyChangedEventArgs(propertyName));
        }


        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is checked before raising. An empty propertyName, the default, tells WPF
        /// bindings that every property of this object may have changed.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName = "")
        {
            if (this.PropertyChanged != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                this.PropertyChanged(this, e);
            }
        }
        #endregion
    }
}
