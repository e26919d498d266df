/*
 * Holds one row of alert data for a bound view. Each string or long property stores its value and
 * then raises PropertyChanged with its own name, so the view refreshes just that cell. Value,
 * DiffValue and Quantity are plain public fields, so writing them raises nothing. Nothing here
 * links a number to its display text, such as DiffQuantity to DiffQuantityStr, so whoever fills a
 * row sets both. A static event shared by every instance sits beside the per-instance one.
 */
using System.ComponentModel;
namespace CommonFrontEnd.Model.Alerts
{
  public class AlertCatcherModel : INotifyPropertyChanged
  {
    private string _ScripId;
    public string ScripId
    {
      get { return _ScripId; }
      set
      {
        _ScripId = value;
        NotifyPropertyChanged("ScripId");
      }

    }


    /// <summary>
    /// Starts as "Black", so a new row has a colour before any caller sets one; every other colour
    /// property starts null.
    /// </summary>
    private string _ScripIdColor_ValQty = "Black";

    public string ScripIdColor_ValQty
    {
      get { return _ScripIdColor_ValQty; }
      set
      {
        _ScripIdColor_ValQty = value;
        NotifyPropertyChanged("ScripIdColor_ValQty");
      }
    }

    private string _DiffValueStr;
    public string DiffValueStr
    {
      get { return _DiffValueStr; }
      set
      {
        _DiffValueStr = value;
        NotifyPropertyChanged("DiffValueStr");
      }

    }

    /// <summary>
    /// A public field, not a property, so assigning it raises no PropertyChanged and a view bound
    /// to it does not refresh; nothing in this class ties it to DiffValueStr.
    /// </summary>
    public ulong Value;

    public ulong DiffValue;
    private string _Ltp;

    public string Ltp
    {
      get { return _Ltp; }
      set
      {
        _Ltp = value;
        NotifyPropertyChanged("Ltp");
      }

    }
    private string _PerChg;
    public string PerChg
    {
      get { return _PerChg; }
      set
      {
        _PerChg = value;
        NotifyPropertyChanged("PerChg");
      }

    }
    private string _Time;
    public string Time
    {
      get { return _Time; }
      set
      {
        _Time = value;
        NotifyPropertyChanged("Time");
      }

    }

    private string _Group;
    public string Group
    {
      get { return _Group; }
      set
      {
        _Group = value;
        NotifyPropertyChanged("Group");
      }

    }

    /// <summary>
    /// Unlike DiffQuantity below, Quantity is a field, so a change to it reaches no listener.
    /// </summary>
    public long Quantity;

    private long _DiffQuantity;
    public long DiffQuantity
    {
      get { return _DiffQuantity; }
      set
      {
        _DiffQuantity = value;
        NotifyPropertyChanged("DiffQuantity");
      }

    }
    private string _DiffQuantityStr;
    public string DiffQuantityStr
    {
      get { return _DiffQuantityStr; }
      set
      {
        _DiffQuantityStr = value;
        NotifyPropertyChanged("DiffQuantityStr");
      }

    }
    private string _BuySell;
    public string BuySell
    {
      get { return _BuySell; }
      set
      {
        _BuySell = value;
        NotifyPropertyChanged("BuySell");
      }

    }

    private string _PerTimeBandChg;

    public string PerTimeBandChg
    {
      get { return _PerTimeBandChg; }
      set
      {
        _PerTimeBandChg = value;
        NotifyPropertyChanged("PerTimeBandChg");
      }

    }

    private string _DayVolume;

    public string DayVolume
    {
      get { return _DayVolume; }
      set
      {
        _DayVolume = value;
        NotifyPropertyChanged("DayVolume");
      }

    }

    private string _DayVolumeColor;

    public string DayVolumeColor
    {
      get { return _DayVolumeColor; }
      set
      {
        _DayVolumeColor = value;
        NotifyPropertyChanged("DayVolumeColor");
      }

    }

    #region Alert Configuration Window

    private string _ScripIdColor_ValQty_TimeBandCh;

    public string ScripIdColor_ValQty_TimeBandCh
    {
      get { return _ScripIdColor_ValQty_TimeBandCh; }
      set { _ScripIdColor_ValQty_TimeBandCh = value;
        NotifyPropertyChanged("ScripIdColor_ValQty_TimeBandCh");
      }
    }


    private string _ValQty_ValueBkColor;

    public string ValQty_ValueBkColor
    {
      get { return _ValQty_ValueBkColor; }
      set { _ValQty_ValueBkColor = value;
        NotifyPropertyChanged("ValQty_ValueBkColor");
      }
    }

    private string _ValQty_QuantityBkColor;

    public string ValQty_QuantityBkColor
    {
      get { return _ValQty_QuantityBkColor; }
      set { _ValQty_QuantityBkColor = value;
        NotifyPropertyChanged("ValQty_QuantityBkColor");
      }
    }

    private string _Type;
    public string Type
    {
      get { return _Type; }
      set
      {
        _Type = value;
        NotifyPropertyChanged("Type");
      }
    }

    /// <summary>
    /// SCode is a long while ScripId is a string; setting one leaves the other unchanged.
    /// </summary>
    private long _SCode;
    public long SCode
    {
      get { return _SCode; }
      set
      {
        _SCode = value;
        NotifyPropertyChanged("SCode");
      }
    }
    #endregion Alert Configuration Window

    #region INotify Property Change
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Raises the event only when a handler is attached. The empty default name is the usual
    /// INotifyPropertyChanged signal that all properties changed.
    /// </summary>
    private void NotifyPropertyChanged(string propertyName = "")
    {
      if (this.PropertyChanged != null)
        this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Shared by all instances and started with an empty handler, so raising it needs no null check
    /// even when nobody has subscribed.
    /// </summary>
    public static event System.EventHandler<System.ComponentModel.PropertyChangedEventArgs> StaticPropertyChanged = (a, b) => { };

    /// <summary>
    /// Passes a null sender because no instance is involved; subscribers can tell changes apart
    /// only by the property name.
    /// </summary>
    public static void NotifyStaticPropertyChanged(string propertyName)
    {
      StaticPropertyChanged(null, new PropertyChangedEventArgs(propertyName));
    }
    #endregion INotify Property Change
  }
}
