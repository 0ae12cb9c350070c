/*
 * Imports a mandant's data from a Jet database file chosen by path. HasData opens the file and
 * probes seven tables in a fixed order, answering true as soon as one of them holds rows.
 * ExecuteAsync marks the UI busy, reads the KHKMandant key/value rows, and then copies a list of
 * further tables into one DataSet; any table that cannot be read is logged and skipped. The filled
 * DataSet is serialized to XML, compressed and handed to
 * ManagementImport.ImportMandantFromCashAsync, whose StatusChanged and ActionFinished events drive
 * the progress display and the follow-up work in the base class.
 */
using ELNOVAN.CP.Accounting;
using ELNOVAN.CP.Management;
using ELNOVAN.CP.Betriebsdaten;
using ELNOVAN.Common.Events;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels.Mandants;
using log4net;
using System;
using System.Data;
using System.Data.OleDb;
using System.Threading.Tasks;
using System.Text;
using ELNOVAN.Common.Helper;
using System.IO;
using System.Xml.Serialization;
using ELNOVAN.Common.Localization;
using ELNOVAN.CP.Cashbook;
using ELNOVAN.Common;
using System.Windows;
using System.Security.Cryptography;
using System.Linq;


namespace ELNOVAN.UI.Management.Commands.Mandants
{
    public class ImportInventarCommand : ImportCommandBase
	{
		public bool SuppressMandantChecks { get; set; }

        public ImportInventarCommand(MandantOverviewListViewModelBase viewModel) : base(viewModel)
		{
        }

		/// <summary>
		/// Enabled only with a view model and a non-blank string parameter, which ExecuteAsync uses
		/// as the database file path; whitespace such as "  " is rejected.
		/// </summary>
		public override bool CanExecute(object parameter)
		{
			return ViewModel != null  && parameter is string && !String.IsNullOrWhiteSpace((string)parameter);
		}
        
        public async override Task<bool> HasData(string databasePath)
        {
            // Stored before the probe, so DatabasePath changes even when the file turns out to be
            // empty or unreadable.
            DatabasePath = databasePath;
            // The path is inserted into a Jet 4.0 OLE DB connection string as given; when the
            // provider or the file is unavailable, Open throws and the probe returns false.
            OleDbConnection cashConnection = new OleDbConnection(string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};", DatabasePath));
            try
            {
                // Opening and closing the connection are blocking calls, so they run through
                // Task.Run and the caller's thread is not held.
                await Task.Run(() =>
                {
                    cashConnection.Open();
                });
                if (cashConnection.State == ConnectionState.Open)
                {
                    // Each further probe runs only while no rows have been found. A file with
                    // entries in atwInventarBuchung answers after one query, while an empty or
                    // missing table falls through to the next, ending with atBetrieb.
                    bool hasEntries = await HasTableEntriesAsync("SELECT Count(*) FROM atwInventarBuchung;", cashConnection);
                    if (!hasEntries)
                        hasEntries = await HasTableEntriesAsync("SELECT Count(*) FROM atwLieferungen;", cashConnection);
                    if (!hasEntries)
                        hasEntries = await HasTableEntriesAsync("SELECT Count(*) FROM atwDivisoren;", cashConnection);
                    if (!hasEntries)
                        hasEntries = await HasTableEntriesAsync("SELECT Count(*) FROM atGrundstueck;", cashConnection);
                    if (!hasEntries)
                        hasEntries = await HasTableEntriesAsync("SELECT Count(*) FROM atBodennutzungDetail;", cashConnection);
                    if (!hasEntries)
                        hasEntries = await HasTableEntriesAsync("SELECT Count(*) FROM atBodennutzung;", cashConnection);
                    if (!hasEntries)
                        hasEntries = await HasTableEntriesAsync("SELECT Count(*) FROM atBetrieb;", cashConnection);

                    var resultValue = hasEntries;

                    await Task.Run(() =>
                    {                       
                        cashConnection.Close();
                    });
                    return resultValue;
                }

            }
            catch (Exception exception)
            {
                Log.Warn(string.Format("HasData => Failed due to connection problems. Message: {0}, StackTrace: {1}", exception.Message, exception.StackTrace));
            }
            // Reached when opening threw or did not leave the connection in the Open state; both
            // count as no importable data.
            return false;
        }

        /// <summary>
        /// Any exception inside the try block, including a failed open or an unparsable mandant
        /// number, ends in HandleError, which clears the busy flag and reports the error.
        /// </summary>
        public async override Task ExecuteAsync(object parameter)
		{
			ViewModel.ManagementViewModel.IsBusy = true;
            if (CanExecute(parameter))
			{
				ImportCashCommandResult result = new ImportCashCommandResult();

				DatabasePath = parameter as string;
				// All fetched tables land in this one DataSet under their source table names, and
				// the whole set is what gets serialized for the import.
				DataSet dataSet = new DataSet();
				dataSet.DataSetName = "ElnoVanCash";
				OleDbConnection cashConnection = new OleDbConnection(string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};", DatabasePath));

				try
				{
					var selectAtwOutputBuchung = $"SELECT * FROM KHKMandant;";
					// One adapter is reused for every table: only SelectCommand.CommandText
					// changes between the Fill calls below, all on the same open connection.
					OleDbCommand selectMandantCommand = new OleDbCommand(selectAtwOutputBuchung, cashConnection);
					OleDbDataAdapter dataAdapter = new OleDbDataAdapter(selectMandantCommand);
                    await Task.Run(() =>
                    {
                        cashConnection.Open();
                    });
                    if (cashConnection.State == ConnectionState.Open)
					{
                        await Task.Run(() =>
                        {
                            dataAdapter.Fill(dataSet, "KHKMandant");
                        });

                        // These defaults remain when KHKMandant has no row with ID 0 or 103.
                        int mandantNumber = 0;
						string mandantSteuernummer = string.Empty;

						// KHKMandant is read as key/value rows, where the ID column selects the
						// meaning of Wert; IDs other than 0, 1 and 103 are ignored.
						foreach (DataRow row in dataSet.Tables["KHKMandant"].Rows)
						{
							// ID is cast directly to int, so a column of another type throws
							// InvalidCastException and the import ends in HandleError.
							switch ((int)row["ID"])
							{
							case 0:
								// A non-numeric Wert makes Convert.ToInt32 throw FormatException,
								// which aborts the import through the outer catch.
								mandantNumber = Convert.ToInt32(row["Wert"].ToString());
								break;
							case 1:
								string mandantName = row["Wert"].ToString();
								break;
							case 103:
								mandantSteuernummer = row["Wert"].ToString();
								// Dots are stripped, so a Wert of "12.345.678" becomes "12345678".
								if (mandantSteuernummer.Contains("."))
									mandantSteuernummer = mandantSteuernummer.Replace(".", "");
								break;
							}
						}

						// From here on, each table is read in its own try block, so a missing or
						// unreadable table only produces a warning and the import continues with
						// whatever tables were filled.
						try
						{
							dataAdapter.SelectCommand.CommandText = $"SELECT * FROM KHKSachkonten;";
                            await Task.Run(() =>
                            {
                                dataAdapter.Fill(dataSet, "KHKSachkonten");
                            });
                        }
						catch (Exception exception)
						{
							Log.Warn(string.Format("ImportInventarCommand => Failed because table 'KHKSachkonten' could not be read. Message: {0}, StackTrace: {1}", exception.Message, exception.StackTrace));
							//continue without writing mandant.
						}

						try
						{
							// Only rows whose KstPreset is 'R' are copied from KHKKostenstellen.
							dataAdapter.SelectCommand.CommandText = $"SELECT * FROM KHKKostenstellen WHERE KstPreset = 'R';";
                            await Task.Run(() =>
                            {
                                dataAdapter.Fill(dataSet, "KHKKostenstellen");
                            });
                        }
						catch (Exception exception)
						{
							Log.Warn(string.Format("ImportInventarCommand => Failed because table 'KHKKostenstellen' could not be read. Message: {0}, StackTrace: {1}", exception.Message, exception.StackTrace));
						}

						try
						{
							dataAdapter.SelectCommand.CommandText = $"SELECT * FROM KHKSteuertabelle;";
                            await Task.Run(() =>
                            {
                                dataAdapter.Fill(dataSet, "KHKSteuertabelle");
                            });
                        }
						catch (Exception exception)
						{
							Log.Warn(string.Format("ImportInventarCommand => Failed because table 'KHKSteuertabelle' could not be read. Message: {0}, StackTrace: {1}", exception.Message, exception.StackTrace));
						}
						try
						{
							// The seven tables from atwInventarBuchung through atBetrieb are the
							// ones HasData probes; here all of their rows are copied rather than
							// counted.
							dataAdapter.SelectCommand.CommandText = $"SELECT * FROM atwInventarBuchung;";
                            await Task.Run(() =>
                            {
                                dataAdapter.Fill(dataSet, "atwInventarBuchung");
                            });
                        }
						catch (Exception exception)
						{
							Log.Warn(string.Format("ImportInventarCommand => Failed because table 'atwInventarBuchung' could not be read. Message: {0}, StackTrace: {1}", exception.Message, exception.StackTrace));
						}

						try
						{
							dataAdapter.SelectCommand.CommandText = $"SELECT * FROM atwLieferungen;";
                            await Task.Run(() =>
                            {
                                dataAdapter.Fill(dataSet, "atwLieferungen");
                            });
                        }
						catch (Exception exception)
						{
							Log.Warn(string.Format("ImportInventarCommand => Failed because table 'atwLieferungen' could not be read. Message: {0}, StackTrace: {1}", exception.Message, exception.StackTrace));
						}

						try
						{
							dataAdapter.SelectCommand.CommandText = $"SELECT * FROM atwDivisoren;";
                            await Task.Run(() =>
                            {
                                dataAdapter.Fill(dataSet, "atwDivisoren");
                            });
                        }
						catch (Exception exception)
						{
							Log.Warn(string.Format("ImportInventarCommand => Failed because table 'atwDivisoren' could not be read. Message: {0}, StackTrace: {1}", exception.Message, exception.StackTrace));
						}

                        try
                        {
                            dataAdapter.SelectCommand.CommandText = $"SELECT * FROM atGrundstueck;";
                            await Task.Run(() =>
                            {
                                dataAdapter.Fill(dataSet, "atGrundstueck");
                            });
                        }
                        catch (Exception exception)
                        {
                            Log.Warn(string.Format("ImportInventarCommand => Failed because table 'atGrundstueck' could not be read. Message: {0}, StackTrace: {1}", exception.Message, exception.StackTrace));
                        }

                        try
                        {
                            dataAdapter.SelectCommand.CommandText = $"SELECT * FROM atBodennutzungDetail;";
                            await Task.Run(() =>
                            {
                                dataAdapter.Fill(dataSet, "atBodennutzungDetail");
                            });
                        }
                        catch (Exception exception)
                        {
                            Log.Warn(string.Format("ImportInventarCommand => Failed because table 'atBodennutzungDetail' could not be read. Message: {0}, StackTrace: {1}", exception.Message, exception.StackTrace));
                        }

                        try
                        {
                            dataAdapter.SelectCommand.CommandText = $"SELECT * FROM atBodennutzung;";
                            await Task.Run(() =>
                            {
                                dataAdapter.Fill(dataSet, "atBodennutzung");
                            });
                        }
                        catch (Exception exception)
                        {
                            Log.Warn(string.Format("ImportInventarCommand => Failed because table 'atBodennutzung' could not be read. Message: {0}, StackTrace: {1}", exception.Message, exception.StackTrace));
                        }

                        try
                        {
                            dataAdapter.SelectCommand.CommandText = $"SELECT * FROM atBetrieb;";
                            await Task.Run(() =>
                            {
                                dataAdapter.Fill(dataSet, "atBetrieb");
                            });
                        }
                        catch (Exception exception)
                        {
                            Log.Warn(string.Format("ImportInventarCommand => Failed because table 'atBetrieb' could not be read. Message: {0}, StackTrace: {1}", exception.Message, exception.StackTrace));
                        }

                        // The adapter is disposed and the connection closed before serializing,
                        // since the DataSet already holds every fetched row in memory.
                        await Task.Run(() =>
                        {
                            dataAdapter.Dispose();
                        });

                        await Task.Run(() =>
                        {
                            cashConnection.Close();
                        });
                        // A new ManagementImport is created for each run, so the event handlers
                        // attached below belong only to this import.
                        ManagementImport management = new ManagementImport();
                        using (MemoryStream memoryStream = new MemoryStream())
						using (TextWriter dsSerializer = new StreamWriter(memoryStream))
						{
							// The DataSet is serialized with XmlSerializer through the
							// StreamWriter into the memory stream.
							XmlSerializer xmlSerializer = new XmlSerializer(typeof(DataSet));
							xmlSerializer.Serialize(dsSerializer, dataSet);

							// The stream's bytes are decoded as UTF-8 and compressed with
							// Zip.CompressString to form the string payload sent to the import.
							string xml = ELNOVAN.Common.Helper.Zip.CompressString(Encoding.UTF8.GetString(memoryStream.ToArray()));
														

							// The handlers are attached before the call so that status and
							// completion events raised during the import reach OnStatusChanged and
							// OnActionFinished; the saving and reloading happen there, not after
							// this await.
							management.StatusChanged += OnStatusChanged;
							management.ActionFinished += OnActionFinished;
							await management.ImportMandantFromCashAsync(xml, SecurityUserCache.Current);
                        }
					}
				}
				catch (Exception exception)
				{
					// Failures before the import call, and any exception thrown by the awaited
					// import call, are reported here with their stack trace.
					result.Success = false;
					result.Message = exception.Message;
					result.StackTrace = exception.StackTrace;
					HandleError(result);
				}                
			}
        }

    }
}
