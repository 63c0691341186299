/*
 * Holds one lazily opened SqlConnection per instance, built from ConnectionString and checked on
 * each open by reading the server time. Every query method takes its connection from the
 * Connection property: the first call opens it and later calls reuse it while it stays open. If
 * opening fails, the property discards the object and tries once more with a fresh one, then logs
 * and rethrows if that also fails. Disconnect releases the connection, so the next query opens a
 * new one. Queries run as plain command text, and helpers render a parameterised command as
 * readable text and map loose values to 0 or 1.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using GalveNex.Models.ViewModels;
using GalveNex.Enums;
using GalveNex.Models;

namespace GalveNex.Common.Connections
{
    public class MSSQL
    {
        #region| Settings |
        /// <summary>
        /// Read only when a connection object is created, so a change after connecting takes effect
        /// only once Disconnect or a failed reconnect builds a new one.
        /// </summary>
        public string ConnectionString = string.Empty;

        private string logName = "MSSQL Connector";

        public Profile CurrentProfileSettings
        {
            get { return _currentProfileSettings; }
            set { _currentProfileSettings = value; }
        }
        private Profile _currentProfileSettings = null;

        public SqlConnection Connection
        {
            get
            {
                try
                {
                    if (_connection == null)
                        _connection = new SqlConnection(ConnectionString);

                    // Any failure in Connect, including a failed server-time check, leads to one
                    // retry with a new SqlConnection. A second failure reaches the outer catch,
                    // which logs it as FATAL and rethrows it to the caller.
                    try { if (_connection.State != System.Data.ConnectionState.Open)Connect(); }
                    catch
                    {
                        _connection.Dispose();
                        _connection = null;
                        _connection = new SqlConnection(ConnectionString);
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
        private SqlConnection _connection = null;
        #endregion

        #region Constructors
        public MSSQL(string cString)
        {
            ConnectionString = cString;
        }
        #endregion

        #region Initalization
        /// <summary>
        /// Opens _connection, creating it first if it is null, then proves it usable by reading
        /// GetDate(). Only a successful read counts as working; anything else ends in an exception.
        /// </summary>
        private void Connect()
        {
            try
            {
                Common.Log(
                    $"(re)connecting.."
                    , CommonEnums.LogLevels.DEBUG, logName);

                if (_connection == null)
                    _connection = new SqlConnection(ConnectionString);

                _connection.Open();

                //My bread and butter for whether or not I'm connected
                bool connectionWorked = false;
                SqlDataReader sqldr = null;
                try
                {
                    // The server time is fetched only to confirm a round trip, and its value is
                    // not kept.
                    var cmd = new SqlCommand("select GetDate();", _connection);
                    sqldr = cmd.ExecuteReader();
                    sqldr.Read();
                    var serverTime = sqldr[0].ToString();
                    sqldr.Close();
                    connectionWorked = true;
                }
                catch (Exception exc)
                {
                    Common.Log(exc.Message, CommonEnums.LogLevels.FATAL, logName, exc);
                }
                finally
                {
                    // Closing again in finally releases the reader when the query fails partway.
                    // The empty catch absorbs the exception raised when ExecuteReader never
                    // returned a reader.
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
                    // When Connect is called from the Connection getter, this exception sends it
                    // into its single retry.
                    throw new Exception("MS SQL connection is not working correctly, please contact support");
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Closes and disposes the connection, then clears the field so the next Connection access
        /// opens a new one. With no connection, it only leaves the field null.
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
        /// Runs sql and fills a new DataTable named TableName. Because the command takes its
        /// connection from Connection, the first select also opens the connection.
        /// </summary>
        public DataTable SelectQueryBase(string sql, string TableName, bool ReturnError = true)
        {
            SqlDataAdapter adapter = null;

            DataTable dt = new DataTable();
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = sql;
                cmd.Connection = Connection;
                cmd.CommandType = CommandType.Text;

                adapter = new SqlDataAdapter(cmd);
                adapter.Fill(dt);
                dt.TableName = TableName;

                adapter.Dispose();
                adapter = null;

                return dt;
            }
            catch (Exception exc)
            {
                // With ReturnError false, every failure, connection errors included, comes back as
                // this table. It keeps its default name, because the name is set only after a
                // successful Fill.
                if (ReturnError)
                    throw exc;

                return dt;//Just do empty, don't throw an error
            }
        }

        /// <summary>
        /// Runs sql with ExecuteNonQuery and discards the affected-row count; failures are logged
        /// as FATAL and rethrown.
        /// </summary>
        public void ExecuteQuery(string sql)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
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
        /// Returns the first column of the first row, null when the result set has no rows, or
        /// DBNull for a SQL NULL; errors are logged and rethrown.
        /// </summary>
        public object ExecuteScalarQuery(string sql)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = sql;
                cmd.Connection = Connection;
                cmd.CommandType = CommandType.Text;
                return cmd.ExecuteScalar();
            }
            catch (Exception exc)
            {
                Common.Log("Exception while executing query", CommonEnums.LogLevels.FATAL, logName, exc);
                throw;
            }
        }

        /// <summary>
        /// Builds a readable form of the command by substituting each parameter name with its value
        /// as text, longest name first, so @p1 does not rewrite @p10. Only Text, VarChar and Date
        /// values get quotes; NVarChar, numbers and other types go in bare. A null Value becomes
        /// empty text.
        /// </summary>
        internal string sqlCommandView(ref SqlCommand cmd)
        {
            string retval = string.Empty;
            try
            {
                string itemCommand = cmd.CommandText;
                // Example: with @p1 = 5 and @p10 = 7, handling @p10 first gives 7 in its place,
                // whereas handling @p1 first would turn @p10 into 50.
                foreach (SqlParameter val in cmd.Parameters.Cast<SqlParameter>().OrderByDescending(p => p.ParameterName.Length))
                {
                    bool addApostrophe = false;
                    switch (val.SqlDbType)
                    {
                        case System.Data.SqlDbType.Text:
                        case System.Data.SqlDbType.VarChar:
                        case System.Data.SqlDbType.Date:
                            addApostrophe = true;
                            break;
                    }

                    if (addApostrophe)
                    {
                        // Date and other values are turned into text with ToString, so their
                        // format follows the current culture.
                        itemCommand = itemCommand.Replace(val.ParameterName, "'" + val.Value?.ToString() + "'"); //Add in apostrophies so as to not crash due to quotes
                    }
                    else
                    {
                        itemCommand = itemCommand.Replace(val.ParameterName, val.Value?.ToString());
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
        /// Maps a loose value to a bit. "1" or "true" in any letter case gives 1, while null, "0",
        /// "yes" and anything else give 0. An error from ToString is logged and also gives 0.
        /// </summary>
        public int MSSQLBoolean(object inBool)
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
                Common.Log("Error trying to convert input to MS SQL boolean", CommonEnums.LogLevels.FATAL, logName, exc);
            }

            return val;
        }

        #endregion
    }
}
