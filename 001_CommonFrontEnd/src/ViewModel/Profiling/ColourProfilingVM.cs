/*
 * Lets the user pick a window and one of its colour elements, shows the colour stored for it, and
 * saves either a new colour or a return to the default. Settings live in the shared INI parser
 * under one section, keyed "Window.Element". SaveColour writes the file, and SetBrush pushes the
 * colour onto the window's colour-variable singleton by reflection. Choosing a window cascades
 * through the setters: SelectedWindow fills ScreenElements and picks the first element, and
 * SelectedElement reads that element's stored colour into ColourText and DefaultColour.
 * LoadColourProfile replays every stored entry through SetBrush at start, without needing an
 * instance.
 */
using CommonFrontEnd.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Media;

namespace CommonFrontEnd.ViewModel.Profiling
{
    /// <summary>
    /// Colour profiling (ProfileSettings tab 3): the colour of each element of the coloured grids,
    /// kept by the shared colour variables (TouchlineColorVariable and its neighbours). Stored in
    /// Tws.ini [Colour Profiling] as Window.Element=#AARRGGBB; an element with no entry keeps its
    /// default colour.
    /// </summary>
    public class ColourProfilingVM : BaseViewModel
    {
        private const string Section = "Colour Profiling";

        /// <summary>
        /// Keyed by the same window names as ColourElements, so a listed window can be resolved to
        /// its colour variable. Each entry is a lambda, so the singleton is fetched only when
        /// SetBrush runs. A window missing here makes SetBrush ignore its colours.
        /// </summary>
        private static readonly Dictionary<string, Func<object>> ColourVariables = new Dictionary<string, Func<object>>
        {
            { "Touchline", () => TouchlineColorVariable.GetInstance },
            { "All Orders", () => AllOrderColorVariable.GetInstance },
            { "Stop Loss", () => StopLossColorVariable.GetInstance },
            { "Trades", () => TradesColorVariable.GetInstance },
            { "INST Trades", () => INSTTradesColorVariable.GetInstance }
        };

        /// <summary>
        /// The brushes of each colour variable, by window.
        /// </summary>
        private static readonly Dictionary<string, string[]> ColourElements = new Dictionary<string, string[]>
        {
            { "Touchline", new[] { "TouchLineUptrend", "TouchLineDowntrend", "TouchLineBackGround", "TouchLineUptrendFlash", "TouchLineDowntrendFlash", "FGColorQtyRateLTP", "FGColorOtherColumn" } },
            { "All Orders", new[] { "AllOrderBackGround", "AllOrderBuyOrder", "AllOrderSellOrder", "PendingRRMBuy", "PendingRRMSell" } },
            { "Stop Loss", new[] { "StopLossBackGround", "BuyStoploss", "SellStoploss" } },
            { "Trades", new[] { "TradesBackGround", "BuyTrade", "SellTrade" } },
            { "INST Trades", new[] { "TradesBackGround", "BuyTrade", "SellTrade" } }
        };

        /// <summary>
        /// Built once from the keys of ColourElements, so it offers exactly the windows that have
        /// elements.
        /// </summary>
        public List<string> WindowsAvailable { get; private set; }

        private List<string> _ScreenElements = new List<string>();
        public List<string> ScreenElements
        {
            get { return _ScreenElements; }
            set { _ScreenElements = value; NotifyPropertyChanged("ScreenElements"); }
        }

        private string _SelectedWindow;
        public string SelectedWindow
        {
            get { return _SelectedWindow; }
            set
            {
                _SelectedWindow = value;
                NotifyPropertyChanged("SelectedWindow");
                string[] elements;
                // A null or unknown window gives an empty list, and SelectedElement then becomes
                // null.
                ScreenElements = value != null && ColourElements.TryGetValue(value, out elements) ? elements.ToList() : new List<string>();
                // Assigning runs the SelectedElement setter, which loads that element's stored
                // colour, so changing the window always refreshes the colour shown.
                SelectedElement = ScreenElements.FirstOrDefault();
            }
        }

        private string _SelectedElement;
        public string SelectedElement
        {
            get { return _SelectedElement; }
            set
            {
                _SelectedElement = value;
                NotifyPropertyChanged("SelectedElement");
                // With window "Trades" and element "BuyTrade" this reads key "Trades.BuyTrade".
                // "INST Trades" has the same element names but its own keys, such as "INST
                // Trades.BuyTrade".
                string stored = StoredColour(SelectedWindow, value);
                // No stored colour (null or empty) means the element keeps its default colour, so
                // the default option shows as selected and ColourText stays empty.
                DefaultColour = string.IsNullOrEmpty(stored);
                ColourText = stored;
            }
        }

        private string _ColourText;
        public string ColourText
        {
            get { return _ColourText; }
            set { _ColourText = value; NotifyPropertyChanged("ColourText"); }
        }

        private bool _DefaultColour = true;
        public bool DefaultColour
        {
            get { return _DefaultColour; }
            // CustomColour is derived from this field, so both names are raised to keep the two
            // bound options in step.
            set { _DefaultColour = value; NotifyPropertyChanged("DefaultColour"); NotifyPropertyChanged("CustomColour"); }
        }

        public bool CustomColour
        {
            get { return !DefaultColour; }
            set { DefaultColour = !value; }
        }

        private string _Message;
        public string Message
        {
            get { return _Message; }
            set { _Message = value; NotifyPropertyChanged("Message"); }
        }

        private RelayCommand _ApplyColour;
        public RelayCommand ApplyColour
        {
            get { return _ApplyColour ?? (_ApplyColour = new RelayCommand(e => ApplyColour_Click())); }
        }

        public ColourProfilingVM()
        {
            WindowsAvailable = ColourElements.Keys.ToList();
            // Selecting the first window here fills the element list and the shown colour before
            // the view binds.
            SelectedWindow = WindowsAvailable[0];
        }

        public static string StoredColour(string window, string element)
        {
            // Returning null here keeps the "window.element" key from being built from missing
            // parts.
            if (string.IsNullOrEmpty(window) || string.IsNullOrEmpty(element))
                return null;
            return MainWindowVM.parser.GetSetting(Section, window + "." + element);
        }

        /// <summary>
        /// Stores the colour and gives it to the screens.
        /// </summary>
        public void ApplyColour_Click()
        {
            // The brush is set only after a successful save, so an invalid colour changes neither
            // the file nor the screen.
            if (SaveColour())
                SetBrush(SelectedWindow, SelectedElement, ColourText);
        }

        /// <summary>
        /// Stores the colour typed (a name such as Red or a value such as #FF0000) for the selected
        /// element, or clears it when the default colour is chosen.
        /// </summary>
        public bool SaveColour()
        {
            if (string.IsNullOrEmpty(SelectedWindow) || string.IsNullOrEmpty(SelectedElement))
                return false;
            // An empty value is what gets stored when the default is chosen. LoadColourProfile
            // skips empty entries, so the element keeps its default colour at the next start.
            string value = string.Empty;
            if (!DefaultColour)
            {
                value = ParseColour(ColourText);
                if (value == null)
                {
                    Message = "Enter a colour name or a value such as #FF0000";
                    return false;
                }
            }
            MainWindowVM.parser.AddSetting(Section, SelectedWindow + "." + SelectedElement, value);
            // The whole settings file is written on every save, so the colour survives a restart.
            MainWindowVM.parser.SaveSettings(MainWindowVM.TwsINIPath.ToString());
            // Shows the normalised form, so typing "Red" leaves "#FFFF0000" in the box.
            ColourText = value;
            Message = "Colour Saved Successfully";
            return true;
        }

        /// <summary>
        /// Gives every stored colour to its colour variable; called at start.
        /// </summary>
        public static void LoadColourProfile()
        {
            foreach (KeyValuePair<string, string> setting in MainWindowVM.parser.GetSettings(Section))
            {
                // LastIndexOf splits "INST Trades.BuyTrade" into window "INST Trades" and element
                // "BuyTrade". A key with no dot gives -1 and a key starting with a dot gives 0;
                // both are skipped, as are empty values.
                int dot = setting.Key.LastIndexOf('.');
                if (dot > 0 && !string.IsNullOrEmpty(setting.Value))
                    SetBrush(setting.Key.Substring(0, dot), setting.Key.Substring(dot + 1), setting.Value);
            }
        }

        /// <summary>
        /// A colour name (Red), #RRGGBB or #AARRGGBB, as #AARRGGBB; null when it is none of them.
        /// </summary>
        public static string ParseColour(string text)
        {
            string colour = (text ?? string.Empty).Trim();
            uint argb;
            // Only 6 or 8 hex digits after '#' pass. "#ff0000" has length 7, parses, and gains
            // alpha "FF" to become "#FFFF0000". "#80FF0000" stays "#80FF0000". "#F00" has length 4
            // and falls through to the name lookup.
            if (colour.StartsWith("#") && (colour.Length == 7 || colour.Length == 9) && uint.TryParse(colour.Substring(1), System.Globalization.NumberStyles.HexNumber, null, out argb))
                return "#" + (colour.Length == 7 ? "FF" : string.Empty) + colour.Substring(1).ToUpper();
            // Text that is neither hex form nor a known colour name, such as "#F00", gives
            // IsKnownColor false and so null. "Red" gives A=255, R=255, G=0, B=0, formatted as
            // "#FFFF0000".
            System.Drawing.Color named = System.Drawing.Color.FromName(colour);
            return named.IsKnownColor ? string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", named.A, named.R, named.G, named.B) : null;
        }

        private static void SetBrush(string window, string element, string value)
        {
            Func<object> variable;
            // An empty value, as saved for the default colour, returns here without touching the
            // brush. So does a window that is not in ColourVariables.
            if (string.IsNullOrEmpty(value) || !ColourVariables.TryGetValue(window, out variable))
                return;
            object instance = variable();
            // The element name must match a public property of the colour-variable instance. A
            // missing property, or one not typed exactly Brush, is left alone; a matching one gets
            // a SolidColorBrush parsed from the "#AARRGGBB" text by ColorConverter.
            PropertyInfo property = instance.GetType().GetProperty(element);
            if (property != null && property.PropertyType == typeof(Brush))
                property.SetValue(instance, new SolidColorBrush((Color)ColorConverter.ConvertFromString(value)));
        }
    }
}
