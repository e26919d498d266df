using System;
using System.Windows;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// Runs a change of a bound collection on the window thread; the broadcast arrives on a thread
    /// of its own. Without an application (no window), runs it at once.
    /// </summary>
    public static class UiThread
    {
        public static void Run(Action action)
        {
            if (Application.Current != null && !Application.Current.Dispatcher.CheckAccess())
                Application.Current.Dispatcher.BeginInvoke(action);
            else
                action();
        }
    }
}
