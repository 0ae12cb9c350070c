/*
 * Hands caller-supplied SQL and a table name, with the connection string fixed at construction, to
 * DataAccessComponents.ReadAccessDaten, and returns a new DataSet.
 */
using System.Data;

namespace ELNOVAN.Datapool.Receiver.DAL
{
    public class SharedDAL
    {
        private string m_ConnectionString = string.Empty;
        public SharedDAL(string connectionString)
        {
            m_ConnectionString = connectionString;
        }
        public DataSet GetAtSharedTable(string table, string sql)
        {
            // Each call creates its own DataSet, so results from separate calls never share one.
            DataSet retval = new DataSet();
            DataAccessComponents.ReadAccessDaten(sql, table, retval, m_ConnectionString);
            return retval;
        }
    }
}
