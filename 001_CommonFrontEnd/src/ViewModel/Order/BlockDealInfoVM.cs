/*
 * Reads Sub Systems/BLOCKDEAL.ini once, at construction, into FileText, and supplies an Escape
 * command that closes the open BlockDealInfo window and returns focus to its owner.
 */
using CommonFrontEnd.Common;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Order
{
    class BlockDealInfoVM: BaseViewModel
    {
        public string FileText { get; set; }
        #region Commands
        RelayCommand _CloseWindowsOnEscape;
        public RelayCommand CloseWindowsOnEscape
        {
            get
            {
                // Built on first access and cached, so every binding shares one command.
                return _CloseWindowsOnEscape ?? (_CloseWindowsOnEscape = new RelayCommand(e => CloseWindowsOnEscape_Click(e)));
            }
        }
        void CloseWindowsOnEscape_Click(object e)
        {
            View.Order.BlockDealInfo obj = Application.Current.Windows.OfType<View.Order.BlockDealInfo>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(obj);
            // With no open BlockDealInfo window obj is null, so the owner and close steps are
            // skipped.
            if (obj?.Owner != null)
            {
                obj.Owner.IsEnabled = true;
                obj.Owner.Focus();
                obj.Owner.Activate();
            }
            obj?.Close();

        }

        #endregion
        public BlockDealInfoVM()
        {
            try
            {
                // The relative path resolves against the current working directory; a missing file
                // yields empty text.
                if (File.Exists("Sub Systems/BLOCKDEAL.ini"))
                    FileText = File.ReadAllText("Sub Systems/BLOCKDEAL.ini", Encoding.Default);
                else
                    FileText = string.Empty;
            }
            catch (Exception ex)
            {
                // After a read failure FileText stays null, not empty.
                ExceptionUtility.LogError(ex);
            }
        }
    }
}
