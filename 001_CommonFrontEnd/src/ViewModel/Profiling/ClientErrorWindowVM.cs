/*
 * Backs the client error window by copying the shared error messages and counts from
 * CommonFunctions for display. The constructor registers the open ClientErrorWindow, if any, in
 * the common windows dictionary and then runs DisplayData. Instance properties notify through
 * PropertyChanged. The static counts notify through StaticPropertyChanged, the event shape WPF
 * watches for bindings to static properties. Escape and the close button both hide the window
 * rather than closing it.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Profiling;
using CommonFrontEnd.View.Profiling;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Profiling
{
    public class ClientErrorWindowVM : INotifyPropertyChanged
    {
        #region "Prop"
        private int _ListTotalCount;

        public int ListTotalCount
        {
            get { return _ListTotalCount; }
            set
            {
                _ListTotalCount = value;
                NotifyPropertyChanged("ListTotalCount");
            }
        }

        /// <summary>
        /// Static counts are shared by every instance; each setter raises StaticPropertyChanged so
        /// static bindings refresh.
        /// </summary>
        private static int _TotalCount;
        public static int TotalCount
        {
            get { return _TotalCount; }
            set
            {
                _TotalCount = value;
                NotifyStaticPropertyChanged("TotalCount");
            }
        }
        private static int _WarningCount;
        public static int WarningCount
        {
            get { return _WarningCount; }
            set
            {
                _WarningCount = value;
                NotifyStaticPropertyChanged("WarningCount");
            }
        }
        private static int _ErrorCount;
        public static int ErrorCount
        {
            get { return _ErrorCount; }
            set
            {
                _ErrorCount = value;
                NotifyStaticPropertyChanged("ErrorCount");
            }
        }
        private static int _AddedCount;
        public static int AddedCount
        {
            get { return _AddedCount; }
            set
            {
                _AddedCount = value;
                NotifyStaticPropertyChanged("AddedCount");
            }
        }

        private ObservableCollection<string> _ErrorneousCollection;

        /// <summary>
        /// Raises no notification on set; DisplayData assigns it while the constructor runs.
        /// </summary>
        public ObservableCollection<string> ErrorneousCollection
        {
            get { return _ErrorneousCollection; }
            set { _ErrorneousCollection = value; }
        }
        #endregion

        #region Commands
        private RelayCommand _BtnCloseWindow;
        private RelayCommand _ShortCut_Escape;


        public RelayCommand BtnCloseWindow
        {
            // The command parameter is expected to be the window itself.
            get { return _BtnCloseWindow ?? (_BtnCloseWindow = new RelayCommand(e1 => OnClickOfCloseButton(e1))); }
        }


        public RelayCommand ShortCut_Escape
        {
            get { return _ShortCut_Escape ?? (_ShortCut_Escape = new RelayCommand(o => EscapeUsingUserControl(o))); }
        }

        public static Action<string> ErrorMessageReceived;
        #endregion

        private void EscapeUsingUserControl(object e)
        {
            // The null-conditional calls skip hiding when no window is open, and the main window
            // is refocused either way.
            Window clientErrorWindow = Application.Current.Windows.OfType<ClientErrorWindow>().FirstOrDefault();

            CommonFunctions.RemoveFromWindowsDict(clientErrorWindow?.Name);
            clientErrorWindow?.Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        public ClientErrorWindowVM()
        {

            Window clientErrorWindow = Application.Current.Windows.OfType<ClientErrorWindow>().FirstOrDefault();

            // Registration is skipped when no ClientErrorWindow is open yet.
            if (clientErrorWindow != null)
            {
                CommonFunctions.RemoveFromWindowsDict(clientErrorWindow?.Name);
                CommonFunctions.AddInWindowsDict(clientErrorWindow);
            }

            DisplayData();

        }

        private void DisplayData()
        {
            // A fresh collection filled by copying, so later changes to
            // CommonFunctions.ErrorCollection do not appear here until DisplayData runs again.
            ErrorneousCollection = new ObservableCollection<string>();

            foreach (var item in CommonFunctions.ErrorCollection)
            {
                ErrorneousCollection.Add(item);
            }
            WarningCount = CommonFunctions.WarningCount;
            // ErrorCount is the number of copied messages, so 3 strings give 3, while WarningCount
            // is taken as stored.
            ErrorCount = ErrorneousCollection.Count;
        }

        #region commanded functions
        private void OnClickOfCloseButton(object e)
        {
            // The as cast yields null for any other parameter, and then nothing is hidden. This
            // path also leaves the windows dictionary and main-window focus untouched.
            ClientErrorWindow window = e as ClientErrorWindow;
            window?.Hide();
        }
        #endregion

        #region notifiable events
        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string propertyName = "")
        {
            // With no subscribers the event field is null, hence the check before raising it.
            if (this.PropertyChanged != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, e);
            }
        }

        /// <summary>
        /// Starts with an empty handler so NotifyStaticPropertyChanged can invoke it without a null
        /// check.
        /// </summary>
        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged = delegate { };

        private static void NotifyStaticPropertyChanged(string propertyName)
        {
            StaticPropertyChanged(null, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
