/*
 * Prepares the program and opens its main window: it fixes the working directory, starts trace
 * logging, loads configuration, databases and market masters, then binds the main window to its
 * view model, shows it and starts the session.
 */
using System;
using System.IO;
using System.Windows;
using CommonFrontEnd.Infrastructure;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd
{
    /// <summary>
    /// The program's start: the trace log, the settings files, the configuration, then the main
    /// window.
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            LogProcessor.GetInstance.CurrentLogger = TraceLogger.GetInstance;
            LogProcessor.GetInstance.StartLogger();
            ConfigurationMasterMemory.ReadConfigurations(Path.Combine(Environment.CurrentDirectory, "Profile"));
            DatabaseFileDetails.CreateDatabases();
            MasterSharedMemory.ReadMarketMasters();

            MainWindow mainWindow = new MainWindow();
            MainWindowVM.mwindow = mainWindow;
            Current.MainWindow = mainWindow;
            mainWindow.DataContext = MainWindowVM.GetInstance;
            MainWindowVM.LoadPreferences();
            mainWindow.Show();
            MainWindowVM.StartSession();
        }
    }
}
