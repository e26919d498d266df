/*
 * Defines a dialog for a location ID. CustomWindow strips the system menu once the window loads
 * and swallows the Alt+F4 and Ctrl+Escape key checks in OnKeyDown. LocationID builds on it with
 * its own LocationIDVM, drags the window from any left mouse press, and hides the close button.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CommonFrontEnd.View
{
    /// <summary>
    /// Interaction logic for LocationID.xaml
    /// </summary>
    public partial class LocationID : CustomWindow
    {
        public LocationID()
        {
            InitializeComponent();

            DataContext = new LocationIDVM();
            MouseLeftButtonDown += (a, b) =>
            {
                DragMove();
            };

            this.HideCloseButton();
        }
    }

    public class CustomWindow : Window
    {
        #region dll imports

        private const int GWL_STYLE = -16;
        private const int WS_SYSMENU = 0x80000;

        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        #endregion

        #region constructor

        public CustomWindow()
        {
            Loaded += ToolWindow_Loaded;
        }

        #endregion

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if ((Keyboard.Modifiers == ModifierKeys.Alt && e.SystemKey == Key.F4) ||
                 (Keyboard.Modifiers == ModifierKeys.Control && e.SystemKey == Key.Escape))
            {
                // Marked handled so the key press goes no further and the base key handling is
                // skipped.
                e.Handled = true;
            }
            else
            {
                base.OnKeyDown(e);
            }
        }

        private void ToolWindow_Loaded(object sender, RoutedEventArgs e)
        {
            var hwnd = new System.Windows.Interop.WindowInteropHelper(this).Handle;
            // Clears only the WS_SYSMENU bit (0x80000) from the current style and keeps every
            // other style bit; without the system menu, Windows shows no caption buttons.
            SetWindowLong(hwnd, GWL_STYLE, GetWindowLong(hwnd, GWL_STYLE) & ~WS_SYSMENU);
        }
    }
}
