/*
 * Static helpers that run one statement per call on a new connection, against SQL Server or, for
 * ReadAccessDaten, an OLE DB source. The two readers and ExecuteSQL wrap the statement in a
 * transaction that is committed on success and rolled back on error. The readers fill a DataSet
 * owned by the caller and rethrow failures, while ExecuteSQL reports failure as false.
 * CheckSqlProcedureExist uses no transaction and turns any error from its lookup into false.
 * Nothing is kept between calls.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;


namespace ELNOVAN.Datapool.Receiver.DAL
{
    public static class DataAccessComponents
    {

        #region Reading

        /// <summary>
        /// Any failure while filling is rethrown to the caller after rollback.
        /// </summary>
        public static void ReadDaten(string select, string tableName, System.Data.DataSet dataContainer, string connectionString, params SqlParameter[] parameters)
        {
            // Stays null if the constructor throws, which the null check in finally allows for.
            SqlConnection connection = null;

            try
            {
                connection = new SqlConnection(connectionString);
                connection.Open();
                SqlTransaction transaction = null;

                transaction = connection.BeginTransaction();
                try
                {
                    SqlDataAdapter adapter = new SqlDataAdapter(select, connection);
                    adapter.SelectCommand.Transaction = transaction;
                    // With no extra arguments, parameters is an empty array and nothing is added;
                    // ClientDAL passes none, building its values into the SELECT text.
                    adapter.SelectCommand.Parameters.AddRange(parameters);
                    // A null tableName throws here, inside the inner try, so it is rolled back and
                    // rethrown like a query error. With a name, rows go into that table of the
                    // DataSet, which Fill creates if it is absent and adds to if it exists.
                    if (tableName.Length > 0)
                    {
                        adapter.Fill(dataContainer, tableName);
                    }
                    else
                    {
                        adapter.Fill(dataContainer);
                    }

                    // Nothing is changed by the read, so Commit only ends the transaction; the
                    // rows are already in dataContainer.
                    transaction.Commit();
                }
                catch (Exception)
                {
                    // The exception is rethrown after rollback, like the Access reader, so a bad
                    // query or a timeout reaches the caller.
                    transaction.Rollback();
                    throw;
                }

                // Reached only on success; disposal in finally closes the connection on the error
                // path too.
                connection.Close();

            }
            finally
            {
                if (connection != null)
                {
                    connection.Dispose();
                }
            }
        }

        /// <summary>
        /// Reads data from Access database
        /// Table name has to be passed
        /// DataAdapter.Fill creates Table named "Table"
        /// </summary>
        public static void ReadAccessDaten(string select, string tableName, System.Data.DataSet dataContainer, string connectionString)
        {
            OleDbConnection connection = null;
            try
            {
                connection = new OleDbConnection(connectionString);
                // Open is outside the inner try, so a connection failure goes straight to the
                // caller with no rollback step.
                connection.Open();
                OleDbTransaction transaction = null;

                transaction = connection.BeginTransaction(IsolationLevel.Chaos);
                try
                {
                    OleDbDataAdapter adapter = new OleDbDataAdapter(select, connection);
                    adapter.SelectCommand.Transaction = transaction;
                    if (tableName.Length > 0)
                    {
                        adapter.Fill(dataContainer, tableName);
                    }
                    else
                    {
                        adapter.Fill(dataContainer);
                    }

                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    // Same rule as ReadDaten: roll back, then let the caller see the failure.
                    throw ex;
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
        }


        #endregion

        #region Updating, Inserting, Deleting


        /// <summary>
        /// Use to Update, Insert, Delete
        /// </summary>
        public static bool ExecuteSQL(string sql, string connectionString, params SqlParameter[] parameters)
        {
            // Becomes true only after both ExecuteNonQuery and Commit complete; the number of
            // affected rows plays no part.
            bool result = false;

            SqlConnection connection = null;

            try
            {
                connection = new SqlConnection(connectionString);
                connection.Open();
                SqlTransaction transaction = null;

                transaction = connection.BeginTransaction();
                try
                {
                    SqlCommand command = new SqlCommand(sql, connection);
                    command.Transaction = transaction;
                    command.Parameters.AddRange(parameters);
                    command.ExecuteNonQuery();
                    transaction.Commit();
                    result = true;
                }
                catch (Exception)
                {
                    // Errors from the statement or the commit give false. Open and
                    // BeginTransaction sit outside this catch, so their failures propagate
                    // instead.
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

        #endregion

        /// <summary>
        /// Returns true when the system procedure sp_helptext runs without error for the name. It
        /// raises an error for an unknown object or one with no stored definition text, and the
        /// empty catch turns that into false. Any object with definition text counts, not only
        /// procedures, and a failure to open the connection still throws.
        /// </summary>
        public static bool CheckSqlProcedureExist(string procedure, string connectionString)
        {
            bool exist = false;

            SqlConnection connection = null;


            try
            {
                connection = new SqlConnection(connectionString);
                connection.Open();

                try
                {
                    SqlCommand cmd = connection.CreateCommand();
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = "EXEC sp_helptext @objname";
                    // The cast to object lets ?? combine a string with DBNull.Value, so a null
                    // name is sent as an explicit database null.
                    cmd.Parameters.AddWithValue("@objname", (object)procedure ?? DBNull.Value);
                    // Only whether the call succeeds matters; the returned first line of
                    // definition text is discarded.
                    cmd.ExecuteScalar();
                    exist = true;
                }
                catch (Exception)
                { }
                connection.Close();
            }
            finally
            {
                if (connection != null)
                {
                    connection.Dispose();
                }
            }
            return exist;
        }

    }
}
