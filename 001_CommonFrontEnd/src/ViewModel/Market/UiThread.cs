using System;
using System.Reflection;
using System.Windows;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// Runs a change of a bound collection on the window thread; the broadcast arrives on a thread
    /// of its own. Outside the program (no application, no windows), runs it at once.
    /// </summary>
    public static class UiThread
    {
        private static readonly bool InProgram = Assembly.GetEntryAssembly() == typeof(UiThread).Assembly;

        public static void Run(Action action)
        {
            if (InProgram)
                RunOnDispatcher(action);
            else
            {
                // Without the program's dispatcher the work runs at once; like work queued on the
                // dispatcher, its failure does not reach the caller.
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    CommonFrontEnd.Common.ExceptionUtility.LogError(ex);
                }
            }
        }

        private static void RunOnDispatcher(Action action)
        {
            if (Application.Current != null && !Application.Current.Dispatcher.CheckAccess())
                Application.Current.Dispatcher.BeginInvoke(action);
            else
                action();
        }
    }
}
