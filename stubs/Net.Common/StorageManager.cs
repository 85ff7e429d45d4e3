// Stands in for Net.Common.StorageManager of the maker's Net.Common library, which can't be had:
// the same calls on SQLite through Mono.Data.Sqlite in place of Microsoft Access (the .mdb files are SQLite files).
using System;
using System.Data;
using System.Windows.Forms;
using Mono.Data.Sqlite;

namespace Net.Common
{
    public class StorageManager
    {
        private SqliteConnection _connection;
        private LogManager _log;
        private bool _logStatements = false;
        private string _lastError = "";

        public StorageManager(string file, string connectionString, string fileLocation)
        {
            _connection = new SqliteConnection("Data Source=" + file + ";" + connectionString);
            _log = new LogManager(fileLocation + "logs/StorageManager.log");
        }

        public string LastError { get { return _lastError; } }

        /// <summary>Errors go to this log; with logStatements, each statement too</summary>
        public void SetLog(LogManager log, bool logStatements)
        {
            _log = log;
            _logStatements = logStatements;
        }

        public OleObject RunQuery(string sql)
        {
            try
            {
                SqliteDataAdapter adapter = new SqliteDataAdapter(Command(sql));
                new SqliteCommandBuilder(adapter);
                OleObject result = new OleObject(adapter);
                adapter.Fill(result.DataSet);
                return result;
            }
            catch (Exception e)
            {
                _lastError = e.Message;
                return null;
            }
        }

        public bool RunNonQuery(string sql)
        {
            try
            {
                Command(sql).ExecuteNonQuery();
                return true;
            }
            catch (Exception e)
            {
                _lastError = e.Message;
                return false;
            }
        }

        /// <summary>Writes the changed and deleted rows of a query's first table back</summary>
        public bool Update(OleObject data)
        {
            _lastError = "";
            try
            {
                data.Adapter.Update(data.DataSet.Tables[0]);
                return true;
            }
            catch (Exception e)
            {
                _lastError = e.Message;
                return false;
            }
        }

        public bool Delete(DataRow row)
        {
            _lastError = "";
            row.Delete();
            return true;
        }

        public string StringWrap(string value)
        {
            return "'" + (value ?? "").Replace("'", "''") + "'";
        }

        public bool CompactAccessDB()
        {
            return RunNonQuery("VACUUM");
        }

        public void CloseConnection()
        {
            _connection.Close();
        }

        public void ReportError(string title)
        {
            _log.WriteLog(title + ": " + _lastError);
            if (Global.ShowDialog)
                Util.MessageBox(_lastError, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private SqliteCommand Command(string sql)
        {
            _lastError = "";
            if (_logStatements)
                _log.WriteLog(sql);
            if (_connection.State != ConnectionState.Open)
                _connection.Open();
            return new SqliteCommand(sql, _connection);
        }
    }
}
