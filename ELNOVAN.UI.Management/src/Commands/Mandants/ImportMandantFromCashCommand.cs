/*
 * Checks whether a Jet database file holds importable data and, when executed, reads a set of its
 * tables into one DataSet for ManagementImport.ImportMandantFromCashAsync. HasData and
 * ExecuteAsync each open their own OleDb connection from DatabasePath, which both also store on
 * the base class. ExecuteAsync first reads the ID/Wert table KHKMandant and loads the remaining
 * tables into the same DataSet with one reused adapter. It imports only if the source is marked as
 * migrated and its mandant number equals the current user's mandant; otherwise, and on exceptions,
 * an ImportCashCommandResult goes to HandleError. ImportCashCommandParameter supplies the file
 * path and the start date that filters dated rows.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Helper;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels.Mandants;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace ELNOVAN.UI.Management.Commands.Mandants
{
    public class ImportMandantFromCashCommand : ImportCommandBase
    {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public ImportMandantFromCashCommand(MandantOverviewListViewModelBase viewModel)
            : base(viewModel)
        { }

        /// <summary>
        /// Reports whether any of eight tables in the file at databasePath has entries. If the
        /// connection does not reach the open state, or any step throws, it returns false; a throw
        /// is also logged as a warning.
        /// </summary>
        public async override Task<bool> HasData(string databasePath)
        {
            // Stored on the base class as a side effect, even when the check then returns false.
            this.DatabasePath = databasePath;

            OleDbConnection cashConnection = new OleDbConnection(string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};",this.DatabasePath));
            try
            {
                // Open runs on a thread-pool thread, so the blocking Jet call does not hold the
                // caller's thread.
                await Task.Run(() => cashConnection.Open());

                if(cashConnection.State == ConnectionState.Open)
                {
                    // Each later query runs only while no earlier one has reported entries, so the
                    // first table found with data ends the checks. For example, if KHKSachkonten
                    // has rows, none of the other seven tables are queried.
                    bool hasData = await HasTableEntriesAsync("SELECT Count(*) FROM KHKSachkonten;", cashConnection);

                    if(!hasData)
                        hasData = await HasTableEntriesAsync("SELECT Count(*) FROM KHKKostenstellen WHERE KstPreset = 'R';", cashConnection);
                    
                    if (!hasData)
                        hasData = await HasTableEntriesAsync("SELECT Count(*) FROM KHKSteuertabelle;", cashConnection);

                    if (!hasData)
                        hasData = await HasTableEntriesAsync("SELECT Count(*) FROM KHKSchnellerfassung;", cashConnection);

                    if (!hasData)
                        hasData = await HasTableEntriesAsync("SELECT Count(*) FROM Buchungsvorlagen;", cashConnection);

                    if (!hasData)
                        hasData = await HasTableEntriesAsync("SELECT Count(*) FROM KHKHausbanken;", cashConnection);

                    if (!hasData)
                        hasData = await HasTableEntriesAsync("SELECT Count(*) FROM KHKZahlungen;", cashConnection);

                    if (!hasData)
                        hasData = await HasTableEntriesAsync("SELECT Count(*) FROM KHKZahlungenBuchungen;", cashConnection);

                    await Task.Run(() => cashConnection.Close());

                    return hasData;
                }
            }
            catch(Exception ex)
            {
                Log.Warn("HasData => Failed due to connection problems. Message: " + ex.Message + ", StackTrace: " + ex.StackTrace);
            }

            return false;
        }
        
        public override bool CanExecute(object parameter)
        {
            // The parameter must be an ImportCashCommandParameter with a non-blank DatabasePath.
            // The path is not checked for existence here, so a bad file surfaces later as an
            // exception at Open.
            return this.ViewModel != null && parameter is ImportCashCommandParameter && !string.IsNullOrWhiteSpace(((ImportCashCommandParameter)parameter).DatabasePath);
        }

        public override async Task ExecuteAsync(object parameter)
        {
            this.ViewModel.ManagementViewModel.IsBusy = true;
            if (this.CanExecute(parameter))
            {
                // The not-migrated and mandant-mismatch paths replace this instance with a new
                // result. Only the outer catch fills in this one.
                ImportCashCommandResult result = new ImportCashCommandResult();
                ImportCashCommandParameter parameters = parameter as ImportCashCommandParameter;
                this.DatabasePath = parameters.DatabasePath;

                // alle Tabellen
                DataSet reportDataSet = new DataSet();
                // The name travels with the DataSet into the serialized XML handed to the import.
                reportDataSet.DataSetName = "ElnoVanCash";
                OleDbConnection cashConnection = new OleDbConnection(string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};", this.DatabasePath));
                try
                {
                    // One command and one adapter serve every table. Each later Fill swaps
                    // CommandText and adds a table under a new name to the same DataSet.
                    OleDbCommand cashCommand = new OleDbCommand("SELECT * FROM KHKMandant;", cashConnection);
                    OleDbDataAdapter reportDataAdapter = new OleDbDataAdapter(cashCommand);
                    await Task.Run(() => cashConnection.Open());
                    if (cashConnection.State == ConnectionState.Open)
                    {                        
                        await Task.Run(() => reportDataAdapter.Fill(reportDataSet, "KHKMandant"));

                        bool isMigriert = false;
                        int mandantNumber = 0;
                        string mandantDescription = string.Empty;

                        // Builds the body of a Jet date literal from StartYear without zero
                        // padding. For example, 5 April 2023 gives "2023/4/5", which the queries
                        // below use as #2023/4/5# to keep rows dated on or after it.
                        string strCurrentDate = parameters.StartYear.Year.ToString() + "/" + parameters.StartYear.Month.ToString() + "/" + parameters.StartYear.Day.ToString();

                        // KHKMandant is read as ID/Wert pairs. Only the three IDs matching the
                        // enum cases are used and other rows are ignored; if an ID appears twice,
                        // the later row wins.
                        foreach (DataRow row in reportDataSet.Tables["KHKMandant"].Rows)
                        {
                            // The cast requires ID to hold a 32-bit integer; any other type throws
                            // InvalidCastException, which the outer catch reports.
                            switch ((Int32)row["ID"])
                            {
                                case (Int32)ElnoVan.MandantDbTableEnum.MandantNr:
                                    // A non-numeric Wert throws FormatException here, which ends
                                    // the command through the outer catch.
                                    mandantNumber = Convert.ToInt32(row["Wert"].ToString());
                                    break;

                                case (Int32)ElnoVan.MandantDbTableEnum.Beschrieb:
                                    mandantDescription = row["Wert"].ToString();
                                    break;

                                case (Int32)ElnoVan.MandantDbTableEnum.IST_MIGRIERT:
                                    // A source counts as migrated when its Wert contains a period:
                                    // "1.0" is migrated and "" is not. With no such row,
                                    // isMigriert stays false and the import is refused.
                                    isMigriert = row["Wert"].ToString().Contains(".");
                                    break;

                                default:
                                    break;
                            }
                        }

                        // Buchungskonten
                        reportDataAdapter.SelectCommand.CommandText = "SELECT * FROM KHKSachkonten;";
                        // These four reads have no try block of their own, so a failure in any of
                        // them aborts the whole command through the outer catch.
                        await Task.Run(() => reportDataAdapter.Fill(reportDataSet, "KHKSachkonten"));

                        // Kostenstellen
                        reportDataAdapter.SelectCommand.CommandText = "SELECT * FROM KHKKostenstellen WHERE KstPreset = 'R';";
                        await Task.Run(() => reportDataAdapter.Fill(reportDataSet, "KHKKostenstellen"));

                        // Steuercodes
                        reportDataAdapter.SelectCommand.CommandText = "SELECT * FROM KHKSteuertabelle;";
                        await Task.Run(() => reportDataAdapter.Fill(reportDataSet, "KHKSteuertabelle"));

                        // Buchungsarten
                        reportDataAdapter.SelectCommand.CommandText = "SELECT * FROM KHKSchnellerfassung WHERE Belegdatum >= #" + strCurrentDate + "#;";
                        await Task.Run(() => reportDataAdapter.Fill(reportDataSet, "KHKSchnellerfassung"));

                        // The next four reads are optional. Each failure is only logged, that
                        // table is missing from the DataSet, and the import still proceeds.
                        try
                        {
                            // Buchungsvorlagen
                            reportDataAdapter.SelectCommand.CommandText = "SELECT bv.*, bank.Konto FROM Buchungsvorlagen AS bv LEFT JOIN KHKBankverbindungenCH AS bank ON bank.AdrNr = bv.LieferantId;";
                            await Task.Run(() => reportDataAdapter.Fill(reportDataSet, "Buchungsvorlagen"));
                        }
                        catch (Exception ex)
                        {
                            Log.Warn("ImportMandantFromCashCommand => Failed because table 'Buchungsvorlagen' could not be read. Message: " + ex.Message + ", StackTrace: " + ex.StackTrace);
                        }

                        try
                        {
                            // Hausbanken
                            reportDataAdapter.SelectCommand.CommandText = "SELECT hb.Hausbank, hb.SaKtoBank, h.BLZ, h.FilialeID, h.Konto, h.laufNrSAD, h.TaxKonto, h.Contract, h.WWW, h.Belastungsanzeige, h.Belastungsanzeigen, a.Name1, a.Name2, a.LieferStrasse, a.LieferPLZ, a.LieferOrt FROM (KHKHausbanken AS hb INNER JOIN KHKHausbankenCH AS h ON hb.Hausbank = h.HB) LEFT JOIN KHKAdressen AS a ON (hb.Hausbank = a.AdrNr AND a.AdrArt = 'H');";
                            await Task.Run(() => reportDataAdapter.Fill(reportDataSet, "KHKHausbanken"));
                        }
                        catch (Exception ex)
                        {
                            Log.Warn("ImportMandantFromCashCommand => Failed because table 'KHKHausbanken' could not be read. Message: " + ex.Message + ", StackTrace: " + ex.StackTrace);
                        }

                        try
                        {
                            // Zahlungen
                            reportDataAdapter.SelectCommand.CommandText = "SELECT z.Valuta AS Ausführungsdatum, z.Lohnzahlung, z.Zahlbetrag AS Betrag, z.ZahlbetragEW AS BetragEW, z.WKz AS WaehrungsCode, z.VESR AS Referenznummer," +
                                "b.Weisung1 AS Zahlungszweck,  z.Gebührenregelung, b.BLZ AS BCNummer, 0 AS BankFilialeNr, " +
                                "IIF(b.BankTyp = '2', b.Konto, NULL) AS Teilnehmernummer, IIF(b.PTTKontotyp = 1, b.KontoBank, IIF(b.BankTyp <> '2', b.Konto, NULL)) AS ZugunstenVonKonto, " +
                                "l.Name1 AS ZugunstenVonName,  l.Name2 AS ZugunstenVonAdresse, l.LieferStrasse AS ZugunstenVonStrasse, l.LieferPLZ AS ZugunstenVonPLZ, l.LieferOrt AS ZugunstenVonOrt, " +
                                "l.LieferLand AS ZugunstenVonLand, l.LieferZusatz AS ZugunstenVonZusatz, " +
                                "IIF(b.BLZ IS NULL, FALSE, TRUE) AS IsBank, b.BankTyp, b.PTTKontotyp, " +
                                "s.VerarbeitetAm AS UebermittlungsDatum, z.Hausbank AS HB, z.TAN AS ZahlungTAN, b.Swift, z.verbucht AS Verbucht, z.BuchhaltungsdatenOK, z.Konto AS LieferantID " +
                                "FROM ((KHKZahlungen AS z LEFT JOIN KHKBankverbindungenCH AS b ON z.BankID = b.ID) LEFT JOIN KHKLieferanten AS l ON z.Konto = l.Kto) LEFT JOIN KHKZahlungenStapel AS s ON z.StapelID = s.StapelID " +
                                "WHERE z.Valuta >= #" + strCurrentDate + "#;";
                            await Task.Run(() => reportDataAdapter.Fill(reportDataSet, "KHKZahlungen"));
                        }
                        catch (Exception ex)
                        {
                            Log.Warn("ImportMandantFromCashCommand => Failed because table 'KHKZahlungen' could not be read. Message: " + ex.Message + ", StackTrace: " + ex.StackTrace);
                        }

                        try
                        {
                            // Zahlungsbuchungen
                            reportDataAdapter.SelectCommand.CommandText = "SELECT b.*, b.Belegdatum AS ValutaDatum, h.SaKtoBank, h.SaKtoTransit " +
                                "FROM KHKZahlungenBuchungen AS b LEFT JOIN KHKHausbanken AS h ON b.Hausbank = h.Hausbank " +
                                "WHERE b.ZahlungID < 0 AND b.Belegdatum >= #" + strCurrentDate + "# " +
                                "UNION ALL " +
                                "SELECT b.*, z.Valuta AS ValutaDatum, h.SaKtoBank, h.SaKtoTransit " +
                                "FROM (KHKZahlungenBuchungen AS b LEFT JOIN KHKZahlungen AS z ON b.ZahlungID = z.TAN) LEFT JOIN KHKHausbanken AS h ON z.Hausbank = h.Hausbank " +
                                "WHERE b.ZahlungID>=0 AND z.Valuta >= #" + strCurrentDate + "# ORDER BY ID;";
                            await Task.Run(() => reportDataAdapter.Fill(reportDataSet, "KHKZahlungenBuchungen"));
                        }
                        catch (Exception ex)
                        {
                            Log.Warn("ImportMandantFromCashCommand => Failed because table 'KHKZahlungenBuchungen' could not be read. Message: " + ex.Message + ", StackTrace: " + ex.StackTrace);
                        }

                        // The connection is closed before validation, so the checks and the import
                        // work only on the in-memory DataSet.
                        await Task.Run(() => reportDataAdapter.Dispose());
                        await Task.Run(() => cashConnection.Close());

                        // Migration is checked first, so a non-migrated source with a different
                        // mandant number reports only the migration error.
                        if (!isMigriert)
                        {
                            result = new ImportCashCommandResult { Success = false, Message = string.Format(ManagementLocalization.ImportMandantFromCashErrorNotMigrated, mandantNumber, mandantDescription) };
                            HandleError(result);
                        }
                        else if (SecurityUserCache.Current.CurrentMandant.MandantNumber != mandantNumber)
                        {
                            result = new ImportCashCommandResult { Success = false, Message = string.Format(ManagementLocalization.ImportMandantErrorDifferentMandantNr, SecurityUserCache.Current.CurrentMandant.MandantNumber, mandantNumber) };
                            HandleError(result);
                        }
                        else
                        {

                            // IMPORT AUSFÜHREN
                            ELNOVAN.CP.Management.ManagementImport managementImport = new ELNOVAN.CP.Management.ManagementImport();
                            string xmlString = string.Empty;
                            using (MemoryStream memoryStream = new MemoryStream())
                            using (TextWriter streamWriter = new StreamWriter(memoryStream))
                            {
                                // XML serialize
                                XmlSerializer xmlSerializer = new XmlSerializer(typeof(DataSet));
                                // The XML holds every table filled above; a table whose optional
                                // read failed is simply absent.
                                xmlSerializer.Serialize(streamWriter, reportDataSet);
                                // The serialized bytes are decoded as UTF-8 text and compressed
                                // with Zip.CompressString, and the import receives that string.
                                xmlString = Zip.CompressString(Encoding.UTF8.GetString(memoryStream.ToArray()));
                                // Both handlers are attached before the call, so status and
                                // completion events raised during the import reach this command.
                                managementImport.StatusChanged += this.OnStatusChanged;
                                managementImport.ActionFinished += this.OnActionFinished;
                                await managementImport.ImportMandantFromCashAsync(xmlString, SecurityUserCache.Current);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from opening the file, reading the tables, parsing the mandant
                    // values or the import itself end here. Each is reported through HandleError
                    // with its message and stack trace.
                    result.Success = false;
                    result.Message = ex.Message;
                    result.StackTrace = ex.StackTrace;
                    HandleError(result);
                }
            }
        }
    }

    /// <summary>
    /// Input for ExecuteAsync: the path of the database file and the date from which dated rows are
    /// loaded.
    /// </summary>
    public class ImportCashCommandParameter
    {
        public string DatabasePath
        { get; set; }

        /// <summary>
        /// Only its date part is used, as the lower bound in the KHKSchnellerfassung, KHKZahlungen
        /// and KHKZahlungenBuchungen queries.
        /// </summary>
        public DateTime StartYear
        { get; set; }
    }

    /// <summary>
    /// Handed to HandleError. Only Success, Message and StackTrace are assigned in this command.
    /// </summary>
    public class ImportCashCommandResult
    {
        public bool Success
        {get;set;}

        public string Message
        {get;set;}

        public string StackTrace
        { get; set; }

        public long AccountCount
        {get;set;}

        public List<Mandant> MandantList
        { get; set; }

        public Mandant Mandant
        { get; set; }
    }    
}
