using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace ELNOVAN.Datapool.Receiver.DAL
{
    /// <summary>
    /// Stores the received data of one client and year in the Datapool tables (see
    /// CreateModifyDatabaseStructure). Deletes and saves each run in one transaction; a failed
    /// statement rolls back and is reported as false or as state 26 (database could not be
    /// written). As in the other DAL classes, a failure to connect is thrown.
    /// </summary>
    public class StoreDataToSqlServer
    {
        private const int StateOk = 0;
        /// <summary>
        /// Returned by Execute for any exception in the work, which has then been rolled back.
        /// </summary>
        private const int StateDatabaseError = 26;

        /// <summary>
        /// Columns of the tables the receiver fills ("Name:Type"), as created by
        /// CreateModifyDatabaseStructure; TimeStamp is left to its default.
        /// </summary>
        private static readonly Dictionary<string, string> s_Datenstruktur = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "ElnoVanART", "ClientGUID:Guid Jahr:Int32 Tabelle:Int32 Zeile:Int32 Spalte:Int32 Sequenz:Int32 NumValue:Decimal TextValue:String" },
            { "ElnoVanJournal", "ClientGUID:Guid Jahr:Int32 JournalID:Int32 JournalType:String Datum:DateTime Soll:String Haben:String Betrag:Decimal MwstType:Int32 MwstBetrag:Decimal MwstBrutto:Boolean AnalyticalID:Int32 GeldflussTeilnahme:Int32" },
            { "ElnoVanJournalAnalytical", "ClientGUID:Guid Jahr:Int32 AnalyticalID:Int32 Konto:String Soll:Decimal Haben:Decimal" },
            { "ElnoVanAccounts", "ClientGUID:Guid Jahr:Int32 Hauptgruppe:Int32 Untergruppe:Int32 Konto:String Aktiv:Boolean Bezeichnung:String" },
            { "ElnoVanAccountsAnalytical", "ClientGUID:Guid Jahr:Int32 Konto:String Aktiv:Boolean Bezeichnung:String" },
            { "ElnoVanFixedAssets", "ClientGUID:Guid Jahr:Int32 Konto:String KumulierteAbschreibungenAmAnfang:Decimal Abschreibungen:Decimal KumulierteAbschreibungenZugänge:Decimal KumulierteAbschreibungenAbgänge:Decimal KumulierteAbschreibungenAmEnde:Decimal Investitionen:Decimal Deinvestitionen:Decimal" },
            { "ElnoVanInventar", "InventarID:Guid ClientGUID:Guid KopieVonInventarID:Guid InventarArt:Int32 InventarKlasse:Int32 Jahr:Int32 Belegnummer:String Buchungstext:String Konto:String Gegenkonto:String Kostenträger:String Tierkategorie:Int32 Einheit:Int32 Anzahl:Int32 Gewicht:Decimal Preis:Decimal Betrag:Decimal IsRichtpreis:Boolean CreateTS:DateTime ProgramId:Guid" },
        };

        /// <summary>
        /// The tables holding the data of one client and year, as deleted with the year.
        /// </summary>
        private static readonly string[] s_MandantJahrTabellen = { "ElnoVanART", "ElnoVanJournal", "ElnoVanJournalAnalytical", "ElnoVanAccounts", "ElnoVanAccountsAnalytical", "ElnoVanFixedAssets", "ElnoVanInventar", "ElnoVanClientYear" };

        private string m_ConnectionString = string.Empty;

        public StoreDataToSqlServer(string connectionString)
        {
            m_ConnectionString = connectionString;
        }

        #region Datenstruktur

        /// <summary>
        /// Returns a DataSet with an empty table of the given name and its columns, to be filled
        /// and passed to the matching save method. An unknown name throws.
        /// </summary>
        public DataSet GetDatenstrukturFrom(string tableName)
        {
            DataSet dataContainer = new DataSet();
            DataTable table = dataContainer.Tables.Add(tableName);
            // The dictionary ignores case, so "elnovanart" finds the ElnoVanART columns, but the
            // DataTable keeps the caller's spelling of the name. An unknown name throws
            // KeyNotFoundException.
            foreach (string column in s_Datenstruktur[tableName].Split(' '))
            {
                string[] nameType = column.Split(':');
                // "Jahr:Int32" becomes a column Jahr of type System.Int32. The true argument makes
                // an unknown type name throw instead of yielding a null type.
                table.Columns.Add(nameType[0], Type.GetType("System." + nameType[1], true));
            }
            return dataContainer;
        }

        #endregion

        #region Log

        public bool SchreibeLOG(Guid userGUID, Guid clientGUID, short jahr, string origin, int state, string progVersion, string info)
        {
            // Jahr is sent as Int although passed as short. The timestamp is the local time of
            // this process, not the database server's time. Failures return false and are not
            // thrown, except a failure to connect.
            return DataAccessComponents.ExecuteSQL("INSERT INTO ElnoVanReceiveLog (UserGUID, ClientGUID, Jahr, Origin, State, Info, ProgVersion, [TimeStamp]) VALUES (@UserGUID, @ClientGUID, @Jahr, @Origin, @State, @Info, @ProgVersion, @d)", m_ConnectionString,
                new SqlParameter("@UserGUID", SqlDbType.UniqueIdentifier) { Value = userGUID },
                new SqlParameter("@ClientGUID", SqlDbType.UniqueIdentifier) { Value = clientGUID },
                new SqlParameter("@Jahr", SqlDbType.Int) { Value = jahr },
                new SqlParameter("@Origin", SqlDbType.NVarChar, 32) { Value = (object)origin ?? DBNull.Value },
                new SqlParameter("@State", SqlDbType.Int) { Value = state },
                new SqlParameter("@Info", SqlDbType.NVarChar, -1) { Value = (object)info ?? DBNull.Value },
                new SqlParameter("@ProgVersion", SqlDbType.NVarChar, 32) { Value = (object)progVersion ?? DBNull.Value },
                new SqlParameter("@d", SqlDbType.DateTime) { Value = DateTime.Now });
        }

        #endregion

        #region Löschen

        /// <summary>
        /// Deletes all received data of the client and year and the year itself.
        /// </summary>
        public int DeleteMandantJahr(Guid clientGUID, short jahr)
        {
            // All eight tables are deleted in one transaction, so a failure in any of them leaves
            // every table as it was and returns 26.
            return Execute((connection, transaction) =>
            {
                foreach (string table in s_MandantJahrTabellen)
                {
                    Delete(connection, transaction, table, clientGUID, jahr);
                }
            });
        }

        /// <summary>
        /// Journal, cost journal, accounts, cost accounts and fixed assets sent by WinBiz. The
        /// header cells in ElnoVanART are replaced when saved (SaveElnoVanBiz).
        /// </summary>
        public bool DeleteElnoVanBiz(Guid clientGUID, short jahr)
        {
            return Delete(clientGUID, jahr, "ElnoVanJournal", "ElnoVanJournalAnalytical", "ElnoVanAccounts", "ElnoVanAccountsAnalytical", "ElnoVanFixedAssets");
        }

        /// <summary>
        /// Journal and cost journal sent with eInventar (internal deliveries).
        /// </summary>
        public bool DeleteElnoVanBizFromEInventar(Guid clientGUID, short jahr)
        {
            return Delete(clientGUID, jahr, "ElnoVanJournal", "ElnoVanJournalAnalytical");
        }

        public bool DeleteEInventar(Guid clientGUID, short jahr)
        {
            return Delete(clientGUID, jahr, "ElnoVanART");
        }

        public bool DeleteARTDaldaRia(Guid clientGUID, short jahr)
        {
            return Delete(clientGUID, jahr, "ElnoVanART");
        }

        public bool DeleteJalleroTwin(Guid clientGUID, short jahr)
        {
            return Delete(clientGUID, jahr, "ElnoVanART");
        }

        public bool DeleteDaldaRiaTierinventar(Guid clientGUID, short jahr)
        {
            return Delete(clientGUID, jahr, "ElnoVanInventar");
        }

        #endregion

        #region Speichern

        public int SaveElnoVanBiz(DataTable art, DataTable journal, DataTable journalAnalytical, DataTable accounts, DataTable accountsAnalytical, DataTable fixedAssets)
        {
            // Every DataTable must be non-null; a null one throws inside the work, so everything
            // is rolled back and 26 is returned. Empty tables are fine.
            return Execute((connection, transaction) =>
            {
                // A cell sent again replaces the stored one.
                foreach (DataRow row in art.Rows)
                {
                    // The deletes for all rows run before the bulk copy, so two rows with the same
                    // key in art are both inserted. A key cell holding DBNull is compared with "=
                    // NULL", which matches no row, so nothing is replaced for it.
                    SqlCommand command = new SqlCommand("DELETE FROM ElnoVanART WHERE ClientGUID = @ClientGUID AND Jahr = @Jahr AND Tabelle = @Tabelle AND Zeile = @Zeile AND Spalte = @Spalte AND Sequenz = @Sequenz", connection, transaction);
                    foreach (string column in new[] { "ClientGUID", "Jahr", "Tabelle", "Zeile", "Spalte", "Sequenz" })
                    {
                        // AddWithValue takes the SQL type from the cell's .NET type, so the cells
                        // must hold the types set up by GetDatenstrukturFrom.
                        command.Parameters.AddWithValue("@" + column, row[column]);
                    }
                    command.ExecuteNonQuery();
                }
                BulkCopy(connection, transaction, art, "ElnoVanART");
                BulkCopy(connection, transaction, journal, "ElnoVanJournal");
                BulkCopy(connection, transaction, journalAnalytical, "ElnoVanJournalAnalytical");
                BulkCopy(connection, transaction, accounts, "ElnoVanAccounts");
                BulkCopy(connection, transaction, accountsAnalytical, "ElnoVanAccountsAnalytical");
                BulkCopy(connection, transaction, fixedAssets, "ElnoVanFixedAssets");
            });
        }

        public int SaveEInventar(DataTable art)
        {
            // Unlike SaveElnoVanBiz, nothing is deleted first; callers delete the client's year
            // beforehand, for example with DeleteEInventar.
            return Execute((connection, transaction) => BulkCopy(connection, transaction, art, "ElnoVanART"));
        }

        public int UpdateARTDaldaRia(DataTable art)
        {
            return Execute((connection, transaction) => BulkCopy(connection, transaction, art, "ElnoVanART"));
        }

        public int SaveJalleroTwin(DataTable art)
        {
            return Execute((connection, transaction) => BulkCopy(connection, transaction, art, "ElnoVanART"));
        }

        public int UpdateDaldaRiaTierInventar(DataTable inventar)
        {
            return Execute((connection, transaction) => BulkCopy(connection, transaction, inventar, "ElnoVanInventar"));
        }

        /// <summary>
        /// Replaces the year's rows of each AtShared table (atwVergleichszahlen goes to
        /// ElnoVanVergleichszahlen).
        /// </summary>
        public int BulkcopyATShared(short jahr, DataSet atShared)
        {
            return Execute((connection, transaction) =>
            {
                foreach (DataTable table in atShared.Tables)
                {
                    // "atwVergleichszahlen" becomes "ElnoVanVergleichszahlen", and a name without
                    // the prefix, such as "Foo", becomes "ElnoVanFoo".
                    string destination = "ElnoVan" + (table.TableName.StartsWith("atw", StringComparison.OrdinalIgnoreCase) ? table.TableName.Substring(3) : table.TableName);
                    // The table name goes into the statement text, not a parameter, so it must
                    // name an existing dbo table. All rows of the year are removed for every
                    // client, not only one.
                    SqlCommand command = new SqlCommand(string.Format("DELETE FROM [dbo].[{0}] WHERE Jahr = @Jahr", destination), connection, transaction);
                    command.Parameters.Add("@Jahr", SqlDbType.SmallInt).Value = jahr;
                    command.ExecuteNonQuery();
                    BulkCopy(connection, transaction, table, destination);
                }
            });
        }

        #endregion

        #region Hilfsmethoden

        private bool Delete(Guid clientGUID, short jahr, params string[] tables)
        {
            return Execute((connection, transaction) =>
            {
                foreach (string table in tables)
                {
                    Delete(connection, transaction, table, clientGUID, jahr);
                }
            }) == StateOk;
        }

        private static void Delete(SqlConnection connection, SqlTransaction transaction, string table, Guid clientGUID, short jahr)
        {
            // The table name is placed in the statement text inside brackets, so only the fixed
            // names from this class should reach it.
            SqlCommand command = new SqlCommand(string.Format("DELETE FROM [dbo].[{0}] WHERE ClientGUID = @ClientGUID AND Jahr = @Jahr", table), connection, transaction);
            command.Parameters.Add("@ClientGUID", SqlDbType.UniqueIdentifier).Value = clientGUID;
            command.Parameters.Add("@Jahr", SqlDbType.Int).Value = jahr;
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Copies the rows of the table; columns are mapped by name.
        /// </summary>
        private static void BulkCopy(SqlConnection connection, SqlTransaction transaction, DataTable table, string destination)
        {
            // With SqlBulkCopyOptions.Default, check constraints are not checked and insert
            // triggers do not fire on the destination table.
            using (SqlBulkCopy bulkCopy = new SqlBulkCopy(connection, SqlBulkCopyOptions.Default, transaction))
            {
                bulkCopy.DestinationTableName = string.Format("[dbo].[{0}]", destination);
                foreach (DataColumn column in table.Columns)
                {
                    // Explicit mappings make the copy match columns by name instead of by
                    // position. Destination columns without a mapping, such as TimeStamp, get
                    // their defaults.
                    bulkCopy.ColumnMappings.Add(column.ColumnName, column.ColumnName);
                }
                bulkCopy.WriteToServer(table);
            }
        }

        /// <summary>
        /// Runs the work in one transaction: 0 when committed, 26 when it failed and was rolled back.
        /// </summary>
        private int Execute(Action<SqlConnection, SqlTransaction> work)
        {
            // Starts as the error state, so only a completed commit changes the result to 0. An
            // exception in Open is outside the inner catch and is thrown to the caller.
            int result = StateDatabaseError;

            SqlConnection connection = null;
            try
            {
                connection = new SqlConnection(m_ConnectionString);
                connection.Open();
                SqlTransaction transaction = connection.BeginTransaction();
                try
                {
                    work(connection, transaction);
                    transaction.Commit();
                    result = StateOk;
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

        #endregion
    }
}
