/*
 * Plain holder for the text, command type and parameter array of a SQLite command, with no change
 * notification or checks. SqlParameter is null until set, and the property keeps the array
 * reference it was given, so later edits to that array are visible through it.
 */
using System.Data;
using System.Data.SQLite;

namespace CommonFrontEnd.Model
{
    public class DbModel
    {
        string _commandText;
        CommandType _sqlCommandType;
        SQLiteParameter[] _sqlParameter;

        public string CommandText
        {
            get { return _commandText; }
            set { _commandText = value; }
        }
        public CommandType SqlCommandType
        {
            get { return _sqlCommandType; }
            set { _sqlCommandType = value; }
        }
        public SQLiteParameter[] SqlParameter
        {
            get { return _sqlParameter; }
            set { _sqlParameter = value; }
        }
    }

}
