/*
 * Drives a digital clock that shows local time shifted by an offset and uses each tick to fire
 * timed report jobs. A date from MemoryManager.UpdateDigitalClock sets the offset, and a
 * one-second DispatcherTimer pushes DateTime.Now plus that offset into CustomTodaysTime. Its
 * setter raises the change notice, then reads and advances the auto-execution schedule held in
 * static MemoryManager fields, saving the last report time to the INST settings file. For some
 * roles it also starts allocation reports on the hour or half hour. GetInstance creates one shared
 * instance on first access.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.Processor.INST;
using CommonFrontEnd.ViewModel.Institution;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using CommonFrontEnd.Model;
using CommonFrontEnd.SharedMemories;
using System.IO;

namespace CommonFrontEnd.ViewModel.DigitalClock
{
    public class CustomDigitalWindowVM : BaseViewModel
    {
        #region Global Variable Declaration

        /// <summary>
        /// Created on first read and reused, so bindings always get the same command.
        /// </summary>
        private RelayCommand _myLocationChanged;
        /// <summary>
        /// Difference between the pushed date and the local clock; it stays zero until the first
        /// valid date arrives.
        /// </summary>
        TimeSpan _offset;
        private static CustomDigitalWindowVM _getInstance;

        #endregion Global Variable Declaration

        #region ActionEvents

        public RelayCommand myLocationChanged
        {
            get
            {
                return _myLocationChanged ?? (_myLocationChanged = new RelayCommand((e) => CommonFunctions.SetWindowsLocation(e)));
            }
        }

        #endregion ActionEvents
        DispatcherTimer SyncTime = null;
        public CustomDigitalWindowVM()
        {
            try
            {
                // Subscribed before the timer starts, so an update arriving at any time is applied
                // on the next tick.
                MemoryManager.UpdateDigitalClock += UpdateTimeSync;
               
                // Runs on the application dispatcher at Send priority, so the CustomTodaysTime
                // setter and its report calls execute on the UI thread.
                SyncTime = new DispatcherTimer(TimeSpan.FromMilliseconds(1000), DispatcherPriority.Send, (a, b) =>
                {
                    CustomTodaysTime = DateTime.Now.Add(offset);
                }, System.Windows.Application.Current.Dispatcher);
                SyncTime.Start();
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex, -1);
            }
        }


        private void updateTime(object sender, System.Timers.ElapsedEventArgs e)
        {
        }
        private void UpdateTimeSync(DateTime obj)
        {
            // MinValue and MaxValue are ignored, keeping the previous offset instead of producing
            // a huge shift.
            if (obj != DateTime.MinValue && obj != DateTime.MaxValue)
            {
                _offset = calculateOffset(obj);
            }
        }
        /// <summary>
        /// Example: a pushed date of 10:00:05 against a local 10:00:00 gives +5 s, and every later
        /// tick displays local time plus 5 s.
        /// </summary>
        private TimeSpan calculateOffset(DateTime umsDate)
        {
            TimeSpan offSet;
            DateTime localTime = DateTime.Now;
            offSet = umsDate - localTime;
            return offSet;
        }

        public TimeSpan offset
        {
            get { return _offset; }
            set
            {
                _offset = value;
            }
        }

        DateTime _CustomTodaysTime = DateTime.Now;
        public DateTime CustomTodaysTime
        {
            get
            {
                return _CustomTodaysTime;
            }
            set
            {
                DateTime previousTime = _CustomTodaysTime;
                _CustomTodaysTime = value;
                // True only when the previous value lies before the start of the new value's
                // minute. Example: 10:29:59.8 then 10:30:00.8 gives true; the next tick at
                // 10:30:01.8 gives false.
                bool enteredNewMinute = previousTime < _CustomTodaysTime.Date.AddHours(_CustomTodaysTime.Hour).AddMinutes(_CustomTodaysTime.Minute);
                NotifyPropertyChanged("CustomTodaysTime");
                if (UtilityLoginDetails.GETInstance.IsInstTerminal && MemoryManager.g_AutoExecStart)
                {
                    // Minute of the day, so 14:05 becomes 845, comparable with the trigger and end
                    // minutes.
                    int minute = _CustomTodaysTime.Hour * 60 + _CustomTodaysTime.Minute;
                    if (minute >= MemoryManager.g_AutoTriggermin || minute >= MemoryManager.g_Endmin)
                    {
                        // Advances the trigger by one interval per tick. Example: 10:00 with a
                        // 15-minute interval becomes 10:15, or 615. A trigger that has fallen
                        // behind catches up over later ticks.
                        MemoryManager.g_AutoTriggerTime = MemoryManager.g_AutoTriggerTime + MemoryManager.g_AutoInterval;
                        MemoryManager.g_AutoTriggermin = MemoryManager.g_AutoTriggerTime.Hours * 60 + MemoryManager.g_AutoTriggerTime.Minutes;
                        if (!MemoryManager.g_IsPartial)
                        {
                            // Writes the report for the span from the last creation time to now,
                            // then stores that time so the next report starts there.
                            InstitutionParentSplitInstructionViewModel.GetInstance.AutoExecReportFileWrite(MemoryManager.g_AutoFileLastCreateTime.TimeOfDay, _CustomTodaysTime.TimeOfDay);
                            MemoryManager.g_AutoFileLastCreateTime = _CustomTodaysTime;
                            MainWindowVM.parserINST.AddSetting("INST File Time", "AutoExecRprtLastGenTime", MemoryManager.g_AutoFileLastCreateTime.ToString());
                            MainWindowVM.parserINST.SaveSettings(MainWindowVM.INSTINIPath.ToString());
                        }
                        // Once the end minute is reached, auto-execution is switched off, and this
                        // block stops running on later ticks.
                        if (minute >= MemoryManager.g_Endmin)
                            MemoryManager.g_AutoExecStart = false;
                    }
                }
                if(UtilityLoginDetails.GETInstance.CustomInstTimer)
                {
                    if (UtilityLoginDetails.GETInstance.NewRole == "Fund Manager" ||
                        UtilityLoginDetails.GETInstance.NewRole == ConstantMessages.ChiefDealer ||
                        UtilityLoginDetails.GETInstance.Role.ToLower() == UserType.InstDealer.ToString().ToLower())
                    {
                        // A setting of 2 fires only at minute 0; any other value also fires at
                        // minute 30. In each case both hour branches make the same call.
                        if (INSTAuthenticationProcessor.iNSTFilesettingsModel.AutoReportGenIntervalTime == 2)
                        {
                            // The condition holds only on the first tick within the matching minute.
                            if (_CustomTodaysTime.Hour != 16 && _CustomTodaysTime.Minute == 0 && enteredNewMinute)
                            {
                                InstitutionParentSplitInstructionViewModel.GetInstance.FourPMCreateAllocationReportForParentBatch(true);
                            }
                            else if (_CustomTodaysTime.Hour == 16 && _CustomTodaysTime.Minute == 0 && enteredNewMinute)
                            {
                                InstitutionParentSplitInstructionViewModel.GetInstance.FourPMCreateAllocationReportForParentBatch(true);
                            }
                        }
                        else
                        {
                            if (_CustomTodaysTime.Hour != 16 && (_CustomTodaysTime.Minute == 0 || _CustomTodaysTime.Minute == 30) && enteredNewMinute)
                            {
                                InstitutionParentSplitInstructionViewModel.GetInstance.FourPMCreateAllocationReportForParentBatch(true);
                            }
                            else if (_CustomTodaysTime.Hour == 16 && (_CustomTodaysTime.Minute == 0 || _CustomTodaysTime.Minute == 30) && enteredNewMinute)
                            {
                                InstitutionParentSplitInstructionViewModel.GetInstance.FourPMCreateAllocationReportForParentBatch(true);
                            }

                        }
                    }
                }
            }
        }

        public static CustomDigitalWindowVM GetInstance
        {
            get
            {
                if (_getInstance == null)
                {
                    _getInstance = new CustomDigitalWindowVM();
                }

                return _getInstance;
            }
        }
    }
}
