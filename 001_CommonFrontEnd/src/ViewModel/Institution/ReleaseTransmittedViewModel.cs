/*
 * Singleton view model for the release dialog. SplitInstId selects an instruction in
 * MainWindowVM.InstructionMemory, and Submit checks ReleaseQty against that instruction's
 * exchange, traded and transmitted quantities. After a Yes confirmation it lowers TransmittedQty,
 * writes the instruction out through WriteBinaryTransmittedFile and posts a message. ErrorMessage
 * is static and raises StaticPropertyChanged, so the dialog binds to it as a static property. The
 * Escape command hides the dialog rather than closing it.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.View.Institution;
using CommonFrontEnd.ViewModel.Institution;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.ViewModel.Institution
{
    public class ReleaseTransmittedViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Created on first access through GetInstance and reused after that.
        /// </summary>
        public static ReleaseTransmittedViewModel _getinstance;

        /// <summary>
        /// Set by CloseWindowOnEsc to the open dialog it hides.
        /// </summary>
        public static ReleaseTransmittedQuantity ReleaseTransmittedQuantityView = null;
        public static ReleaseTransmittedViewModel GetInstance
        {
            get
            {
                if (_getinstance == null)
                {
                    _getinstance = new ReleaseTransmittedViewModel();
                }
                return _getinstance;
            }
        }

        /// <summary>
        /// Starts with an empty handler, so it can be raised without checking for null.
        /// </summary>
        public static event System.EventHandler<PropertyChangedEventArgs> StaticPropertyChanged = (x, y) => { };

        private static string _errorMessage;
        /// <summary>
        /// Static, so one message is shared by every binding; WPF listens for StaticPropertyChanged
        /// to refresh bindings to static properties.
        /// </summary>
        public static string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                _errorMessage = value;
                NotifyStaticPropertyChanged("ErrorMessage");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName = "")
        {
            if (this.PropertyChanged != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                this.PropertyChanged(this, e);
            }
        }

        public static void NotifyStaticPropertyChanged(string propertyName)
        {
            StaticPropertyChanged(null, new PropertyChangedEventArgs(propertyName));
        }
        private RelayCommand _SubmitButton;
        public RelayCommand SubmitButton
        {
            get
            {
                return _SubmitButton ?? (_SubmitButton = new RelayCommand((e1) => OnClickOfSubmitButton()));
            }
        }

        RelayCommand _closeWindowOnEscCommand;
        public RelayCommand CloseWindowOnEscCommand
        {
            get
            {
                return _closeWindowOnEscCommand ?? (_closeWindowOnEscCommand = new RelayCommand((e) => CloseWindowOnEsc()));
            }
        }
        private void CloseWindowOnEsc()
        {
            // Finds the open dialog among the application's windows; if there are several, the
            // first one is used.
            ReleaseTransmittedQuantityView = Application.Current.Windows.OfType<ReleaseTransmittedQuantity>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(ReleaseTransmittedQuantityView);
            if (ReleaseTransmittedQuantityView.Owner != null)
            {
                ReleaseTransmittedQuantityView.Owner.IsEnabled = true;
                ReleaseTransmittedQuantityView.Owner.Focus();
                ReleaseTransmittedQuantityView.Owner.Activate();
            }
            CommonFunctions.RemoveFromWindowsDict(ReleaseTransmittedQuantityView?.Name);
            ReleaseTransmittedQuantityView?.Hide();
            MainWindowVM.FocusOnMainWindow();
        }


        /// <summary>
        /// Key into InstructionMemory. When it is not found, Submit does nothing and sets no
        /// message.
        /// </summary>
        private int _SplitInstId;
        public int SplitInstId
        {
            get { return _SplitInstId; }
            set
            {
                _SplitInstId = value;
                NotifyPropertyChanged("SplitInstId");
            }
        }


        private string _ReleaseQty;
        public string ReleaseQty
        {
            get { return _ReleaseQty; }
            set
            {
                _ReleaseQty = value;
                NotifyPropertyChanged("ReleaseQty");
            }
        }

        private void OnClickOfSubmitButton()
        {
            if (MainWindowVM.GetInstance.InstructionMemory.ContainsKey(SplitInstId))
            {
                // Checks are applied in order and the first match sets the message. Here "0" or
                // "000" is rejected because every character is '0'.
                if (!string.IsNullOrWhiteSpace(ReleaseQty) && (ReleaseQty == "0" || ReleaseQty.All(c => c.ToString() == "0")))
                {
                    ErrorMessage = "Cannot release the quantity";
                }

                else if (string.IsNullOrWhiteSpace(Convert.ToString(ReleaseQty)))
                {
                    ErrorMessage = "Enter release quantity";
                } 
                else if (MainWindowVM.GetInstance.InstructionMemory[SplitInstId].ExchangeQuantity > 0)
                {
                    ErrorMessage = "Please remove orders from pending window";

                }
                else if (Convert.ToInt64(MainWindowVM.GetInstance.InstructionMemory[SplitInstId].Quantity) == MainWindowVM.GetInstance.InstructionMemory[SplitInstId].TradedQuantity)
                {
                    ErrorMessage = "Cannot release the quantity";
                }
                else if (Convert.ToInt64(ReleaseQty) > MainWindowVM.GetInstance.InstructionMemory[SplitInstId].TransmittedQty)
                {
                    ErrorMessage = string.Format("Cannot release more than transmitted quantity {0}", MainWindowVM.GetInstance.InstructionMemory[SplitInstId].TransmittedQty);
                }
                else if (Convert.ToInt64(ReleaseQty) > (MainWindowVM.GetInstance.InstructionMemory[SplitInstId].TransmittedQty - MainWindowVM.GetInstance.InstructionMemory[SplitInstId].TradedQuantity))
                {

                var maxAllowedRelease = MainWindowVM.GetInstance.InstructionMemory[SplitInstId].TransmittedQty - MainWindowVM.GetInstance.InstructionMemory[SplitInstId].TradedQuantity;

                // If the traded quantity has reached the transmitted quantity, the difference is
                // zero or less and that number is shown in a refusal instead.
                if (maxAllowedRelease <=0)
                    ErrorMessage =string.Format("Cannot release quantity {0}  ", MainWindowVM.GetInstance.InstructionMemory[SplitInstId].TransmittedQty - MainWindowVM.GetInstance.InstructionMemory[SplitInstId].TradedQuantity);
                else
                    ErrorMessage = string.Format("Can release upto {0} quantity  ", MainWindowVM.GetInstance.InstructionMemory[SplitInstId].TransmittedQty - MainWindowVM.GetInstance.InstructionMemory[SplitInstId].TradedQuantity);
                }

                else if (Convert.ToInt64(ReleaseQty) <= MainWindowVM.GetInstance.InstructionMemory[SplitInstId].TransmittedQty)
                {
                    MessageBoxResult msgResult = MessageBoxResult.No;

                    var confirmation = CustomMessageBoxVM.GetInstance.YesNoMessageBox("Before proceeding, please review the order in Corporate Manager or BOW Admin terminal/ZALVITRO RTRMS." +"\n" +
                        "Do you want to proceed with the quantity release ?",
                        "Warning", "MainwindowDisconnection");
                    // Only the string "YES" counts as consent; any other answer leaves the
                    // instruction and the message as they were.
                    msgResult = (confirmation == "YES") ? MessageBoxResult.Yes : MessageBoxResult.No;

                    if (msgResult == MessageBoxResult.Yes)
                    {
                        // For example, 500 transmitted with 300 released leaves 200.
                        MainWindowVM.GetInstance.InstructionMemory[SplitInstId].TransmittedQty = MainWindowVM.GetInstance.InstructionMemory[SplitInstId].TransmittedQty - Convert.ToInt64(ReleaseQty);
                        // Written after the reduction, so the file holds the new transmitted
                        // quantity.
                        InstitutionInstructionListViewModel.WriteBinaryTransmittedFile(MainWindowVM.GetInstance.InstructionMemory[SplitInstId]);
                        string message =
                                "Split Id : " + SplitInstId + " Scrip Id : " + MainWindowVM.GetInstance.InstructionMemory[SplitInstId].ScripID + " Manual Release Qty : " + ReleaseQty + ", Transmitted Qty : " + MainWindowVM.GetInstance.InstructionMemory[SplitInstId].TransmittedQty + " ";
                        CommonMessagingWindowVM.ProcessMiscellaneousMessages(message, "INST", "Black");
                        // The box then shows the remaining transmitted quantity (200 in the
                        // example above), not the amount that was released.
                        ReleaseQty = Convert.ToString(MainWindowVM.GetInstance.InstructionMemory[SplitInstId].TransmittedQty);
                        ErrorMessage = "Transmitted quantity released successfully.";
                    }

                }
                else
                {
                    ErrorMessage = "Cannot release the quantity";
                }

            }



        }
    }
}
