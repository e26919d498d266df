/*
 * Maps each database number to a file in the Database folder beside the program and builds the
 * SQLite connection string that DataAccessLayer.Connect uses. CreateDatabases runs every file's
 * table statements through one DataAccessLayer and closes each connection afterwards. It then
 * seeds rows from fixed arrays and from CSV files in the Profile folder. A table is seeded only
 * when its row count, or the count of the rows selected by a condition, is zero. Each step closes
 * its connection in a finally block, so no connection stays open once the method returns.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;

namespace CommonFrontEnd.SharedMemories
{
    /// <summary>
    /// The program's database files in the Database folder beside the program, and the tables the
    /// program reads and writes in each. CreateDatabases makes the files and tables that are missing
    /// at start; the master tables get their first rows only when they are created.
    /// </summary>
    public static class DatabaseFileDetails
    {
        public const int APPDATA = (int)DBConstants.APPDATADIR;
        public const int USERDATA = (int)DBConstants.USERDATADIR;
        /// <summary>
        /// The wholesale file is number 2, past the values DBConstants names, so callers pass it as
        /// a plain int.
        /// </summary>
        public const int CFEWHOLESALE = 2;

        public static string DatabaseFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database");

        /// <summary>
        /// GetFilePath indexes this map directly, so a number missing here, such as 3, throws
        /// KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<int, string> FileNames = new Dictionary<int, string>
        {
            { APPDATA, "CFEMaster.db" },
            { USERDATA, "CFEUserData.db" },
            { CFEWHOLESALE, "CFEWholesale.db" }
        };

        /// <summary>
        /// Every statement uses IF NOT EXISTS, so a second run leaves existing tables alone; a
        /// column added to a statement here does not reach a table that already exists.
        /// </summary>
        private static readonly Dictionary<int, string[]> Tables = new Dictionary<int, string[]>
        {
            { APPDATA, new[]
                {
                    "CREATE TABLE IF NOT EXISTS MASTER_COLUMN_LIST (ScreenName TEXT NOT NULL, FieldName TEXT NOT NULL, Width INTEGER, FEColumns INTEGER, DefaultColumns INTEGER)",
                    "CREATE TABLE IF NOT EXISTS BACKGROUND_THEMES (ThemeId TEXT PRIMARY KEY, ThemeName TEXT NOT NULL)",
                    "CREATE TABLE IF NOT EXISTS ZALVITRO_EGR_SECURITIES (SecurityCode INTEGER PRIMARY KEY, ExchangeCode TEXT, SecurityID TEXT, SecurityName TEXT, PartitionId TEXT, GroupName TEXT, TradingUnit TEXT, TradableLotSize TEXT, TickSize REAL, Status TEXT, CapacityGroupID TEXT, ISINCode TEXT, SettlementCycle TEXT, CallAuctionIndicator TEXT, SecurityTypeFlag TEXT, ProductSymbol TEXT)",
                    "CREATE TABLE IF NOT EXISTS ZALVITRO_SYSBASMAIN_CFE (IndexID TEXT NOT NULL, SecurityCode INTEGER)"
                }
            },
            { USERDATA, new[]
                {
                    "CREATE TABLE IF NOT EXISTS USER_DEFINED_PROFILE (MemberID TEXT, TraderID TEXT, ScreenName TEXT NOT NULL, ColumnName TEXT NOT NULL, ProfileName TEXT NOT NULL, ColPriorityVal INTEGER, DefProfile TEXT, Width INTEGER)",
                    "CREATE TABLE IF NOT EXISTS DEALER_STYLE_SETTINGS (ThemeId TEXT, ThemeName TEXT, DealerMemberId TEXT, DealerTraderId TEXT, CreatedDateTime TEXT)",
                    "CREATE TABLE IF NOT EXISTS TblWorkSpace (WindowName TEXT PRIMARY KEY, IsOpen INTEGER NOT NULL DEFAULT 0, AdditionalData TEXT)"
                }
            },
            { CFEWHOLESALE, new[]
                {
                    "CREATE TABLE IF NOT EXISTS CFE_REPORT_SOURCE (SOURCE TEXT PRIMARY KEY)",
                    "CREATE TABLE IF NOT EXISTS REPORTS_MASTER (Source TEXT NOT NULL, FieldName TEXT NOT NULL, ScreenFlag TEXT, Binding TEXT, Identifier TEXT)"
                }
            }
        };

        public static string GetFilePath(int database)
        {
            // DatabaseFolder is a mutable static that is read on every call, so changing it
            // redirects every later connection string.
            return Path.Combine(DatabaseFolder, FileNames[database]);
        }

        public static string GetConnectionString(int database)
        {
            // SQLite creates a missing file when a connection opens, but it does not create its
            // folder.
            return new SQLiteConnectionStringBuilder { DataSource = GetFilePath(database), Version = 3 }.ToString();
        }

        /// <summary>
        /// Called once at start. Existing tables and rows are left as they are.
        /// </summary>
        public static void CreateDatabases()
        {
            // Makes the folder that the files need; it does nothing when the folder already
            // exists.
            Directory.CreateDirectory(DatabaseFolder);
            DataAccessLayer dataAccess = new DataAccessLayer();
            foreach (KeyValuePair<int, string[]> file in Tables)
            {
                try
                {
                    foreach (string table in file.Value)
                        dataAccess.ExecuteNonQuery(file.Key, table, System.Data.CommandType.Text);
                }
                finally
                {
                    // Closes the connection even when a statement throws; the exception still
                    // leaves CreateDatabases, and later files and all seeding are skipped.
                    dataAccess.CloseConnection(file.Key);
                }
            }
            SeedTable(dataAccess, APPDATA, "BACKGROUND_THEMES", "INSERT INTO BACKGROUND_THEMES (ThemeId,ThemeName) VALUES (@p0,@p1)",
                new[] { new object[] { "1", "BlueTheme" }, new object[] { "2", "LightTheme" }, new object[] { "3", "DarkTheme" } });
            SeedTable(dataAccess, CFEWHOLESALE, "CFE_REPORT_SOURCE", "INSERT INTO CFE_REPORT_SOURCE (SOURCE) VALUES (@p0)",
                new[] { new object[] { "Parent Instructions" }, new object[] { "Split Instructions" } });
            SeedTable(dataAccess, CFEWHOLESALE, "REPORTS_MASTER", "INSERT INTO REPORTS_MASTER (Source,FieldName,ScreenFlag,Binding,Identifier) VALUES (@p0,@p1,@p2,@p3,@p4)",
                ReadSeedFile("REPORTS_MASTER.csv"));
            SeedTable(dataAccess, APPDATA, "ZALVITRO_SYSBASMAIN_CFE", "INSERT INTO ZALVITRO_SYSBASMAIN_CFE (IndexID,SecurityCode) VALUES (@p0,@p1)",
                ReadSeedFile("ZALVITRO_SYSBASMAIN_CFE.csv"));
            // Groups the CSV rows by their first value, the screen name, and appends a condition
            // to the table text. If the file has screens A and B and A already has rows, only B's
            // rows are inserted.
            foreach (IGrouping<object, object[]> screen in ReadSeedFile("MASTER_COLUMN_LIST.csv").GroupBy(x => x[0]))
                SeedTable(dataAccess, APPDATA, "MASTER_COLUMN_LIST WHERE ScreenName=@p0", new object[] { screen.Key }, "INSERT INTO MASTER_COLUMN_LIST (ScreenName,FieldName,Width,FEColumns,DefaultColumns) VALUES (@p0,@p1,@p2,@p3,@p4)", screen);
        }

        private static void SeedTable(DataAccessLayer dataAccess, int database, string table, string insert, IEnumerable<object[]> rows)
        {
            SeedTable(dataAccess, database, table, new object[0], insert, rows);
        }

        /// <summary>
        /// Writes the rows only where the table (or the part of it the condition selects) is empty,
        /// so rows the user or an update put there stay. The master column list is seeded screen by
        /// screen, so a screen added to the seed file later still gets its columns.
        /// </summary>
        private static void SeedTable(DataAccessLayer dataAccess, int database, string table, object[] values, string insert, IEnumerable<object[]> rows)
        {
            try
            {
                // The table text is appended to the count query, and the condition values are
                // bound as @p0, @p1 and so on; any existing row returns early, and the finally
                // still closes.
                if (Convert.ToInt32(dataAccess.ExecuteScalar(database, "SELECT count(1) FROM " + table, System.Data.CommandType.Text, values.Select((x, i) => new SQLiteParameter("@p" + i, x)).ToArray())) > 0)
                    return;
                foreach (object[] row in rows)
                {
                    SQLiteParameter[] parameters = new SQLiteParameter[row.Length];
                    // Parameter names follow column position, so the first value binds to @p0 in
                    // the insert text.
                    for (int i = 0; i < row.Length; i++)
                        parameters[i] = new SQLiteParameter("@p" + i, row[i]);
                    dataAccess.ExecuteNonQuery(database, insert, System.Data.CommandType.Text, parameters);
                }
            }
            finally
            {
                dataAccess.CloseConnection(database);
            }
        }

        /// <summary>
        /// Profile/&lt;name&gt;: one row a line, values separated by commas, a first line of headers.
        /// </summary>
        private static IEnumerable<object[]> ReadSeedFile(string name)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Profile", name);
            List<object[]> rows = new List<object[]>();
            // A missing file gives no rows, so the table stays empty and is seeded on a later
            // start once the file exists.
            if (!File.Exists(path))
                return rows;
            string[] lines = File.ReadAllLines(path);
            // Starts at 1 to skip the header. Values are split on plain commas with no quoting, so
            // a value cannot contain a comma, and every value is passed as a string.
            for (int i = 1; i < lines.Length; i++)
            {
                if (!string.IsNullOrWhiteSpace(lines[i]))
                    rows.Add(lines[i].Split(','));
            }
            return rows;
        }
    }
}
