/*
 * Provides one shared view model for the institute settings window, created on first access
 * through GetInstance. Its behaviour here is the Esc command, which saves the window's position,
 * re-enables and focuses its owner, removes the window from the shared window registry, hides it
 * and returns focus to the main window.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.View.Institution;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Institution
{
    public class InstituteSettingViewModel : BaseViewModel
    {
        public static InstituteSettingViewModel _getinstance;
        public static View.Institution.InstituteSettingView instituteSettingView;

        public static InstituteSettingViewModel GetInstance
        {
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new InstituteSettingViewModel();
                }
                return _getinstance;
            }
        }
        private RelayCommand _closeWindowOnEscCommand;
        public RelayCommand CloseWindowOnEscCommand => _closeWindowOnEscCommand ?? (_closeWindowOnEscCommand = new RelayCommand(e => CloseWindowOnEsc()));

        public InstituteSettingViewModel()
        {
            Initialize();
        }

        /// <summary>
        /// Keeps the found window in the static instituteSettingView field; the window is hidden,
        /// not closed, so it can be shown again.
        /// </summary>
        private void CloseWindowOnEsc()
        {
            instituteSettingView = Application.Current.Windows.OfType<InstituteSettingView>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(instituteSettingView);
            if (instituteSettingView.Owner != null)
            {
                instituteSettingView.Owner.IsEnabled = true;
                instituteSettingView.Owner.Focus();
                instituteSettingView.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(instituteSettingView?.Name);
            instituteSettingView?.Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        private void Initialize()
        {
        }

        private void Save()
        {
        }
    }
}
