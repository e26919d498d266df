/*
 * Holds shared state for the auction and odd-lot screens in one instance that is created lazily.
 * Most members are plain flags and values: connection state, whether personal downloads have
 * finished, and auction notice, number, settlement and session data. The static AuctionScripCode
 * setter is the active piece. It stores the code, aligns the selected scrip on the offer-entry and
 * detail view models, clears the offer-entry inputs, subscribes the offer window to broadcast data
 * for that code, and refreshes the detail window. AuctionScripCode is static, unlike the other
 * members, so it is read and written through the class, not through GetInstance.
 */
using CommonFrontEnd.ViewModel.Auction;
using System.Windows.Controls;
using CommonFrontEnd.Common;
using System;

namespace CommonFrontEnd.Global
{
    public class UtilityAuctionDetails
    {
        private bool _Default5LChecked_AuctionOfferWindow;

        /// <summary>
        /// Static, so a single scrip code is shared whether or not the instance has been created.
        /// </summary>
        private static string _AuctionScripCode;

        private string _AuctionNoticeNo;

        private short _AuctionNumber;

        private string _ScreenName;

        private int _AuctionSettNo;

        private int _AuctionSessionNo;

        private int _MaxAuctionMessageTag;

        private static UtilityAuctionDetails oUtilityAuctionDetails;

        private bool _IsOddLotConnected = false;
        public bool IsOddLotConnected
        {
            get { return _IsOddLotConnected; }
            set { _IsOddLotConnected = value; }
        }

        private bool _IsAuctionConnected = false;
        public bool IsAuctionConnected
        {
            get { return _IsAuctionConnected; } 
            set { _IsAuctionConnected = value; }
        }

        private bool _IsAuctionPrsonalDwnldComplt = false;
        public bool IsAuctionPrsonalDwnldComplt
        {
            get { return _IsAuctionPrsonalDwnldComplt; }
            set { _IsAuctionPrsonalDwnldComplt = value; }
        }

        private bool _IsOddLotPrsonalDwnldComplt = false;
        public bool IsOddLotPrsonalDwnldComplt
        {
            get { return _IsOddLotPrsonalDwnldComplt; }
            set { _IsOddLotPrsonalDwnldComplt = value; }
        }

        private bool _IsMapsConnectionEnable = false;
        public bool IsMapsConnectionEnable
        {
            get { return _IsMapsConnectionEnable; }
            set { _IsMapsConnectionEnable = value; }
        }

        /// <summary>
        /// Stored as an int, not a bool. This class does not check it against any values.
        /// </summary>
        private int _IsMapsConnected = 0;
        public int IsMapsConnected
        {
            get { return _IsMapsConnected; }
            set { _IsMapsConnected = value; }
        }

        public bool Default5LChecked_AuctionOfferWindow
        {
            get { return _Default5LChecked_AuctionOfferWindow; }
            set
            {
                _Default5LChecked_AuctionOfferWindow = value;
            }
        }

        public static string AuctionScripCode
        {
            get { return _AuctionScripCode; }
            set
            {
                _AuctionScripCode = value;
                // The windows are synced and the input fields cleared before the subscription and
                // refresh calls run.
                UpdateBothWindow(value);
                // Convert.ToInt32 turns null into 0 and throws FormatException for text that is
                // not numeric. Because the field is set before this call, the stored code remains
                // even if the conversion throws.
                AuctionOfferEntryVM.GetInstance.SubscribetoBcastMemory(Convert.ToInt32(value));
                // Reads the property back, which returns the value just stored.
                AuctionDetVM.GetInstance.UpdateAuctionDetWindow(Convert.ToInt32(AuctionScripCode));
            }
        }

        public string AuctionNoticeNo
        {
            get { return _AuctionNoticeNo; }
            set { _AuctionNoticeNo = value; }
        }

        public short AuctionNumber
        {
            get { return _AuctionNumber; }
            set { _AuctionNumber = value; }
        }

        public string ScreenName
        {
            get { return _ScreenName; }
            set { _ScreenName = value; }
        }

        public int AuctionSettNo
        {
            get { return _AuctionSettNo; }
            set { _AuctionSettNo = value; }
        }

        public int AuctionSessionNo
        {
            get { return _AuctionSessionNo; }
            set { _AuctionSessionNo = value; }
        }

        public int MaxAuctionMessageTag
        {
            get { return _MaxAuctionMessageTag; }
            set { _MaxAuctionMessageTag = value; }
        }

        /// <summary>
        /// Creates the instance on first access and returns that same object from then on.
        /// </summary>
        public static UtilityAuctionDetails GetInstance
        {
            get
            {
                if (oUtilityAuctionDetails == null)
                {
                    oUtilityAuctionDetails = new UtilityAuctionDetails();
                }
                return oUtilityAuctionDetails;
            }
        }

        /// <summary>
        /// Empties the offer-entry quantity, rate and error text. Each field is assigned only when
        /// it holds something.
        /// </summary>
        public void ClearFields()
        {
            if (!string.IsNullOrEmpty(AuctionOfferEntryVM.GetInstance.OfferQty))
                AuctionOfferEntryVM.GetInstance.OfferQty = string.Empty;
            if (!string.IsNullOrEmpty(AuctionOfferEntryVM.GetInstance.OfferRate))
                AuctionOfferEntryVM.GetInstance.OfferRate = string.Empty;
            // The short client id is cleared only when ClientRetainCheck_OfferEntry is false, so a
            // retained client stays across scrip changes.
            if (!AuctionOfferEntryVM.GetInstance.ClientRetainCheck_OfferEntry)
                if (!string.IsNullOrEmpty(AuctionOfferEntryVM.GetInstance.ShortClientId))
                    AuctionOfferEntryVM.GetInstance.ShortClientId = string.Empty;
            if (!string.IsNullOrEmpty(AuctionOfferEntryVM.GetInstance.ErrorMsg))
                AuctionOfferEntryVM.GetInstance.ErrorMsg = string.Empty;
        }
        /// <summary>
        /// update auction offer window and detail window if any one window having different scrip code
        /// </summary>
        /// <param name="value"></param>
        private static void UpdateBothWindow(string value)
        {
            // The offer window is always brought to the new code when it differs, even if it had
            // no code before.
            if (AuctionOfferEntryVM.GetInstance.SelectedScripCode != value)
            {
                AuctionOfferEntryVM.GetInstance.SelectedScripCode = value;
            }           
           
            // The detail window is updated only when it already shows a code. A null selection
            // stays null.
            if (AuctionDetVM.GetInstance.SelectedScripCode_Det != null)
            {
                if (AuctionDetVM.GetInstance.SelectedScripCode_Det != value)
                {
                    AuctionDetVM.GetInstance.SelectedScripCode_Det = value;
                }
            }
            // This is a static method, so it goes through GetInstance, which creates the instance
            // if it does not exist yet.
            GetInstance.ClearFields();
        }        
    }
}
