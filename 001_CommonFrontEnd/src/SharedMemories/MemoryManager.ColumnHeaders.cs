/*
 * Reloads the column definitions of every grid from the MASTER_COLUMN_LIST table into
 * MasterSharedMemory.objTouchlineCollection, one TouchlineWindow per row in rowid order, logging
 * any failure instead of throwing it.
 */
using CommonFrontEnd.Common;
using System;
using System.Data;
using System.Data.SQLite;

namespace CommonFrontEnd.SharedMemories
{
    public static partial class MemoryManager
    {
        /// <summary>
        /// Reads the columns every grid offers (MASTER_COLUMN_LIST) into
        /// MasterSharedMemory.objTouchlineCollection, replacing what it held.
        /// </summary>
        public static void ReadColumnHeaders()
        {
            DataAccessLayer dataAccess = new DataAccessLayer();
            try
            {
                // The collection is emptied before the query runs, so a failed query leaves it
                // empty and a failed read leaves only the rows read before the error.
                MasterSharedMemory.objTouchlineCollection.Clear();
                using (SQLiteDataReader reader = dataAccess.ExecuteDataReader((int)DBConstants.APPDATADIR,
                    "SELECT ScreenName,FieldName,Width,FEColumns,DefaultColumns FROM MASTER_COLUMN_LIST ORDER BY rowid", CommandType.Text))
                {
                    while (reader.Read())
                    {
                        TouchlineWindow column = new TouchlineWindow();
                        column.ScreenName = Convert.ToString(reader["ScreenName"]).Trim();
                        column.FieldName = Convert.ToString(reader["FieldName"]).Trim();
                        // A null Width, FEColumns or DefaultColumns becomes 0, and ScreenName and
                        // FieldName are trimmed of padding, so lookups by name should use the
                        // trimmed text.
                        column.width = reader["Width"] == DBNull.Value ? 0 : Convert.ToInt32(reader["Width"]);
                        column.FEColumns = reader["FEColumns"] == DBNull.Value ? (short)0 : Convert.ToInt16(reader["FEColumns"]);
                        column.DefaultColumns = reader["DefaultColumns"] == DBNull.Value ? (short)0 : Convert.ToInt16(reader["DefaultColumns"]);
                        MasterSharedMemory.objTouchlineCollection.Add(column);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
            finally
            {
                // This runs on success and failure alike and closes the APPDATADIR connection
                // after the reader is disposed.
                dataAccess.CloseConnection((int)DBConstants.APPDATADIR);
            }
        }
    }
}
