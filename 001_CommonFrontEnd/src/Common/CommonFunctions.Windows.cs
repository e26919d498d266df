using CommonFrontEnd.ViewModel.Profiling;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CommonFrontEnd.Common
{
    /// <summary>
    /// Helpers of the windows: the open windows by name, their last positions, grid keys and the
    /// messages several windows show.
    /// </summary>
    public static partial class CommonFunctions
    {
        #region Windows and their locations
        /// <summary>Open windows by window name (created on first use, so that nothing of WPF loads before).</summary>
        public static ConcurrentDictionary<string, Window> WindowsDict
        {
            get { return _windowsDict ?? (_windowsDict = new ConcurrentDictionary<string, Window>()); }
        }
        private static ConcurrentDictionary<string, Window> _windowsDict;

        /// <summary>Last position of each kind of window (by window name, else type name), in this session.</summary>
        public static ConcurrentDictionary<string, Point> WindowsLocationDict
        {
            get { return _windowsLocationDict ?? (_windowsLocationDict = new ConcurrentDictionary<string, Point>()); }
        }
        private static ConcurrentDictionary<string, Point> _windowsLocationDict;

        private static string WindowKey(Window window)
        {
            return string.IsNullOrEmpty(window.Name) ? window.GetType().Name : window.Name;
        }

        /// <summary>Registers an open window under its name (its type name when unnamed).</summary>
        public static void AddInWindowsDict(Window window)
        {
            if (window == null)
                return;
            WindowsDict[WindowKey(window)] = window;
        }

        /// <summary>Forgets the open window of that name.</summary>
        public static void RemoveFromWindowsDict(string windowName)
        {
            if (string.IsNullOrEmpty(windowName))
                return;
            WindowsDict.TryRemove(windowName, out _);
        }

        public static void RemoveFromWindowsDict(Window window)
        {
            if (window == null)
                return;
            WindowsDict.TryRemove(WindowKey(window), out _);
        }

        /// <summary>
        /// Remembers where the window is (called when it moves or closes). Takes the window, or
        /// the event arguments or sender of a LocationChanged command.
        /// </summary>
        public static void SetWindowsLocation(object windowOrEvent)
        {
            Window window = windowOrEvent as Window;
            if (window == null && windowOrEvent is RoutedEventArgs args)
                window = (args.Source as Window) ?? Window.GetWindow(args.Source as DependencyObject);
            if (window == null && windowOrEvent is DependencyObject element)
                window = Window.GetWindow(element);
            if (window != null)
                SetWindowsLocation(window);
        }

        public static void SetWindowsLocation(Window window)
        {
            if (window == null || double.IsNaN(window.Left) || double.IsNaN(window.Top) || window.WindowState != WindowState.Normal)
                return;
            WindowsLocationDict[WindowKey(window)] = new Point(window.Left, window.Top);
        }

        /// <summary>Puts the window back where a window of its kind was last (before it is shown).</summary>
        public static void GetWindowsLocation(Window window)
        {
            if (window == null)
                return;
            if (WindowsLocationDict.TryGetValue(WindowKey(window), out Point location))
            {
                window.WindowStartupLocation = WindowStartupLocation.Manual;
                window.Left = location.X;
                window.Top = location.Y;
            }
        }
        #endregion

        #region Grids
        /// <summary>
        /// Keys of a grid: Tab leaves the grid for nextControl, Shift+Tab for previousControl,
        /// Home and End select the first and last row. The other controls get the same Tab order
        /// after the first two.
        /// </summary>
        public static void SubscribeDatagridKeyEvents(DataGrid dataGrid, UIElement nextControl, UIElement previousControl, UIElement control3 = null, UIElement control4 = null, UIElement control5 = null)
        {
            if (dataGrid == null)
                return;
            dataGrid.PreviewKeyDown += (sender, e) =>
            {
                if (e.Key == Key.Tab)
                {
                    UIElement target = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift ? previousControl : nextControl;
                    if (target != null && target.Focusable && target.IsEnabled)
                    {
                        target.Focus();
                        e.Handled = true;
                    }
                }
                else if (e.Key == Key.Home || e.Key == Key.End)
                {
                    HomeEndSelection(dataGrid, e.Key.ToString());
                    e.Handled = true;
                }
            };
        }

        /// <summary>Selects and shows the first row ("Home") or the last row ("End") of a grid.</summary>
        public static void HomeEndSelection(DataGrid dataGrid, string key)
        {
            if (dataGrid == null || dataGrid.Items.Count == 0)
                return;
            int index = string.Equals(key, "Home", StringComparison.OrdinalIgnoreCase) ? 0
                : string.Equals(key, "End", StringComparison.OrdinalIgnoreCase) ? dataGrid.Items.Count - 1 : -1;
            if (index < 0)
                return;
            dataGrid.SelectedIndex = index;
            dataGrid.ScrollIntoView(dataGrid.Items[index]);
        }

        /// <summary>
        /// Turns a grid's lines off or on. menuText is the menu header before the click
        /// ("Disable GridLines" while lines show) and becomes the header for the next click.
        /// </summary>
        public static void EnableDisableGridLine(DataGrid dataGrid, ref string menuText)
        {
            if (dataGrid == null)
                return;
            if (dataGrid.GridLinesVisibility == DataGridGridLinesVisibility.None)
            {
                dataGrid.GridLinesVisibility = DataGridGridLinesVisibility.All;
                menuText = "Disable GridLines";
            }
            else
            {
                dataGrid.GridLinesVisibility = DataGridGridLinesVisibility.None;
                menuText = "Enable GridLines";
            }
        }

        /// <summary>
        /// Keeps a grid that receives rows as they come (alerts) scrolled to the newest row.
        /// </summary>
        public class DataGridScrollClass
        {
            private readonly DataGrid _dataGrid;

            public DataGridScrollClass(DataGrid dataGrid)
            {
                _dataGrid = dataGrid;
                if (_dataGrid != null)
                    ((System.Collections.Specialized.INotifyCollectionChanged)_dataGrid.Items).CollectionChanged += OnItemsChanged;
            }

            private void OnItemsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add && e.NewItems != null && e.NewItems.Count > 0)
                    _dataGrid.ScrollIntoView(e.NewItems[e.NewItems.Count - 1]);
            }
        }
        #endregion

        #region Messages
        public static void SelectRowMessage()
        {
            MessageBox.Show("Please select a row.", ConstantMessages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        public static void IsInstServerConnectedCheck()
        {
            MessageBox.Show("You are disconnected from BITS Server.", ConstantMessages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        public static void IsOrderSlicingRunningMessage()
        {
            MessageBox.Show("Order slicing is running for the selected instruction.", ConstantMessages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        public static void InstOrderEntrySettingMessage()
        {
            MessageBox.Show("Order entry is not allowed as per the order entry settings.", ConstantMessages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        /// <summary>Shows which scrip groups the order profile blocks.</summary>
        public static void MessageForScripGroupBlockUnblock()
        {
            string text = ScripBlockLst.Count == 0 ? "No scrip group is blocked."
                : "Blocked scrip groups : " + string.Join(", ", ScripBlockLst.Distinct());
            MessageBox.Show(text, "Scrip Group Block", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>Empties the profile name of the file name dialog before it is shown.</summary>
        public static void CleartextFieldOfExchangeApply()
        {
            FileNameVM.GetInstance.txtProfileName = string.Empty;
        }

        /// <summary>Plays the system sound of an alert ("INTSRUCTMSG" for a new instruction).</summary>
        public static void SoundAlert(string alertName)
        {
            try
            {
                System.Media.SystemSounds.Exclamation.Play();
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        #endregion
    }

    /// <summary>
    /// The window helpers of CommonFunctions in the extension form some windows use
    /// (this.SetWindowsLocation(), Name.RemoveFromWindowsDict()).
    /// </summary>
    public static class CommonFunctionsWindowExtensions
    {
        public static void AddInWindowsDict(this Window window)
        {
            CommonFunctions.AddInWindowsDict(window);
        }

        public static void RemoveFromWindowsDict(this string windowName)
        {
            CommonFunctions.RemoveFromWindowsDict(windowName);
        }

        public static void RemoveFromWindowsDict(this Window window)
        {
            CommonFunctions.RemoveFromWindowsDict(window);
        }

        public static void SetWindowsLocation(this Window window)
        {
            CommonFunctions.SetWindowsLocation(window);
        }

        public static void GetWindowsLocation(this Window window)
        {
            CommonFunctions.GetWindowsLocation(window);
        }
    }
}
