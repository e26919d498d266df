/*
 * Holds one row of high/low alert data for a bound view, in the same way as AlertCatcherModel:
 * each property stores its value and raises PropertyChanged with its own name. Unlike that class,
 * every member here is a notifying property, including the numeric LTQ and SCode, so no assignment
 * skips notification. The colour strings have no defaults and start null until a caller sets them.
 */
using System.ComponentModel;

namespace CommonFrontEnd.Model.Alerts
{
  public class AlertCatcherModelHighLow: INotifyPropertyChanged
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


    private string _TypeColor_HighLow;

    public string TypeColor_HighLow
    {
      get { return _TypeColor_HighLow; }
      set
      {
        _TypeColor_HighLow = value;
        NotifyPropertyChanged("TypeColor_HighLow");
      }
    }


    private string _LTP;

    public string LTP
    {
      get { return _LTP; }
      set
      {
        _LTP = value;
        NotifyPropertyChanged("LTP");
      }
    }

    private string _LTPColor_HighLow;

    public string LTPColor_HighLow
    {
      get { return _LTPColor_HighLow; }
      set
      {
        _LTPColor_HighLow = value;
        NotifyPropertyChanged("LTPColor_HighLow");
      }
    }

    private string _Color_MyhighLow;

    public string Color_MyhighLow
    {
      get { return _Color_MyhighLow; }
      set
      {
        _Color_MyhighLow = value;
        NotifyPropertyChanged("Color_MyhighLow");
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


    private string _PerChange;
    public string PerChange
    {
      get { return _PerChange; }
      set {
        _PerChange = value;
        NotifyPropertyChanged("PerChange");
      }
    }

    /// <summary>
    /// LTQ is a long, while LTP, PerChange and DayVolume are held as ready-formatted strings, so
    /// any formatting is done by whoever sets them.
    /// </summary>
    private long _LTQ;
    public long LTQ
    {
      get { return _LTQ; }
      set {
        _LTQ = value;
        NotifyPropertyChanged("LTQ");
      }
    }

    private string _DayVolume;
    public string DayVolume
    {
      get { return _DayVolume; }
      set {
        _DayVolume = value;
        NotifyPropertyChanged("DayVolume");
      }
    }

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

    private string _ScripcodeColour_HighLow;
    public string ScripcodeColour_HighLow
    {
      get { return _ScripcodeColour_HighLow; }
      set
      {
        _ScripcodeColour_HighLow = value;
        NotifyPropertyChanged("ScripcodeColour_HighLow");
      }
    }

    /// <summary>
    /// Count is a string, so callers turn the number into text before setting it.
    /// </summary>
    private string _Count;
    public string Count
    {
      get { return _Count; }
      set {
        _Count = value;
        NotifyPropertyChanged("Count");
      }
    }

    #region INotify Property Change
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Calls the handlers only when at least one is attached; the empty default name means all
    /// properties changed.
    /// </summary>
    private void NotifyPropertyChanged(string propertyName = "")
    {
      if (this.PropertyChanged != null)
        this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Static and started with an empty handler, so it is shared by every row and never needs a
    /// null check before it is raised.
    /// </summary>
    public static event System.EventHandler<System.ComponentModel.PropertyChangedEventArgs> StaticPropertyChanged = (a, b) => { };

    /// <summary>
    /// Raised with a null sender, since no single row is involved.
    /// </summary>
    public static void NotifyStaticPropertyChanged(string propertyName)
    {
      StaticPropertyChanged(null, new PropertyChangedEventArgs(propertyName));
    }
    #endregion INotify Property Change
  }
}
