/*
 * Holds one touch-line row of auction data for a bound view, built on BaseViewModel, whose
 * NotifyPropertyChanged each property calls after storing its value. Most columns come in pairs: a
 * string for display and a long or decimal for sorting or comparing. Only EquityLtp and Pre_Disc
 * fill their partner themselves, by scaling the parsed text by 100. Every other pair must be set
 * by the caller, because no other setter touches its partner.
 */
using CommonFrontEnd.ViewModel;
using System;

namespace CommonFrontEnd.Model.Auction
{
  public class AuctionTouchLineModel : BaseViewModel
  {
     /// <summary>
     /// A plain property with no notification, so changing Index does not refresh a bound view.
     /// </summary>
     private int index = 0;
    public int Index
    {
      get { return index; }
      set { index = value; }
    }


    string _ScripID;
    public string ScripID
    {
      get { return _ScripID; }
      set
      {
        _ScripID = value;
        NotifyPropertyChanged("ScripID");
      }
    }

    string _EquityLtp;
    public string EquityLtp
    {
      get { return _EquityLtp; }
      set
      {
        _EquityLtp = value;

        // Reads the value just stored. Empty text and "0.00" are skipped, so EquityLtp_Sort_Long
        // keeps its previous value (0 for a new row). Otherwise the text is parsed as a double
        // with the current culture and scaled to hundredths: "123.45" gives about 12345.0, which
        // Convert.ToInt64 rounds to 12345. Null parses as 0. Text that is not a number throws
        // before NotifyPropertyChanged runs, leaving the new string stored but not announced.
        if (EquityLtp != "" && EquityLtp != "0.00")
        EquityLtp_Sort_Long = Convert.ToInt64(Convert.ToDouble(EquityLtp) * 100);

        NotifyPropertyChanged("EquityLtp");
      }
    }

     long _EquityLtp_Sort_Long = 0;
     public long EquityLtp_Sort_Long
     {
       get { return _EquityLtp_Sort_Long; }
       set
       {
         _EquityLtp_Sort_Long = value;
         NotifyPropertyChanged("EquityLtp_Sort_Long");
       }
     }
    
    
    /// <summary>
    /// Nullable, so a row can hold no sort value at all; the ORate setter never writes it.
    /// </summary>
    long? _ORate_Sort_Long;
    public long? ORate_Sort_Long
    {
      get { return _ORate_Sort_Long; }
      set {
        _ORate_Sort_Long = value;
        NotifyPropertyChanged("ORate_Sort_Long");
      }
    }

    string _ORate;
    public string ORate
    {
      get { return _ORate; }
      set
      {
        _ORate = value;

        NotifyPropertyChanged("ORate");
      }
    }

    /// <summary>
    /// Like the other _Sort_Long fields apart from the two filled by EquityLtp and Pre_Disc, this
    /// is set only by the caller, never from CumQTY.
    /// </summary>
    long _CumQTY_Sort_Long;
    public long CumQTY_Sort_Long
    {
      get { return _CumQTY_Sort_Long; }
      set
      {
        _CumQTY_Sort_Long = value;
        NotifyPropertyChanged("CumQTY_Sort_Long");
      }
    }

     string _CumQTY;
     public string CumQTY
     {
       get { return _CumQTY; }
       set
       {
         _CumQTY = value;
         NotifyPropertyChanged("CumQTY");
       }
     }

     /// <summary>
     /// The decimal partner of Pre_Disc; the Pre_Disc setter fills only Prem_Disc_Sort_Long, never
     /// this.
     /// </summary>
     decimal _Prem_Disc_InDecimal;
     public decimal Prem_Disc_InDecimal
     {
       get { return _Prem_Disc_InDecimal; }
       set {
         _Prem_Disc_InDecimal = value;
         NotifyPropertyChanged("Prem_Disc_InDecimal");
       }
     }


     /// <summary>
     /// Null until the first Pre_Disc value other than empty or "0.00" arrives.
     /// </summary>
     long? _Prem_Disc_Sort_Long;
     public long? Prem_Disc_Sort_Long
     {
       get { return _Prem_Disc_Sort_Long; }
       set
       {
         _Prem_Disc_Sort_Long = value;
         NotifyPropertyChanged("Prem_Disc_Sort_Long");
       }
     }

     string _Pre_Disc;
     public string Pre_Disc
     {
       get { return _Pre_Disc; }
       set
       {
         _Pre_Disc = value;
         // Follows the same rule as EquityLtp: "-2.50" becomes -250. Empty text or "0.00" leaves
         // Prem_Disc_Sort_Long unchanged, so a new row keeps null there rather than 0.
         if(Pre_Disc!=""&&Pre_Disc!="0.00")
         Prem_Disc_Sort_Long = Convert.ToInt64(Convert.ToDouble(Pre_Disc) * 100);

         NotifyPropertyChanged("Pre_Disc");
       }
     }

    
    long _LowestRate_Sort_Long;
    public long LowestRate_Sort_Long
    {
      get { return _LowestRate_Sort_Long; }
      set {
        _LowestRate_Sort_Long = value;
        NotifyPropertyChanged("LowestRate_Sort_Long");
      }
    }

    string _LowestRate;
    public string LowestRate
    {
      get { return _LowestRate; }
      set
      {
        _LowestRate = value;
        NotifyPropertyChanged("LowestRate");
      }
    }

     
    long _TotOfferQTY_Sort_Long;
     public long TotOfferQTY_Sort_Long
     {
       get { return _TotOfferQTY_Sort_Long; }
       set {
         _TotOfferQTY_Sort_Long = value;
         NotifyPropertyChanged("TotOfferQTY_Sort_Long");
       }
     }

     /// <summary>
     /// Nullable, so it stays null until a caller sets true or false.
     /// </summary>
     bool? _IsCutoffRatePresent;
     public bool? IsCutoffRatePresent
     {
       get { return _IsCutoffRatePresent; }
       set {
         _IsCutoffRatePresent = value;
         NotifyPropertyChanged("IsCutoffRatePresent");
       }
     }

      string _TotOfferQTY;
      public string TotOfferQTY
      {
        get { return _TotOfferQTY; }
        set
        {
          _TotOfferQTY = value;
          NotifyPropertyChanged("TotOfferQTY");
        }
      }

       long _AucQTY_Sort_Long;
       public long AucQTY_Sort_Long
       {
         get { return _AucQTY_Sort_Long; }
         set
         {
           _AucQTY_Sort_Long = value;
           NotifyPropertyChanged("AucQTY_Sort_Long");
         }
       }

       string _AucQTY;
       public string AucQTY
       {
         get { return _AucQTY; }
         set
         {
           _AucQTY = value;
           NotifyPropertyChanged("AucQTY");
         }
       }

       /// <summary>
       /// The decimal partner of FloorRate; setting the string does not update it.
       /// </summary>
       decimal _FloorRateInDecimal;
       public decimal FloorRateInDecimal
       {
         get { return _FloorRateInDecimal; }
         set {
           _FloorRateInDecimal = value;
           NotifyPropertyChanged("FloorRateInDecimal");
         }
       }
       

       string _FloorRate;
       public string FloorRate
       {
         get { return _FloorRate; }
         set
         {
           _FloorRate = value;
           NotifyPropertyChanged("FloorRate");
         }
       }

       /// <summary>
       /// The decimal partner of CelingRate; the two are set separately.
       /// </summary>
       decimal _CelingRate_InDecimal;
       public decimal CelingRate_InDecimal
       {
         get { return _CelingRate_InDecimal; }
         set
         {
           _CelingRate_InDecimal = value;
           NotifyPropertyChanged("CelingRate_InDecimal");
         }
       }
       


       string _CelingRate;
       public string CelingRate
       {
         get { return _CelingRate; }
         set
         {
           _CelingRate = value;
           NotifyPropertyChanged("CelingRate");
         }
       }




       bool _CheckBoxChecked;

  }
}
