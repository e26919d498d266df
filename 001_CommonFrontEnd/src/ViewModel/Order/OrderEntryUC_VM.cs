/*
 * Declares property-change notification for the order entry view model, and a timer handler that
 * stops its timer, empties AppendedChar and sets TimeResetCounter back to zero.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using CommonFrontEnd.Utility;

namespace CommonFrontEnd.ViewModel.Order
{
    public partial class OrderEntryUC_VM : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void TimerCombo_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            ((System.Timers.Timer)sender).Enabled = false;
            AppendedChar = string.Empty;
            TimeResetCounter = 0;
        }
    }
}
