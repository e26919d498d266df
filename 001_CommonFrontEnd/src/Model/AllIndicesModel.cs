/*
 * Holds index figures for display, plus plain record classes for index data. AllIndicesModel is a
 * bindable row: each setter stores its field and raises PropertyChanged with the property's own
 * name. Setting either perChange or chngInValue also recomputes setcolor, so whichever of the two
 * is set last decides the colour. AllIndicesConstants keeps one static concurrent queue of
 * broadcast message arguments. IndexMain and its IdicesDetailsMain entries carry per-index records
 * with integer price fields and a time of day split into parts.
 */
using BroadcastHelper;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.SocketConnection;
using CommonFrontEnd.View;
using CommonFrontEnd.ViewModel;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows;

namespace CommonFrontEnd.Model
{
    /// <summary>
    /// Row model for one index. Besides raising PropertyChanged, setting perChange or chngInValue
    /// also sets setcolor, which raises its own notification.
    /// </summary>
    public class AllIndicesModel : System.ComponentModel.INotifyPropertyChanged
    {
        private int _IndexCode;
        private double _IndexHigh;
        private double _IndexLow;
        private double _IndexOpen;
        private double _PreviousIndexClose;
        private double _IndexValue;
        private string _setcolor;
        private string _perChange;
        private string _chngInValue;
        private double _IndicativeClose;
        private double _sortChngInValue;
        private double _sortperChngInValue;
        private short _upDowntrend;
        private string _IndexId;
        private string _IndexName;
        private char _ReservedF6;
        private char _ReservedF7;
        private char _ReservedF8;
        private string _ReservedF9;
        private short _ReservedF10;
        private short _ReservedF11;

        public int IndexCode
        {
            get { return _IndexCode; }
            set { _IndexCode = value; this.NotifyPropertyChanged("IndexCode"); }
        }
        public double IndexHigh
        {
            get { return _IndexHigh; }
            set { _IndexHigh = value; this.NotifyPropertyChanged("IndexHigh"); }
        }
        public double IndexLow
        {
            get { return _IndexLow; }
            set { _IndexLow = value; this.NotifyPropertyChanged("IndexLow"); }
        }
        public double IndexOpen
        {
            get { return _IndexOpen; }
            set { _IndexOpen = value; this.NotifyPropertyChanged("IndexOpen"); }
        }
        public double PreviousIndexClose
        {
            get { return _PreviousIndexClose; }
            set { _PreviousIndexClose = value; this.NotifyPropertyChanged("PreviousIndexClose"); }
        }
        public double IndexValue
        {
            get { return _IndexValue; }
            set { _IndexValue = value; this.NotifyPropertyChanged("IndexValue"); }
        }
        public string setcolor
        {
            get { return _setcolor; }
            set { _setcolor = value; this.NotifyPropertyChanged("setcolor"); }
        }
        public string perChange
        {
            get { return _perChange; }
            // The field is assigned before callColorSet runs, so the check reads the new text. The
            // notification for perChange goes out before the one for setcolor.
            set { _perChange = value; this.NotifyPropertyChanged("perChange"); this.callColorSet(value); }
        }
        /// <summary>
        /// Method to set the color for Up and Down value.
        /// </summary>
        /// <param name="value"></param>
        private void callColorSet(string value)
        {
            // The plus sign is tested first, so only text that holds a minus and no plus turns
            // Red. For example "-0.45" gives Red, while "+1.20" or "0.00" give Blue.
            if (perChange.Contains("+"))
            {
                setcolor = "Blue";
            }
            else if (perChange.Contains("-"))
            {
                setcolor = "Red";
            }
            else
            {
                setcolor = "Blue";
            }
        }
        public string chngInValue
        {
            get { return _chngInValue; }
            // Same order as perChange: store, notify, then recolour. Because both setters write
            // setcolor, the later of the two assignments wins.
            set { _chngInValue = value; this.NotifyPropertyChanged("chngInValue"); this.callColorSetValue(value); }
        }
        public double IndicativeClose
        {
            get { return _IndicativeClose; }
            set { _IndicativeClose = value; this.NotifyPropertyChanged("IndicativeClose"); }
        }
        /// <summary>
        /// Method to set the color for Up and Down value.
        /// </summary>
        /// <param name="value"></param>
        private void callColorSetValue(string value)
        {
            // Same rule as callColorSet, applied to chngInValue: "-12.30" gives Red and "12.30"
            // gives Blue.
            if (chngInValue.Contains("+"))
            {
                setcolor = "Blue";
            }
            else if (chngInValue.Contains("-"))
            {
                setcolor = "Red";
            }
            else
            {
                setcolor = "Blue";
            }
        }
        /// <summary>
        /// This is not updated when chngInValue is set; each numeric and text value must be
        /// assigned on its own.
        /// </summary>
        public double sortChngInValue
        {
            get { return _sortChngInValue; }
            set { _sortChngInValue = value; this.NotifyPropertyChanged("sortChngInValue"); }
        }
        public double sortperChngInValue
        {
            get { return _sortperChngInValue; }
            set { _sortperChngInValue = value; this.NotifyPropertyChanged("sortperChngInValue"); }
        }
        public short upDowntrend
        {
            get { return _upDowntrend; }
            set { _upDowntrend = value; this.NotifyPropertyChanged("upDowntrend"); }
        }
        public string IndexId
        {
            get { return _IndexId; }
            set { _IndexId = value; this.NotifyPropertyChanged("IndexId"); }
        }
        public string IndexName
        {
            get { return _IndexName; }
            set { _IndexName = value; this.NotifyPropertyChanged("IndexName"); }
        }
        public char ReservedF6
        {
            get { return _ReservedF6; }
            set { _ReservedF6 = value; this.NotifyPropertyChanged("ReservedF6"); }
        }
        public char ReservedF7
        {
            get { return _ReservedF7; }
            set { _ReservedF7 = value; this.NotifyPropertyChanged("ReservedF7"); }
        }
        public char ReservedF8
        {
            get { return _ReservedF8; }
            set { _ReservedF8 = value; this.NotifyPropertyChanged("ReservedF8"); }
        }
        public string ReservedF9
        {
            get { return _ReservedF9; }
            set { _ReservedF9 = value; this.NotifyPropertyChanged("ReservedF9"); }
        }
        public short ReservedF10
        {
            get { return _ReservedF10; }
            set { _ReservedF10 = value; this.NotifyPropertyChanged("ReservedF10"); }
        }
        public short ReservedF11
        {
            get { return _ReservedF11; }
            set { _ReservedF11 = value; this.NotifyPropertyChanged("ReservedF11"); }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The delegate is copied to a local first, so a handler removed on another thread between
        /// the null check and the call cannot cause a null invocation.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName = "")
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class AllIndicesConstants
    {
        #region Global Declaration
        /// <summary>
        /// This is a single static queue shared across the assembly. ConcurrentQueue allows enqueue
        /// and dequeue from several threads without extra locking.
        /// </summary>
        internal static ConcurrentQueue<MessageArrivedEventArgs> mobjSync_AllIndicesBroadcastMsgQueue = new ConcurrentQueue<MessageArrivedEventArgs>();

        #endregion
    }

    public class IndexMain
    {
        public int MessType;
        public short NoOfRec;
        /// <summary>
        /// 24 is only the starting capacity; the list grows past it, and this class does not tie
        /// NoOfRec to its Count.
        /// </summary>
        public System.Collections.Generic.List<IdicesDetailsMain> listindMain = new System.Collections.Generic.List<IdicesDetailsMain>(24);
    }
    public class IdicesDetailsMain
    {
        /// <summary>
        /// All price fields here are int, while the matching AllIndicesModel properties are double;
        /// these classes do no conversion between them.
        /// </summary>
        public int IndexCode;
        public int IndexHigh;
        public int IndexLow;
        public int IndexOpen;
        public int PreviousIndexClose;
        public int IndexValue;
        public string IndexId;
        public double IndexChangeValue;
        public short Session;
        public int IndicativeClose;
        public short IndicatorPrevClose;
        /// <summary>
        /// The time of day is kept as four separate short parts rather than one DateTime.
        /// </summary>
        public short Hour;
        public short Minute;
        public short Second;
        public short Millisecond;
    }
}
