using System;
using System.Windows;
using CommonFrontEnd.View;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Common
{
    /// <summary>
    /// The program's own message box (View/CustomMessageBox): a message with OK, or with Yes and No.
    /// Without a user interface (no Application) nothing is shown and nobody answers.
    /// </summary>
    public class CustomMessageBoxVM : BaseViewModel
    {
        private static CustomMessageBoxVM _getInstance;
        private CustomMessageBox window;
        private string _caption;
        private string _message;
        private string _okVisibility = ConstantMessages.Visible;
        private string _yesNoVisibility = ConstantMessages.Collapsed;

        public static CustomMessageBoxVM GetInstance
        {
            get
            {
                if (_getInstance == null)
                    _getInstance = new CustomMessageBoxVM();
                return _getInstance;
            }
        }

        public string Caption
        {
            get { return _caption; }
            set { _caption = value; NotifyPropertyChanged("Caption"); }
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; NotifyPropertyChanged("Message"); }
        }

        public string OkVisibility
        {
            get { return _okVisibility; }
            set { _okVisibility = value; NotifyPropertyChanged("OkVisibility"); }
        }

        public string YesNoVisibility
        {
            get { return _yesNoVisibility; }
            set { _yesNoVisibility = value; NotifyPropertyChanged("YesNoVisibility"); }
        }

        /// <summary>
        /// "OK", "YES" or "NO": the button that closed the box.
        /// </summary>
        public string Answer { get; private set; }

        public RelayCommand OkCommand { get { return new RelayCommand(e => Close("OK")); } }
        public RelayCommand YesCommand { get { return new RelayCommand(e => Close("YES")); } }
        public RelayCommand NoCommand { get { return new RelayCommand(e => Close("NO")); } }

        private void Close(string answer)
        {
            Answer = answer;
            window?.Hide();
        }

        private string Show(string message, string caption, bool yesNo)
        {
            Answer = null;
            if (Application.Current == null)
                return Answer;
            Application.Current.Dispatcher.Invoke(() =>
            {
                Message = message;
                Caption = caption;
                OkVisibility = yesNo ? ConstantMessages.Collapsed : ConstantMessages.Visible;
                YesNoVisibility = yesNo ? ConstantMessages.Visible : ConstantMessages.Collapsed;
                if (window == null)
                    window = new CustomMessageBox();
                window.ShowDialog();
            });
            return Answer;
        }

        /// <summary>
        /// A message from the institution server; true once the user has acknowledged it.
        /// </summary>
        public bool INSTShowDialog(string message, string caption, string from)
        {
            return Show(message, caption, false) == "OK";
        }

        public string YesNoMessageBox(string message, string caption, string from)
        {
            return Show(message, caption, true);
        }

        public void SplitAutoRecallShowDialog(string message, string caption, string from)
        {
            Show(message, caption, false);
        }

        /// <summary>
        /// A risk notice of a segment. flag names the static field of UMSProcessor that records that
        /// the notice of this band was shown, so that it shows once.
        /// </summary>
        public void ShowDialog(string segment, string caption, string message, string flag)
        {
            typeof(Processor.UMSProcessor).GetField(flag)?.SetValue(null, 1);
            Show(string.IsNullOrEmpty(segment) ? message : segment + ": " + message, caption, false);
        }
    }
}
