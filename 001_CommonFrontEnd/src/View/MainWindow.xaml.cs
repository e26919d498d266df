/*
 * Sets up the main window: binds it to the shared MainWindowVM instance and picks a wallpaper from
 * INI settings and the local Images folder. The first close is cancelled and handed to the view
 * model to log off, and double-clicking the content opens the Sensex graph for a logged-in user.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.ViewModel;
using Microsoft.Win32;
using CommonFrontEnd.View;
using Newtonsoft.Json;
using System.Security.Permissions;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Collections.Concurrent;
using CryptoMessage;
using System.Timers;

namespace CommonFrontEnd.View
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : TitleBarHelperClass
    {
        /// <summary>
        /// Holds the INI flag RandomBackground; 1 means choose a random image from the Images
        /// folder.
        /// </summary>
        int Random = 0;
        String ImgPath = string.Empty;
        public MainWindow()
        {
            InitializeComponent();

            DataContext = MainWindowVM.GetInstance;

            string ss = string.Empty;
            // Buffer of 255 characters, reused for both INI reads.
            StringBuilder wp = new StringBuilder(255);
            // Defaults to "1", so a missing key gives random wallpaper.
            GetPrivateProfileString("Wallpaper", "RandomBackground", "1", wp, 255, MainWindowVM.TwsINIPath.ToString());
            ss = wp.ToString();
            if (!string.IsNullOrEmpty(ss))
            {
                Random = Convert.ToInt32(ss); ss = string.Empty;
            }
            GetPrivateProfileString("Wallpaper", "ImagePath", "", wp, 255, MainWindowVM.TwsINIPath.ToString());
            ss = wp.ToString();
            if (!string.IsNullOrEmpty(ss))
            {
                ImgPath = ss; ss = string.Empty;
            }

            // Creating the folder first means GetFiles below finds it.
            if (!Directory.Exists(Environment.CurrentDirectory + "/Images/")) Directory.CreateDirectory(Environment.CurrentDirectory + "/Images/");
            string[] images = System.IO.Directory.GetFiles(Environment.CurrentDirectory + "/Images/");
            Random rnd = new Random();
            // With no image files the background is left as it is, even when a saved ImagePath
            // exists.
            if (images.Length != 0)
            {
                // Any failure while loading an image is logged and the window still opens with its
                // default background.
                try
                {
                    if (Random == 1)
                    {
                        // Next has an exclusive upper bound: with 3 files the index is 0, 1 or 2.
                        Background = new ImageBrush(new BitmapImage(new Uri(BaseUriHelper.GetBaseUri(this), images[rnd.Next(0, images.Length)])));
                    }
                    else
                    {
                        // If the saved image no longer exists, a random image is shown and
                        // RandomBackground=1 is written back, so later starts pick at random.
                        if (!System.IO.File.Exists(ImgPath))
                        {
                            Background = new ImageBrush(new BitmapImage(new Uri(BaseUriHelper.GetBaseUri(this), images[rnd.Next(0, images.Length)])));
                            MainWindowVM.parser.AddSetting("Wallpaper", "RandomBackground", "1");
                            MainWindowVM.parser.SaveSettings(MainWindowVM.TwsINIPath.ToString());
                        }
                        else
                        {
                            Background = new ImageBrush(new BitmapImage(new Uri(BaseUriHelper.GetBaseUri(this), ImgPath)));
                        }
                    }
                }
                catch (Exception e)
                {
                    ExceptionUtility.LogError(e);
                }
            }
        }
        /// <summary>
        /// Set on the first close so that the later close, once the logoff finishes, is not
        /// cancelled again.
        /// </summary>
        private bool closeRequested;

        /// <summary>
        /// The first close logs off (MainWindowVM.GenerateCloseRequest): the logoff's reply, or
        /// without a logon the request itself, shuts the program down.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            if (closeRequested)
                return;
            closeRequested = true;
            e.Cancel = true;
            MainWindowVM.GenerateCloseRequest();
        }

        private void ContentControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only logged-in users get the Sensex graph.
            if (MainWindowVM.GetInstance != null)
            {
                if (UtilityLoginDetails.GETInstance.IsLoggedIN)
                {
                    MainWindowVM.GetInstance.SensexGrpah(null);
                }
            }
        }
    }
}
