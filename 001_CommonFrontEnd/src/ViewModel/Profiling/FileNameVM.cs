/*
 * Validates a profile name typed into the FileName window and closes that window once the name is
 * accepted. A lazily created shared instance backs the dialog, and the ValidateProfile command
 * runs the check, which shows an error box for an empty or non-alphanumeric name and otherwise
 * sets txtProfileNameValidated.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.View.Profiling;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Profiling
{
    public class FileNameVM : BaseViewModel
    {

        private FileName oFileName;
        public static FileNameVM _getinstance;
        public static FileNameVM GetInstance
        {
            get
            {
                // The instance is created on first access and reused afterwards, so the typed name
                // and the flag persist across uses.
                if (_getinstance == null)
                {
                    _getinstance = new FileNameVM();
                }
                return _getinstance;
            }
        }
        private string _txtProfileName = string.Empty;
        public string txtProfileName
        {
            get
            {
                return _txtProfileName;
            }
            set
            {
                _txtProfileName = value;
                NotifyPropertyChanged("txtProfileName");
            }
        }

        /// <summary>
        /// Becomes true only when ValidateFileName accepts the name; this class never sets it back
        /// to false.
        /// </summary>
        public bool txtProfileNameValidated = false;

        #region Button Commands
        private RelayCommand _ValidateProfile;
        public RelayCommand ValidateProfile { get { return _ValidateProfile ?? (_ValidateProfile = new RelayCommand(e1 => ValidateFileName())); } }
        #endregion

        public FileNameVM()
        {
            txtProfileName = string.Empty;
        }

        private void ValidateFileName()
        {
            // Takes the first open FileName window, or null if none is open, which the
            // null-conditional close below tolerates.
            oFileName = Application.Current.Windows.OfType<FileName>().FirstOrDefault();

            if (string.IsNullOrEmpty(txtProfileName))
            {
                MessageBox.Show("Enter Profile Name ", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (!txtProfileName.All(char.IsLetterOrDigit))
            {
                // char.IsLetterOrDigit accepts any Unicode letter or digit, so "Profil1" passes
                // while "my profile" fails on the space.
                MessageBox.Show("Only Alphanumeric characters are allowed ", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                txtProfileNameValidated = true;
                oFileName?.Close();
            }
        }
    }

}
