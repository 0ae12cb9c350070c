/*
 * Reads and writes client rows keyed by a client GUID, plus per-year rows in ElnoVanClientYear,
 * all against the one connection string supplied at construction. The three reads and two of the
 * writes (InsertClient, DeleteClientYear) go through DataAccessComponents. UpdateClient,
 * UpdateClientYear and InsertClientYear each open their own connection and transaction so they can
 * bind the current time as the @d parameter. Writes report success as a bool, and each read
 * returns a new DataSet. The connection string is the only shared state, so calls need no
 * particular order.
 */
using System;
using System.Data;

namespace ELNOVAN.Datapool.Receiver.DAL
{
    /// <summary>
    /// Data access for ElnoVanClients and ElnoVanClientYear rows. Every method uses the connection
    /// string given to the constructor.
    /// </summary>
    public class ClientDAL
    {
        /// <summary>
        /// Assigned only here and in the constructor; each method opens a new connection from it
        /// and none is kept open between calls.
        /// </summary>
        private string m_ConnectionString = string.Empty;

        /// <summary>
        /// The string is not checked here; a null or malformed value first shows up as an exception
        /// when a method opens a connection.
        /// </summary>
        public ClientDAL(string connectionString)
        {
            m_ConnectionString = connectionString;
        }

        #region ElnoVanClients

        /// <summary>
        /// Returns a DataSet with an ElnoVanClients table that is empty when no client matches. A
        /// failed read throws.
        /// </summary>
        public System.Data.DataSet GetClientByGUID(Guid clientGUID)
        {
            //SELECT
            string select = string.Format("SELECT * FROM ElnoVanClients WHERE ClientGUID = '{0}'", clientGUID);
            //container
            DataSet dataContainer = new DataSet();
            //get data
            DataAccessComponents.ReadDaten(select, "ElnoVanClients", dataContainer, m_ConnectionString);
            return dataContainer;
        }

        /// <summary>
        /// Both numbers are written into the SQL as plain integer text, so only a row with exactly
        /// this pair matches. As with the GUID lookup, the ElnoVanClients table comes back empty
        /// when nothing matches, and a failed read throws.
        /// </summary>
        public System.Data.DataSet GetClientByNumbers(long clientNumber, int officeNumber)
        {
            //SELECT
            string select = string.Format("SELECT * FROM ElnoVanClients WHERE ClientNumber = {0} AND OfficeNumber = {1}", clientNumber.ToString(), officeNumber.ToString());
            //container
            DataSet dataContainer = new DataSet();
            //get data
            DataAccessComponents.ReadDaten(select, "ElnoVanClients", dataContainer, m_ConnectionString);

            return dataContainer;
        }

        /// <summary>
        /// Sets ClientNumber and TimeStamp for the row with this GUID in one committed transaction.
        /// True means the statement ran and committed, even if no row had that GUID; false means it
        /// failed and was rolled back. A failure to open the connection or begin the transaction is
        /// not caught here and reaches the caller.
        /// </summary>
        public bool UpdateClient(Guid clientGUID, long clientNumber)
        {
            bool result = false;
         
            // Declared before the try so the finally block can dispose it; it stays null if the
            // constructor throws, which the null check allows for.
            System.Data.SqlClient.SqlConnection connection = null;
            try
            {
                connection = new System.Data.SqlClient.SqlConnection(m_ConnectionString);
                connection.Open();
                System.Data.SqlClient.SqlTransaction transaction = null;
                transaction = connection.BeginTransaction();
                try
                {
                    DateTime now = DateTime.Now;
                    System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();
                    command.Connection = connection;
                    command.Transaction = transaction;
                    // The timestamp is taken from the local clock and bound as a typed DateTime
                    // parameter, while the GUID and the number are formatted into the SQL text.
                    command.Parameters.Add("@d", SqlDbType.DateTime).Value = now;

                    // Placeholders are matched by index, not by position in the text: {0} is the
                    // GUID, printed in hyphenated form inside quotes, and {1} the new number, so
                    // 4711 yields SET ClientNumber = 4711.
                    string sql = string.Format("UPDATE ElnoVanClients SET ClientNumber = {1}, TimeStamp = @d WHERE ClientGUID = '{0}'", clientGUID, clientNumber.ToString());
                    command.CommandText = sql;
                    command.ExecuteNonQuery();
                    transaction.Commit();
                    result = true;
                }
                catch (Exception)
                {
                    // Rollback undoes the update; the exception is dropped, and only the false
                    // result tells the caller.
                    transaction.Rollback();
                }
                // Close is reached only when nothing escaped the inner block; the finally block
                // disposes the connection on every path, which also closes it.
                connection.Close();
            }
            finally
            {
                if (connection != null)
                {
                    connection.Dispose();
                }
            }

            return result;
        }

        /// <summary>
        /// Adds a client with only GUID, number and office, writing no timestamp. ExecuteSQL turns
        /// an error while executing into false instead of an exception, but a connection that
        /// cannot be opened still throws.
        /// </summary>
        public bool InsertClient(Guid clientGUID, long clientNumber, int officeNumber)
        {
            bool result = false;
            // Numbers go in unquoted and the GUID quoted, e.g. client 345 in office 12 gives
            // VALUES ('<guid>', 345, 12).
            string insert = string.Format("INSERT INTO ElnoVanClients (ClientGUID, ClientNumber, OfficeNumber) VALUES ('{0}', {1}, {2})", clientGUID, clientNumber.ToString(), officeNumber.ToString());

            result = DataAccessComponents.ExecuteSQL(insert, m_ConnectionString);

            return result;
        }

        #endregion

        #region ElnoVanClientYear

        /// <summary>
        /// jahr is the year key; results hold zero or more ElnoVanClientYear rows for the client and
        /// year.
        /// </summary>
        public System.Data.DataSet GetClientYear(Guid clientGUID, short jahr)
        {
            //SELECT
            string select = string.Format("SELECT * FROM ElnoVanClientYear WHERE ClientGUID = '{0}' AND Jahr = {1}", clientGUID, jahr.ToString());
            //container
            DataSet dataContainer = new DataSet();
            //get data
            DataAccessComponents.ReadDaten(select, "ElnoVanClientYear", dataContainer, m_ConnectionString);
            return dataContainer;
        }

        /// <summary>
        /// Only refreshes TimeStamp on an existing client-year row and never creates one, so true
        /// comes back even when no row for that GUID and year exists; InsertClientYear adds rows.
        /// </summary>
        public bool UpdateClientYear(Guid clientGUID, short jahr)
        {
            bool result = false;
            System.Data.SqlClient.SqlConnection connection = null;
            try
            {
                connection = new System.Data.SqlClient.SqlConnection(m_ConnectionString);
                connection.Open();
                System.Data.SqlClient.SqlTransaction transaction = null;
                transaction = connection.BeginTransaction();
                try
                {
                    DateTime now = DateTime.Now;
                    System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();
                    command.Connection = connection;
                    command.Transaction = transaction;
                    command.Parameters.Add("@d", SqlDbType.DateTime).Value = now;

                    // jahr is written as a plain number; the GUID and jahr must both match for a
                    // row to be stamped.
                    string sql = string.Format("UPDATE ElnoVanClientYear SET TimeStamp = @d WHERE ClientGUID = '{0}' AND Jahr = {1}", clientGUID, jahr.ToString());
                    command.CommandText = sql;
                    command.ExecuteNonQuery();
                    transaction.Commit();
                    result = true;
                }
                catch (Exception)
                {
                    transaction.Rollback();
                }
                connection.Close();
            }
            finally
            {
                if (connection != null)
                {
                    connection.Dispose();
                }
            }

            return result;
        }

        /// <summary>
        /// Creates the client-year row stamped with the current local time in one transaction. Any
        /// error while executing or committing is rolled back and reported as false, not passed on.
        /// </summary>
        public bool InsertClientYear(Guid clientGUID, short jahr)
        {
            bool result = false;

            System.Data.SqlClient.SqlConnection connection = null;
            try
            {
                connection = new System.Data.SqlClient.SqlConnection(m_ConnectionString);
                connection.Open();
                System.Data.SqlClient.SqlTransaction transaction = null;
                transaction = connection.BeginTransaction();
                try
                {
                    DateTime now = DateTime.Now;
                    System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();
                    command.Connection = connection;
                    command.Transaction = transaction;
                    command.Parameters.Add("@d", SqlDbType.DateTime).Value = now;

                    // The values line up as GUID, year, then the @d parameter added above.
                    string sql = string.Format("INSERT INTO ElnoVanClientYear (ClientGUID, Jahr, [TimeStamp]) VALUES ('{0}', {1}, @d)", clientGUID, jahr.ToString());
                    command.CommandText = sql;
                    command.ExecuteNonQuery();
                    transaction.Commit();
                    result = true;
                }
                catch (Exception)
                {
                    transaction.Rollback();
                }
                connection.Close();
            }
            finally
            {
                if (connection != null)
                {
                    connection.Dispose();
                }
            }

            return result;
        }

        /// <summary>
        /// Removes every row that matches the GUID and year; the result is true even when nothing
        /// matched, since the row count is not checked.
        /// </summary>
        public bool DeleteClientYear(Guid clientGUID, short jahr)
        {
            bool result = false;
            string sql = string.Format("DELETE FROM ElnoVanClientYear WHERE ClientGUID = '{0}' AND Jahr = {1}", clientGUID, jahr.ToString());

            result = DataAccessComponents.ExecuteSQL(sql, m_ConnectionString);

            return result;
        }

        #endregion
    }
}
