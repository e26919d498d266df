/*
 * Checks the program's start-up settings and its title binding without any server. The settings
 * are MainWindowVM's static Tws.ini path and parser, and the configuration dictionary
 * ConfigurationMasterMemory builds from the Profile folder. The title check hooks the public
 * static StaticPropertyChanged event through reflection and calls AssignTitle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using CommonFrontEnd.Model;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;
using Xunit;

namespace CommonFrontEnd.Tests.Start
{
    public class StartTests
    {
        [Fact]
        public void TheStartReadsItsSettingsFromTheFilesItNames()
        {
            // Tws.ini is looked for under Profile in the working directory, the same folder
            // ServerSession reads its configurations from.
            Assert.Equal(Path.Combine(Environment.CurrentDirectory, "Profile", "Tws.ini"), MainWindowVM.TwsINIPath.FullName);
            Assert.Equal("1", MainWindowVM.parser.GetSetting("Wallpaper", "RandomBackground"));

            ConfigurationMasterMemory.ReadConfigurations(Path.Combine(Environment.CurrentDirectory, "Profile"));
            // The WindowsPosition entry is read into its typed settings object.
            Assert.IsType<BoltAppSettingsWindowsPosition>(ConfigurationMasterMemory.ConfigurationDict["WindowsPosition"]);
        }

        /// <summary>
        /// The title bar binds MainWindowVM.Title, a static property: WPF listens to the
        /// StaticPropertyChanged event it finds on MainWindowVM itself (Type.GetEvent, public static).
        /// The logon's AssignTitle then reaches the title bar.
        /// </summary>
        [Fact]
        public void TheTitleBarHearsTheLogonsTitle()
        {
            // Found by reflection with the same flags WPF uses, so an instance or non-public event
            // would give null here and fail the test.
            EventInfo changed = typeof(MainWindowVM).GetEvent("StaticPropertyChanged", BindingFlags.Public | BindingFlags.Static);
            var names = new List<string>();
            EventHandler<PropertyChangedEventArgs> handler = (sender, e) => names.Add(e.PropertyName);
            // Title is static and other tests see it, so it is saved here and put back in finally.
            string title = MainWindowVM.Title;
            // The target is null because the event is static.
            changed.AddEventHandler(null, handler);
            try
            {
                MainWindowVM.AssignTitle();
                Assert.Contains("Title", names);
                Assert.StartsWith("CommonFrontEnd - ", MainWindowVM.Title);
            }
            finally
            {
                changed.RemoveEventHandler(null, handler);
                MainWindowVM.Title = title;
            }
        }
    }
}
