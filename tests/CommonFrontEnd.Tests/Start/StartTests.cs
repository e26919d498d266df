using System;
using System.IO;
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
            Assert.Equal(Path.Combine(Environment.CurrentDirectory, "Profile", "Tws.ini"), MainWindowVM.TwsINIPath.FullName);
            Assert.Equal("1", MainWindowVM.parser.GetSetting("Wallpaper", "RandomBackground"));

            ConfigurationMasterMemory.ReadConfigurations(Path.Combine(Environment.CurrentDirectory, "Profile"));
            Assert.IsType<BoltAppSettingsWindowsPosition>(ConfigurationMasterMemory.ConfigurationDict["WindowsPosition"]);
        }
    }
}
