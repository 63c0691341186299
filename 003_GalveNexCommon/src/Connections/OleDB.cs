/*
 * Holds one lazily opened OleDbConnection per instance, built from ConnectionString on the first
 * read of the Connection property. Every query method goes through that property, which opens the
 * connection when it is not open. If opening fails, the property disposes the object and retries
 * once with a new one, logging and rethrowing if the retry fails too. Connect treats a successful
 * Open as proof that the connection works. Disconnect drops the connection for the next query to
 * reopen, and helpers give a readable form of a parameterised command and map loose values to 0 or
 * 1.
 */
using GalveNex.Enums;
using GalveNex.Models;
using System;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace GalveNex.Common.Connections
{
    public class OleDB
    {
        #region| Settings |
        /// <summary>
        /// Only consulted when a new OleDbConnection is created, so an edited value applies after
        /// Disconnect or a failed reconnect.
        /// </summary>
        public string ConnectionString = string.Empty;

        private string logName = "OleDB Connector";

        public Profile CurrentProfileSettings
        {
            get { return _currentProfileSettings; }
            set { _currentProfileSettings = value; }
        }
        private Profile _currentProfileSettings = null;

        public OleDbConnection Connection
        {
            get
            {
                try
                {
                    if (_connection == null)
                        _connection = new OleDbConnection(ConnectionString);

                    // Any exception from Connect gets exactly one retry with a newly built
                    // connection; a second failure is logged as FATAL and rethrown.
                    try { if (_connection.State != System.Data.ConnectionState.Open)Connect(); }
                    catch
                    {
                        _connection.Dispose();
                        _connection = null;
                        _connection = new OleDbConnection(ConnectionString);
                        Connect();
                    }
                }
                catch (Exception exc)
                {
                    Common.Log("Unable to connect"
                           , CommonEnums.LogLevels.FATAL, logName, exc);

                    throw;
                }

                return _connection;
            }
        }
        private OleDbConnection _connection = null;
        #endregion

        #region Constructors
        public OleDB(string cString)
        {
            ConnectionString = cString;
        }
        #endregion

        #region Initalization
        /// <summary>
        /// Creates _connection if needed and opens it. Exceptions from Open go straight to the
        /// caller, which in the getter triggers the single retry.
        /// </summary>
        private void Connect()
        {
            try
            {
                Common.Log(
                    $"(re)connecting.."
                    , CommonEnums.LogLevels.DEBUG, logName);

                if (_connection == null)
                    _connection = new OleDbConnection(ConnectionString);

                _connection.Open();

                //My bread and butter for whether or not I'm connected
                bool connectionWorked = false;
                OleDbDataReader sqldr = null;
                try
                {
                    // No statement is run against the provider, so an Open that returns is all
                    // that marks the connection as working.
                    connectionWorked = true;
                }
                catch (Exception exc)
                {
                    Common.Log(exc.Message, CommonEnums.LogLevels.FATAL, logName, exc);
                }
                finally
                {
                    try { sqldr.Close(); } catch { }
                    sqldr = null;
                }

                if (connectionWorked)
                    Common.Log(
                        $"to the best of my ability, the sql data connection is open and working"
                        , CommonEnums.LogLevels.DEBUG, logName);
                else
                {
                    Common.Log(
                        $"I don't think the connection is working..  throw an error"
                        , CommonEnums.LogLevels.DEBUG, logName);
                    throw new Exception("OleDb connection is not working correctly, please contact support");
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Closes, disposes and nulls the connection, so the next Connection read opens a fresh
        /// one.
        /// </summary>
        public void Disconnect()
        {
            try
            {
                if (_connection != null)
                {
                    _connection.Close();
                    _connection.Dispose();
                }

                _connection = null;
            }
            catch (Exception exc) { throw exc; }
        }
        #endregion

        #region Query Execution
        /// <summary>
        /// Fills a new DataTable named TableName from sql; the first call on an instance also opens
        /// the connection through Connection.
        /// </summary>
        public DataTable SelectQueryBase(string sql, string TableName, bool ReturnError = true)
        {
            OleDbDataAdapter adapter = null;

            DataTable dt = new DataTable();
            try
            {
                OleDbCommand cmd = new OleDbCommand();
                cmd.CommandText = sql;
                cmd.Connection = Connection;
                cmd.CommandType = CommandType.Text;

                adapter = new OleDbDataAdapter(cmd);
                adapter.Fill(dt);
                dt.TableName = TableName;

                adapter.Dispose();
                adapter = null;

                return dt;
            }
            catch (Exception exc)
            {
                // When ReturnError is false, any failure returns this table without TableName,
                // because the name is assigned only after Fill succeeds.
                if (!ReturnError)
                    return dt; //Just do empty, don't throw an error

                throw exc;
            }
        }

        /// <summary>
        /// Runs sql with ExecuteNonQuery, discards the affected-row count, and logs any error as
        /// FATAL before rethrowing it.
        /// </summary>
        public void ExecuteQuery(string sql)
        {
            try
            {
                OleDbCommand cmd = new OleDbCommand();
                cmd.CommandText = sql;
                cmd.Connection = Connection;
                cmd.CommandType = CommandType.Text;
                cmd.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                Common.Log("Exception while executing query", CommonEnums.LogLevels.FATAL, logName, exc);
                throw;
            }
        }

        /// <summary>
        /// Builds a readable form of the command by substituting parameter names with their values
        /// as text, longest name first, so @p1 does not rewrite @p10. Only DbType Date and String are
        /// quoted. A null Value on any other type throws NullReferenceException, which is passed on
        /// to the caller.
        /// </summary>
        internal string sqlCommandView(ref OleDbCommand cmd)
        {
            string retval = string.Empty;
            try
            {
                string itemCommand = cmd.CommandText;
                // Sorting by name length keeps shorter names from rewriting longer ones. For
                // example, with @n = 1 and @n2 = 9, replacing @n first would turn @n2 into 12.
                foreach (OleDbParameter val in cmd.Parameters.Cast<OleDbParameter>().OrderByDescending(p => p.ParameterName.Length))
                {
                    var addApostrophe = false;
                    switch (val.DbType)
                    {
                        // Only Date and String are quoted; AnsiString, DateTime and numeric values
                        // are written bare.
                        case System.Data.DbType.Date:
                        case System.Data.DbType.String:
                            addApostrophe = true;
                            break;
                    }

                    if (addApostrophe)
                    {
                        itemCommand = itemCommand.Replace(val.ParameterName, "'" + val.Value?.ToString() + "'"); //Add in apostrophies so as to not crash due to quotes
                    }
                    else
                    {
                        itemCommand = itemCommand.Replace(val.ParameterName, val.Value.ToString());
                    }
                }

                retval = itemCommand;
            }
            catch (Exception exc)
            {
                throw exc;
            }

            return retval;
        }

        /// <summary>
        /// Gives 1 for text "1" or "TRUE" in any case and 0 for null or anything else. An error
        /// while converting is logged and still returns 0.
        /// </summary>
        public int OleDbBoolean(object inBool)
        {
            int val = 0;
            try
            {
                if (inBool != null)
                {
                    switch (inBool.ToString().ToUpper())
                    {
                        case "1":
                        case "TRUE":
                            val = 1;
                            break;
                    }
                }
            }
            catch (Exception exc)
            {
                Common.Log("Error trying to convert input to OleDb boolean", CommonEnums.LogLevels.FATAL, logName, exc);
            }

            return val;
        }

        #endregion
    }
}
