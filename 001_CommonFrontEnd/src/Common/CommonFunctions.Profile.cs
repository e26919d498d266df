/*
 * Reads a window's saved column profiles from USER_DEFINED_PROFILE through DataAccessLayer on the
 * ConnectionServer.ToMaster database. Each method creates its own DataAccessLayer, runs one
 * parameterised query and then closes that connection. Errors are logged through ExceptionUtility,
 * and the caller gets an empty list or false instead of an exception.
 */
using CommonFrontEnd.SharedMemories;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SQLite;

namespace CommonFrontEnd.Common
{
    /// <summary>
    /// Column profiles of the grid windows, kept in USER_DEFINED_PROFILE of the user's database.
    /// </summary>
    public static partial class CommonFunctions
    {
        /// <summary>Names of the column profiles the user saved for a window (its screen name).</summary>
        public static ObservableCollection<string> LoadColumnProfileForWindows(string screenName)
        {
            // Created before the try, so the caller always gets a collection: it is empty when the
            // query fails and holds the names read so far when reading fails partway.
            ObservableCollection<string> profiles = new ObservableCollection<string>();
            try
            {
                DataAccessLayer dataAccess = new DataAccessLayer();
                int database = (int)ConnectionServer.ToMaster;
                using (SQLiteDataReader reader = dataAccess.ExecuteDataReader(database,
                    "SELECT DISTINCT ProfileName FROM USER_DEFINED_PROFILE WHERE MemberID='-1' AND TraderID='-1' AND ScreenName=@ScreenName ORDER BY ProfileName",
                    CommandType.Text, new[] { new SQLiteParameter("@ScreenName", screenName) }))
                {
                    while (reader.Read())
                    {
                        string name = Convert.ToString(reader["ProfileName"]);
                        // Blank names are skipped, and the Contains check adds each name only once
                        // to the list.
                        if (!string.IsNullOrWhiteSpace(name) && !profiles.Contains(name))
                            profiles.Add(name);
                    }
                }
                dataAccess.CloseConnection(database);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            return profiles;
        }

        /// <summary>Whether the user marked one of the window's column profiles as its default.</summary>
        public static bool CheckForDefaultProfile(string screenName)
        {
            try
            {
                DataAccessLayer dataAccess = new DataAccessLayer();
                int database = (int)ConnectionServer.ToMaster;
                object count = dataAccess.ExecuteScalar(database,
                    "SELECT COUNT(*) FROM USER_DEFINED_PROFILE WHERE MemberID='-1' AND TraderID='-1' AND ScreenName=@ScreenName AND UPPER(DefProfile)='TRUE'",
                    CommandType.Text, new[] { new SQLiteParameter("@ScreenName", screenName) });
                dataAccess.CloseConnection(database);
                // COUNT(*) comes back as an object, so it is converted before comparing; a count
                // of 2, for example, still gives true.
                return Convert.ToInt64(count) > 0;
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
                // A failed lookup counts as having no default profile.
                return false;
            }
        }
    }
}
