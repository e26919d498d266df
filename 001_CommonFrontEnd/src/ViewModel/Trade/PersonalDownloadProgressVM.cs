/*
 * Backs a download progress window that shows a trade count only to admin users and keeps that
 * count updated from MemoryManager. The constructor sets the count's visibility from the login
 * role and subscribes to MemoryManager.OnTradeUMSRecieved. That event's handler passes each new
 * count through the TradeCount setter so that bindings refresh. The key-down command swallows the
 * closing and system-menu shortcuts, so the window cannot be dismissed from the keyboard.
 */
using CommonFrontEnd.Global;
using CommonFrontEnd.SharedMemories;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace CommonFrontEnd.ViewModel.Trade
{
    public class PersonalDownloadProgressVM : BaseViewModel
    {
        #region Variables and properties

        /// <summary>
        /// Holds "Visible" or "Collapsed" as text and is assigned only in the constructor.
        /// </summary>
        private string _tradeCountVisibility;
        private long _TradeCount;
        private Common.RelayCommand<System.Windows.Input.KeyEventArgs> _PersonalDownload_KeyDown;

        public string TradeCountVisibility
        {
            get => _tradeCountVisibility;
            set
            {
                _tradeCountVisibility = value;
                NotifyPropertyChanged("TradeCountVisibility");
            }
        }

        public long TradeCount
        {
            get
            {
                // While the stored count is 0, each read falls back to MemoryManager.TradeCount,
                // so a count received as 0 is replaced by the shared value on the next read.
                if (_TradeCount == 0)
                {
                    _TradeCount = MemoryManager.TradeCount;
                    return _TradeCount;
                }
                else
                    return _TradeCount;
            }
            set
            {
                _TradeCount = value;
                NotifyPropertyChanged("TradeCount");
            }
        }
        public Common.RelayCommand<System.Windows.Input.KeyEventArgs> PersonalDownload_KeyDown
        {
            get => _PersonalDownload_KeyDown ?? (_PersonalDownload_KeyDown = new Common.RelayCommand<System.Windows.Input.KeyEventArgs>(PersonalDownload_KeyDown_Click));
            set => _PersonalDownload_KeyDown = value;
        }

        #endregion

        #region Commands

        private void PersonalDownload_KeyDown_Click(System.Windows.Input.KeyEventArgs e)
        {
            if (e != null)
            {
                // Alt+F4 would close the window and Alt+Space would open its system menu, so
                // marking them handled stops both.
                if (e.SystemKey == System.Windows.Input.Key.F4 &&
                   (Keyboard.IsKeyDown(System.Windows.Input.Key.LeftAlt) || Keyboard.IsKeyDown(System.Windows.Input.Key.RightAlt)))
                {
                    e.Handled = true;
                }
                else if (e.SystemKey == System.Windows.Input.Key.Space &&
                  (Keyboard.IsKeyDown(System.Windows.Input.Key.LeftAlt) || Keyboard.IsKeyDown(System.Windows.Input.Key.RightAlt)))
                {
                    e.Handled = true;
                }
                else if (e.SystemKey == System.Windows.Input.Key.F4)
                {
                    e.Handled = true;
                }
            }
        }

        #endregion

        #region Constructors

        public PersonalDownloadProgressVM()
        {
            TradeCountVisibility = "Collapsed";

            // The role is compared in lower case, so "Admin" also qualifies, and a null role
            // yields null, which keeps the count collapsed.
            if (UtilityLoginDetails.GETInstance.Role?.ToLower() == "admin")
            {
                TradeCountVisibility = "Visible";
            }
            else
            {
                TradeCountVisibility = "Collapsed";
            }
            // Each new instance adds its own handler to the static event.
            MemoryManager.OnTradeUMSRecieved += new MemoryManager.UpdateDataGridEventHandler(ReceiveTradeCountPersonalDownload);
        }

        public void ReceiveTradeCountPersonalDownload(long count)
        {
            TradeCount = count;
        }
        #endregion
    }
}
