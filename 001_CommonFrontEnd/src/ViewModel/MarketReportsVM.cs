/*
 * Opens the market reports home page in the default browser as soon as an instance is constructed.
 * It uses shell execute, and the address is the same whichever peer-connection state the login
 * details report.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.View;
using System.Data.SQLite;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using CommonFrontEnd.SharedMemories;

namespace CommonFrontEnd.ViewModel
{
    public class MarketReportsVM
    {
        public MarketReportsVM()
        {
            if (Global.UtilityLoginDetails.GETInstance.IsPeerConnected == 1)
                Process.Start(new ProcessStartInfo("https://reports.example:3001/HomePage.aspx") { UseShellExecute = true });
            else
                Process.Start(new ProcessStartInfo("https://reports.example:3001/HomePage.aspx") { UseShellExecute = true });
        }
    }
}
