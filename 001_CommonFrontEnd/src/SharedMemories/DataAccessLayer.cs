using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace CommonFrontEnd.SharedMemories
{
    /// <summary>
    /// The program's SQLite database. Each instance keeps one connection per database file, keyed by
    /// the number of the file (DBConstants, ConnectionServer, Priority, enumDatabase and
    /// DatabaseFileDetails all name these numbers). Connect creates the connection, OpenConnection
    /// opens it (connecting first when needed), CloseConnection closes and drops it.
    /// </summary>
    public class DataAccessLayer
    {
        private readonly Dictionary<int, SQLiteConnection> connections = new Dictionary<int, SQLiteConnection>();

        #region Connection

        public void Connect()
        {
            Connect((int)DBConstants.APPDATADIR);
        }

        public void Connect(int database)
        {
            SQLiteConnection connection;
            if (connections.TryGetValue(database, out connection) && connection != null)
                return;
            connections[database] = new SQLiteConnection(DatabaseFileDetails.GetConnectionString(database));
        }

        public void OpenConnection()
        {
            OpenConnection((int)DBConstants.APPDATADIR);
        }

        public void OpenConnection(int database)
        {
            GetOpenConnection(database);
        }

        public void CloseConnection()
        {
            CloseConnection((int)DBConstants.APPDATADIR);
        }

        public void CloseConnection(int database)
        {
            SQLiteConnection connection;
            if (connections.TryGetValue(database, out connection) && connection != null)
            {
                connection.Close();
                connection.Dispose();
            }
            connections.Remove(database);
        }

        private SQLiteConnection GetOpenConnection(int database)
        {
            Connect(database);
            SQLiteConnection connection = connections[database];
            if (connection.State != ConnectionState.Open)
                connection.Open();
            return connection;
        }

        #endregion

        #region Execute

        public SQLiteDataReader ExecuteDataReader(string commandText, CommandType commandType)
        {
            return ExecuteDataReader((int)DBConstants.APPDATADIR, commandText, commandType, null);
        }

        public SQLiteDataReader ExecuteDataReader(int database, string commandText, CommandType commandType, SQLiteParameter[] parameters = null)
        {
            return CreateCommand(database, commandText, commandType, parameters).ExecuteReader();
        }

        public int ExecuteNonQuery(int database, string commandText, CommandType commandType, SQLiteParameter[] parameters = null)
        {
            using (SQLiteCommand command = CreateCommand(database, commandText, commandType, parameters))
                return command.ExecuteNonQuery();
        }

        public object ExecuteScalar(int database, string commandText, CommandType commandType, SQLiteParameter[] parameters = null)
        {
            using (SQLiteCommand command = CreateCommand(database, commandText, commandType, parameters))
                return command.ExecuteScalar();
        }

        private SQLiteCommand CreateCommand(int database, string commandText, CommandType commandType, SQLiteParameter[] parameters)
        {
            SQLiteCommand command = new SQLiteCommand(commandText, GetOpenConnection(database));
            command.CommandType = commandType;
            if (parameters != null)
                command.Parameters.AddRange(parameters);
            return command;
        }

        #endregion
    }

    /// <summary>
    /// The two main database files: the application's master data and the user's own data.
    /// </summary>
    public enum DBConstants
    {
        APPDATADIR = 0,
        USERDATADIR = 1
    }

    /// <summary>
    /// The same files seen as the source (master) and the target (the user's copy) of a profile.
    /// </summary>
    public enum ConnectionServer
    {
        FromMaster = 0,
        ToMaster = 1
    }

    public static class Priority
    {
        public const int MASTER = (int)DBConstants.APPDATADIR;
        public const int SETTINGS = (int)DBConstants.USERDATADIR;
    }

    public static class enumDatabase
    {
        public const int WATCHDB = (int)DBConstants.USERDATADIR;
    }
}
