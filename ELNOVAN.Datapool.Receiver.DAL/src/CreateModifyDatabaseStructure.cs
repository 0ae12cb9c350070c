/*
 * Creates the SQL Server tables and views that the receiver stores its data into, adding only the
 * objects that are missing. The class keeps one connection string and passes it with every
 * statement to DataAccessComponents. FehlendeTabellenProzedurenErstellen checks each name with
 * TableExist. When that check fails, it passes the name to CreateTable or CreateView, which map it
 * to a fixed CREATE statement. All views read the ElnoVanART value table joined to ElnoVanClients
 * and turn its rows into one column per Spalte value, so the tables must exist before the views.
 * No existing object is altered here, so an edit to a CREATE statement reaches only databases
 * where that object is still missing.
 */
using System;
using System.Data.SqlClient;

namespace ELNOVAN.Datapool.Receiver.DAL
{
    /// <summary>
    /// The only state is the connection string, so FehlendeTabellenProzedurenErstellen can be run
    /// again on the same instance. Objects already present are skipped, and a repeated run sends
    /// only the probe SELECTs.
    /// </summary>
    public class CreateModifyDatabaseStructure
    {
        /// <summary>
        /// Connection string used for every probe and every CREATE statement. It is set once in the
        /// constructor and not changed afterwards.
        /// </summary>
        private string m_ConnectionString = string.Empty;

        /// <summary>
        /// Stores the string as given, without checking it or opening a connection. Nothing reads
        /// it until the first probe runs.
        /// </summary>
        public CreateModifyDatabaseStructure(string connectionString)
        {
            m_ConnectionString = connectionString;
        }

        /// <summary>
        /// Probes one name at a time in a fixed order: the thirteen tables first, then the twenty
        /// views. The bool results of CreateTable and CreateView are not read, so a name whose
        /// CREATE fails stays missing and is tried again on the next call. None of the CREATE TABLE
        /// statements declares a foreign key, so the order among the tables themselves does not
        /// matter.
        /// </summary>
        public void FehlendeTabellenProzedurenErstellen()
        {
            if (!TableExist("ElnoVanReceiveLog"))
            {
                CreateTable("ElnoVanReceiveLog");
            }
            if (!TableExist("ElnoVanUsers"))
            {
                CreateTable("ElnoVanUsers");
            }
            if (!TableExist("ElnoVanClients"))
            {
                CreateTable("ElnoVanClients");
            }
            if (!TableExist("ElnoVanClientYear"))
            {
                CreateTable("ElnoVanClientYear");
            }
            if (!TableExist("ElnoVanART"))
            {
                CreateTable("ElnoVanART");
            }
            if (!TableExist("ElnoVanJournal"))
            {
                CreateTable("ElnoVanJournal");
            }
            if (!TableExist("ElnoVanJournalAnalytical"))
            {
                CreateTable("ElnoVanJournalAnalytical");
            }
            if (!TableExist("ElnoVanAccounts"))
            {
                CreateTable("ElnoVanAccounts");
            }
            if (!TableExist("ElnoVanAccountsAnalytical"))
            {
                CreateTable("ElnoVanAccountsAnalytical");
            }
            if (!TableExist("ElnoVanFixedAssets"))
            {
                CreateTable("ElnoVanFixedAssets");
            }
            if (!TableExist("ElnoVanEigenschaft"))
            {
                CreateTable("ElnoVanEigenschaft");
            }
            if (!TableExist("ElnoVanVergleichszahlen"))
            {
                CreateTable("ElnoVanVergleichszahlen");
            }
            if (!TableExist("ElnoVanInventar"))
            {
                CreateTable("ElnoVanInventar");
            }
            // Views come after the tables because each one selects from dbo.ElnoVanART joined to
            // dbo.ElnoVanClients. SQL Server rejects CREATE VIEW when a referenced table does not
            // yet exist. TableExist also serves as the probe for views, since a view can be
            // selected like a table.
            if (!TableExist("ElnoVanART100"))
            {
                CreateView("ElnoVanART100");
            }
            if (!TableExist("ElnoVanART120"))
            {
                CreateView("ElnoVanART120");  
            }
            if (!TableExist("ElnoVanART205"))
            {
                CreateView("ElnoVanART205");
            }
            if (!TableExist("ElnoVanART210"))
            {
                CreateView("ElnoVanART210");
            }
            if (!TableExist("ElnoVanART215"))
            {
                CreateView("ElnoVanART215");
            }
            if (!TableExist("ElnoVanART220"))
            {
                CreateView("ElnoVanART220");
            }
            if (!TableExist("ElnoVanART300"))
            {
                CreateView("ElnoVanART300");
            }
            if (!TableExist("ElnoVanART305"))
            {
                CreateView("ElnoVanART305");
            }
            if (!TableExist("ElnoVanART310"))
            {
                CreateView("ElnoVanART310");
            }
            if (!TableExist("ElnoVanART315"))
            {
                CreateView("ElnoVanART315");
            }
            if (!TableExist("ElnoVanART400"))
            {
                CreateView("ElnoVanART400");
            }
            if (!TableExist("ElnoVanART420"))
            {
                CreateView("ElnoVanART420");
            }
            if (!TableExist("ElnoVanART440"))
            {
                CreateView("ElnoVanART440");
            }
            if (!TableExist("ElnoVanART500"))
            {
                CreateView("ElnoVanART500");
            }
            if (!TableExist("ElnoVanART550"))
            {
                CreateView("ElnoVanART550");
            }
            if (!TableExist("ElnoVanART600"))
            {
                CreateView("ElnoVanART600");
            }
            if (!TableExist("ElnoVanART640"))
            {
                CreateView("ElnoVanART640");
            }
            if (!TableExist("ElnoVanART660"))
            {
                CreateView("ElnoVanART660");
            }
            if (!TableExist("ElnoVanART1140"))
            {
                CreateView("ElnoVanART1140");
            }
            if (!TableExist("ElnoVanART1150"))
            {
                CreateView("ElnoVanART1150");
            }
        }

        public void FehlendeTabellenFelderErgänzen()
        {
        }

        /// <summary>
        /// Treats the name as existing when ExecuteSQL returns true for SELECT * FROM that name.
        /// The name goes into the SQL text as given, without brackets, so it has to be a plain
        /// identifier such as ElnoVanART.
        /// </summary>
        private bool TableExist(string tabelle)
        {
            return DataAccessComponents.ExecuteSQL(string.Format("SELECT * FROM {0}", tabelle), m_ConnectionString);
        }

        /// <summary>
        /// The same probe narrowed to one column. A true result is read as both the table and the
        /// column being present. A false result cannot tell which of the two is missing.
        /// </summary>
        private bool TableFieldExist(string tabelle, string feld)
        {
            return DataAccessComponents.ExecuteSQL(string.Format("SELECT {1} FROM {0}", tabelle, feld), m_ConnectionString);
        }

        /// <summary>
        /// Hands the procedure name and this instance's connection string to
        /// DataAccessComponents.CheckSqlProcedureExist and returns its answer unchanged.
        /// </summary>
        private bool ProcedureExist(string procedure)
        {
            return DataAccessComponents.CheckSqlProcedureExist(procedure, m_ConnectionString);
        }

        /// <summary>
        /// Maps a table name to its CREATE TABLE statement, runs it and returns the result of
        /// ExecuteSQL, or false when the name has no statement. Matching ignores case:
        /// elnovanjournal becomes ELNOVANJOURNAL, then ATWINJOURNAL, and hits the journal case. A
        /// name with no case, such as ElnoVanFoo becoming ATWINFOO, leaves sql empty.
        /// </summary>
        private bool CreateTable(string tabelle)
        {
            // Stays empty unless a case below matches; the check after the switch depends on that.
            string sql = string.Empty;

            // Several table names share one statement through fall-through labels, for example a
            // name and its _NEW variant.
            // The case labels carry the product's former name ATWIN, the tables are named ElnoVan.
            switch (tabelle.ToUpper().Replace("ELNOVAN", "ATWIN"))
            {
                // The created table's name is written into this statement, so the value of tabelle
                // only chooses the case. UserGUID, ClientGUID and Jahr are nullable and no key is
                // declared, so the same combination can be logged any number of times. State
                // defaults to 0 and TimeStamp to the insert time when an INSERT leaves them out.
                case "ATWINRECEIVELOG":
                case "ATWINRECEIVELOG_NEW":
                    sql = "CREATE TABLE [dbo].[ElnoVanReceiveLog] ([UserGUID] [UNIQUEIDENTIFIER] NULL, [ClientGUID] [UNIQUEIDENTIFIER] NULL, [Jahr] [INT] NULL, [Origin] [NVARCHAR] (32) NULL, [State] [INT] DEFAULT 0, [Info] [NVARCHAR] (MAX) NULL, [ProgVersion] [NVARCHAR] (32) NULL, [TimeStamp] [DATETIME] DEFAULT (GETDATE()))";
                    break;
                // UserGUID is the primary key and gets a NEWID() value when an INSERT omits it.
                // The constraint is also named UserGUID, and SQL Server requires constraint names
                // to be unique within a schema, so no other dbo table can reuse that constraint
                // name.
                case "ATWINUSERS":
                    sql = "CREATE TABLE [dbo].[ElnoVanUsers] ([UserGUID] [UNIQUEIDENTIFIER] CONSTRAINT [UserGUID] PRIMARY KEY DEFAULT NEWID(), [UserID] [NVARCHAR] (32) NULL, [Password] [NVARCHAR] (32) NULL, [UserDescription] [NVARCHAR] (128) NULL, [OfficeNumber] [INT] NULL, [TimeStamp] [DATETIME] DEFAULT (GETDATE()))";
                    break;
                case "ATWINCLIENTS":
                case "ATWINCLIENTS_NEW":
                    // The primary key constraint is named ClientGUID. The views join ElnoVanART to
                    // this table on ClientGUID, and that join is where OfficeNumber and
                    // ClientNumber come from.
                    sql = "CREATE TABLE [dbo].[ElnoVanClients] ([ClientGUID] [UNIQUEIDENTIFIER] CONSTRAINT [ClientGUID] PRIMARY KEY DEFAULT NEWID(), [ClientNumber] [INT] NULL, [OfficeNumber] [INT] NULL, [ConfidentialUserGroup] [NVARCHAR] (32) NULL, [TimeStamp] [DATETIME] DEFAULT (GETDATE()))";
                    break;
                // Holds one Gesperrt flag per client and year, defaulting to 0. No key or unique
                // constraint is declared, so the same client and year pair can appear more than
                // once.
                case "ATWINCLIENTYEAR":
                    sql = "CREATE TABLE [dbo].[ElnoVanClientYear] ([ClientGUID] [UNIQUEIDENTIFIER] NULL, [Jahr] [INT] NULL, [Gesperrt] [BIT] DEFAULT 0, [TimeStamp] [DATETIME] DEFAULT (GETDATE()))";
                    break;
                case "ATWINART":
                case "ATWINART_NEW":
                    // Unlike the four statements above, the table name comes from the argument
                    // through {0}, so ElnoVanART_NEW creates a table of that name with this
                    // layout. ClientGUID, Jahr, Tabelle, Zeile, Spalte and Sequenz locate a row,
                    // and NumValue and TextValue hold its value. DECIMAL (18, 5) keeps 5 decimals
                    // and 13 integer digits, so 12.5 is stored as 12.50000.
                    sql = string.Format("CREATE TABLE [dbo].[{0}] ([ClientGUID] [UNIQUEIDENTIFIER] NULL, [Jahr] [INT] NULL, [Tabelle] [INT] NULL, [Zeile] [INT] NULL, [Spalte] [INT] NULL, [Sequenz] [INT] NULL, [NumValue] [DECIMAL] (18, 5) NULL, [TextValue] [NVARCHAR] (MAX) NULL, [TimeStamp] [DATETIME] DEFAULT (GETDATE()))", tabelle);
                    break;
                case "ATWINJOURNAL":
                    // JournalType holds a single character and MwstBrutto is a BIT. No column is
                    // declared as key, so nothing in the table keeps JournalID values unique.
                    sql = string.Format("CREATE TABLE [dbo].[{0}] ([ClientGUID] [UNIQUEIDENTIFIER] NULL, [Jahr] [INT] NULL, [JournalID] [INT] NULL, [JournalType] [NVARCHAR] (1) NULL, [Datum] [DATETIME] NULL, [Soll] [NVARCHAR] (10) NULL, [Haben] [NVARCHAR] (10) NULL, [Betrag] [DECIMAL] (18, 5) NULL, [MwstType] [INT] NULL, [MwstBetrag] [DECIMAL] (18, 5) NULL, [MwstBrutto] [BIT] NULL, [AnalyticalID] [INT] NULL, [GeldflussTeilnahme] [INT] NULL, [TimeStamp] [DATETIME] DEFAULT (GETDATE()))", tabelle);
                    break;
                case "ATWINJOURNALANALYTICAL":
                    // Soll and Haben are DECIMAL (18, 5) amounts here, whereas ElnoVanJournal
                    // stores its Soll and Haben as NVARCHAR (10). Rows relate to journal rows only
                    // through equal ClientGUID, Jahr and AnalyticalID values, because no key links
                    // the two tables.
                    sql = string.Format("CREATE TABLE [dbo].[{0}] ([ClientGUID] [UNIQUEIDENTIFIER] NULL, [Jahr] [INT] NULL, [AnalyticalID] [INT] NULL, [Konto] [NVARCHAR] (10) NULL, [Soll] [DECIMAL] (18, 5) NULL, [Haben] [DECIMAL] (18, 5) NULL, [TimeStamp] [DATETIME] DEFAULT (GETDATE()))", tabelle);
                    break;
                case "ATWINACCOUNTS":
                    sql = string.Format("CREATE TABLE [dbo].[{0}] ([ClientGUID] [UNIQUEIDENTIFIER] NULL, [Jahr] [INT] NULL, [Hauptgruppe] [INT] NULL, [Untergruppe] [INT] NULL, [Konto] [NVARCHAR] (10) NULL, [Aktiv] [BIT] NULL, [Bezeichnung] [NVARCHAR] (120) NULL, [TimeStamp] [DATETIME] DEFAULT (GETDATE()))", tabelle);
                    break;
                case "ATWINACCOUNTSANALYTICAL":
                    // Bezeichnung allows 50 characters here but 120 in ElnoVanAccounts, so a text
                    // that fits the one table can be too long for the other.
                    sql = string.Format("CREATE TABLE [dbo].[{0}] ([ClientGUID] [UNIQUEIDENTIFIER] NULL, [Jahr] [INT] NULL, [Konto] [NVARCHAR] (10) NULL, [Aktiv] [BIT] NULL, [Bezeichnung] [NVARCHAR] (50) NULL, [TimeStamp] [DATETIME] DEFAULT (GETDATE()))", tabelle);
                    break;
                case "ATWINFIXEDASSETS":
                case "ATWINFIXEDASSETS_NEW":
                    // The _NEW name also reaches this case and, through {0}, gets its own table
                    // with the same eight DECIMAL value columns.
                    sql = string.Format("CREATE TABLE [dbo].[{0}] ([ClientGUID] [UNIQUEIDENTIFIER] NULL, [Jahr] [INT] NULL, [Konto] [NVARCHAR] (10) NULL, [KumulierteAbschreibungenAmAnfang] [DECIMAL] (18, 5) NULL, [Abschreibungen] [DECIMAL] (18, 5) NULL, [KumulierteAbschreibungenZugänge] [DECIMAL] (18, 5) NULL, [KumulierteAbschreibungenAbgänge] [DECIMAL] (18, 5) NULL, [KumulierteAbschreibungenAmEnde] [DECIMAL] (18, 5) NULL, [Investitionen] [DECIMAL] (18, 5) NULL, [Deinvestitionen] [DECIMAL] (18, 5) NULL, [TimeStamp] [DATETIME] DEFAULT (GETDATE()))", tabelle);
                    break;
                case "ATWINEIGENSCHAFT":
                    // The only statement that spells out NOT NULL. The five columns Typ,
                    // Elementcode, GueltigAbJahr, GueltigBisJahr and Sprache form a composite
                    // primary key, so two rows may share four of them but not all five.
                    // NONCLUSTERED leaves the table without a clustered index. IGNORE_DUP_KEY =
                    // OFF makes an INSERT with a duplicate key fail instead of skipping the row.
                    sql = string.Format("CREATE TABLE [dbo].[{0}] ([Typ] [int] NOT NULL, [GueltigAbJahr] [smallint] NOT NULL, [GueltigBisJahr] [smallint] NOT NULL, [Elementcode] [int] NOT NULL, [Sprache] [smallint] NOT NULL, [Funktionscode] [smallint] NULL, [Kurztext] [nvarchar](20) NULL, [Text] [nvarchar](100) NULL, [Zusatztext] [nvarchar](255) NULL, [Wert] [float] NULL, [Wert2] [float] NULL, [Bezugstyp] [int] NULL, [Bezugselementcode] [int] NULL, [Sequenznummer] [int] NULL, CONSTRAINT [Eigenschaft_PK] PRIMARY KEY NONCLUSTERED ([Typ] ASC, [Elementcode] ASC, [GueltigAbJahr] ASC, [GueltigBisJahr] ASC, [Sprache] ASC)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON)) ON [PRIMARY]", tabelle);
                    break;
                // InventarID is the primary key with a NEWID() default. KopieVonInventarID is a
                // plain nullable UNIQUEIDENTIFIER with no constraint tying it to InventarID. The
                // table has both CreateTS, which has no default, and TimeStamp, which defaults to
                // the insert time.
                case "ATWININVENTAR":
                    // Animal inventory lines received from DaldaRia, one row per line.
                    sql = string.Format("CREATE TABLE [dbo].[{0}] ([InventarID] [UNIQUEIDENTIFIER] CONSTRAINT [InventarID] PRIMARY KEY DEFAULT NEWID(), [ClientGUID] [UNIQUEIDENTIFIER] NULL, [KopieVonInventarID] [UNIQUEIDENTIFIER] NULL, [InventarArt] [INT] NULL, [InventarKlasse] [INT] NULL, [Jahr] [INT] NULL, [Belegnummer] [NVARCHAR] (32) NULL, [Buchungstext] [NVARCHAR] (MAX) NULL, [Konto] [NVARCHAR] (10) NULL, [Gegenkonto] [NVARCHAR] (10) NULL, [Kostenträger] [NVARCHAR] (32) NULL, [Tierkategorie] [INT] NULL, [Einheit] [INT] NULL, [Anzahl] [INT] NULL, [Gewicht] [DECIMAL] (18, 5) NULL, [Preis] [DECIMAL] (18, 5) NULL, [Betrag] [DECIMAL] (18, 5) NULL, [IsRichtpreis] [BIT] NULL, [CreateTS] [DATETIME] NULL, [ProgramId] [UNIQUEIDENTIFIER] NULL, [TimeStamp] [DATETIME] DEFAULT (GETDATE()))", tabelle);
                    break;
                case "ATWINVERGLEICHSZAHLEN":
                    // This table has neither ClientGUID nor TimeStamp, has no key, and all its
                    // columns are nullable. Konto is SMALLINT here, whereas every other table that
                    // has Konto stores it as NVARCHAR (10).
                    sql = string.Format("CREATE TABLE [dbo].[{0}] ([ID] [int] NULL, [Jahr] [smallint] NULL, [Anzahl] [int] NULL, [Betriebstyp] [smallint] NULL, [Region] [smallint] NULL, [Groesse] [smallint] NULL, [Eigentumsverhaeltnis] [smallint] NULL, [LandbauformStatistik] [smallint] NULL, [Betriebsdivisor] [smallint] NULL, [Konto] [smallint] NULL, [Mittel] [DECIMAL] (18, 5) NULL, [UQuartil] [DECIMAL] (18, 5) NULL, [OQuartil] [DECIMAL] (18, 5) NULL, ) ON [PRIMARY]", tabelle);
                    break;
            }

            // An unknown name returns false before any SQL is sent, so nothing is created and the
            // caller gets no error.
            if (string.IsNullOrEmpty(sql))
            {
                return false;
            };

            // Returns whatever ExecuteSQL reports for the CREATE statement;
            // FehlendeTabellenProzedurenErstellen does not look at it.
            return DataAccessComponents.ExecuteSQL(sql, m_ConnectionString);
        }

        /// <summary>
        /// Maps a view name to its CREATE VIEW statement. Most views take one Tabelle number from
        /// ElnoVanART and first collapse identical rows with a GROUP BY over every selected column.
        /// They then PIVOT on Spalte with MAX(NumValue), which groups by all remaining columns. One
        /// output row therefore stands for one client, Jahr, Zeile, Sequenz where it is selected,
        /// and TimeStamp. Each listed Spalte becomes a column padded to four digits, as in [100] AS
        /// [0100]. Unlisted Spalte values are dropped, and listed ones without a row come out NULL.
        /// </summary>
        private bool CreateView(string view)
        {
            string sql = string.Empty;

            // Same name mapping as in CreateTable: ElnoVanART120 becomes ATWINART120. The view
            // name reaches the statement through {0}, while each case fixes its own Tabelle
            // filter.
            switch (view.ToUpper().Replace("ELNOVAN", "ATWIN"))
            {
                case "ATWINART100":
                    // This view does not pivot. Every row of Tabelle 100 comes through as it is,
                    // with NumValue exposed as column [0100] and TextValue kept. A client missing
                    // from ElnoVanClients drops out because of the inner join.
                    sql = string.Format("CREATE VIEW [dbo].[{0}] AS SELECT OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Sequenz, NumValue AS [0100], TextValue, a.TimeStamp FROM dbo.ElnoVanART AS a INNER JOIN dbo.ElnoVanClients AS c ON a.ClientGUID = c.ClientGUID WHERE Tabelle = 100", view);
                    break;
                case "ATWINART120":
                    // Example: one client with Jahr 1, Zeile 3, Sequenz 0 and one TimeStamp has
                    // rows with Spalte 100, NumValue 7 and Spalte 200, NumValue 2. They give one
                    // view row with [0100] = 7, [0200] = 2 and the other twenty columns NULL. If
                    // the Spalte 200 row had a different TimeStamp, it would land on a second row,
                    // because TimeStamp is one of the pivot's grouping columns.
                    sql = string.Format("CREATE VIEW [dbo].[{0}] AS SELECT OfficeNumber, ClientNumber, ClientGUID, Jahr, Zeile, Sequenz, [50] AS [0050], [100] AS [0100], [110] AS [0110], [200] AS [0200], [300] AS [0300], [400] AS [0400], [500] AS [0500], [600] AS [0600], [700] AS [0700], [800] AS [0800], [900] AS [0900], [1000] AS [1000], [1100] AS [1100], [2000] AS [2000], [2100] AS [2100], [2200] AS [2200], [2300] AS [2300], [2400] AS [2400], [2500] AS [2500], [4000] AS [4000], [4100] AS [4100], [5000] AS [5000], [TimeStamp] FROM (SELECT OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Sequenz, Spalte, NumValue, a.TimeStamp FROM dbo.ElnoVanART AS a INNER JOIN dbo.ElnoVanClients AS c ON a.ClientGUID = c.ClientGUID WHERE Tabelle = 120 GROUP BY OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Sequenz, Spalte, NumValue, a.TimeStamp) AS p PIVOT (MAX(NumValue) FOR Spalte IN ([50], [100], [110], [200], [300], [400], [500], [600], [700], [800], [900], [1000], [1100], [2000], [2100], [2200], [2300], [2400], [2500], [4000], [4100], [5000])) AS pvt", view);
                    break;
                case "ATWINART205":
                    // Spalte 10900 keeps its five digits as [10900]; the aliases only add a
                    // leading zero to values below 1000.
                    sql = string.Format("CREATE VIEW [dbo].[{0}] AS SELECT OfficeNumber, ClientNumber, ClientGUID, Jahr, Zeile, Sequenz, [100] AS [0100], [200] AS [0200], [300] AS [0300], [400] AS [0400], [500] AS [0500], [600] AS [0600], [700] AS [0700], [800] AS [0800], [900] AS [0900], [1000] AS [1000], [1100] AS [1100], [1200] AS [1200], [1300] AS [1300], [1400] AS [1400], [1500] AS [1500], [1600] AS [1600], [1700] AS [1700], [10900] AS [10900], [TimeStamp] FROM (SELECT OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Sequenz, Spalte, NumValue, a.TimeStamp FROM dbo.ElnoVanART AS a INNER JOIN dbo.ElnoVanClients AS c ON a.ClientGUID = c.ClientGUID WHERE Tabelle = 205 GROUP BY OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Sequenz, Spalte, NumValue, a.TimeStamp) AS p PIVOT (MAX(NumValue) FOR Spalte IN ([100], [200], [300], [400], [500], [600], [700], [800], [900], [1000], [1100], [1200], [1300], [1400], [1500], [1600], [1700], [10900])) AS pvt", view);
                    break;
                case "ATWINART210":
                    // Sequenz is neither selected nor grouped here, so rows that differ only by
                    // Sequenz fall into the same output row and MAX keeps the larger value.
                    // Example: Zeile 1, Spalte 100 with Sequenz 1, NumValue 4 and Sequenz 2,
                    // NumValue 9, under the same TimeStamp, give [0100] = 9. The same holds for
                    // every other pivot view that leaves out Sequenz.
                    sql = string.Format("CREATE VIEW [dbo].[{0}] AS SELECT OfficeNumber, ClientNumber, ClientGUID, Jahr, Zeile, [100] AS [0100], [200] AS [0200], [300] AS [0300], [400] AS [0400], [500] AS [0500], [600] AS [0600], [700] AS [0700], [800] AS [0800], [900] AS [0900], [1000] AS [1000], [1100] AS [1100], [1200] AS [1200], [1300] AS [1300], [1400] AS [1400], [1500] AS [1500], [1600] AS [1600], [1700] AS [1700], [1800] AS [1800], [1900] AS [1900], [2000] AS [2000], [TimeStamp] FROM (SELECT OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Spalte, NumValue, a.TimeStamp FROM dbo.ElnoVanART AS a INNER JOIN dbo.ElnoVanClients AS c ON a.ClientGUID = c.ClientGUID WHERE Tabelle = 210 GROUP BY OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Spalte, NumValue, a.TimeStamp) AS p PIVOT (MAX(NumValue) FOR Spalte IN ([100], [200], [300], [400], [500], [600], [700], [800], [900], [1000], [1100], [1200], [1300], [1400], [1500], [1600], [1700], [1800], [1900], [2000])) AS pvt", view);
                    break;
                case "ATWINART215":
                    sql = string.Format("CREATE VIEW [dbo].[{0}] AS SELECT OfficeNumber, ClientNumber, ClientGUID, Jahr, Zeile, [100] AS [0100], [200] AS [0200], [300] AS [0300], [400] AS [0400], [500] AS [0500], [600] AS [0600], [700] AS [0700], [800] AS [0800], [900] AS [0900], [1000] AS [1000], [1100] AS [1100], [1200] AS [1200], [TimeStamp] FROM (SELECT OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Spalte, NumValue, a.TimeStamp FROM dbo.ElnoVanART AS a INNER JOIN dbo.ElnoVanClients AS c ON a.ClientGUID = c.ClientGUID WHERE Tabelle = 215 GROUP BY OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Spalte, NumValue, a.TimeStamp) AS p PIVOT (MAX(NumValue) FOR Spalte IN ([100], [200], [300], [400], [500], [600], [700], [800], [900], [1000], [1100], [1200])) AS pvt", view);
                    break;
                case "ATWINART220":
                    sql = string.Format("CREATE VIEW [dbo].[{0}] AS SELECT OfficeNumber, ClientNumber, ClientGUID, Jahr, Zeile, Sequenz, [100] AS [0100], [200] AS [0200], [300] AS [0300], [400] AS [0400], [500] AS [0500], [600] AS [0600], [700] AS [0700], [800] AS [0800], [900] AS [0900], [1000] AS [1000], [1100] AS [1100], [1200] AS [1200], [1300] AS [1300], [1400] AS [1400], [1500] AS [1500], [1600] AS [1600], [1700] AS [1700], [1800] AS [1800], [1900] AS [1900], [2000] AS [2000], [2100] AS [2100], [2200] AS [2200], [2300] AS [2300], [2400] AS [2400], [2450] AS [2450], [2500] AS [2500], [2600] AS [2600], [2700] AS [2700], [TimeStamp] FROM (SELECT OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Sequenz, Spalte, NumValue, a.TimeStamp FROM dbo.ElnoVanART AS a INNER JOIN dbo.ElnoVanClients AS c ON a.ClientGUID = c.ClientGUID WHERE Tabelle = 220 GROUP BY OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Sequenz, Spalte, NumValue, a.TimeStamp) AS p PIVOT (MAX(NumValue) FOR Spalte IN ([100], [200], [300], [400], [500], [600], [700], [800], [900], [1000], [1100], [1200], [1300], [1400], [1500], [1600], [1700], [1800], [1900], [2000], [2100], [2200], [2300], [2400], [2450], [2500], [2600], [2700])) AS pvt", view);
                    break;
                case "ATWINART300":
                    // The column set is not an even series. Spalte 555, 557, 559 and 955, 957, 959
                    // sit between the tens, and 3000 to 3500 follow 1150. A Spalte value outside
                    // the list, such as 560, does not show up in this view.
                    sql = string.Format("CREATE VIEW [dbo].[{0}] AS SELECT OfficeNumber, ClientNumber, ClientGUID, Jahr, Zeile, Sequenz, [110] AS [0110], [130] AS [0130], [150] AS [0150], [210] AS [0210], [230] AS [0230], [310] AS [0310], [330] AS [0330], [350] AS [0350], [410] AS [0410], [430] AS [0430], [450] AS [0450], [510] AS [0510], [530] AS [0530], [550] AS [0550], [555] AS [0555], [557] AS [0557], [559] AS [0559], [610] AS [0610], [630] AS [0630], [710] AS [0710], [730] AS [0730], [750] AS [0750], [810] AS [0810], [830] AS [0830], [850] AS [0850], [910] AS [0910], [930] AS [0930], [950] AS [0950], [955] AS [0955], [957] AS [0957], [959] AS [0959], [1010] AS [1010], [1050] AS [1050], [1110] AS [1110], [1130] AS [1130], [1150] AS [1150], [3000] AS [3000], [3100] AS [3100], [3200] AS [3200], [3300] AS [3300], [3400] AS [3400], [3450] AS [3450], [3500] AS [3500], [TimeStamp] FROM (SELECT OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Sequenz, Spalte, NumValue, a.TimeStamp FROM dbo.ElnoVanART AS a INNER JOIN dbo.ElnoVanClients AS c ON a.ClientGUID = c.ClientGUID WHERE Tabelle = 300 GROUP BY OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Sequenz, Spalte, NumValue, a.TimeStamp) AS p PIVOT (MAX(NumValue) FOR Spalte IN ([110], [130], [150], [210], [230], [310], [330], [350], [410], [430], [450], [510], [530], [550], [555], [557], [559], [610], [630], [710], [730], [750], [810], [830], [850], [910], [930], [950], [955], [957], [959], [1010], [1050], [1110], [1130], [1150], [3000], [3100], [3200], [3300], [3400], [3450], [3500])) AS pvt", view);
                    break;
                case "ATWINART305":
                    sql = string.Format("CREATE VIEW [dbo].[{0}] AS SELECT OfficeNumber, ClientNumber, ClientGUID, Jahr, Zeile, [100] AS [0100], [120] AS [0120], [130] AS [0130], [200] AS [0200], [300] AS [0300], [400] AS [0400], [500] AS [0500], [600] AS [0600], [700] AS [0700], [800] AS [0800], [900] AS [0900], [1000] AS [1000], [1100] AS [1100], [1200] AS [1200], [1300] AS [1300], [1400] AS [1400], [1500] AS [1500], [TimeStamp] FROM (SELECT OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Spalte, NumValue, a.TimeStamp FROM dbo.ElnoVanART AS a INNER JOIN dbo.ElnoVanClients AS c ON a.ClientGUID = c.ClientGUID WHERE Tabelle = 305 GROUP BY OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Spalte, NumValue, a.TimeStamp) AS p PIVOT (MAX(NumValue) FOR Spalte IN ([100], [120], [130], [200], [300], [400], [500], [600], [700], [800], [900], [1000], [1100], [1200], [1300], [1400], [1500])) AS pvt", view);
                    break;
                case "ATWINART310":
                    sql = string.Format("CREATE VIEW [dbo].[{0}] AS SELECT OfficeNumber, ClientNumber, ClientGUID, Jahr, Zeile, [100] AS [0100], [200] AS [0200], [300] AS [0300], [400] AS [0400], [500] AS [0500], [600] AS [0600], [700] AS [0700], [800] AS [0800], [900] AS [0900], [990] AS [0990], [1000] AS [1000], [1100] AS [1100], [TimeStamp] FROM (SELECT OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Spalte, NumValue, a.TimeStamp FROM dbo.ElnoVanART AS a INNER JOIN dbo.ElnoVanClients AS c ON a.ClientGUID = c.ClientGUID WHERE Tabelle = 310 GROUP BY OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Spalte, NumValue, a.TimeStamp) AS p PIVOT (MAX(NumValue) FOR Spalte IN ([100], [200], [300], [400], [500], [600], [700], [800], [900], [990], [1000], [1100])) AS pvt", view);
                    break;
                case "ATWINART315":
                    sql = string.Format("CREATE VIEW [dbo].[{0}] AS SELECT OfficeNumber, ClientNumber, ClientGUID, Jahr, Zeile, [100] AS [0100], [200] AS [0200], [300] AS [0300], [400] AS [0400], [500] AS [0500], [600] AS [0600], [700] AS [0700], [800] AS [0800], [900] AS [0900], [1000] AS [1000], [1100] AS [1100], [1200] AS [1200], [1300] AS [1300], [1400] AS [1400], [1500] AS [1500], [1600] AS [1600], [1700] AS [1700], [1800] AS [1800], [1900] AS [1900], [2000] AS [2000], [2100] AS [2100], [2200] AS [2200], [2250] AS [2250], [2270] AS [2270], [2300] AS [2300], [2350] AS [2350], [2400] AS [2400], [2500] AS [2500], [2600] AS [2600], [2700] AS [2700], [2800] AS [2800], [2900] AS [2900], [3000] AS [3000], [3100] AS [3100], [3200] AS [3200], [3300] AS [3300], [TimeStamp] FROM (SELECT OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Spalte, NumValue, a.TimeStamp FROM dbo.ElnoVanART AS a INNER JOIN dbo.ElnoVanClients AS c ON a.ClientGUID = c.ClientGUID WHERE Tabelle = 315 GROUP BY OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Spalte, NumValue, a.TimeStamp) AS p PIVOT (MAX(NumValue) FOR Spalte IN ([100], [200], [300], [400], [500], [600], [700], [800], [900], [1000], [1100], [1200], [1300], [1400], [1500], [1600], [1700], [1800], [1900], [2000], [2100], [2200], [2250], [2270], [2300], [2350], [2400], [2500], [2600], [2700], [2800], [2900], [3000], [3100], [3200], [3300])) AS pvt", view);
                    break;
                case "ATWINART400":
                    // No pivot and no Spalte filter: each Tabelle 400 row becomes one view row
                    // with NumValue as [0100], whatever its Spalte. Spalte, Sequenz and TextValue
                    // are not selected, so rows that differ only in those look identical in the
                    // view.
                    sql = string.Format("CREATE VIEW [dbo].[{0}] AS SELECT OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, NumValue AS [0100], a.TimeStamp FROM dbo.ElnoVanART AS a INNER JOIN dbo.ElnoVanClients AS c ON a.ClientGUID = c.ClientGUID WHERE Tabelle = 400", view);
                    break;
                case "ATWINART420":
                    sql = string.Format("CREATE VIEW [dbo].[{0}] AS SELECT OfficeNumber, ClientNumber, ClientGUID, Jahr, Zeile, [100] AS [0100], [200] AS [0200], [300] AS [0300], [400] AS [0400], [500] AS [0500], [600] AS [0600], [700] AS [0700], [800] AS [0800], [900] AS [0900], [1000] AS [1000], [1100] AS [1100], [1200] AS [1200], [1300] AS [1300], [1400] AS [1400], [1500] AS [1500], [1600] AS [1600], [TimeStamp] FROM (SELECT OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Spalte, NumValue, a.TimeStamp FROM dbo.ElnoVanART AS a INNER JOIN dbo.ElnoVanClients AS c ON a.ClientGUID = c.ClientGUID WHERE Tabelle = 420 GROUP BY OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Spalte, NumValue, a.TimeStamp) AS p PIVOT (MAX(NumValue) FOR Spalte IN ([100], [200], [300], [400], [500], [600], [700], [800], [900], [1000], [1100], [1200], [1300], [1400], [1500], [1600])) AS pvt", view);
                    break;
                case "ATWINART440":
                    // Spalte 300 and 800 are not in this list, so values stored under them stay
                    // out of the view.
                    sql = string.Format("CREATE VIEW [dbo].[{0}] AS SELECT OfficeNumber, ClientNumber, ClientGUID, Jahr, Zeile, Sequenz, [100] AS [0100], [200] AS [0200], [400] AS [0400], [500] AS [0500], [600] AS [0600], [700] AS [0700], [900] AS [0900], [1000] AS [1000], [TimeStamp] FROM (SELECT OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Sequenz, Spalte, NumValue, a.TimeStamp FROM dbo.ElnoVanART AS a INNER JOIN dbo.ElnoVanClients AS c ON a.ClientGUID = c.ClientGUID WHERE Tabelle = 440 GROUP BY OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Sequenz, Spalte, NumValue, a.TimeStamp) AS p PIVOT (MAX(NumValue) FOR Spalte IN ([100], [200], [400], [500], [600], [700], [900], [1000])) AS pvt", view);
                    break;
                case "ATWINART500":
                    sql = string.Format("CREATE VIEW [dbo].[{0}] AS SELECT OfficeNumber, ClientNumber, ClientGUID, Jahr, Zeile, [100] AS [0100], [200] AS [0200], [300] AS [0300], [400] AS [0400], [500] AS [0500], [600] AS [0600], [700] AS [0700], [800] AS [0800], [900] AS [0900], [1000] AS [1000], [1100] AS [1100], [1200] AS [1200], [1300] AS [1300], [1400] AS [1400], [TimeStamp] FROM (SELECT OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Spalte, NumValue, a.TimeStamp FROM dbo.ElnoVanART AS a INNER JOIN dbo.ElnoVanClients AS c ON a.ClientGUID = c.ClientGUID WHERE Tabelle = 500 GROUP BY OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Spalte, NumValue, a.TimeStamp) AS p PIVOT (MAX(NumValue) FOR Spalte IN ([100], [200], [300], [400], [500], [600], [700], [800], [900], [1000], [1100], [1200], [1300], [1400])) AS pvt", view);
                    break;
                case "ATWINART550":
                    sql = string.Format("CREATE VIEW [dbo].[{0}] AS SELECT OfficeNumber, ClientNumber, ClientGUID, Jahr, Zeile, [100] AS [0100], [200] AS [0200], [210] AS [0210], [300] AS [0300], [400] AS [0400], [410] AS [0410], [500] AS [0500], [600] AS [0600], [TimeStamp] FROM (SELECT OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Spalte, NumValue, a.TimeStamp FROM dbo.ElnoVanART AS a INNER JOIN dbo.ElnoVanClients AS c ON a.ClientGUID = c.ClientGUID WHERE Tabelle = 550 GROUP BY OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Spalte, NumValue, a.TimeStamp) AS p PIVOT (MAX(NumValue) FOR Spalte IN ([100], [200], [210], [300], [400], [410], [500], [600])) AS pvt", view);
                    break;
                case "ATWINART600":
                    sql = string.Format("CREATE VIEW [dbo].[{0}] AS SELECT OfficeNumber, ClientNumber, ClientGUID, Jahr, Zeile, [100] AS [0100], [200] AS [0200], [300] AS [0300],  [350] AS [0350], [400] AS [0400], [500] AS [0500], [TimeStamp] FROM (SELECT OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Spalte, NumValue, a.TimeStamp FROM dbo.ElnoVanART AS a INNER JOIN dbo.ElnoVanClients AS c ON a.ClientGUID = c.ClientGUID WHERE Tabelle = 600 GROUP BY OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Spalte, NumValue, a.TimeStamp) AS p PIVOT (MAX(NumValue) FOR Spalte IN ([100], [200], [300], [350], [400], [500])) AS pvt", view);
                    break;
                case "ATWINART640":
                    sql = string.Format("CREATE VIEW [dbo].[{0}] AS SELECT OfficeNumber, ClientNumber, ClientGUID, Jahr, Zeile, [100] AS [0100], [200] AS [0200], [400] AS [0400], [500] AS [0500], [700] AS [0700], [900] AS [0900], [1000] AS [1000], [TimeStamp] FROM (SELECT OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Spalte, NumValue, a.TimeStamp FROM dbo.ElnoVanART AS a INNER JOIN dbo.ElnoVanClients AS c ON a.ClientGUID = c.ClientGUID WHERE Tabelle = 640 GROUP BY OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Spalte, NumValue, a.TimeStamp) AS p PIVOT (MAX(NumValue) FOR Spalte IN ([100], [200], [400], [500], [700], [900], [1000])) AS pvt", view);
                    break;
                case "ATWINART660":
                    sql = string.Format("CREATE VIEW [dbo].[{0}] AS SELECT OfficeNumber, ClientNumber, ClientGUID, Jahr, Zeile, [100] AS [0100], [200] AS [0200], [300] AS [0300], [TimeStamp] FROM (SELECT OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Spalte, NumValue, a.TimeStamp FROM dbo.ElnoVanART AS a INNER JOIN dbo.ElnoVanClients AS c ON a.ClientGUID = c.ClientGUID WHERE Tabelle = 660 GROUP BY OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Spalte, NumValue, a.TimeStamp) AS p PIVOT (MAX(NumValue) FOR Spalte IN ([100], [200], [300])) AS pvt", view);
                    break;
                case "ATWINART1140":
                    // The pivoted value is text. Spalte 10100 takes TextValue, and every other
                    // Spalte takes NumValue cast to NVARCHAR, so 12.5 arrives as 12.50000 and all
                    // seven columns are NVARCHAR. MAX therefore compares strings: if two rows fill
                    // one cell, 9.00000 wins over 10.00000. A NULL source value is ignored by MAX.
                    sql = string.Format("CREATE VIEW [dbo].[{0}] AS SELECT OfficeNumber, ClientNumber, ClientGUID, Jahr, Zeile, Sequenz, [10100] AS [10100], [10200] AS [10200], [10300] AS [10300], [10400] AS [10400], [10500] AS [10500], [10600] AS [10600], [10700] AS [10700], [TimeStamp] FROM (SELECT OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Sequenz, Spalte, (CASE WHEN [Spalte]=10100 THEN [TextValue] ELSE CAST([NumValue] AS NVARCHAR) END) AS pv, a.TimeStamp FROM dbo.ElnoVanART AS a INNER JOIN dbo.ElnoVanClients AS c ON a.ClientGUID = c.ClientGUID WHERE Tabelle = 1140 GROUP BY OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Sequenz, Spalte, (CASE WHEN [Spalte]=10100 THEN [TextValue] ELSE CAST([NumValue] AS NVARCHAR) END), a.TimeStamp) AS p PIVOT (MAX(pv) FOR Spalte IN ([10100], [10200], [10300], [10400], [10500], [10600], [10700])) AS pvt", view);
                    break;
                case "ATWINART1150":
                    // Only the four values 10110 to 10140, 10210 to 10240 and 10310 to 10340, plus
                    // 10900, become columns. A value such as 10150 or 10400 is dropped.
                    sql = string.Format("CREATE VIEW [dbo].[{0}] AS SELECT OfficeNumber, ClientNumber, ClientGUID, Jahr, Zeile, Sequenz, [10110] AS [10110], [10120] AS [10120], [10130] AS [10130], [10140] AS [10140], [10210] AS [10210], [10220] AS [10220], [10230] AS [10230], [10240] AS [10240], [10310] AS [10310], [10320] AS [10320], [10330] AS [10330], [10340] AS [10340], [10900] AS [10900], [TimeStamp] FROM (SELECT OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Sequenz, Spalte, NumValue, a.TimeStamp FROM dbo.ElnoVanART AS a INNER JOIN dbo.ElnoVanClients AS c ON a.ClientGUID = c.ClientGUID WHERE Tabelle = 1150 GROUP BY OfficeNumber, ClientNumber, a.ClientGUID, Jahr, Zeile, Sequenz, Spalte, NumValue, a.TimeStamp) AS p PIVOT (MAX(NumValue) FOR Spalte IN ([10110], [10120], [10130], [10140], [10210], [10220], [10230], [10240], [10310], [10320], [10330], [10340], [10900])) AS pvt", view);
                    break;
            }

            // An unknown view name returns false without sending any SQL, and
            // FehlendeTabellenProzedurenErstellen goes on with the next name.
            if (string.IsNullOrEmpty(sql))
            {
                return false;
            };

            return DataAccessComponents.ExecuteSQL(sql, m_ConnectionString);
        }
    }
}
