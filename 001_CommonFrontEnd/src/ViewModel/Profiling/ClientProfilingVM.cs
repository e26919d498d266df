/*
 * Keeps the trader's client list in memory and in a CSV file, and lets the profiling screen add,
 * modify, delete and import clients. The fixed Columns list drives all I/O through reflection on
 * ClientProfilingModel: it sets the header and field order when saving, reading, importing and
 * copying. Each change that succeeds ends in SaveClients. SaveClients rewrites the whole file,
 * refreshes the total, rebuilds the shared client master and raises OnClientProfilingChange.
 * Validation and the outcome of each action report back through Message, which the Result helper
 * sets.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Profiling;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View.Profiling;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Profiling
{
    /// <summary>
    /// Client profiling (ProfileSettings tab 0): the trader's own clients offered at order entry,
    /// kept in Profile/ClientProfiling.csv. Order entry screens read ObjClientCollection, or the
    /// client master it fills, and listen to OnClientProfilingChange.
    /// </summary>
    public class ClientProfilingVM : BaseViewModel
    {
        /// <summary>
        /// Each entry must name a public string property of ClientProfilingModel, because the
        /// reading, writing and copying code looks each one up by name with GetProperty. Their
        /// order is also the order of the fields in every file line.
        /// </summary>
        private static readonly string[] Columns = { "ShortClientId", "CompleteClientId", "FirstName", "LastName", "ClientType", "ClientStatus", "MobileNumber", "EmailID", "CPCodeEquity", "CPCodeDerivative", "CPCodeCurrency", "CPCodeCommodity" };

        /// <summary>
        /// Resolved against the application's base directory, so the file location does not depend
        /// on the process's working directory.
        /// </summary>
        public static string ClientFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Profile", "ClientProfiling.csv");

        /// <summary>
        /// Raised after the client list changed and was saved.
        /// </summary>
        public static Action OnClientProfilingChange;

        private static ClientProfilingVM _getInstance;
        /// <summary>
        /// Created on first access, and the constructor reads the client file at that point.
        /// </summary>
        public static ClientProfilingVM GetInstance
        {
            get
            {
                if (_getInstance == null)
                    _getInstance = new ClientProfilingVM();
                return _getInstance;
            }
        }

        #region Properties

        private ObservableCollection<ClientProfilingModel> _ObjClientCollection = new ObservableCollection<ClientProfilingModel>();
        public ObservableCollection<ClientProfilingModel> ObjClientCollection
        {
            get { return _ObjClientCollection; }
            set { _ObjClientCollection = value; NotifyPropertyChanged("ObjClientCollection"); }
        }

        private ClientProfilingModel _SelectedClient;
        public ClientProfilingModel SelectedClient
        {
            get { return _SelectedClient; }
            // Selecting a row copies it into EditClient, so the form can be edited without
            // touching the row until Modify is pressed. Setting null leaves EditClient as it was.
            set
            {
                _SelectedClient = value;
                NotifyPropertyChanged("SelectedClient");
                if (value != null)
                    EditClient = Copy(value);
            }
        }

        private ClientProfilingModel _EditClient = new ClientProfilingModel();
        public ClientProfilingModel EditClient
        {
            get { return _EditClient; }
            set { _EditClient = value; NotifyPropertyChanged("EditClient"); }
        }

        public List<string> ClientTypes { get; private set; }

        private string _TotalClients;
        public string TotalClients
        {
            get { return _TotalClients; }
            set { _TotalClients = value; NotifyPropertyChanged("TotalClients"); }
        }

        private string _Message;
        public string Message
        {
            get { return _Message; }
            set { _Message = value; NotifyPropertyChanged("Message"); }
        }

        #endregion

        #region Commands

        private RelayCommand _AddClient;
        public RelayCommand AddClient
        {
            get { return _AddClient ?? (_AddClient = new RelayCommand(e => AddClient_Click())); }
        }

        private RelayCommand _ModifyClient;
        public RelayCommand ModifyClient
        {
            get { return _ModifyClient ?? (_ModifyClient = new RelayCommand(e => ModifyClient_Click())); }
        }

        private RelayCommand _DeleteClient;
        public RelayCommand DeleteClient
        {
            get { return _DeleteClient ?? (_DeleteClient = new RelayCommand(e => DeleteClient_Click())); }
        }

        private RelayCommand _ClearClient;
        public RelayCommand ClearClient
        {
            // Resets the form to an empty client with the first client type preselected.
            get { return _ClearClient ?? (_ClearClient = new RelayCommand(e => EditClient = new ClientProfilingModel { ClientType = ClientTypes[0] })); }
        }

        private RelayCommand _ImportClients;
        public RelayCommand ImportClients
        {
            get { return _ImportClients ?? (_ImportClients = new RelayCommand(e => ImportClients_Click())); }
        }

        #endregion

        public ClientProfilingVM()
        {
            // Enum names in declaration order; ClientTypes[0] is the default type for a new
            // client, and Validate accepts only these exact names.
            ClientTypes = Enum.GetNames(typeof(Enumerations.Order.ClientTypes)).ToList();
            EditClient = new ClientProfilingModel { ClientType = ClientTypes[0] };
            ObjClientCollection = ReadClients();
            DisplayTotalClients();
        }

        public void DisplayTotalClients()
        {
            TotalClients = "Total Clients : " + ObjClientCollection.Count;
        }

        /// <summary>
        /// Shows the clients again in order of their short ID.
        /// </summary>
        public void UpdateDataGrid()
        {
            // Builds a new collection sorted with the default string comparer rather than sorting
            // in place. Anything holding the old collection stops seeing later changes.
            ObjClientCollection = new ObservableCollection<ClientProfilingModel>(ObjClientCollection.OrderBy(x => x.ShortClientId));
            DisplayTotalClients();
        }

        public bool AddClient_Click()
        {
            if (!Validate(EditClient))
                return false;
            // The duplicate check is case-insensitive on the trimmed ID. For example, an existing
            // "ab12" blocks adding "AB12 ".
            if (ObjClientCollection.Any(x => string.Equals(x.ShortClientId, EditClient.ShortClientId.Trim(), StringComparison.OrdinalIgnoreCase)))
                return Result(false, "Client already exists");
            // A copy is added so that later typing in EditClient does not change the stored row.
            ClientProfilingModel client = Copy(EditClient);
            client.ShortClientId = client.ShortClientId.Trim();
            if (string.IsNullOrWhiteSpace(client.CompleteClientId))
                client.CompleteClientId = client.ShortClientId;
            ObjClientCollection.Add(client);
            return SaveClients("Client Added Successfully");
        }

        public bool ModifyClient_Click()
        {
            if (SelectedClient == null)
                return Result(false, "Select a client");
            if (!Validate(EditClient))
                return false;
            string newId = EditClient.ShortClientId.Trim();
            // The selected client is left out of the check, so a client can be saved again under
            // its own ID, even with a different case.
            if (ObjClientCollection.Any(x => x != SelectedClient && string.Equals(x.ShortClientId, newId, StringComparison.OrdinalIgnoreCase)))
                return Result(false, "Client already exists");
            ClientProfilingModel client = Copy(EditClient);
            client.ShortClientId = newId;
            // Keeps the ID the client had before the change. It is not among Columns, so it is
            // neither saved nor carried by Copy.
            client.oldShortClientID = SelectedClient.ShortClientId;
            if (string.IsNullOrWhiteSpace(client.CompleteClientId))
                client.CompleteClientId = newId;
            // Replacing at the same index keeps the client's position in the list.
            ObjClientCollection[ObjClientCollection.IndexOf(SelectedClient)] = client;
            // The backing field is set directly, so the SelectedClient setter does not run and
            // EditClient is not overwritten with a new copy.
            _SelectedClient = client;
            return SaveClients("Client Modified Successfully");
        }

        public bool DeleteClient_Click()
        {
            if (SelectedClient == null)
                return Result(false, "Select a client");
            ObjClientCollection.Remove(SelectedClient);
            // Through the setter, but null skips the copy, so the form still shows the deleted
            // client's values.
            SelectedClient = null;
            return SaveClients("Client Deleted Successfully");
        }

        /// <summary>
        /// Adds the clients of a file laid out as the client file (a header line, then one client
        /// a line). A line refused (fields missing, no valid ID or type, a client already there) is
        /// listed in CommonFunctions.ErrorCollection, which the ClientErrorWindow shows; the other
        /// clients are added and saved. Returns the number added.
        /// </summary>
        public int ImportFile(string path)
        {
            CommonFunctions.ErrorCollection.Clear();
            CommonFunctions.WarningCount = 0;
            // An IOException here, such as when the file is locked, propagates to
            // ImportClients_Click.
            string[] lines = File.ReadAllLines(path);
            int total = 0, added = 0;
            // Starts at 1 to skip the header line. Blank lines are skipped and not counted in the
            // total.
            for (int i = 1; i < lines.Length; i++)
            {
                if (string.IsNullOrWhiteSpace(lines[i]))
                    continue;
                total++;
                string[] fields = lines[i].Split(',');
                ClientProfilingModel client = new ClientProfilingModel();
                // Fields are assigned and trimmed before the length check, and any fields beyond
                // the twelve are ignored.
                for (int j = 0; j < Columns.Length && j < fields.Length; j++)
                    typeof(ClientProfilingModel).GetProperty(Columns[j]).SetValue(client, fields[j].Trim());
                // Validate puts its reason in Message, which is reused here as the error text. The
                // duplicate check also sees clients added from earlier lines of the same file, so
                // a repeated ID is refused the second time.
                string error = fields.Length < Columns.Length ? Columns.Length + " fields expected"
                    : !Validate(client) ? Message
                    : ObjClientCollection.Any(x => string.Equals(x.ShortClientId, client.ShortClientId, StringComparison.OrdinalIgnoreCase)) ? "Client already exists" : null;
                if (error != null)
                {
                    // i + 1 is the 1-based line number in the file, so the first client line is
                    // reported as "2 : ...".
                    CommonFunctions.ErrorCollection.Add((i + 1) + " : " + error);
                    continue;
                }
                if (string.IsNullOrWhiteSpace(client.CompleteClientId))
                    client.CompleteClientId = client.ShortClientId;
                ObjClientCollection.Add(client);
                added++;
            }
            ClientErrorWindowVM.TotalCount = total;
            ClientErrorWindowVM.AddedCount = added;
            // Runs even when nothing was added, and its summary replaces any validation text left
            // in Message.
            SaveClients(added + " Client(s) Imported, " + CommonFunctions.ErrorCollection.Count + " Error(s)");
            return added;
        }

        private void ImportClients_Click()
        {
            OpenFileDialog dialog = new OpenFileDialog { DefaultExt = ".csv", Filter = "CSV Files (.csv)|*.csv" };
            // ShowDialog returns a nullable bool, so only an explicit OK continues.
            if (dialog.ShowDialog() != true)
                return;
            try
            {
                ImportFile(dialog.FileName);
                if (CommonFunctions.ErrorCollection.Count > 0)
                {
                    // A window hidden since is shown again with the new errors.
                    ClientErrorWindow window = Application.Current.Windows.OfType<ClientErrorWindow>().FirstOrDefault();
                    if (window == null)
                        window = new ClientErrorWindow();
                    else
                        window.DataContext = new ClientErrorWindowVM();
                    window.Owner = Application.Current.MainWindow;
                    window.ShowDialog();
                }
            }
            catch (IOException)
            {
                Message = "The file may be open in another application, please close the file and try again.";
            }
        }

        private bool Validate(ClientProfilingModel client)
        {
            // Each failure sets Message through Result and returns false, so callers only need to
            // return early.
            if (client == null || string.IsNullOrWhiteSpace(client.ShortClientId))
                return Result(false, "Enter Client ID");
            // char.IsLetterOrDigit accepts letters of any script, so "AB12" passes and "AB-12"
            // fails.
            if (!client.ShortClientId.Trim().All(char.IsLetterOrDigit))
                return Result(false, "Client ID must be alphanumeric");
            if (string.IsNullOrEmpty(client.ClientType) || !ClientTypes.Contains(client.ClientType))
                return Result(false, "Select Client Type");
            return true;
        }

        private bool SaveClients(string message)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(ClientFile));
                List<string> lines = new List<string> { string.Join(",", Columns) };
                foreach (ClientProfilingModel client in ObjClientCollection)
                    lines.Add(string.Join(",", Columns.Select(x => Clean(Convert.ToString(typeof(ClientProfilingModel).GetProperty(x).GetValue(client))))));
                File.WriteAllLines(ClientFile, lines);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
                // After a write error, the count, client master and change event are not updated,
                // and false is returned.
                return Result(false, "Error While Saving Clients");
            }
            DisplayTotalClients();
            FillClientMaster();
            OnClientProfilingChange?.Invoke();
            return Result(true, message);
        }

        /// <summary>
        /// The client master (MasterSharedMemory.objClientMasterDict, by short client ID) that quote
        /// entry, odd lot, fast entry and order slicing read: the profiled clients.
        /// </summary>
        public void FillClientMaster()
        {
            // Rebuilt from scratch, so deleted clients disappear from the master. A later client
            // with the same short ID replaces an earlier one. Of the four CP codes, only the
            // equity code is carried over.
            MasterSharedMemory.objClientMasterDict.Clear();
            foreach (ClientProfilingModel client in ObjClientCollection)
                MasterSharedMemory.objClientMasterDict[client.ShortClientId] = new MasterSharedMemory.ClientMaster { ShortClientId = client.ShortClientId, CompleteClientId = client.CompleteClientId, ClientType = client.ClientType,
                    CPCodeEquity = client.CPCodeEquity, FirstName = client.FirstName, LastName = client.LastName, MobileNumber = client.MobileNumber, EmailID = client.EmailID };
        }

        /// <summary>
        /// The clients of Profile/ClientProfiling.csv; lines without a client ID are skipped.
        /// </summary>
        public static ObservableCollection<ClientProfilingModel> ReadClients()
        {
            ObservableCollection<ClientProfilingModel> clients = new ObservableCollection<ClientProfilingModel>();
            if (!File.Exists(ClientFile))
                return clients;
            // Skips the header. Unlike an import, values are stored untrimmed, and lines with
            // fewer than twelve fields are dropped.
            foreach (string line in File.ReadAllLines(ClientFile).Skip(1))
            {
                string[] fields = line.Split(',');
                if (fields.Length < Columns.Length || string.IsNullOrWhiteSpace(fields[0]))
                    continue;
                ClientProfilingModel client = new ClientProfilingModel();
                for (int i = 0; i < Columns.Length; i++)
                    typeof(ClientProfilingModel).GetProperty(Columns[i]).SetValue(client, fields[i]);
                clients.Add(client);
            }
            return clients;
        }

        private static ClientProfilingModel Copy(ClientProfilingModel source)
        {
            // Only the Columns properties are copied; any other property of the copy keeps its
            // default value.
            ClientProfilingModel copy = new ClientProfilingModel();
            foreach (string column in Columns)
                typeof(ClientProfilingModel).GetProperty(column).SetValue(copy, typeof(ClientProfilingModel).GetProperty(column).GetValue(source));
            return copy;
        }

        private static string Clean(string value)
        {
            // Null becomes empty, and commas become spaces. For example, "Smith, J" is saved as
            // "Smith  J".
            return (value ?? string.Empty).Replace(",", " ").Trim();
        }

        private bool Result(bool result, string message)
        {
            Message = message;
            return result;
        }
    }
}
