using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using CommonFrontEnd.Model.Institution;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Tests.Common;
using CommonFrontEnd.ViewModel.Profiling;
using Xunit;

namespace CommonFrontEnd.Tests.Preferences
{
    /// <summary>
    /// A grid's column profile: the master columns read at logon, a profile saved in the column
    /// profiling tab, and the grid reading its default profile back with its own query. The tab's
    /// Window and Profile combos bind ColumnProfilingVM's statics: they hear what it makes.
    /// </summary>
    [Collection("Preferences")]
    public class ColumnProfileTests
    {
        [Fact]
        public void AProfileSavedForAGridIsItsDefaultAndIsReadBackInOrder()
        {
            DatabaseFileDetails.CreateDatabases();
            string screen = "Test Grid " + Guid.NewGuid().ToString("N");
            DataAccessLayer master = new DataAccessLayer();
            try
            {
                foreach (object[] column in new[] { new object[] { "Scrip Code (ScripCode)", 60, 1, 1 }, new object[] { "Last Price (LTP)", 70, 1, 2 }, new object[] { "Volume (Vol)", 80, 3, 2 }, new object[] { "Exchange Only", 50, 2, 2 } })
                {
                    master.ExecuteNonQuery((int)DBConstants.APPDATADIR, "INSERT INTO MASTER_COLUMN_LIST (ScreenName,FieldName,Width,FEColumns,DefaultColumns) VALUES (@s,@f,@w,@fe,@d)", CommandType.Text,
                        new[] { new SQLiteParameter("@s", screen), new SQLiteParameter("@f", column[0]), new SQLiteParameter("@w", column[1]), new SQLiteParameter("@fe", column[2]), new SQLiteParameter("@d", column[3]) });
                }
            }
            finally
            {
                master.CloseConnection((int)DBConstants.APPDATADIR);
            }
            MemoryManager.ReadColumnHeaders();
            Assert.Equal(4, MasterSharedMemory.objTouchlineCollection.Count(x => x.ScreenName == screen));

            using var combos = new StaticBinding(typeof(ColumnProfilingVM));
            ColumnProfilingVM editor = new ColumnProfilingVM();
            Assert.Contains(screen, (IEnumerable<string>)combos.Last("WindowNameCollection"));
            ColumnProfilingVM.SelectedWindow = screen;
            Assert.Equal("DEFAULT", ColumnProfilingVM.SelectedColProfile);
            ColumnProfilingVM.FetchColumnsFromMemory("DEFAULT", screen);
            Assert.Equal(new[] { "Scrip Code (ScripCode)", "Last Price (LTP)", "Volume (Vol)" }, ColumnProfilingVM.FetchedColumnsFromMemory.Select(x => x.ColumnName));

            // The instance the tab shows: the editor works on GetInstance's columns.
            ColumnProfilingVM tab = ColumnProfilingVM.GetInstance;
            Assert.Equal(new[] { true, true, true, false }, tab.ColumnCollection.Select(x => x.LstColumnIsChecked));
            Assert.False(tab.ColumnCollection[0].IsLstColumnEnabled);
            tab.ColumnCollection.Single(x => x.FieldName == "Last Price (LTP)").LstColumnIsChecked = false;
            tab.MySelectedItem = tab.ColumnCollection.Single(x => x.FieldName == "Volume (Vol)");
            tab.MoveUp.Execute(null);
            tab.MoveUp.Execute(null);
            tab.NewProfileName = "Mine";
            tab.IsDefaultProfile = true;
            Assert.Equal(2, tab.SaveProfile_Click());

            Assert.Equal("Mine", ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(screen));
            Assert.Equal(new[] { "DEFAULT", "Mine" }, (IEnumerable<string>)combos.Last("cmbCreatedProfileNameCollection"));
            ColumnProfilingVM.FetchColumnsFromMemory("Mine", screen);
            Assert.Equal(new[] { "Volume (Vol)", "Scrip Code (ScripCode)" }, ColumnProfilingVM.FetchedColumnsFromMemory.Select(x => x.ColumnName));
            Assert.All(ColumnProfilingVM.FetchedColumnsFromMemory, x => Assert.True(x.DefaultProfile));

            // The grid's own query for its user default.
            Assert.Equal(new[] { "Volume (Vol)", "Scrip Code (ScripCode)" }, GridDefaultColumns(screen));

            // A second profile made the default takes the flag from the first; a name is unique
            // per screen whatever its case.
            tab.NewProfileName = "Other";
            Assert.Equal(2, tab.SaveProfile_Click());
            Assert.Equal("Other", ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(screen));
            tab.LoadFileNameForCheckingDuplication(screen);
            Assert.Contains(tab.DuplicateCheckMemory, x => x.FieldName.ToUpper() == "MINE");
            tab.NewProfileName = "DEFAULT";
            Assert.Equal(0, tab.SaveProfile_Click());

            // Choosing the window lists its profiles in the Profile combo and picks its default.
            ColumnProfilingVM.SelectedWindow = screen;
            Assert.Equal(new[] { "DEFAULT", "Mine", "Other" }, (IEnumerable<string>)combos.Last("cmbCreatedProfileNameCollection"));
            Assert.Equal("Other", combos.Last("SelectedColProfile"));
            tab.DeleteProfile_Click();
            Assert.Equal(string.Empty, ColumnProfilingVM.CheckUserDefaultProfilePresentOrNNot(screen));
            Assert.Equal(new[] { "DEFAULT", "Mine" }, (IEnumerable<string>)combos.Last("cmbCreatedProfileNameCollection"));
        }

        /// <summary>
        /// The institution's grids take their columns from the master column list the start seeds
        /// from Profile/MASTER_COLUMN_LIST.csv: Column Profiling lists them, and each column of a
        /// grid's default profile is "Header (Property)", the property its grid column binds (the
        /// brokers' grid matches its headers).
        /// </summary>
        [Fact]
        public void TheInstitutionGridsHaveTheirColumnsInColumnProfiling()
        {
            DatabaseFileDetails.CreateDatabases();
            MemoryManager.ReadColumnHeaders();
            new ColumnProfilingVM();
            foreach ((string screen, Type row) in new[] { ("Instruction", typeof(MainInstructionModel)), ("Instruction Acknowledgement", typeof(MainInstructionModel)), ("Parent Instruction View", typeof(ParentInstructionModel)), ("Split Instruction View", typeof(MainInstructionModel)), ("View All Brokers", null) })
            {
                Assert.Contains(screen, ColumnProfilingVM.WindowNameCollection);
                ColumnProfilingVM.FetchColumnsFromMemory("DEFAULT", screen);
                Assert.NotEmpty(ColumnProfilingVM.FetchedColumnsFromMemory);
                if (row != null)
                    Assert.All(ColumnProfilingVM.FetchedColumnsFromMemory, x => Assert.NotNull(row.GetProperty(x.ColumnName.Split('(')[1].TrimEnd(')'))));
            }
        }

        private static List<string> GridDefaultColumns(string screen)
        {
            List<string> columns = new List<string>();
            DataAccessLayer settings = new DataAccessLayer();
            try
            {
                settings.OpenConnection(1);
                string query = @"SELECT distinct(ColumnName),Width FROM USER_DEFINED_PROFILE where MemberID='-1' AND TraderID ='-1' AND ScreenName='" + screen + @"' AND (DefProfile ='True' OR DefProfile='TRUE')";
                using (SQLiteDataReader reader = settings.ExecuteDataReader(1, query, CommandType.Text, null))
                {
                    while (reader.Read())
                        columns.Add(Convert.ToString(reader["ColumnName"]));
                }
            }
            finally
            {
                settings.CloseConnection(1);
            }
            return columns;
        }
    }
}
