using System.ComponentModel;
using System.Windows;
using CommonFrontEnd.ViewModel.Session;
using System.Xml.Linq;

using CommonFrontEnd.Common;

namespace CommonFrontEnd.View.Session
{
    /// <summary>
    /// Interaction logic for SessionBroadcast.xaml
    /// </summary>
    public partial class SessionBroadcast : TitleBarHelperClass
    {
        public SessionBroadcast()
        {
            InitializeComponent();
            DataContext = new SessionVM();
            // Runs on SourceInitialized because the title bar buttons can only be changed once the
            // native window handle exists.
            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        /// <summary>
        /// Overriding Closing event handler so that window isn't closed on Hit of 'X' button
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Set after the base call so close always becomes a hide.
            e.Cancel = true;
            Hide();
        }
    }
}
