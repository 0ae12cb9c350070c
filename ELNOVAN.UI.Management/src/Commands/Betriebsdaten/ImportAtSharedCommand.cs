/*
 * Lets the user pick an Access database file, opens it through the Jet OLE DB provider and checks
 * that at least one of four expected tables has rows. It then reads seven result sets into one
 * DataSet named "ATShared", closes the connection, serializes the set to XML, compresses that text
 * and sends it to the Betriebsdaten service with the current security user. The view model's
 * IsBusy flag is raised for the whole run and cleared on every exit path. Every outcome is shown
 * in an alert: no connection, no data, success, failure, or an exception message.
 * HasTableEntriesAsync supplies the row checks and turns any query error into false.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Serialization;
using ELNOVAN.Common.Helper;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels;
using log4net;

namespace ELNOVAN.UI.Management.Commands.Betriebsdaten
{
    public class ImportAtSharedCommand : BaseAsyncCommand
    {
        #region Fields
        
        /// <summary>
        /// One logger for the whole type, taken from the declaring type of the static initializer,
        /// so every entry is tagged with this command's class.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private ManagementViewModel managementViewModel;

        #endregion

        #region Constructors

        public ImportAtSharedCommand(ManagementViewModel managementViewModel)
        {
            ManagementViewModel = managementViewModel;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set only in the constructor; the command uses it solely to toggle IsBusy while the
        /// import runs.
        /// </summary>
        public ManagementViewModel ManagementViewModel { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Always returns true, so availability depends neither on the parameter nor on IsBusy.
        /// </summary>
        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override async Task ExecuteAsync(object parameter)
        {
            // Set before the try so the busy state covers the dialog, the database reads and the
            // service call.
            ManagementViewModel.IsBusy = true;
            try
            {
                Log.Info(
                    $"ImportAtSharedCommand => Starting open file dialog. FileName: {ManagementLocalization.ImportAtSharedFileNameSchema}.");

                string file = DialogService.Current.OpenFileDialog(ManagementLocalization.ImportAtShared,
                    ManagementLocalization.ImportAtSharedFileNameSchema,
                    ManagementLocalization.ImportAtSharedDefaultExt,
                    ManagementLocalization.ImportAtSharedPathFilter, 1);

                Log.Debug(
                    $"ImportAtSharedCommand => Finished opening file dialog. Selected File: {file}, FileName: {ManagementLocalization.ImportAtSharedFileNameSchema}.");
                // A null or empty path means no file was chosen; control then skips to the end,
                // where IsBusy is cleared without any message.
                if (!string.IsNullOrEmpty(file))
                {
                    Log.Debug($"ImportAtSharedCommand => Start to open the access database with the file {file}.");
                    // The chosen Access file is opened directly by its path through the Jet 4.0
                    // provider.
                    OleDbConnection atSharedConnection =
                        new OleDbConnection($"Provider=Microsoft.Jet.OLEDB.4.0;Data Source={file};");
                    // Open, Fill, Dispose and Close all go through Task.Run, so the blocking OLE
                    // DB calls run on a pool thread rather than the caller's thread.
                    await Task.Run(() => { atSharedConnection.Open(); });

                    // A failed Open normally throws and is handled by the catch block; this branch
                    // covers a connection that returns without reaching the Open state.
                    if (atSharedConnection.State != ConnectionState.Open)
                    {
                        Log.Warn(
                            $"ImportAtSharedCommand => Could not open the access database with the file {file}, Connection State: {atSharedConnection.State}.");
                        ManagementViewModel.IsBusy = false;
                        DialogService.Current.Alert(ManagementLocalization.ImportAtSharedNoConnection,
                            ManagementLocalization.ImportATSharedNoConnectionTitle);
                        return;
                    }

                    Log.Debug($"ImportAtSharedCommand => Successfully opened the access database with the file {file}.");

                    // Short-circuit OR: the queries stop at the first table that reports rows, and
                    // a failing query counts as no rows.
                    bool hasAccountEdu = await HasTableEntriesAsync("SELECT Count(*) FROM atEigenschaft;",
                                            atSharedConnection) ||
                                         await HasTableEntriesAsync(
                                             "SELECT Count(*) FROM atRichtpreis;",
                                             atSharedConnection) ||
                                         await HasTableEntriesAsync(
                                             "SELECT Count(*) FROM atInventarKonto;",
                                             atSharedConnection);

                    // Together with the line above, the import proceeds if any one of
                    // atEigenschaft, atRichtpreis, atInventarKonto or atTierart has a row.
                    // atTierart is queried only when the other three are empty or unreadable.
                    bool hasInventarkonto = hasAccountEdu ||
                                            await HasTableEntriesAsync(
                                                "SELECT Count(*) FROM atTierart;",
                                                atSharedConnection);

                    if (!hasInventarkonto)
                    {
                        Log.Warn(
                            $"ImportAtSharedCommand => Couldn't find the necessary data in the access database with the file {file}.");
                        await Task.Run(() => { atSharedConnection.Close(); });
                        ManagementViewModel.IsBusy = false;
                        DialogService.Current.Alert(ManagementLocalization.ImportAtSharedNoData,
                            ManagementLocalization.ImportATSharedNoDataTitle);
                        return;
                    }

                    Log.Debug(
                        $"ImportAtSharedCommand => Successfully checked if the file {file} has the necessary data in the access database.");
                    
                    // Each Fill below adds a table named after its second argument, and the whole
                    // set is later serialized as one document.
                    DataSet dataSet = new DataSet
                    {
                        DataSetName = "ATShared",
                    };
                    
                    OleDbCommand cmd;
                    OleDbDataAdapter dataAdapter;
                    string commandText;

                    // Builds a two-level tree of inventory products. Level 1 rows are type 925
                    // properties whose element code matches an inventory account code, and level 0
                    // rows are their parents, found through Bezugstyp and Bezugselementcode. Node
                    // keys join type and code, each zero-padded to three digits, with a dot; for
                    // example, Typ 925 with Elementcode 7 gives "925.007". Level 1 rows leave the
                    // parent validity and language columns empty, and level 0 rows have an empty
                    // ParentNode. ORDER BY Ebene, Node puts every parent before its children.
                    commandText = "SELECT 1 AS Ebene, FORMAT(atEigenschaft.Bezugstyp,'000') & '.' & FORMAT(atEigenschaft.Bezugselementcode,'000') AS ParentNode, FORMAT(atEigenschaft.Typ,'000') & '.' & FORMAT(atEigenschaft.Elementcode,'000') AS Node, atEigenschaft.Text AS Bezeichnung, atInventarKonto.Code AS ID, atInventarKonto.Bilanzkonto, atInventarKonto.Gegenkonto, atInventarKonto.KstTraeger, atEigenschaft.GueltigAbJahr, atEigenschaft.GueltigBisJahr, atEigenschaft.Sprache,  '' AS GueltigAbJahrParent, '' AS GueltigBisJahrParent, '' AS SpracheParent FROM atInventarKontoELNOVAN AS atInventarKonto, atEigenschaft WHERE atEigenschaft.Typ = 925 AND atInventarKonto.Code = atEigenschaft.Elementcode UNION SELECT DISTINCT 0 AS Ebene, '' AS ParentNode, FORMAT(atEigenschaft.Bezugstyp,'000') & '.' & FORMAT(atEigenschaft.Bezugselementcode,'000') AS Node, atEigenschaft_2.Text AS Bezeichnung, 0  AS ID, atInventarKonto.Bilanzkonto, atInventarKonto.Gegenkonto, atInventarKonto.KstTraeger, atEigenschaft.GueltigAbJahr, atEigenschaft.GueltigBisJahr, atEigenschaft.Sprache, atEigenschaft_2.GueltigAbJahr AS GueltigAbJahrParent, atEigenschaft_2.GueltigBisJahr AS GueltigBisJahrParent, atEigenschaft_2.Sprache AS SpracheParent FROM atInventarKontoELNOVAN AS atInventarKonto, atEigenschaft, atEigenschaft as atEigenschaft_2 WHERE atEigenschaft.Typ = 925 AND atInventarKonto.Code = atEigenschaft.Elementcode AND atEigenschaft_2.Typ = atEigenschaft.BezugsTyp  AND atEigenschaft_2.Elementcode = atEigenschaft.BezugsElementcode ORDER BY Ebene, Node;";
                    Log.Debug("ImportAtSharedCommand => Start to read from VorratInventarProdukte.");
                    cmd = new OleDbCommand(commandText, atSharedConnection);
                    // The adapter's SelectCommand is this command object; later queries only swap
                    // its CommandText and reuse the same open connection.
                    dataAdapter = new OleDbDataAdapter(cmd);
                    await Task.Run(() => dataAdapter.Fill(dataSet, "VorratInventarProdukte"));
                    Log.Debug("ImportAtSharedCommand => Successfully read from VorratInventarProdukte.");

                    // Selects animal types whose code is a multiple of 1000 and either equals an
                    // inventory account code or has the same value after dividing by 100 and
                    // truncating. The type 910 property text supplies the name. Example: code
                    // 12000 matches account 12050, since FIX(120) and FIX(120.5) are both 120, and
                    // 12000 MOD 1000 is 0.
                    commandText =
                        "SELECT DISTINCT atTierart.Code, atInventarKonto.Bilanzkonto, atTierart.CodeBenutzer, atEigenschaft.Text AS Bezeichnung, atInventarKonto.Gegenkonto, atInventarKonto.KstTraeger, atTierart.Preiseinheit, atTierart.Gewicht, atTierart.GewichtsrahmenVon, atTierart.GewichtsrahmenBis, atTierart.AltersrahmenVon, atTierart.AltersrahmenBis, atTierart.GVEFaktor, atEigenschaft.Sequenznummer, atEigenschaft.Sprache, atEigenschaft.GueltigAbJahr, atEigenschaft.GueltigBisJahr FROM atTierart, atInventarKontoELNOVAN AS atInventarKonto, atEigenschaft WHERE(((atTierart.Code = atInventarKonto.Code OR FIX(atTierart.Code / 100) = FIX(atInventarKonto.Code / 100)) AND(atTierart.Code MOD 1000) = 0 AND(atTierart.Code)=[atEigenschaft].[Elementcode]) AND((atEigenschaft.Typ)=910)) ORDER BY atTierart.Code ";
                    Log.Debug("ImportAtSharedCommand => Start to read from atTierart.");
                    dataAdapter.SelectCommand.CommandText = commandText;
                    await Task.Run(() => dataAdapter.Fill(dataSet, "atTierart"));
                    Log.Debug("ImportAtSharedCommand => Successfully read from atTierart.");

                    // The remaining tables are copied whole, each into a DataSet table with the
                    // same name.
                    commandText = "SELECT * FROM atEigenschaft;";
                    Log.Debug("ImportAtSharedCommand => Start to read from atEigenschaft.");
                    dataAdapter.SelectCommand.CommandText = commandText;
                    await Task.Run(() => dataAdapter.Fill(dataSet, "atEigenschaft"));
                    Log.Debug("ImportAtSharedCommand => Successfully read from atEigenschaft.");

                    commandText = "SELECT * FROM atRichtpreis;";
                    Log.Debug("ImportAtSharedCommand => Start to read from atRichtpreis.");
                    dataAdapter.SelectCommand.CommandText = commandText;
                    await Task.Run(() => dataAdapter.Fill(dataSet, "atRichtpreis"));
                    Log.Debug("ImportAtSharedCommand => Successfully read from atRichtpreis.");

                    commandText = "SELECT * FROM atKultur;";
                    Log.Debug("ImportAtSharedCommand => Start to read from atKultur.");
                    dataAdapter.SelectCommand.CommandText = commandText;
                    await Task.Run(() => dataAdapter.Fill(dataSet, "atKultur"));
                    Log.Debug("ImportAtSharedCommand => Successfully read from atKultur.");

                    commandText = "SELECT * FROM atKulturbezeichnung;";
                    Log.Debug("ImportAtSharedCommand => Start to read from atKulturbezeichnung.");
                    dataAdapter.SelectCommand.CommandText = commandText;
                    await Task.Run(() => dataAdapter.Fill(dataSet, "atKulturbezeichnung"));
                    Log.Debug("ImportAtSharedCommand => Successfully read from atKulturbezeichnung.");

                    commandText = "SELECT * FROM atInventarkontoELNOVAN;";
                    Log.Debug("ImportAtSharedCommand => Start to read from atInventarkontoELNOVAN.");
                    dataAdapter.SelectCommand.CommandText = commandText;
                    await Task.Run(() => dataAdapter.Fill(dataSet, "atInventarkontoELNOVAN"));
                    Log.Debug("ImportAtSharedCommand => Successfully read from atInventarkontoELNOVAN.");

                    // All data is now in memory, so the adapter and the connection are released
                    // before serialization and upload.
                    await Task.Run(() => { dataAdapter.Dispose(); });
                    await Task.Run(() => { atSharedConnection.Close(); });

                    Log.Debug("ImportAtSharedCommand => Successfully close connection to access database.");

                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        using (TextWriter writer = new StreamWriter(memoryStream))
                        {
                            Log.Debug("ImportAtSharedCommand => Start to serialize the dataset.");
                            // The DataSet is written as XML through the writer into the memory
                            // stream. Those bytes are then decoded as UTF-8 text and passed to
                            // Zip.CompressString.
                            XmlSerializer xmlSerializer = new XmlSerializer(typeof(DataSet));
                            xmlSerializer.Serialize(writer, dataSet);
                            Log.Debug("ImportAtSharedCommand => Successfully serialized the dataset. Start to zip the stream");
                            string content = Zip.CompressString(System.Text.Encoding.UTF8.GetString(memoryStream.ToArray()));
                            Log.Debug("ImportAtSharedCommand => Successfully zipped the stream. Sending it to the service.");
                            // The compressed text goes to the service with the current security
                            // user; a false result is shown as a failed import rather than raised
                            // as an error.
                            bool result = await new CP.Betriebsdaten.Betriebsdaten().ImportAtSharedAsync(
                                SecurityUserCache.Current, content);
                            if (result)
                            {
                                Log.Debug($"ImportAtSharedCommand => Successfully sent to the service. Result: {result}");
                                DialogService.Current.Alert(ManagementLocalization.ImportAtSharedSuccessful,
                                    ManagementLocalization.ImportAtSharedSuccessfulTitle);
                            }
                            else
                            {
                                Log.Warn($"ImportAtSharedCommand => Failed to import successfully. Result: {result}");
                                DialogService.Current.Alert(ManagementLocalization.ImportAtSharedFailed,
                                    ManagementLocalization.ImportAtSharedFailedTitle);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors from the dialog, the connection, the reads, serialization or the service
                // call all end here; the user sees the exception message, and IsBusy is cleared
                // below.
                Log.Warn(
                    $"ImportAtSharedCommand => Import ended with an exception. Message: {e.Message}, StackTrace: {e.StackTrace}");
                DialogService.Current.Alert(
                    string.Format(ManagementLocalization.ImportAtSharedEndedWithException,
                        e.Message),
                    ManagementLocalization.ImportAtSharedEndedWithExceptionTitle);
            }

            // Reached after success, service failure, cancel and caught exceptions; the two early
            // returns clear IsBusy themselves before their alerts.
            ManagementViewModel.IsBusy = false;
        }
        /// <summary>
        /// Runs a single-value count query on a pool thread and reports whether the count is above
        /// zero. The result is cast to int, so a null or non-integer value throws. That error and
        /// any other, such as a missing table, is logged and returned as false, so callers cannot
        /// tell an empty table from an unreadable one.
        /// </summary>
        protected async Task<bool> HasTableEntriesAsync(string commandText, OleDbConnection cashConnection)
        {
            try
            {
                Log.Debug($"ImportAtSharedCommand => Check data for command: {commandText}");
                OleDbCommand command = new OleDbCommand(commandText, cashConnection);
                var rowCount = await Task.Run(() => (int) command.ExecuteScalar());
                bool result = rowCount > 0;
                Log.Debug(
                    $"ImportAtSharedCommand => Finished checking data for command: {commandText}, RowCount: {rowCount}, Result: {result}");
                return result;
            }
            catch (Exception e)
            {
                Log.Warn(
                    $"HasData => Failed because sql query '{commandText}' could not be read. Message: {e.Message}, StackTrace: {e.StackTrace}");
                return false;
            }
        }


        #endregion
    }
}
