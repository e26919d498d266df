/*
 * Holds one auction trade row for a bound view, built on BaseViewModel, whose
 * NotifyPropertyChanged each setter calls after storing its value. The top region holds display
 * columns, with ExeQty and Rate paired to long versions that callers must fill, because no setter
 * converts between them. The remaining regions mirror the message fields of Auction_Pending_Model,
 * except that Rate_l is a string here and there is no ExecQty_l.
 */
using CommonFrontEnd.ViewModel;
using System;

namespace CommonFrontEnd.Model.Auction
{
   public class Auction_Trade_Model : BaseViewModel
   {
     #region  Trade Model

     /// <summary>
     /// Set by the caller; nothing here derives it from TId, Scode or OfferId.
     /// </summary>
     string _Key;
     public string Key
     {
       get { return _Key; }
       set { _Key = value;
         NotifyPropertyChanged("Key");
       }
     }

     string _TId;
     public string TId
     {
       get { return _TId; }
       set
       {
         _TId = value;
         NotifyPropertyChanged("TId");
       }
     }

     
     /// <summary>
     /// Held as text, while the alert models keep SCode as a long, so moving a code between them
     /// needs a conversion.
     /// </summary>
     string _Scode;
     public string Scode
     {
       get { return _Scode; }
       set
       {
         _Scode = value;
         NotifyPropertyChanged("Scode");
       }
     }
   

     
     string _ExeQty;
     public string ExeQty
     {
       get { return _ExeQty; }
       set
       { _ExeQty = value;
         NotifyPropertyChanged("ExeQty");
       }
     }

     /// <summary>
     /// The numeric partner of ExeQty. Setting ExeQty does not change it, so anything reading this
     /// sees what the caller last wrote, 0 for a new row.
     /// </summary>
     long _ExeQtyInInteger;
     public long ExeQtyInInteger
     {
       get { return _ExeQtyInInteger; }
       set { _ExeQtyInInteger = value;
         NotifyPropertyChanged("ExeQtyInInteger");
       }
     }
   

     string _Rate;
     public string Rate
     {
       get { return _Rate; }
       set { _Rate = value;
         NotifyPropertyChanged("Rate");
       }
     }

     /// <summary>
     /// The numeric partner of Rate, kept in step only by the caller.
     /// </summary>
     long _RateInInteger;
     public long RateInInteger
     {
       get { return _RateInInteger; }
       set { _RateInInteger = value;
         NotifyPropertyChanged("RateInInteger");
       }
     }

   

     string _Client;
     public string Client
     {
       get { return _Client; }
       set { _Client = value;
         NotifyPropertyChanged("Client");
       }
     }
   

     /// <summary>
     /// Plain text here, unlike the DateTime Time in Auction_Pending_Model, so any ordering on it
     /// is textual unless the caller parses it.
     /// </summary>
     string _Time;
     public string Time
     {
       get { return _Time; }
       set { _Time = value;
         NotifyPropertyChanged("Time");
       }
     }
   

     string _OfferId;
     public string OfferId
     {
       get { return _OfferId; }
       set {
         _OfferId = value;
         NotifyPropertyChanged("OfferId");
       }
     }


   

     /// <summary>
     /// AucNo and AuctionNo_s are separate strings; setting one leaves the other unchanged.
     /// </summary>
     string _AucNo;
     public string AucNo
     {
       get { return _AucNo; }
       set { _AucNo = value;
         NotifyPropertyChanged("AucNo");
       }
     }

   
     string _ScripId;
     public string ScripId
     {
       get { return _ScripId; }
       set
       {
         _ScripId = value;
         NotifyPropertyChanged("ScripId");
       }
     }

     #endregion

     #region Auction Message 

     #region Pending Message
     string _TraderId_l;
     public string TraderId_l
     {
       get { return _TraderId_l; }
       set { 
         _TraderId_l = value;
         NotifyPropertyChanged("TraderId_l");
       }
     }
     


     string _ScripCode_l;
     public string ScripCode_l
     {
       get { return _ScripCode_l; }
       set { _ScripCode_l = value;
         NotifyPropertyChanged("ScripCode_l");
       }
     }
     


     string _OfferId_l;
     public string OfferId_l
     {
       get { return _OfferId_l; }
       set { _OfferId_l = value;
         NotifyPropertyChanged("OfferId_l");
       }
     }
     


     /// <summary>
     /// A string here but an int in Auction_Pending_Model; copying between the two models needs an
     /// explicit conversion.
     /// </summary>
     string _Rate_l;
     public string Rate_l
     {
       get { return _Rate_l; }
       set { _Rate_l = value;
         NotifyPropertyChanged("Rate_l");
       }
     }
     


     string _Filler_l;
     public string Filler_l
     {
       get { return _Filler_l; }
       set { _Filler_l = value;
         NotifyPropertyChanged("Filler_l");
       }
     }
     


     string _Tag_l;
     public string Tag_l
     {
       get { return _Tag_l; }
       set { _Tag_l = value;
         NotifyPropertyChanged("Tag_l");
       }
     }
     #endregion

     #region Handling Remining Messages Type
     #region Confirmed Messages
     /// <summary>
     /// The date parts are stored as separate strings; nothing here checks them or joins them into
     /// Time.
     /// </summary>
     string _Day_c;
     public string Day_c
     {
       get { return _Day_c; }
       set { _Day_c = value;
         NotifyPropertyChanged("Day_c");
       }
     }
     


     string _Month_c;
     public string Month_c
     {
       get { return _Month_c; }
       set { _Month_c = value;
         NotifyPropertyChanged("Month_c");
       }
     }
     


     string _Year_c;
     public string Year_c
     {
       get { return _Year_c; }
       set { _Year_c = value;
         NotifyPropertyChanged("Year_c");
       }
     }
     


     string _Hour_c;
     public string Hour_c
     {
       get { return _Hour_c; }
       set { _Hour_c = value;
         NotifyPropertyChanged("_Hour_c");
       }
     }

     string _Minute_c;
     public string Minute_c
     {
       get { return _Minute_c; }
       set { _Minute_c = value;
         NotifyPropertyChanged("_Minute_c");
       }
     }
     

     string _Second_c;
     public string Second_c
     {
       get { return _Second_c; }
       set { _Second_c = value;
         NotifyPropertyChanged("_Second_c");
       }
     }


     string _Delvtype_ca;
     public string Delvtype_ca
     {
       get { return _Delvtype_ca; }
       set { _Delvtype_ca = value;
         NotifyPropertyChanged("_Delvtype_ca");
       }
     }


     /// <summary>
     /// Independent of Client; the two are filled separately.
     /// </summary>
     string _ClientId_ca;
     public string ClientId_ca
     {
       get { return _ClientId_ca; }
       set { _ClientId_ca = value;
         NotifyPropertyChanged("_ClientId_ca");
       }
     }


     string _NoticeNo;
     public string NoticeNo
     {
       get { return _NoticeNo; }
       set { _NoticeNo = value;
         NotifyPropertyChanged("_NoticeNo");
       }
     }


     string _Filler_c;
     public string Filler_c
     {
       get { return _Filler_c; }
       set { _Filler_c = value;
         NotifyPropertyChanged("_Filler_c");
       }
     }

     string _AuctionNo_s;
     public string AuctionNo_s
     {
       get { return _AuctionNo_s; }
       set { _AuctionNo_s = value;
         NotifyPropertyChanged("_AuctionNo_s");
       }
     }


     string _Filler_s;
     public string Filler_s
     {
       get { return _Filler_s; }
       set { _Filler_s = value;
         NotifyPropertyChanged("Filler_s");
       }
     }
     #endregion
     #endregion Handling Remaining Messages Type

     #endregion

   }
}
