/*
 * Holds one auction order row for a bound view, built on BaseViewModel, whose
 * NotifyPropertyChanged each setter calls with a property name. Many values are held twice, as
 * display text and as a number: Rate and Rate_l, ExecutedQuantity and ExecQty_l, LTP and
 * LastTradedPrice, CutOff and CutOffRate, PercentagePremium and percentagePremiumInDouble,
 * Deviation and DeviationInDouble. No setter updates its partner, so the code filling a row must
 * keep both in step. The regions group fields by suffix (_l, _c, _ca, _s), and the _c group holds
 * date and time parts as strings apart from Time.
 */
using CommonFrontEnd.ViewModel;
using System;

namespace CommonFrontEnd.Model.Auction
{
  public class Auction_Pending_Model : BaseViewModel
  {
    string _OrderKey;
    public string OrderKey
    {
      get { return _OrderKey; }
      set { _OrderKey = value;
        NotifyPropertyChanged("OrderKey");
      }
    }

    string _TouchLineSel;
    public string TouchLineSel
    {
      get { return _TouchLineSel; }
      set { _TouchLineSel = value;
        NotifyPropertyChanged("TouchLineSel");
      }
    }


    string _ScripCode;
    public string ScripCode
    {
      get { return _ScripCode; }
      set { _ScripCode = value;
        NotifyPropertyChanged("ScripCode");
      }
    }

    string _ClientId;
    public string ClientId
    {
      get { return _ClientId; }
      set { _ClientId = value;
        NotifyPropertyChanged("ClientId");
      }
    }

    string _ScripId;
    public string ScripId
    {
      get { return _ScripId; }
      set { _ScripId = value;
        NotifyPropertyChanged("ScripId");
      }
    }

    string _RiskRefresh;
    public string RiskRefresh
    {
      get { return _RiskRefresh; }
      set { _RiskRefresh = value;
        NotifyPropertyChanged("RiskRefresh");
      }
    }

    /// <summary>
    /// An int, while ExecutedQuantity is text and ExecQty_l a long, so this property cannot hold
    /// values above int.MaxValue.
    /// </summary>
    int _OfferQuantity;
    public int OfferQuantity
    {
      get { return _OfferQuantity; }
      set { _OfferQuantity = value;
        NotifyPropertyChanged("OfferQuantity");
      }
    }

    string _ExecutedQuantity;
    public string ExecutedQuantity
    {
      get { return _ExecutedQuantity; }
      set { _ExecutedQuantity = value;
        NotifyPropertyChanged("ExecutedQuantity");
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



    string _CutOff;
    public string CutOff
    {
      get { return _CutOff; }
      set { _CutOff = value;
        NotifyPropertyChanged("CutOff");
      }
    }
    /// <summary>
    /// The numeric partner of CutOff; setting either leaves the other as it was, 0 for a new row.
    /// </summary>
    double _CutOffRate;
    public double CutOffRate
    {
      get { return _CutOffRate; }
      set { _CutOffRate = value;
        NotifyPropertyChanged("CutOffRate");
      }
    }



    string _LTP;
    public string LTP
    {
      get { return _LTP; }
      set { _LTP = value;
        NotifyPropertyChanged("LTP");
      }
    }
    /// <summary>
    /// The numeric partner of LTP, set separately by the caller.
    /// </summary>
    double _LastTradedPrice;
    public double LastTradedPrice
    {
      get { return _LastTradedPrice; }
      set { _LastTradedPrice = value;
        NotifyPropertyChanged("LastTradedPrice");
      }
    }



    string _PercentagePremium;
    public string PercentagePremium
    {
      get { return _PercentagePremium; }
      set { _PercentagePremium = value;
        NotifyPropertyChanged("PercentagePremium");
      }
    }
    /// <summary>
    /// The lower-case name stands as written; the notification carries this exact spelling, so
    /// bindings must use it.
    /// </summary>
    double _percentagePremiumInDouble;
    public double percentagePremiumInDouble
    {
      get { return _percentagePremiumInDouble; }
      set { _percentagePremiumInDouble = value;
        NotifyPropertyChanged("percentagePremiumInDouble");
      }
    }

    string _RiskCategoryLevel;
    public string RiskCategoryLevel
    {
      get { return _RiskCategoryLevel; }
      set { _RiskCategoryLevel = value;
        NotifyPropertyChanged("RiskCategoryLevel");
      }
    }
    /// <summary>
    /// A single char, independent of the RiskCategoryLevel and RiskLevel strings; it holds '\0'
    /// until set.
    /// </summary>
    char _Risk;
    public char Risk
    {
      get { return _Risk; }
      set { _Risk = value;
        NotifyPropertyChanged("Risk");
      }

    }


    string _PercentageOfferSpread;
    public string PercentageOfferSpread
    {
      get { return _PercentageOfferSpread; }
      set { _PercentageOfferSpread = value;
        NotifyPropertyChanged("PercentageOfferSpread");
      }
    }
    double _percentOfferSpreadInDouble;
    /// <summary>
    /// Unlike its neighbours, this setter raises no notification, so a bound view shows a new value
    /// only when something else makes it read again.
    /// </summary>
    public double PercentOfferSpreadInDouble
    {
      get { return _percentOfferSpreadInDouble; }
      set { _percentOfferSpreadInDouble = value; }
    }



    string _Deviation;
    public string Deviation
    {
      get { return _Deviation; }
      set { _Deviation = value;
        NotifyPropertyChanged("Deviation");
      }
    }


    string _reply;
    public string Reply
    {
      get { return _reply; }
      set { _reply = value;
        NotifyPropertyChanged("Reply");
      }
    }

    /// <summary>
    /// The numeric partner of Deviation; neither setter writes the other.
    /// </summary>
    double _DeviationInDouble;
    public double DeviationInDouble
    {
      get { return _DeviationInDouble; }
      set { _DeviationInDouble = value;
        NotifyPropertyChanged("DeviationInDouble");
      }
    }


    /// <summary>
    /// The backing field for ExecQty_l, declared apart from its property; the explicit 0 equals a
    /// long's default.
    /// </summary>
    private long _ExecQty_l = 0;

    /// <summary>
    /// Client, ClientId and ClientId_ca are three independent strings; setting one does not fill
    /// the others.
    /// </summary>
    string _Client;
    public string Client
    {
      get { return _Client; }
      set { _Client = value;
        NotifyPropertyChanged("Client");
      }

    }
    /// <summary>
    /// A DateTime, so an unset row holds DateTime.MinValue rather than null.
    /// </summary>
    DateTime _Time;
    public DateTime Time
    {
      get { return _Time; }
      set { _Time = value;
        NotifyPropertyChanged("Time");
      }
    }

    string _Id;
    public string Id
    {
      get { return _Id; }
      set { _Id = value;
        NotifyPropertyChanged("Id");
      }
    }


    string _RiskLevel;
    public string RiskLevel
    {
      get { return _RiskLevel; }
      set { _RiskLevel = value;
        NotifyPropertyChanged("RiskLevel");
      }
    }


    #region Pending Message
    string _TraderId_l;
    public string TraderId_l
    {
      get { return _TraderId_l; }
      set
      {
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
    /// An int here, while Auction_Trade_Model keeps Rate_l as a string, so copying between the
    /// models needs a conversion.
    /// </summary>
    int _Rate_l;
    public int Rate_l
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


    /// <summary>
    /// A long, so it can hold quantities beyond the int range of OfferQuantity.
    /// </summary>
    public long ExecQty_l
    {
      get { return _ExecQty_l; }
      set { _ExecQty_l = value;
        NotifyPropertyChanged("ExecQty_l");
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
    #endregion Pending Message

    #region Handling Remining Messages Type
    #region Confirmed Messages
    /// <summary>
    /// The date parts are stored as separate strings; nothing here checks their ranges or combines
    /// them into Time.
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

    /// <summary>
    /// A string kept apart from AucNo-style fields elsewhere; nothing here fills it from another
    /// property.
    /// </summary>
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
    #endregion Confirmed Messages
    #endregion Handling Remining Messages Type

  }
}
