using CommonFrontEnd.Common;
using System.Collections.ObjectModel;

namespace CommonFrontEnd.ViewModel.Order
{
    /// <summary>
    /// The errors of a file load (batch orders, client master): the lines refused, with the count
    /// of lines read and of lines taken.
    /// </summary>
    public class BatchErrorWindowVM : BaseViewModel
    {
        /// <summary>
        /// Lines read from the file; set by the loader before the window opens.
        /// </summary>
        public static int TotalCount { get; set; }

        public ObservableCollection<string> ErrorneousCollection { get; } = new ObservableCollection<string>();
        public int ListTotalCount { get; }
        public int ErrorCount { get; }
        public int SuccessCount { get; }

        public BatchErrorWindowVM()
        {
            foreach (string error in CommonFunctions.ErrorCollection)
                ErrorneousCollection.Add(error);
            ListTotalCount = TotalCount;
            ErrorCount = ErrorneousCollection.Count;
            SuccessCount = TotalCount - ErrorCount;
        }
    }
}
