/*
 * Draws a live index ticker on the canvases of the SensexGraphView window, plotting each
 * broadcast's offset from the previous close as a bar, an area stroke or a continuous line around
 * a fixed midline. GenerateGraph lays out the grid and, on first load, the Y-axis labels.
 * DrawBroadcast appends each tick to _broadcastList and then either draws just that tick with
 * DrawLine, or rescales through RecalculateIntervals and redraws the whole list when the tick
 * exceeds the current scale. DrawLine moves a shared X position three pixels per tick, marks
 * half-hour time lines and reports when a tick reaches the static shrink event time.
 * DrawShrinkBlock then thins an earlier half-hour block to one tick in three, redraws, and moves
 * the shrink window on by 30 minutes. The mode commands and RegenerateGraph redraw from the stored
 * list, and SaveIndex writes one value per minute to a text file.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Model;
using CommonFrontEnd.View;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Path = System.Windows.Shapes.Path;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// Keeps every drawn tick in _broadcastList so the canvas can be cleared and replayed whenever
    /// the scale, mode or shrink window changes; drawing state such as the X position and the
    /// previous continuous point is shared by all those replays.
    /// </summary>
    public class SensexGraphViewModel : BaseViewModel
    {
        #region Member Variables
        /// <summary>
        /// Window whose canvases are drawn on; it is looked up among the application's open
        /// windows, so it stays null if no SensexGraphView is open when the view model is built.
        /// </summary>
        private SensexGraphView sensexGraphView;
        /// <summary>
        /// Captured at construction and read only by DisplayLoggedInTime.
        /// </summary>
        private DateTime _logOnTime;

        // Graph Interval variables
        public int leftInterval = 0;
        /// <summary>
        /// Label values last written by GenerateIntervals for the left and right Y axes; after a
        /// label pass they hold the bottom row's values.
        /// </summary>
        public int rightInterval = 0;
        /// <summary>
        /// Previous close as text, set by GenerateGraph and parsed back wherever the grid is
        /// rebuilt or the rescale threshold is checked.
        /// </summary>
        private string _fixedSensex = String.Empty;
        /// <summary>
        /// Pixel spacing of the 11 horizontal grid rows (0 to 10), so 10 gaps of 30 span the
        /// 300-pixel height and row 5 sits on the 150-pixel midline.
        /// </summary>
        private int _unitIntervalForGraph = 30;
        private int _graphHeight = 300;
        private int _graphMidPoint = 150;
        /// <summary>
        /// Length of each horizontal grid line, room for about 1,666 ticks at 3 pixels each.
        /// </summary>
        private int _graphMaxWidth = 5000;
        private double _strokeThickness = 1;
        /// <summary>
        /// Stroke width of tick paths, set by the mode methods: 1 for bar and continuous, 3 for
        /// area.
        /// </summary>
        private double _graphStrokeThickness = 1;
        /// <summary>
        /// Previous close as an integer; it is the midline value and the base for every Y label.
        /// </summary>
        private int _lastSensex;
        /// <summary>
        /// End point of the last continuous segment; the next continuous tick draws from here.
        /// </summary>
        private double _prevXpnt = 0;
        private double _prevYpnt = 0;
        /// <summary>
        /// When true, the next continuous tick starts its segment at its own point instead of a
        /// stale previous point.
        /// </summary>
        private bool _FirstTickCont = false;

        // Graph broadcast points
        private double _lastUpdatedX;
        /// <summary>
        /// Counter stamped on each tick; log-on dummies reset it to 0, and ShrinkGraph keeps only
        /// ticks whose counter leaves remainder 1 when divided by 3.
        /// </summary>
        private int _globalBroadcastCounter = 0;
        /// <summary>
        /// Top and bottom values of the Y scale; the top is the previous close plus the half-range,
        /// e.g. plus 150 at first and plus 200 after a rescale for a move of 173.
        /// </summary>
        private int _firstInterval = 0;
        private int _lastInterval = 0;
        /// <summary>
        /// Pixels per point; starts at 1 and is replaced by RecalculateIntervals, e.g. 30 / 40 =
        /// 0.75 when a row step is 40 points.
        /// </summary>
        private double _updatedValuePerPixel = 1;
        /// <summary>
        /// Every tick received since construction, minus those ShrinkGraph removes; it is the
        /// source for every redraw and for SaveIndex.
        /// </summary>
        public ObservableCollection<SensexViewModel> _broadcastList = null;
        public static SensexGraphViewModel _getinstance = null;
        /// <summary>
        /// Session identifier of the last non-dummy tick drawn as a bar.
        /// </summary>
        private short _previousSessionId = 0;

        private string _graphTitle = "ZALVITRO SENSEX";
        private string _graphType = "Bar Graph";

        // Option selections
        private bool _isAreaGraph = false;
        /// <summary>
        /// With all three flags false, DrawLine draws bars; only _isContinuousGraph changes the
        /// geometry, while bar and area differ only in stroke width.
        /// </summary>
        private bool _isBarGraph = false;
        private bool _isContinuousGraph = false;

        // History broadcasts get in for proper Left and Right points
        private int _updatedTopRightLimit = 0;

        // Sensex Graph Ticks
        private string _sensexGraphTitle;
        /// <summary>
        /// The latest tick's current value divided by 100 with two decimals, shown in the title.
        /// </summary>
        private string _graphBroadcastValue = String.Empty;

        // Indix saving
        private IdicesDetailsMain _indicesDetails = null;

        /// <summary>
        /// When true, DrawLine stops auto-scrolling the view.
        /// </summary>
        private bool _isManualScroll = false;

        /// <summary>
        /// Latch so that a half-hour line and label are drawn once per minute 0 or 30, however many
        /// ticks arrive in that minute; the first tick of any other minute reopens it.
        /// </summary>
        private bool _canDrawTimeLine = true;

        // Time Lines Variables
        private bool ShrinkHit = true;
        /// <summary>
        /// X threshold and target offset for auto-scroll; each scroll moves the threshold 90 pixels
        /// on and the offset 100 pixels on.
        /// </summary>
        private int scrollLimit = 500;
        private int scrollablePoint = 90;
        /// <summary>
        /// True until GenerateGraph runs with a positive previous close; while it is true,
        /// GenerateGraph also writes the Y labels.
        /// </summary>
        private bool _isLoad = true;

        #endregion

        #region Properties
        /// <summary>
        /// Creates the instance on first access and returns the same one afterwards.
        /// </summary>
        public static SensexGraphViewModel GetInstance
        {  
            get
            {  
                if (_getinstance == null) 
                {  
                    _getinstance = new SensexGraphViewModel();  
                }

                return _getinstance;  
            }
        }  

        public bool IsLoad
        {
            get
            {
                return _isLoad;
            }
            set
            {
                _isLoad = value;
                NotifyPropertyChanged("IsLoad");
            }
        }

        public string SensexGraphTitle
        {
            get
            {
                return _sensexGraphTitle;
            }
            set
            {
                _sensexGraphTitle = value;
                NotifyPropertyChanged("SensexGraphTitle");
            }
        }

        public bool IsManualScroll
        {
            get
            {
                return _isManualScroll;
            }
            set
            {
                _isManualScroll = value;
                NotifyPropertyChanged("IsManualScroll");
            }
        }

        /// <summary>
        /// Each command creates its RelayCommand on first access and reuses it afterwards.
        /// </summary>
        private RelayCommand _barGraphCommand;
        public RelayCommand BarGraphCommand
        {
            get
            {
                return _barGraphCommand ?? (_barGraphCommand = new RelayCommand((e) => BarGraph()));
            }
        }

        private RelayCommand _continuousGraphCommand;
        public RelayCommand ContinuousGraphCommand
        {
            get
            {
                return _continuousGraphCommand ?? (_continuousGraphCommand = new RelayCommand((e) => ContinuousGraph()));
            }
        }

        private RelayCommand _areaGraphCommand;
        public RelayCommand AreaGraphCommand
        {
            get
            {
                return _areaGraphCommand ?? (_areaGraphCommand = new RelayCommand((e) => AreaGraph()));
            }
        }

        private RelayCommand _closeWindowOnEscCommand;
        public RelayCommand CloseWindowOnEscCommand
        {
            get
            {
                return _closeWindowOnEscCommand ?? (_closeWindowOnEscCommand = new RelayCommand((e) => CloseWindowOnEsc()));
            }
        }

        private RelayCommand _saveIndexCommand;
        public RelayCommand SaveIndexCommand
        {
            get
            {
                return _saveIndexCommand ?? (_saveIndexCommand = new RelayCommand((e) => SaveIndex()));
            }
        }
        #endregion

        public SensexGraphViewModel()
        {
            Initialize();
        }

        private void Initialize()
        {
            IsManualScroll = false;
            _broadcastList = new ObservableCollection<SensexViewModel>();
            // The drawing methods use the window found here, so the graph window must already be
            // open when this runs.
            sensexGraphView = Application.Current.Windows.OfType<SensexGraphView>().FirstOrDefault();
            _logOnTime = DateTime.Now;
            
        }

        /// <summary>
        /// Switches to bar mode. The title shows the previous close until the next DrawLine
        /// rewrites it with the current value, and RegenerateGraph then replays all stored ticks.
        /// </summary>
        private void BarGraph()
        {
            _graphType = "Bar Graph";
            SensexGraphTitle = _graphTitle + " - " + _graphType + " - " + _fixedSensex;
            _isBarGraph = true;
            _isAreaGraph = false;
            _isContinuousGraph = false;
            // fixing the thickness bug for bar graph
            _graphStrokeThickness = 1;
            RegenerateGraph();
        }

        /// <summary>
        /// Also clears the previous point and sets _FirstTickCont, so the replayed line does not
        /// start from coordinates left by an earlier mode or pass.
        /// </summary>
        private void ContinuousGraph()
        {
            _graphType = "Continuous Graph";
            SensexGraphTitle = _graphTitle + " - " + _graphType + " - " + _fixedSensex;
            _isContinuousGraph = true;
            _isAreaGraph = false;
            _isBarGraph = false;
            _graphStrokeThickness = 1;
            _prevXpnt = 0;
            _prevYpnt = 0;
            _FirstTickCont = true;
            // fixing the thickness bug for continous graph
            _graphStrokeThickness = 1;
            RegenerateGraph();
        }

        /// <summary>
        /// Area mode draws the same vertical strokes as bar mode, but 3 pixels wide, so
        /// neighbouring ticks 3 pixels apart touch.
        /// </summary>
        private void AreaGraph()
        {
            _graphType = "Area Graph";
            SensexGraphTitle = _graphTitle + " - " + _graphType + " - " + _fixedSensex;
            _isAreaGraph = true;
            _isBarGraph = false;
            _isContinuousGraph = false;
            _graphStrokeThickness = 3;
            //fixing the bug thickness for area graph
            RegenerateGraph();
        }

        /// <summary>
        /// Rebuilds the fixed grid for a given previous close. Callers clear SensexGraphDrawLines
        /// first, because the grid lines and the later ticks are all added to it; the axis line
        /// goes to SensexGraphDrawAxes, which is not cleared here.
        /// </summary>
        public void GenerateGraph(int prevClose)
        {
            #region MAIN TICKER GRAPH LOGIC
            _fixedSensex = prevClose.ToString();
            if (!String.IsNullOrWhiteSpace(_fixedSensex))
            {
                _lastSensex = Convert.ToInt32(_fixedSensex);
                // With the 150-pixel half-height at 1 point per pixel, a previous close of 60000
                // gives a scale from 60150 down to 59850.
                _firstInterval = _lastSensex + _graphMidPoint;
                _lastInterval = _lastSensex - _graphMidPoint;

                GeometryGroup verticalLinesGeometry = new GeometryGroup();
                verticalLinesGeometry.Children.Add(new LineGeometry(new Point(0, 0), new Point(0, _graphHeight)));
                Path verticalTemplate = new Path();
                verticalTemplate.StrokeThickness = _strokeThickness;
                verticalTemplate.Stroke = Brushes.Black;
                verticalTemplate.Data = verticalLinesGeometry;
                sensexGraphView.SensexGraphDrawAxes.Children.Add(verticalTemplate);

                // Rows 0 and 10 are black borders and rows 1-4 and 6-9 are light gray; row 5 is
                // skipped here and drawn below as the red dashed midline.
                for (int ctr = 0; ctr <= 10; ctr++)
                {
                    if (ctr != 5)
                    {
                        GeometryGroup horizontalLinesGeometry = new GeometryGroup();
                        horizontalLinesGeometry.Children.Add(new LineGeometry(new Point(0, ctr * _unitIntervalForGraph), new Point(_graphMaxWidth, ctr * _unitIntervalForGraph)));
                        Path horizontalTemplate = new Path();
                        horizontalTemplate.StrokeThickness = _strokeThickness;
                        horizontalTemplate.Stroke = ctr == 0 || ctr == 10 ? Brushes.Black : Brushes.LightGray; //LightGray
                        horizontalTemplate.Data = horizontalLinesGeometry;
                        sensexGraphView.SensexGraphDrawLines.Children.Add(horizontalTemplate);
                    }
                }

                GeometryGroup middleLinesGeometry = new GeometryGroup();
                middleLinesGeometry.Children.Add(new LineGeometry(new Point(0, _graphMidPoint), new Point(_graphMaxWidth, _graphMidPoint)));
                Path middleTemplate = new Path();
                middleTemplate.StrokeThickness = _strokeThickness;
                middleTemplate.Stroke = Brushes.Red;
                middleTemplate.Data = middleLinesGeometry;
                middleTemplate.StrokeDashArray = new DoubleCollection { 3 };
                sensexGraphView.SensexGraphDrawLines.Children.Add(middleTemplate);

                // Resets X so that a redraw replays ticks from the left edge.
                _lastUpdatedX = 0;
                // Labels are written only on first load. Later redraws keep the labels from the
                // last RecalculateIntervals pass, which match _updatedValuePerPixel; writing them
                // here would restore the 30-point scale.
                if (IsLoad)
                {
                    GenerateIntervals(_firstInterval, _unitIntervalForGraph, 1);
                    // A close of 0 or below leaves IsLoad set, so the labels are written again on
                    // the next call.
                    if (Convert.ToInt32(_fixedSensex) > 0) IsLoad = false;
                }
            }
            #endregion
        }

        /// <summary>
        /// Places the log-on time under the left edge of the graph.
        /// </summary>
        private void DisplayLoggedInTime()
        {
            if (sensexGraphView != null && sensexGraphView.SensexGraphDrawLines != null)
            {
                TextBlock loggedInText = new TextBlock();
                loggedInText.Text = _logOnTime.ToString("hh:mm");
                loggedInText.TextAlignment = TextAlignment.Center;
                sensexGraphView.SensexGraphDrawLines.Children.Add(loggedInText);
                Canvas.SetTop(loggedInText, _graphHeight);
                Canvas.SetLeft(loggedInText, 0);
            }
        }

        /// <summary>
        /// Given a tick, writes its HH:mm under the left edge. Given null, hides the TextBlock
        /// whose text equals the first stored tick's time; DrawLine calls the null form just before
        /// adding a half-hour label.
        /// </summary>
        private void DisplayLoggedInTime2(SensexViewModel item)
        {
            if (sensexGraphView != null && sensexGraphView.SensexGraphDrawLines != null)
            {
                TextBlock loggedInText = new TextBlock();             
                loggedInText.TextAlignment = TextAlignment.Center;
                if (item != null)
                {
                    // Two-digit fields, e.g. hour 9 and minute 5 give 09:05.
                    loggedInText.Text = item.broadcastHour.ToString("D2") + ":" + item.broadcastMinute.ToString("D2");
                    sensexGraphView.SensexGraphDrawLines.Children.Add(loggedInText);
                    Canvas.SetTop(loggedInText, _graphHeight);
                    Canvas.SetLeft(loggedInText, -1);
                }
                else
                {
                    int index = -1; // set to -1 as we want to use it to index _sensexGraphView.SensexGraphDrawLines.Children
                    foreach (var element in sensexGraphView.SensexGraphDrawLines.Children)
                    {
                        Type elementType = element.GetType();
                        index++;
                        // Only TextBlocks are compared; lines and paths in the same canvas are
                        // passed over.
                        if (elementType.Name == "TextBlock" && _broadcastList.Count > 0)
                        {
                            String originalTime = _broadcastList[0].broadcastHour.ToString("D2") + ":" + _broadcastList[0].broadcastMinute.ToString("D2");
                            String textBlockTime = ((TextBlock)element).Text;

                            // Do not replace when minutes are 0 or 30, fix to clear duplicate timeline text bug
                            if (_broadcastList[0].broadcastMinute == 0 || _broadcastList[0].broadcastMinute == 30)
                            {
                                // When the first stored tick itself falls on minute 0 or 30, the
                                // loop ends at the first TextBlock and no label is hidden.
                                break;
                            }

                            // Only the first TextBlock with matching text is hidden. Blanking it
                            // and setting zero opacity leave it in the children list, so counts
                            // such as the one DrawLine checks are unchanged.
                            if (originalTime == textBlockTime)
                            {
                                ((TextBlock)element).Text = "";
                                ((TextBlock)element).Opacity = 0;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites the 11 Y-axis labels at the grid rows. The right axis shows absolute values
        /// stepping down from firstInterval by valuePerInterval, and the left axis shows each
        /// value's offset from the previous close, with + on the upper rows. E.g. close 60000,
        /// first 60200, step 40: row 0 is 60200 / +200 and row 10 is 59800 / -200.
        /// </summary>
        private void GenerateIntervals(int firstInterval, int valuePerInterval, double valuePerPixel)
        {
            // Clear previous intervals
            sensexGraphView.CanvasYAxesLeftIntervals.Children.Clear();
            sensexGraphView.CanvasYAxesRightIntervals.Children.Clear();

            // Draw vertical line for YAxisRight
            GeometryGroup verticalLinesGeometry = new GeometryGroup();
            verticalLinesGeometry.Children.Add(new LineGeometry(new Point(0, 0), new Point(0, _graphHeight)));
            Path verticalTemplate = new Path();
            verticalTemplate.StrokeThickness = _strokeThickness;
            verticalTemplate.Stroke = Brushes.Black;
            verticalTemplate.Data = verticalLinesGeometry;
            sensexGraphView.CanvasYAxesRightIntervals.Children.Add(verticalTemplate);

            leftInterval = 0;
            rightInterval = 0;

            for (int ctr = 0; ctr <= 10; ctr++)
            {
                if (ctr == 5)
                {
                    // Row 5 shows the previous close itself on both axes, not an offset of 0.
                    rightInterval = _lastSensex;
                    leftInterval = _lastSensex;
                }
                else
                {
                    rightInterval = firstInterval - (ctr * valuePerInterval);
                    leftInterval = rightInterval - _lastSensex;
                }

                if (ctr == 0)
                {
                    // The top value is kept for DrawBroadcast's rescale check.
                    _updatedTopRightLimit = rightInterval;
                }

                TextBlock yAxisLeft = new TextBlock();
                yAxisLeft.Text = leftInterval > 0 && ctr < 5 ? "+" + leftInterval.ToString() : leftInterval.ToString();
                yAxisLeft.TextAlignment = TextAlignment.Right;
                sensexGraphView.CanvasYAxesLeftIntervals.Children.Add(yAxisLeft);
                // Shifted up 10 pixels so the text sits across its grid line rather than below it.
                Canvas.SetTop(yAxisLeft, ((ctr) * _unitIntervalForGraph) - 10);
                Canvas.SetLeft(yAxisLeft, 0);

                TextBlock yAxisRight = new TextBlock();
                yAxisRight.Text = rightInterval.ToString();
                yAxisRight.TextAlignment = TextAlignment.Left;
                yAxisRight.Margin = new Thickness(8, 0, 0, 0);
                sensexGraphView.CanvasYAxesRightIntervals.Children.Add(yAxisRight);
                Canvas.SetTop(yAxisRight, ((ctr) * _unitIntervalForGraph) - 10);
                Canvas.SetLeft(yAxisRight, 0);
            }
        }

        /// <summary>
        /// Entry point for each tick. broadcast is the move from the previous close, in the units
        /// of the Y labels, and it drives both the scale check and the bar position.
        /// </summary>
        public void DrawBroadcast(int broadcast, IdicesDetailsMain indicesDetails, bool isDummyBroadcast, bool isLogOnDummy)
        {
            #region DRAW BROADCAST ON TICKER GRAPH
            int temporaryBroadcast = 0;
            if (_broadcastList != null)
            {
                // Only the magnitude is used, because the scale is symmetric about the midline: a
                // fall of 173 needs the same range as a rise of 173.
                temporaryBroadcast = broadcast >= 0 ? broadcast : broadcast * -1;

                _indicesDetails = indicesDetails;
                DateTime _timeStamp = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, (int)indicesDetails.Hour, (int)indicesDetails.Minute, (int)indicesDetails.Second, (int)indicesDetails.Millisecond);
                // A log-on dummy restarts the counter at 0 and is marked isShrink, so ShrinkGraph
                // never removes it.
                _globalBroadcastCounter = isLogOnDummy ? 0 : _globalBroadcastCounter + 1;

                SensexViewModel sensexViewModel = new SensexViewModel
                {
                    broadcast = (broadcast),
                    broadcastCounter = _globalBroadcastCounter,
                    isShrink = isLogOnDummy ? true : false,
                    broadcastHour = _indicesDetails.Hour,
                    broadcastMinute = _indicesDetails.Minute,
                    broadcastSecond = _indicesDetails.Second,
                    broadcastSessionIdentifier = _indicesDetails.Session,
                    previousCloseSensex = _indicesDetails.PreviousIndexClose,
                    currentBroadcast = _indicesDetails.IndexValue,
                    broadcastIndexCode = _indicesDetails.IndexCode,
                    isDummy = isDummyBroadcast
                };

                _broadcastList.Add(sensexViewModel);
                // This is to update history ticks on Y axis, if broadcast is less than updated Y intervals, dont recalulate intervals, else recalculate
                if (temporaryBroadcast > (_updatedTopRightLimit - Convert.ToDouble(_fixedSensex)))
                {
                    RecalculateIntervals(broadcast, out _updatedValuePerPixel); //Last updated X point will be the same as canvas changes
                    if (sensexGraphView != null && sensexGraphView.SensexGraphDrawLines != null && _broadcastList.Any())
                    {
                        bool _first = true;
                        // Restarts the continuous line at the first replayed tick.
                        _FirstTickCont = true;
                        sensexGraphView.SensexGraphDrawLines.Children.Clear();
                        GenerateGraph(Convert.ToInt32(_fixedSensex));
                        // The replay stops at the first tick that reaches the shrink event,
                        // because DrawShrinkBlock redraws the whole list itself.
                        foreach (var item in _broadcastList)
                        {
                            if (DrawLine(item, item.broadcast, _updatedValuePerPixel))
                            {
                                DrawShrinkBlock();
                                break;
                            }
                        }
                    }
                }
                else
                {
                    if (DrawLine(sensexViewModel, broadcast, _updatedValuePerPixel))
                    {
                        DrawShrinkBlock();
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Thins the current shrink window, redraws every remaining tick, then advances the window
        /// by half an hour. ShrinkHit stays false during the redraw, so the tick that raised the
        /// event cannot raise it again; it is set back only once the new event time is in place.
        /// </summary>
        private void DrawShrinkBlock()
        {
            bool _first = true;
            Shrink();
            _FirstTickCont = true;
            // Shrink has already drawn a grid, so the canvas is cleared here before the grid and
            // ticks are drawn once more.
            sensexGraphView.SensexGraphDrawLines.Children.Clear();
            GenerateGraph(Convert.ToInt32(_fixedSensex));
            foreach (SensexViewModel item in _broadcastList)
            {
                if (_first) DisplayLoggedInTime2(item);
                _first = false;
                DrawLine(item, item.broadcast, _updatedValuePerPixel);
            }
            // Window advance, e.g. start 09:15, end 09:30, event 10:00 becomes start 09:30, end
            // 10:00, event 10:30; the next pass gives start 10:00, end 10:30, event 11:00.
            ShrinkStartHour = ShrinkEndHour;
            ShrinkStartMinute = ShrinkEndMinute;

            if (ShrinkStartMinute >= 0 && ShrinkStartMinute <= 29)
            {
                ShrinkEndHour = ShrinkStartHour;
                ShrinkEndMinute = 30;
                ShrinkEventHour = ShrinkStartHour + 1;
                ShrinkEventMinute = 0;
            }
            else if (ShrinkStartMinute >= 30 && ShrinkStartMinute <= 59)
            {
                ShrinkEndHour = ShrinkStartHour + 1;
                ShrinkEndMinute = 00;
                ShrinkEventHour = ShrinkStartHour + 1;
                ShrinkEventMinute = 30;
            }
            ShrinkHit = true;
        }

        /// <summary>
        /// Replays all stored ticks at the current scale, e.g. after a mode change. The first
        /// tick's time goes under the left edge, and a replayed tick that reaches the shrink event
        /// hands over to DrawShrinkBlock.
        /// </summary>
        public void RegenerateGraph()
        {
            #region REGENERATE GRAPH
            bool _first = true;
            sensexGraphView.SensexGraphDrawLines.Children.Clear();
            GenerateGraph(Convert.ToInt32(_fixedSensex));
            foreach (SensexViewModel item in _broadcastList)
            {
                if (_first) DisplayLoggedInTime2(item);
                _first = false;
                if (DrawLine(item, item.broadcast, _updatedValuePerPixel))
                {
                    DrawShrinkBlock();
                    break;
                }
            }
            #endregion
        }

        /// <summary>
        /// Rounds the tick's magnitude up to the next multiple of 50, always strictly above it, and
        /// splits that half-range into 5 rows. E.g. 173 rounds to 200, giving a step of 40 and 0.75
        /// pixels per point, so 173 lands 129.75 pixels from the midline; exactly 100 becomes 150,
        /// with a step of 30 and 1 pixel per point.
        /// </summary>
        private void RecalculateIntervals(int receivedBroadcast, out double updatedValuePerPixel)
        {
            #region RECALCULATE INTERVAL
            int temporaryBroadcast = receivedBroadcast >= 0 ? receivedBroadcast : receivedBroadcast * -1;
            int temp = 0;
            temp = temporaryBroadcast % 50;

            if (temp != 0)
            {
                temporaryBroadcast += (50 - temp);
                _firstInterval = temporaryBroadcast + _lastSensex;
            }
            else
            {
                temporaryBroadcast += 50;
                _firstInterval = temporaryBroadcast + _lastSensex;
            }

            _lastInterval = _lastSensex - temporaryBroadcast;
            // The half-range is a multiple of 50, so the step is a multiple of 10 and at least 10,
            // and the division below never divides by zero.
            int ValuePerInterval = (_firstInterval - _lastSensex) / 5;
            updatedValuePerPixel = (double)_unitIntervalForGraph / Convert.ToInt32(ValuePerInterval);

            GenerateIntervals(_firstInterval, ValuePerInterval, updatedValuePerPixel);
            #endregion
        }

        /// <summary>
        /// Draws one tick 3 pixels right of the last one, and returns true only when the tick's
        /// hour and minute equal the shrink event time while ShrinkHit is set. Y is measured down
        /// from the top: a rise of r points lands r × valuePerPixel above the 150 midline, and a
        /// fall lands the same distance below it.
        /// </summary>
        private bool DrawLine(SensexViewModel item, int receivedBroadcast, double valuePerPixel)
        {
            #region DRAW LINE
            // The current value is divided by 100, e.g. 6543210 shows as 65432.10.
            _graphBroadcastValue = string.Format("{0:0.00}", (item.currentBroadcast / Math.Pow(10, 2)));
            SensexGraphTitle = _graphTitle + " - " + _graphType + " - " + _graphBroadcastValue;
            double temporaryBroadcast = receivedBroadcast;
            // A rise is scaled but kept as a distance, which is later subtracted from 150; a fall
            // is scaled and added to 150, giving its Y directly. E.g. at 0.75, +100 gives 75 and
            // is drawn at Y 75, while -100 gives 225.
            temporaryBroadcast = receivedBroadcast >= 0 ? temporaryBroadcast * valuePerPixel : temporaryBroadcast * -1 * valuePerPixel + _graphMidPoint;

            GeometryGroup lineGeometry = new GeometryGroup();
            _lastUpdatedX += 3;

            if (_isContinuousGraph)
            {
                #region COUNTINOUS GRAPH SECTION
                // The first tick after a reset has no previous point, so its segment starts and
                // ends at its own point.
                if (_FirstTickCont)
                {
                    _FirstTickCont = false;
                    _prevXpnt = _lastUpdatedX;
                    if (temporaryBroadcast >= _graphMidPoint)
                        _prevYpnt = temporaryBroadcast;
                    else
                        _prevYpnt = _graphMidPoint - temporaryBroadcast;
                }

                if (temporaryBroadcast >= _graphMidPoint)
                {
                    lineGeometry.Children.Add(new LineGeometry(new Point(_prevXpnt, _prevYpnt), new Point(_lastUpdatedX, temporaryBroadcast)));
                    _prevYpnt = temporaryBroadcast;
                }
                else
                {
                    lineGeometry.Children.Add(new LineGeometry(new Point(_prevXpnt, _prevYpnt), new Point(_lastUpdatedX, _graphMidPoint - temporaryBroadcast)));
                    _prevYpnt = _graphMidPoint - temporaryBroadcast;
                }

                _prevXpnt = _lastUpdatedX;
                #endregion
            }
            else
            {
                #region AREA GRAPH 
                // A dummy tick is a 1-pixel mark at its value rather than a bar from the midline.
                if (item.isDummy)
                {
                    if (temporaryBroadcast >= _graphMidPoint)
                    {
                        lineGeometry.Children.Add(new LineGeometry(new Point(_lastUpdatedX, temporaryBroadcast), new Point(_lastUpdatedX, temporaryBroadcast - 1)));
                    }
                    else
                    {
                        lineGeometry.Children.Add(new LineGeometry(new Point(_lastUpdatedX, _graphMidPoint - (temporaryBroadcast - 1)), new Point(_lastUpdatedX, _graphMidPoint - temporaryBroadcast)));
                    }
                }
                else
                {
                    // Only session identifiers of 1, 2, or 3 and above draw a bar; otherwise the
                    // Path below is added with no geometry, although X has already moved on.
                    if (item.broadcastSessionIdentifier == 1 || item.broadcastSessionIdentifier == 2 || item.broadcastSessionIdentifier >= 3)
                    {
                        _previousSessionId = Convert.ToInt16(item.broadcastSessionIdentifier);
                        if (temporaryBroadcast >= _graphMidPoint)
                        {
                            lineGeometry.Children.Add(new LineGeometry(new Point(_lastUpdatedX, _graphMidPoint), new Point(_lastUpdatedX, temporaryBroadcast)));
                        }
                        else
                        {
                            lineGeometry.Children.Add(new LineGeometry(new Point(_lastUpdatedX, _graphMidPoint), new Point(_lastUpdatedX, _graphMidPoint - temporaryBroadcast)));
                        }
                    }
                }
                #endregion  
            }

            Path graphTemplate = new Path();
            graphTemplate.SnapsToDevicePixels = true;
            graphTemplate.StrokeThickness = _graphStrokeThickness;
            // Blue at or above the midline (Y up to 150), red below it, green for dummies;
            // sessions 1 and 2 then override these with lighter or different shades.
            graphTemplate.Stroke = (item.isDummy) ? Brushes.Green : (temporaryBroadcast <= 150) ? Brushes.Blue : Brushes.Red;
            if (item.broadcastSessionIdentifier == 1)
            {
                graphTemplate.Stroke = (item.isDummy) ? Brushes.Green : (temporaryBroadcast <= 150) ? (SolidColorBrush)new BrushConverter().ConvertFrom("#66c2ff") : (SolidColorBrush)new BrushConverter().ConvertFrom("#ff9999"); //light blue //light red
            }
            else if (item.broadcastSessionIdentifier == 2)
            {
                graphTemplate.Stroke = (item.isDummy) ? Brushes.Green : (temporaryBroadcast <= 150) ? Brushes.Blue : (SolidColorBrush)new BrushConverter().ConvertFrom("#ff4d4d"); //red
            }
            else if (item.broadcastSessionIdentifier >= 3)
            {
                graphTemplate.Stroke = (item.isDummy) ? Brushes.Green : (temporaryBroadcast <= 150) ? Brushes.Blue : Brushes.Red;

            }
            graphTemplate.Data = lineGeometry;

            // Runs once per process, since FirstSensexTick is static. It labels the first tick and
            // opens the first shrink window from the latest broadcast's time, e.g. 09:15 gives end
            // 09:30 and event 10:00, and 09:45 gives end 10:00 and event 10:30.
            if (FirstSensexTick)
            {
                DisplayLoggedInTime2(item);
                FirstSensexTick = false;
                ShrinkStartHour = _indicesDetails.Hour;
                ShrinkStartMinute = _indicesDetails.Minute;
                if (ShrinkStartMinute >= 0 && ShrinkStartMinute <= 29)
                {
                    ShrinkEndHour = ShrinkStartHour;
                    ShrinkEndMinute = 30;
                    ShrinkEventHour = ShrinkStartHour + 1;
                    ShrinkEventMinute = 0;
                }
                else if (ShrinkStartMinute >= 30 && ShrinkStartMinute <= 59)
                {
                    ShrinkEndHour = ShrinkStartHour + 1;
                    ShrinkEndMinute = 00;
                    ShrinkEventHour = ShrinkStartHour + 1;
                    ShrinkEventMinute = 30;
                }
            }

            // Fires on the first tick of minute 0 or 30: hides the matching start label, then
            // draws a gray vertical line and an HH:mm label at this X.
            if ((((item.broadcastMinute % 30) == 0) || ((item.broadcastMinute % 30) == 30)) && _canDrawTimeLine)
            {
                DisplayLoggedInTime2(null);
                _canDrawTimeLine = false;
                GeometryGroup verticalLinesGeometry = new GeometryGroup();
                verticalLinesGeometry.Children.Add(new LineGeometry(new Point(_lastUpdatedX, 0), new Point(_lastUpdatedX, _graphHeight)));
                Path verticalTemplate = new Path();
                verticalTemplate.StrokeThickness = _strokeThickness;
                verticalTemplate.Stroke = Brushes.LightGray;
                verticalTemplate.Data = verticalLinesGeometry;
                sensexGraphView.SensexGraphDrawLines.Children.Add(verticalTemplate);

                TextBlock loggedInText = new TextBlock();
                loggedInText.Text = item.broadcastHour.ToString("D2") + ":" + item.broadcastMinute.ToString("D2");
                loggedInText.TextAlignment = TextAlignment.Center;
                sensexGraphView.SensexGraphDrawLines.Children.Add(loggedInText);
                Canvas.SetTop(loggedInText, _graphHeight);
                if (sensexGraphView.SensexGraphDrawLines.Children.Count < 18)
                    Canvas.SetLeft(loggedInText, _lastUpdatedX);
                else
                    Canvas.SetLeft(loggedInText, _lastUpdatedX - 15);

                // Auto-scroll runs only at half-hour marks past X 500 when the user has not
                // scrolled. Each time X passes scrollLimit, the view jumps to scrollablePoint,
                // after which the offset grows by 100 and the limit by 90.
                if(_lastUpdatedX > 500 & !IsManualScroll)
                {
                    if (_lastUpdatedX > scrollLimit)
                    {
                        sensexGraphView.ScrollViewerSensexGraph.ScrollToHorizontalOffset(scrollablePoint);
                        scrollablePoint += 100;
                        scrollLimit += 90;
                    }
                }

            }
            else if (!(item.broadcastMinute % 30 == 0) && !(item.broadcastMinute % 30 == 30))
            {
                _canDrawTimeLine = true;
            }

            sensexGraphView.SensexGraphDrawLines.Children.Add(graphTemplate);
            // ShrinkHit is cleared before returning true, so later ticks in the same event minute
            // do not signal again until DrawShrinkBlock sets it.
            if (item.broadcastHour == ShrinkEventHour && item.broadcastMinute == ShrinkEventMinute && ShrinkHit)
            {

                ShrinkHit = false;
                return true;
            }
            return false;
            #endregion
        }

        /// <summary>
        /// Draws a grid and thins the current window; DrawShrinkBlock clears the canvas afterwards.
        /// </summary>
        private void Shrink()
        {
            #region REMOVE SPECIFIC BROADCASTS ONCE X AMOUNT LIMIT IS EXCEEDED
            GenerateGraph(Convert.ToInt32(_fixedSensex));
            ShrinkGraph(3, 1);
            #endregion
        }

        /// <summary>
        /// Within the current shrink window, keeps each tick whose counter leaves remainder 1 when
        /// divided by 3, marking it isShrink so later passes skip it, and removes the rest; e.g.
        /// counters 4, 5 and 6 keep only 4.
        /// </summary>
        private void ShrinkGraph(int numberOfTicksPerMinute, int numberOfTicksToRemove)
        {
            #region DELETE SHRINK LOGIC
            if (_broadcastList != null && _broadcastList.Any())
            {
                ObservableCollection<SensexViewModel> _sensexCollection = new ObservableCollection<SensexViewModel>();
                foreach (SensexViewModel item in _broadcastList)
                {
                    _sensexCollection.Add(item);
                }

                // The window is the start hour, with minutes from the start minute up to but not
                // including the end minute, e.g. 09:15 to 09:29.
                var shrinkCandidates = _sensexCollection.Where(x => !x.isShrink && x.broadcastHour == ShrinkStartHour && (x.broadcastMinute >= ShrinkStartMinute && x.broadcastMinute < ShrinkEndMinute)).ToList<SensexViewModel>();
                // An end minute of 0 means the window runs to the top of the next hour, so every
                // minute from the start minute onward in the start hour is taken instead.
                if (ShrinkEndMinute == 0)
                {
                    shrinkCandidates = _sensexCollection.Where(x => !x.isShrink && x.broadcastHour == ShrinkStartHour && ShrinkStartMinute <= x.broadcastMinute).ToList<SensexViewModel>();
                }

                // The candidates are a separate list, so removing from _broadcastList inside this
                // loop does not disturb the enumeration.
                foreach (SensexViewModel item in shrinkCandidates)
                {
                    if (item.broadcastCounter % 3 != 1)
                    {
                        // Each tick is found again by its counter; if two stored ticks share a
                        // counter, the earliest in the list is the one removed or marked.
                        SensexViewModel tempDelete = _broadcastList.FirstOrDefault(x => (x.broadcastCounter == item.broadcastCounter));
                        _broadcastList.Remove(tempDelete);
                    }
                    else
                    {
                        SensexViewModel tempify = _broadcastList.FirstOrDefault(x => (x.broadcastCounter == item.broadcastCounter));
                        tempify.isShrink = true;
                    }
                }


            }
            #endregion
        }

        /// <summary>
        /// Saves the window position, re-enables and activates the owner, then hides the window
        /// rather than closing it, so the same window and its drawn canvases remain for the next
        /// show.
        /// </summary>
        private void CloseWindowOnEsc()
        {
            #region COMMON CODE FOR CLOSING WINDOW   

            sensexGraphView = Application.Current.Windows.OfType<SensexGraphView>().FirstOrDefault();
            CommonFunctions.SetWindowsLocation(sensexGraphView);
            if (sensexGraphView.Owner != null)
            {
                sensexGraphView.Owner.IsEnabled = true;
                sensexGraphView.Owner.Focus();
                sensexGraphView.Owner.Activate();
            }
            sensexGraphView?.Hide();
            // Drops the window from the shared window dictionary by its name and returns focus to
            // the main window.
            CommonFunctions.RemoveFromWindowsDict(sensexGraphView?.Name);
            MainWindowVM.FocusOnMainWindow.Invoke();

            #endregion
        }

        /// <summary>
        /// Writes one line per minute, taken from the first stored tick of each hour:minute in list
        /// order, with the value divided by 100, e.g. |  09: 15  |   65432.10|. An empty list
        /// produces an empty file and no message, and exceptions are logged rather than shown.
        /// </summary>
        private void SaveIndex()
        {
            #region Save Index to file

            StreamWriter textFileWriter = null;
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.DefaultExt = ".IND";
            sfd.Filter = "Data Files (*.IND)|*.IND";
            bool? showDialog = sfd.ShowDialog();
            if (showDialog == true)
            {
                try
                {
                    using (textFileWriter = System.IO.File.CreateText(sfd.FileName))
                    {
                        if (_broadcastList != null && _broadcastList.Any())
                        {
                            int _tempHour = 0;
                            int _tempMinute = 0;

                            foreach (SensexViewModel item in _broadcastList)
                            {
                                //Checking for - One broadcast per minute
                                if (item.broadcastHour != _tempHour || item.broadcastMinute != _tempMinute)
                                {
                                    _tempHour = item.broadcastHour;
                                    _tempMinute = item.broadcastMinute;
                                    textFileWriter.WriteLine("|  " + item.broadcastHour.ToString("D2") + ": " + item.broadcastMinute.ToString("D2") + "  |   " + string.Format("{0:0.00}", (item.currentBroadcast / Math.Pow(10, 2))) + "|");
                                }
                            }
                            String message = "Index saved in file:\n" + sfd.FileName;
                            MessageBox.Show(message, "MESSAGE");
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionUtility.LogError(ex, -1);
                }
                finally
                {
                    textFileWriter?.Close();
                }
            }
            #endregion
        }

        #region Global Variables
        /// <summary>
        /// Taken from the thread that first initializes the type.
        /// </summary>
        internal static SynchronizationContext sensexGraphUiContext = SynchronizationContext.Current;
        /// <summary>
        /// Static, so shared by all instances: the first-tick flag plus the shrink window's start,
        /// end and event times read by DrawLine, DrawShrinkBlock and ShrinkGraph.
        /// </summary>
        public static bool FirstSensexTick = true;
        public static int ShrinkStartHour = 0;
        public static int ShrinkEndHour = 0;
        public static int ShrinkStartMinute = 0;
        public static int ShrinkEndMinute = 0;
        public static int ShrinkEventHour = 0;
        public static int ShrinkEventMinute = 0;
        #endregion
    }
}
