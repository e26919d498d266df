using System.Linq;
using System.Windows;
using CommonFrontEnd.Global;
using CommonFrontEnd.View;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// The location id asked for before trading (the window can't be closed without one); it goes
    /// on every order and quote (UtilityLoginDetails.SenderLocationId) and is kept in Tws.ini
    /// [Login Settings] LOCATIONID.
    /// </summary>
    public class LocationIDVM : BaseViewModel
    {
        private string _LocationId;
        private string _Message;
        private RelayCommand _OkCommand;
        private RelayCommand _ClearCommand;

        public LocationIDVM()
        {
            LocationId = MainWindowVM.parser.GetSetting("Login Settings", "LOCATIONID");
        }

        public string LocationId
        {
            get { return _LocationId; }
            set { _LocationId = value; NotifyPropertyChanged("LocationId"); }
        }

        public string Message
        {
            get { return _Message; }
            set { _Message = value; NotifyPropertyChanged("Message"); }
        }

        public RelayCommand OkCommand
        {
            get { return _OkCommand ?? (_OkCommand = new RelayCommand(e => Save())); }
        }

        public RelayCommand ClearCommand
        {
            get { return _ClearCommand ?? (_ClearCommand = new RelayCommand(e => LocationId = "")); }
        }

        /// <summary>
        /// A location id is digits only; the window closes once one is kept.
        /// </summary>
        public bool Save()
        {
            long id;
            if (string.IsNullOrWhiteSpace(LocationId) || !long.TryParse(LocationId.Trim(), out id) || id < 0)
            {
                Message = "Enter a numeric Location ID";
                return false;
            }
            UtilityLoginDetails.GETInstance.SenderLocationId = LocationId.Trim();
            MainWindowVM.parser.AddSetting("Login Settings", "LOCATIONID", LocationId.Trim());
            MainWindowVM.parser.SaveSettings(MainWindowVM.TwsINIPath.ToString());
            Message = "";
            Application.Current?.Windows.OfType<LocationID>().FirstOrDefault()?.Close();
            return true;
        }

        /// <summary>
        /// Takes the kept location id, or asks for one.
        /// </summary>
        public static void AskIfMissing()
        {
            string kept = MainWindowVM.parser.GetSetting("Login Settings", "LOCATIONID");
            if (!string.IsNullOrWhiteSpace(kept))
                UtilityLoginDetails.GETInstance.SenderLocationId = kept;
            else
                new LocationID { Owner = Application.Current.MainWindow }.ShowDialog();
        }
    }
}
