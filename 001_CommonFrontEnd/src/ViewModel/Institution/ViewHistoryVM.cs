/*
 * Backs the instruction history window through one shared instance: it holds the bound
 * ViewHistoryList and, on Esc, saves the window position, re-enables and focuses its owner,
 * unregisters it and closes it.
 */
using System.Collections.ObjectModel;
using System.Linq;
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.View.Institution;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Institution
{
    public class ViewHistoryVM: BaseViewModel
    {
        public static ViewHistoryVM _getinstance;
        RelayCommand _closeWindowOnEscCommand;
        public static ViewHistory viewhistory;

        private ObservableCollection<MainInstructionModel> _ViewHistoryList;
        public RelayCommand CloseWindowOnEscCommand
        {
            get
            {
                return _closeWindowOnEscCommand ?? (_closeWindowOnEscCommand = new RelayCommand(e => CloseWindowOnEsc()));
                
            }
        }
        public static ViewHistoryVM GetInstance
        {
            get
            {
                if (_getinstance == null)
                {
                            // Created on first access and reused afterwards, so ViewHistoryList
                            // keeps its contents between openings unless a caller replaces or
                            // clears it.
                            _getinstance = new ViewHistoryVM();
                }
                return _getinstance;

            }
        }

        public ObservableCollection<MainInstructionModel> ViewHistoryList
        {
            get
            {
                return _ViewHistoryList;
            }
            set
            {
                _ViewHistoryList = value;
                NotifyPropertyChanged("ViewHistoryList");
            }
        }
        public ViewHistoryVM()
        {
            // The collection is created empty so bindings never see null.
            if (ViewHistoryList == null)
            {
                ViewHistoryList = new ObservableCollection<MainInstructionModel>();
            }
            viewhistory = Application.Current.Windows.OfType<ViewHistory>().FirstOrDefault();
        }

        public void CloseWindowOnEsc()
        {
            // Looked up again because the window may not have existed when the constructor ran.
            viewhistory = Application.Current.Windows.OfType<ViewHistory>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(viewhistory);
            if (viewhistory.Owner != null)
            {
                viewhistory.Owner.IsEnabled = true;
                viewhistory.Owner.Focus();
                viewhistory.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(viewhistory?.Name);
            // Closed rather than hidden, so the window is released, and a later opening needs a
            // new window instance.
            viewhistory?.Close();
            MainWindowVM.FocusOnMainWindow();
        }

    }
}
