/*
 * Lists the institution's dealers from DealerMemory and exports them to a CSV file. LoadDealerList
 * rebuilds the bound collection in key order, sets each dealer's status text and updates the
 * count. Export asks for a file name and calls WriteCsv. WriteCsv writes whatever the list
 * currently holds, so it reflects the last load or refresh and not DealerMemory directly.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Institution;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Institution
{
    /// <summary>
    /// Lists every dealer of the institution (DealerMemory, from the personal download) and
    /// exports the list to CSV, as AllTradersViewModel does for the brokers.
    /// </summary>
    public class AllDealersViewModel : BaseViewModel
    {
        /// <summary>
        /// A lazily created shared instance. The constructor is public too, and every instance
        /// loads the list when it is built.
        /// </summary>
        private static AllDealersViewModel _getinstance;
        public static AllDealersViewModel GetInstance
        {
            get
            {
                if (_getinstance == null)
                    _getinstance = new AllDealersViewModel();
                return _getinstance;
            }
        }

        public AllDealersViewModel()
        {
            LoadDealerList();
        }

        private ObservableCollection<DealerTraderModel> _AvailableDealerList = new ObservableCollection<DealerTraderModel>();
        public ObservableCollection<DealerTraderModel> AvailableDealerList
        {
            get { return _AvailableDealerList; }
            set { _AvailableDealerList = value; NotifyPropertyChanged("AvailableDealerList"); }
        }

        private DealerTraderModel _SelectedAvailableDealer;
        public DealerTraderModel SelectedAvailableDealer
        {
            get { return _SelectedAvailableDealer; }
            set { _SelectedAvailableDealer = value; NotifyPropertyChanged("SelectedAvailableDealer"); }
        }

        private int _AvailableDealersCount;
        public int AvailableDealersCount
        {
            get { return _AvailableDealersCount; }
            set { _AvailableDealersCount = value; NotifyPropertyChanged("AvailableDealersCount"); }
        }

        private string _GridLinesVisibility = "All";
        public string GridLinesVisibility
        {
            get { return _GridLinesVisibility; }
            set { _GridLinesVisibility = value; NotifyPropertyChanged("GridLinesVisibility"); }
        }

        private RelayCommand _ExportCommand, _GridLinesCommand, _RefreshCommand;
        public RelayCommand ExportCommand => _ExportCommand ?? (_ExportCommand = new RelayCommand(e => Export()));
        /// <summary>
        /// Toggles between "All" and "None"; any other value switches to "All".
        /// </summary>
        public RelayCommand GridLinesCommand => _GridLinesCommand ?? (_GridLinesCommand = new RelayCommand(e => GridLinesVisibility = GridLinesVisibility == "All" ? "None" : "All"));
        public RelayCommand RefreshCommand => _RefreshCommand ?? (_RefreshCommand = new RelayCommand(e => LoadDealerList()));

        /// <summary>Reloads the dealers from DealerMemory, in identifier order.</summary>
        public void LoadDealerList()
        {
            AvailableDealerList.Clear();
            // Entries are ordered by key (the identifier), so dealers of one institution appear in
            // dealer-number order.
            foreach (KeyValuePair<int, DealerTraderModel> item in MainWindowVM.GetInstance.DealerMemory.OrderBy(x => x.Key))
            {
                DealerTraderModel dealer = item.Value;
                if (dealer == null)
                    continue;
                // The status text is written onto the same model objects held in DealerMemory. Any
                // status other than Active is shown as Suspended.
                dealer.UserStatusDescription = dealer.UserStatus == (short)UserStatus.Active ? UserStatus.Active.ToString() : UserStatus.Suspended.ToString();
                AvailableDealerList.Add(dealer);
            }
            // The count is set after the loop, so it matches the rows shown, with null entries
            // left out.
            AvailableDealersCount = AvailableDealerList.Count;
        }

        /// <summary>Writes the list to the CSV file given: short name, institution, identifier, name, role.</summary>
        public void WriteCsv(string fileName)
        {
            // An existing file is overwritten, not appended to, and the text is written as UTF-8.
            using (StreamWriter outputFile = new StreamWriter(fileName, false, Encoding.UTF8))
            {
                outputFile.WriteLine("Short Name,Institution ID,Institution Name,Trader Identifier,Dealer Name,Group");
                foreach (DealerTraderModel item in AvailableDealerList)
                {
                    // Columns follow the header: ShortName, UserMemberId as Institution ID,
                    // InstituteName, DealerTraderId as Trader Identifier, DealerName, and Role as
                    // Group.
                    outputFile.WriteLine(item.ShortName + "," + item.UserMemberId + "," + item.InstituteName + "," + item.DealerTraderId + "," + item.DealerName + "," + item.Role);
                }
            }
        }

        private void Export()
        {
            Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
            // The dialog starts in a "User" folder under the current directory, which is created
            // first if it is missing.
            sfd.InitialDirectory = Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, "User"));
            if (!Directory.Exists(sfd.InitialDirectory))
                Directory.CreateDirectory(sfd.InitialDirectory);
            sfd.DefaultExt = ".csv";
            sfd.Filter = "CSV Files (.csv)|*.csv";
            // ShowDialog returns a nullable bool, and only an explicit true (the user chose a
            // file) writes it.
            if (sfd.ShowDialog() == true)
            {
                try
                {
                    WriteCsv(sfd.FileName);
                    MessageBox.Show("All Dealers Detail List Saved in file :" + sfd.FileName, "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch (IOException ex)
                {
                    ExceptionUtility.LogError(ex, -1);
                    MessageBox.Show("The File is already open in an application. please close it and try again", " Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
    }
}
