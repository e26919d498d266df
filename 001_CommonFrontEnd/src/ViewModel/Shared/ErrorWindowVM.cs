using CommonFrontEnd.Common;
using System.Collections.ObjectModel;
using System.Windows;
using CommonFrontEnd.ViewModel.Admin;
using CommonFrontEnd.View.Order;

namespace CommonFrontEnd.ViewModel.Shared
{
    /// <summary>
    /// View model for the error window. It copies the messages and counts collected by
    /// ScripBlockUnblockVM once, when it is constructed, so it shows a snapshot of them.
    /// </summary>
    public class ErrorWindowVM: BaseViewModel
    {
        #region private variables
        /// <summary>
        /// Static, so one value is shared by every ErrorWindowVM instance. Changes are announced
        /// through NotifyStaticPropertyChanged.
        /// </summary>
        static private int _ListTotalCount;
        static private int _TotalCount;
        private int _WarningCount;
        private int _ErrorCount;
        private string _title;
        private ObservableCollection<string> _ErrorneousCollection;
        private RelayCommand _BtnCloseWindow;
        #endregion

        #region Public Variable

        /// <summary>
        ///     Sets the value of the <see cref="P:CommonFrontEnd.ViewModel.Shared.ErrorWindowVM.ListTotalCount" /> property.
        ///     Gets the value of the <see cref="P:CommonFrontEnd.ViewModel.Shared.ErrorWindowVM.ListTotalCount" /> property.
        ///     through static property.
        /// </summary>
        /// <value>
        ///     The value of the <see cref="P:CommonFrontEnd.ViewModel.Shared.ErrorWindowVM.ListTotalCount" /> property.
        /// </value>
        public static int ListTotalCount
        {
            get { return _ListTotalCount; }

            set
            {
                _ListTotalCount = value;
                // Static properties announce changes through the static notifier, so the binding
                // can pick up the new value.
                NotifyStaticPropertyChanged("ListTotalCount");
            }
        }

        /// <summary>
        ///     Sets the value of the <see cref="P:CommonFrontEnd.ViewModel.Shared.ErrorWindowVM.TotalCount" /> property.
        ///     Gets the value of the <see cref="P:CommonFrontEnd.ViewModel.Shared.ErrorWindowVM.TotalCount" /> property.
        ///     through static property.
        /// </summary>
        /// <value>
        ///     The value of the <see cref="P:CommonFrontEnd.ViewModel.Shared.ErrorWindowVM.TotalCount" /> property.
        /// </value>
        public static int TotalCount
        {
            get { return _TotalCount; }
            set
            {
                _TotalCount = value;
                NotifyStaticPropertyChanged("TotalCount");
            }
        }

        /// <summary>
        ///     Sets the value of the <see cref="P:CommonFrontEnd.ViewModel.Shared.ErrorWindowVM.WarningCount" /> property.
        ///     Gets the value of the <see cref="P:CommonFrontEnd.ViewModel.Shared.ErrorWindowVM.WarningCount" /> property.
        ///     Will be used to bind to some component.
        /// </summary>
        /// <value>
        ///     The value of the <see cref="P:CommonFrontEnd.ViewModel.Shared.ErrorWindowVM.WarningCount" /> property.
        /// </value>
        public int WarningCount
        {
            get { return _WarningCount; }

            set
            {
                _WarningCount = value;
                NotifyPropertyChanged("WarningCount");
            }
        }
        /// <summary>
        ///     Sets the value of the <see cref="P:CommonFrontEnd.ViewModel.Shared.ErrorWindowVM.ErrorCount" /> property.
        ///     Gets the value of the <see cref="P:CommonFrontEnd.ViewModel.Shared.ErrorWindowVM.ErrorCount" /> property.
        ///     Will be used to bind to some component.
        /// </summary>
        /// <value>
        ///     The value of the <see cref="P:CommonFrontEnd.ViewModel.Shared.ErrorWindowVM.ErrorCount" /> property.
        /// </value>
        public int ErrorCount
        {
            get { return _ErrorCount; }

            set
            {
                _ErrorCount = value;
                NotifyPropertyChanged("ErrorCount");
            }
        }

        /// <summary>
        ///     Sets the value of the <see cref="P:CommonFrontEnd.ViewModel.Shared.ErrorWindowVM.title" /> property.
        ///     Gets the value of the <see cref="P:CommonFrontEnd.ViewModel.Shared.ErrorWindowVM.title" /> property.
        ///     Will be used to bind to some component.
        /// </summary>
        /// <value>
        ///     The value of the <see cref="P:CommonFrontEnd.ViewModel.Shared.ErrorWindowVM.title" /> property.
        /// </value>
        public string title
        {
            get { return _title; }
            set
            {
                _title = value;
                NotifyPropertyChanged("title");
            }
        }

        /// <summary>
        ///     Sets the value of the <see cref="P:CommonFrontEnd.ViewModel.Shared.ErrorWindowVM.ErrorneousCollection" /> property.
        ///     Gets the value of the <see cref="P:CommonFrontEnd.ViewModel.Shared.ErrorWindowVM.ErrorneousCollection" /> property.
        ///     Will be used to bind to some component.
        /// </summary>
        /// <value>
        ///     The value of the <see cref="P:CommonFrontEnd.ViewModel.Shared.ErrorWindowVM.ErrorneousCollection" /> property.
        /// </value>
        public ObservableCollection<string> ErrorneousCollection
        {
            get { return _ErrorneousCollection; }
            set { _ErrorneousCollection = value; }
        }
        public RelayCommand BtnCloseWindow
        {
            // Created on first access and then reused, so every binding gets the same command
            // instance.
            get { return _BtnCloseWindow ?? (_BtnCloseWindow = new RelayCommand(e => OnClickOfCloseButton(e))); }
        }
        #endregion

        public ErrorWindowVM()
        {
            // The window name is fixed here, so the ScripBlockUnBlock branch is the only one that
            // runs.
            DisplayData("ScripBlockUnBlock");
        }

        #region Private Methods
        /// <summary>
        /// An unmatched window name sets nothing, leaving the title, collection and counts at their
        /// defaults.
        /// </summary>
        private void DisplayData(string windowName)
        {
            switch (windowName)
            {
                case "ScripBlockUnBlock":
                    title = "Error Window";
                    // The setter raises no change notification. Assigning the collection here in
                    // the constructor means it is already in place when the view first reads it.
                    ErrorneousCollection = new ObservableCollection<string>();
                    // Items are copied into a new collection, so later changes to
                    // ScripBlockUnblockVM.ErrorCollection do not reach this window.
                    foreach(string strErrorCollection in ScripBlockUnblockVM.ErrorCollection)
                    {
                        ErrorneousCollection.Add(strErrorCollection);
                    }
                    // This copies whatever TotalCount holds at this moment. If TotalCount changes
                    // later, ListTotalCount is not updated. For example, if TotalCount is 5 now,
                    // ListTotalCount stays 5 even when TotalCount later becomes 7.
                    ListTotalCount = TotalCount;
                    // The warning and error counts are read once here. They are not kept in step
                    // with ScripBlockUnblockVM afterwards.
                    WarningCount = ScripBlockUnblockVM.TotalWarningCount;
                    ErrorCount = ScripBlockUnblockVM.TotalErrorCount;
                    break;
            }
        }

        private void OnClickOfCloseButton(object e)
        {
            // The command parameter must be the ErrorWindow itself, because that is the object
            // that gets closed.
            var elementWindow = e as ErrorWindow;
            elementWindow.Close();
        }
        #endregion
    }
}
