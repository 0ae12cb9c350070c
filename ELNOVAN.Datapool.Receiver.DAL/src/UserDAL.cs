using System;
using System.Data;
using System.Data.SqlClient;

namespace ELNOVAN.Datapool.Receiver.DAL
{
    /// <summary>
    /// Data access for ElnoVanUsers rows, the users who sent data. Every method uses the connection
    /// string given to the constructor.
    /// </summary>
    public class UserDAL
    {
        private string m_ConnectionString = string.Empty;

        public UserDAL(string connectionString)
        {
            m_ConnectionString = connectionString;
        }

        /// <summary>
        /// Returns a DataSet with an ElnoVanUsers table holding the rows of this user in this office.
        /// </summary>
        public System.Data.DataSet GetUser(string userID, int officeNumber)
        {
            DataSet dataContainer = new DataSet();
            DataAccessComponents.ReadDaten("SELECT * FROM ElnoVanUsers WHERE UserID = @UserID AND OfficeNumber = @OfficeNumber", "ElnoVanUsers", dataContainer, m_ConnectionString,
                new SqlParameter("@UserID", SqlDbType.NVarChar, 32) { Value = (object)userID ?? DBNull.Value },
                new SqlParameter("@OfficeNumber", SqlDbType.Int) { Value = officeNumber });
            return dataContainer;
        }

        public System.Data.DataSet GetUserByGUID(Guid userGUID)
        {
            DataSet dataContainer = new DataSet();
            DataAccessComponents.ReadDaten("SELECT * FROM ElnoVanUsers WHERE UserGUID = @UserGUID", "ElnoVanUsers", dataContainer, m_ConnectionString,
                new SqlParameter("@UserGUID", SqlDbType.UniqueIdentifier) { Value = userGUID });
            return dataContainer;
        }

        /// <summary>
        /// The password is not stored: the user is checked against the Windows or domain account.
        /// </summary>
        public bool InsertUser(Guid userGUID, string userID, string userDescription, int officeNumber)
        {
            return DataAccessComponents.ExecuteSQL("INSERT INTO ElnoVanUsers (UserGUID, UserID, UserDescription, OfficeNumber, [TimeStamp]) VALUES (@UserGUID, @UserID, @UserDescription, @OfficeNumber, @d)", m_ConnectionString,
                new SqlParameter("@UserGUID", SqlDbType.UniqueIdentifier) { Value = userGUID },
                new SqlParameter("@UserID", SqlDbType.NVarChar, 32) { Value = (object)userID ?? DBNull.Value },
                new SqlParameter("@UserDescription", SqlDbType.NVarChar, 128) { Value = (object)userDescription ?? DBNull.Value },
                new SqlParameter("@OfficeNumber", SqlDbType.Int) { Value = officeNumber },
                new SqlParameter("@d", SqlDbType.DateTime) { Value = DateTime.Now });
        }

        /// <summary>
        /// Sets user name and description and clears a password stored by earlier versions.
        /// </summary>
        public bool UpdateUser(Guid userGUID, string userID, string userDescription)
        {
            return DataAccessComponents.ExecuteSQL("UPDATE ElnoVanUsers SET UserID = @UserID, Password = NULL, UserDescription = @UserDescription, TimeStamp = @d WHERE UserGUID = @UserGUID", m_ConnectionString,
                new SqlParameter("@UserGUID", SqlDbType.UniqueIdentifier) { Value = userGUID },
                new SqlParameter("@UserID", SqlDbType.NVarChar, 32) { Value = (object)userID ?? DBNull.Value },
                new SqlParameter("@UserDescription", SqlDbType.NVarChar, 128) { Value = (object)userDescription ?? DBNull.Value },
                new SqlParameter("@d", SqlDbType.DateTime) { Value = DateTime.Now });
        }
    }
}
