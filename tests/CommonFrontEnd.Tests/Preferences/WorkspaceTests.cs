/*
 * Saves a workspace to a uniquely named profile INI, has a new workspace view model read it back
 * into its static window list, and checks both the restored entries and the file's Workspace
 * section. Saving the same profile again with one window must replace the earlier two. The static
 * lstDisplayColumns is shared, so it is cleared before each view model is built, and the profile
 * is deleted at the end.
 */
using System;
using System.IO;
using System.Linq;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel;
using Xunit;

namespace CommonFrontEnd.Tests.Preferences
{
    /// <summary>
    /// The workspace saved with the windows open, listed and restored by the workspace window's
    /// view model.
    /// </summary>
    [Collection("Preferences")]
    public class WorkspaceTests
    {
        [Fact]
        public void AWorkspaceSavedWithTwoWindowsIsRestoredAndAWindowClosedSinceIsNot()
        {
            DatabaseFileDetails.CreateDatabases();
            // Where the toolbar's Save Workspace keeps the user's profile (its windows are read
            // from Application.Current, which is null here).
            string name = Guid.NewGuid().ToString("N");
            // A new GUID keeps this profile apart from others, and the view model lists it under
            // that bare name, without TwsPro or .ini.
            string profile = Path.Combine(UtilityApplicationDetails.GetInstance.CurrentDirectory, "Profile", "TwsPro" + name + ".ini");
            try
            {
                ReadConfigurations.SaveWorkspace(new[]
                {
                    new WorkspaceModel { WindowName = "CommonFrontEnd.View.Order.PendingOrderClassic", IsOpen = 1, AdditionalData = "10,20,600,300" },
                    new WorkspaceModel { WindowName = "CommonFrontEnd.View.Trade.TradeView", IsOpen = 1, AdditionalData = "50,400,800,250" }
                }, profile);

                WorkspaceVM.lstDisplayColumns.Clear();
                WorkspaceVM workspace = new WorkspaceVM();
                Assert.Contains(name, workspace.Workspace);
                // The names are sorted, so the restored list may come back in any order.
                Assert.Equal(new[] { "CommonFrontEnd.View.Order.PendingOrderClassic", "CommonFrontEnd.View.Trade.TradeView" }, WorkspaceVM.lstDisplayColumns.Select(x => x.WindowName).OrderBy(x => x));
                Assert.Equal("50,400,800,250", WorkspaceVM.lstDisplayColumns.Single(x => x.WindowName.EndsWith("TradeView")).AdditionalData);
                IniParser saved = new IniParser(profile);
                Assert.Equal("2", saved.GetSetting("Workspace", "Count"));
                // The file keeps Count plus one WindowN entry per window, holding the window name
                // followed by its AdditionalData, e.g. name + ",10,20,600,300".
                Assert.Equal("CommonFrontEnd.View.Order.PendingOrderClassic,10,20,600,300", saved.GetSetting("Workspace", "Window1"));

                // This overwrites the same profile with only TradeView at a new position.
                ReadConfigurations.SaveWorkspace(new[] { new WorkspaceModel { WindowName = "CommonFrontEnd.View.Trade.TradeView", IsOpen = 1, AdditionalData = "0,0,800,250" } }, profile);
                WorkspaceVM.lstDisplayColumns.Clear();
                new WorkspaceVM();
                // Only one entry is restored, so the earlier PendingOrderClassic entry did not
                // survive the rewrite.
                WorkspaceModel restored = Assert.Single(WorkspaceVM.lstDisplayColumns);
                Assert.Equal("0,0,800,250", restored.AdditionalData);
                Assert.Equal(1, restored.IsOpen);
            }
            finally
            {
                // File.Delete does not throw when the file is absent, so this is harmless if the
                // first save never wrote it.
                File.Delete(profile);
            }
        }
    }
}
