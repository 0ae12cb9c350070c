using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.Common.DataPool;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Extensions;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.WinBiz;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.Model;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using WinBizLocalization = ELNOVAN.UI.Common.Localization.CommonLocalization;

namespace ELNOVAN.UI.Common.Helper
{
    public static class WinBizToDataPoolHelper
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static readonly int PieceElementCode = 20;

        /// <summary>
        /// Checks if the data of the selected year are available in the WinBiz database.
        /// </summary>
        /// <param name="databasePath"></param>
        /// <param name="businessYear"></param>
        /// <returns></returns>
        public static async Task<WinBizCheckResult> CanSendWinBizToDataPoolAsync(string databasePath, int businessYear)
        {
            // The tables are checked in this order, and the first missing one ends the check. Only
            // that table and its path are reported.
            foreach (string table in new List<string> { "parametr.dbf", "ecriture.dbf", "ecr_ana.dbf", "csh_flow.dbf", "cfw_acc.dbf", "centchg.dbf", "plan.dbf", "amortiss.dbf", "amo_ope.dbf", "amo_det.dbf" })
            {
                if (!IsTableAvailable(databasePath, businessYear, table))
                {
                    // Each table is expected under the year subfolder, for example
                    // databasePath\<year>\plan.dbf.
                    string path = GetPath(databasePath, businessYear, table);
                    Log.Warn($"WinBizToDataPoolHelper.{nameof(CanSendWinBizToDataPoolAsync)} => Missing table {table} on file system at {path}.");

                    return new WinBizCheckResult
                    {
                        Successful = false,
                        ErrorMessage = string.Format(WinBizLocalization.WinBizMissingTable, table, path)
                    };
                }
            }

            return new WinBizCheckResult { Successful = true };
        }

        /// <summary>
        /// Gets the WinBiz data.
        /// </summary>
        /// <param name="databasePath"></param>
        /// <param name="businessYear"></param>
        /// <returns></returns>
        public static async Task<WinBizDataPoolEntity> GetWinBizDataAsync(string databasePath, int businessYear)
        {
            WinBizDataPoolEntity entity = new WinBizDataPoolEntity();
            // These reads run one after another. Each reader catches its own errors, so a failing
            // table yields null or an empty list instead of aborting the whole read.
            entity.MandantNumber = await GetMandantNumberAsync(databasePath, businessYear); ;
            entity.OperationalData = await GetWinBizParameterAsync(databasePath, businessYear);
            entity.JournalEntries = await GetJournalEntriesAsync(databasePath, businessYear);
            entity.NominalAccounts = await GetNominalAccountsAsync(databasePath, businessYear);
            entity.CostUnits = await GetCostUnitsAsync(databasePath, businessYear);
            entity.AssetInventories = await GetAssetInventoriesAsync(databasePath, businessYear);

            return entity;
        }

        /// <summary>
        /// Writes the inventory entries as bookings into the WinBiz journal.
        /// </summary>
        /// <param name="databasePath"></param>
        /// <param name="businessYear"></param>
        /// <param name="inventoryEntries"></param>
        /// <param name="office"></param>
        /// <param name="eigenschaftList"></param>
        /// <param name="hasCostUnits"></param>
        /// <param name="mandantNumber"></param>
        /// <returns></returns>
        public static async Task<WriteInventoriesResult> WriteInventoriesToWinBizAsync(string databasePath, int businessYear, List<Inventar> inventoryEntries, Office office, List<AtEigenschaft> eigenschaftList, bool hasCostUnits, int mandantNumber)
        {
            int errorCode = 0;
            try
            {
                string exerciceTable = "exercice.dbf";
                // The exercise table sits in a "SYS" folder two levels above databasePath. For
                // example, databasePath "D:\wb\data\firm" gives "D:\wb\SYS". It is read without
                // the year subfolder, so ignoreBusinessYear must be true.
                string systemPath = Path.Combine(Directory.GetParent(Directory.GetParent(databasePath).FullName).FullName, "SYS");
                DataSet exerciceDataSet = await GetDataAsync(systemPath, businessYear, exerciceTable, $"WHERE EXC_DOSSIE = {mandantNumber} AND EXC_ANNEE = {businessYear}", ignoreBusinessYear: true);

                bool isLocked = false;
                // Only the first matching row counts. If no row matches, the year is treated as
                // open and the write goes ahead. If the DataSet comes back null, this line throws
                // and the outer catch returns error code 0.
                foreach (DataRow dataRow in exerciceDataSet.Tables[exerciceTable].Rows)
                {
                    isLocked = (bool)dataRow["EXC_ISBCL"];
                    break;
                }

                if (isLocked)
                {
                    return new WriteInventoriesResult
                    {
                        Successful = false,
                        WriteInventoryDataResult = new WebApiResult { Successful = false, ErrorCode = WinBizErrorCodes.WriteInventoriesLocked }
                    };
                }

                string journalTableName = "ecriture.dbf";
                // Rows written by this method carry JOURNAL 'x' and a PIÈCE starting with "F-"
                // (see the insert below). This filter finds them, so a second run replaces the
                // earlier export instead of adding to it. Keep it in step with the values used in
                // the insert.
                string inventoryJournalWhere = "WHERE Journal = 'x' AND PIÈCE LIKE 'F-%'";
                errorCode = WinBizErrorCodes.CanNotReadInventories;
                DataTable inventoryJournalTable = (await GetDataAsync(databasePath, businessYear, journalTableName, inventoryJournalWhere)).Tables[journalTableName];

                string costJournalTableName = "ecr_ana.dbf";
                // The cost rows must be deleted before the journal rows, because their ea_numero
                // values are taken from the ECR_ANA column of those journal rows. Once the journal
                // rows are gone, the link is lost.
                errorCode = WinBizErrorCodes.CanNotDeleteCostJournal;
                foreach (DataRow dataRow in inventoryJournalTable.Rows)
                {
                    decimal costJournalIndex = (decimal)dataRow["ECR_ANA"];
                    // A journal row with ECR_ANA 0 deletes any cost row whose ea_numero is 0.
                    if (!await UpdateDatabaseAsync(databasePath, businessYear, costJournalTableName, $"DELETE FROM {costJournalTableName} WHERE ea_numero = {costJournalIndex}"))
                    {
                        throw new InvalidOperationException($"Could not delete cost journal rows with ea_numero {costJournalIndex}.");
                    }
                }

                errorCode = WinBizErrorCodes.CanNotDeleteJournal;
                // The data source path is built from the cost journal table name, while the
                // statement deletes from the journal table.
                if (!await UpdateDatabaseAsync(databasePath, businessYear, costJournalTableName, $"DELETE FROM {journalTableName} {inventoryJournalWhere}"))
                {
                    throw new InvalidOperationException("Could not delete the earlier inventory bookings from the journal.");
                }

                errorCode = WinBizErrorCodes.CanNotReadWinBizData;
                // The tables are read again after the deletions. Account checks and the next free
                // numbers then reflect the journal without the old inventory bookings.
                DataTable costJournalTable = (await GetDataAsync(databasePath, businessYear, costJournalTableName)).Tables[costJournalTableName];
                List<WinBizNominalAccount> nominalAccounts = await GetNominalAccountsAsync(databasePath, businessYear);
                List<WinBizJournalEntry> journalEntries = await GetJournalEntriesAsync(databasePath, businessYear);
                List<WinBizCostJournal> costJournal = await GetCostJournalAsync(databasePath, businessYear);

                // The next journal number continues after the higher of the two existing numbering
                // columns. For example, a max JournalId of 120 and a max EcrNumero of 118 give 121
                // for the first new booking. An empty or unreadable journal starts at 1.
                decimal journalNumber = journalEntries != null && journalEntries.Count > 0
                    ? Math.Max(journalEntries.Max(j => j.JournalId), journalEntries.Max(j => j.EcrNumero))
                    : 0;
                // The cost numbers continue after the highest existing index. They are incremented
                // for every written booking, even one without a cost unit, so the cost numbers
                // used can have gaps (e.g. 5, then 7).
                int costJournalNumber = costJournal != null && costJournal.Count > 0 ? (int)costJournal.Max(c => c.Index) : 0;

                foreach (Inventar inventoryEntry in inventoryEntries)
                {
                    // Both accounts must be given and must match an account number in the chart of
                    // accounts exactly; account numbers are stored trimmed.
                    bool accountsSet = !string.IsNullOrWhiteSpace(inventoryEntry.Konto) && !string.IsNullOrWhiteSpace(inventoryEntry.Gegenkonto);
                    bool accountsFound = accountsSet
                        && nominalAccounts.Any(n => n.AccountNumber == inventoryEntry.Konto)
                        && nominalAccounts.Any(n => n.AccountNumber == inventoryEntry.Gegenkonto);

                    // Entries that fail the checks are skipped and do not use up a journal or cost
                    // number. An amount that is not greater than zero, including a missing one, is
                    // never exported.
                    if (!accountsFound || !(inventoryEntry.Betrag > 0))
                    {
                        if (!accountsSet)
                        {
                            Log.Warn($"The account {inventoryEntry.Konto} or the contra account {inventoryEntry.Gegenkonto} was not set in the entry with id {inventoryEntry.InventarID} and text {inventoryEntry.Buchungstext}");
                        }
                        else if (!accountsFound)
                        {
                            Log.Warn($"The account {inventoryEntry.Konto} or the contra account {inventoryEntry.Gegenkonto} was not found in WinBiz (Id {inventoryEntry.InventarID}, Text {inventoryEntry.Buchungstext})");
                        }
                        else if (inventoryEntry.Betrag <= 0)
                        {
                            Log.Warn($"The amount {inventoryEntry.Betrag} was zero or lower --> Cannot export to Winbiz (Id {inventoryEntry.InventarID}, Text {inventoryEntry.Buchungstext})");
                        }

                        continue;
                    }

                    errorCode = WinBizErrorCodes.ErrorWhileCalculatingInventoryData;
                    string debitAccount = inventoryEntry.Konto;
                    string creditAccount = inventoryEntry.Gegenkonto;
                    bool isSwapped = false;
                    // An account beginning with "2" is never kept on the debit side. Konto and
                    // Gegenkonto trade places, and isSwapped later turns the cost amount from
                    // credit to debit.
                    if (debitAccount.StartsWith("2"))
                    {
                        isSwapped = true;
                        debitAccount = inventoryEntry.Gegenkonto;
                        creditAccount = inventoryEntry.Konto;
                    }

                    // In booking method 1, bookings against accounts 2800–2899 are routed through
                    // account 2818. For example, debit 2850 / credit 1000 becomes debit 2850 /
                    // credit 2818. Substring(0, 4) throws for an account shorter than four
                    // characters; the outer catch then reports ErrorWhileCalculatingInventoryData.
                    if (office?.WinBizInventoryBookingMethod == (int)WinBizInventoryBookingMethod.AllDemarcationTo2818)
                    {
                        if (int.TryParse(debitAccount.Substring(0, 4), out int debitNumber) && debitNumber >= 2800 && debitNumber <= 2899)
                        {
                            creditAccount = "2818";
                        }

                        // This runs after the debit check, so a credit of 2818 set just above is
                        // left alone by the != 2818 test.
                        if (int.TryParse(creditAccount.Substring(0, 4), out int creditNumber) && creditNumber >= 2800 && creditNumber <= 2899 && creditNumber != 2818)
                        {
                            debitAccount = "2818";
                        }
                    }

                    // In booking method 2, 2818 is moved from the credit side to the debit side.
                    // For example, debit 1000 / credit 2818 becomes debit 2818 / credit 1000.
                    if (office?.WinBizInventoryBookingMethod == (int)WinBizInventoryBookingMethod.SollAlways2818 && creditAccount == "2818")
                    {
                        creditAccount = debitAccount;
                        debitAccount = "2818";
                    }

                    string bookingText = inventoryEntry.Buchungstext;
                    // Count takes priority over weight. A booking with neither keeps the plain
                    // booking text.
                    decimal quantity = inventoryEntry.Anzahl ?? inventoryEntry.Gewicht ?? 0;
                    if (quantity > 0)
                    {
                        string unitText = GetUnitText(eigenschaftList, inventoryEntry.Einheit);
                        // The longer text with pieces and weight is used only when a weight is
                        // given and the unit is not the piece unit. Otherwise the text shows the
                        // count alone.
                        if (inventoryEntry.Gewicht > 0 && inventoryEntry.Einheit != PieceElementCode)
                        {
                            bookingText = string.Format(WinBizLocalization.WinBizBookingTextWithPieces, bookingText, inventoryEntry.Anzahl, inventoryEntry.Gewicht, unitText, inventoryEntry.Preis);
                        }
                        else
                        {
                            bookingText = string.Format(WinBizLocalization.WinBizBookingTextWithoutPieces, bookingText, inventoryEntry.Anzahl, unitText, inventoryEntry.Preis);
                        }
                    }

                    journalNumber++;
                    costJournalNumber++;
                    // Inventory kind 1 is booked on the first day of the current accounting
                    // period. Every other kind is booked on the last day.
                    DateTime bookingDate = inventoryEntry.InventarArt == (int)InventoryKind.InitialInventory ? SecurityUserCache.Current.CurrentAccountingDateBegin : SecurityUserCache.Current.CurrentAccountingDateEnd;
                    // Whether an entry has a cost unit decides two things: whether ECR_ANA links
                    // to a cost row, and whether a cost row is written.
                    bool hasCostUnit = !string.IsNullOrWhiteSpace(inventoryEntry.Kostenträger);

                    errorCode = WinBizErrorCodes.CanNotInsertJournal;
                    // OLE DB binds "?" placeholders by position, not by name. The parameters must
                    // be added in exactly the order of this column list, and the counts must match
                    // (38 columns, 38 placeholders).
                    string journalSql = $"INSERT INTO {journalTableName} (MULTIPLE, ECR_NUMERO, numéro, ECR_NOLINE, DATE, PIÈCE, libellé, CPT_DÉBIT, CPT_CRÉDIT, MONTANT, JOURNAL, ECR_MONNAI, ECR_COURS, ECR_MONMNT, ECR_MONQTE, ECR_TVATYP, ECR_TVATX, ECR_TVAMNT, ECR_TVABN, ECR_TVADC, ECR_TVAPT, ECR_TVAARR, ECR_TVAMOD, ECR_ANA, ECR_DIVER1, ECR_VERROU, ECR_REF1, ECR_REF2, ECR_REF1DC, ECR_REF2DC, ECR_TYPE_D, ECR_TYPE_C, ECR_MON_OP, ECR_DIVER2, ECR_VTNUM, ECR_VTCODE, ECR_EXT, ECR_CAMTR) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
                    OleDbConnection journalConnection = new OleDbConnection($"Provider=VFPOLEDB.1;Data Source={GetPath(databasePath, businessYear, journalTableName)};Collating Sequence=machine");
                    OleDbCommand journalCommand = new OleDbCommand(journalSql, journalConnection);
                    journalCommand.Parameters.Add("MULTIPLE", OleDbType.Boolean).Value = false;
                    journalCommand.Parameters.Add("ECR_NUMERO", OleDbType.Decimal).Value = journalNumber;
                    // numéro and ECR_NUMERO get the same value. Both are read back when the next
                    // free number is worked out.
                    journalCommand.Parameters.Add("numéro", OleDbType.Decimal).Value = journalNumber;
                    journalCommand.Parameters.Add("ECR_NOLINE", OleDbType.Decimal).Value = 1;
                    journalCommand.Parameters.Add("DATE", OleDbType.Date).Value = bookingDate;
                    // The "F-" prefix and the JOURNAL value "x" are what the delete filter above
                    // uses to find these rows on the next run.
                    journalCommand.Parameters.Add("PIÈCE", OleDbType.Char).Value = "F-" + inventoryEntry.Belegnummer;
                    journalCommand.Parameters.Add("libellé", OleDbType.Char).Value = bookingText;
                    journalCommand.Parameters.Add("CPT_DÉBIT", OleDbType.Char).Value = debitAccount;
                    journalCommand.Parameters.Add("CPT_CRÉDIT", OleDbType.Char).Value = creditAccount;
                    journalCommand.Parameters.Add("MONTANT", OleDbType.Decimal).Value = inventoryEntry.Betrag;
                    journalCommand.Parameters.Add("JOURNAL", OleDbType.Char).Value = "x";
                    journalCommand.Parameters.Add("ECR_MONNAI", OleDbType.Decimal).Value = 0;
                    journalCommand.Parameters.Add("ECR_COURS", OleDbType.Decimal).Value = 0;
                    journalCommand.Parameters.Add("ECR_MONMNT", OleDbType.Decimal).Value = 0;
                    journalCommand.Parameters.Add("ECR_MONQTE", OleDbType.Decimal).Value = 0;
                    journalCommand.Parameters.Add("ECR_TVATYP", OleDbType.Decimal).Value = 1;
                    journalCommand.Parameters.Add("ECR_TVATX", OleDbType.Decimal).Value = 0;
                    journalCommand.Parameters.Add("ECR_TVAMNT", OleDbType.Decimal).Value = 0;
                    journalCommand.Parameters.Add("ECR_TVABN", OleDbType.Decimal).Value = 0;
                    journalCommand.Parameters.Add("ECR_TVADC", OleDbType.Char).Value = string.Empty;
                    journalCommand.Parameters.Add("ECR_TVAPT", OleDbType.Decimal).Value = 0;
                    journalCommand.Parameters.Add("ECR_TVAARR", OleDbType.Decimal).Value = 1;
                    journalCommand.Parameters.Add("ECR_TVAMOD", OleDbType.Decimal).Value = 0;
                    // 0 means no cost row is linked. Otherwise this links to the ea_numero written
                    // below. The link is set from the entry's cost unit alone, even when
                    // hasCostUnits is false and no cost row is then written.
                    journalCommand.Parameters.Add("ECR_ANA", OleDbType.Decimal).Value = hasCostUnit ? costJournalNumber : 0;
                    journalCommand.Parameters.Add("ECR_DIVER1", OleDbType.Decimal).Value = 0;
                    journalCommand.Parameters.Add("ECR_VERROU", OleDbType.Boolean).Value = true;
                    journalCommand.Parameters.Add("ECR_REF1", OleDbType.Char).Value = string.Empty;
                    journalCommand.Parameters.Add("ECR_REF2", OleDbType.Char).Value = string.Empty;
                    journalCommand.Parameters.Add("ECR_REF1DC", OleDbType.Decimal).Value = 0;
                    journalCommand.Parameters.Add("ECR_REF2DC", OleDbType.Decimal).Value = 0;
                    journalCommand.Parameters.Add("ECR_TYPE_D", OleDbType.Char).Value = string.Empty;
                    journalCommand.Parameters.Add("ECR_TYPE_C", OleDbType.Char).Value = string.Empty;
                    journalCommand.Parameters.Add("ECR_MON_OP", OleDbType.Decimal).Value = 1;
                    journalCommand.Parameters.Add("ECR_DIVER2", OleDbType.Decimal).Value = 0;
                    journalCommand.Parameters.Add("ECR_VTNUM", OleDbType.Decimal).Value = 0;
                    journalCommand.Parameters.Add("ECR_VTCODE", OleDbType.Char).Value = string.Empty;
                    journalCommand.Parameters.Add("ECR_EXT", OleDbType.Decimal).Value = 0;
                    journalCommand.Parameters.Add("ECR_CAMTR", OleDbType.Char).Value = "0";

                    // Each booking opens and closes its own connection. Rows already written stay
                    // in place if a later one fails.
                    try
                    {
                        journalConnection.Open();
                        journalCommand.ExecuteNonQuery();
                    }
                    catch (Exception exception)
                    {
                        Log.Warn($"{nameof(WriteInventoriesToWinBizAsync)} => Exception occured while writing into winbiz. Message: {exception.Message}, StackTrace: {exception.StackTrace}");
                        // A failed insert ends the loop without writing the remaining entries. The
                        // method then returns a failed result.
                        throw;
                    }
                    finally
                    {
                        journalConnection.Close();
                    }

                    // A cost row is written only when the entry has a cost unit and the caller
                    // enables cost units.
                    if (!hasCostUnit || !hasCostUnits)
                    {
                        continue;
                    }

                    errorCode = WinBizErrorCodes.CanNotInsertCostJournal;
                    // Placeholders are positional here too, so the Add calls must follow this
                    // column order.
                    string costJournalSql = $"INSERT INTO {costJournalTableName} (ea_numero, ea_schema, ea_type, ea_compte, ea_mnt_cre, ea_mnt_deb, ea_taux, ea_total, ea_diskey) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?)";
                    OleDbConnection costJournalConnection = new OleDbConnection($"Provider=VFPOLEDB.1;Data Source={GetPath(databasePath, businessYear, costJournalTableName)};Collating Sequence=machine");
                    OleDbCommand costJournalCommand = new OleDbCommand(costJournalSql, costJournalConnection);
                    costJournalCommand.Parameters.Add("ea_numero", OleDbType.Decimal).Value = costJournalNumber;
                    costJournalCommand.Parameters.Add("ea_schema", OleDbType.Decimal).Value = 0;
                    costJournalCommand.Parameters.Add("ea_type", OleDbType.Decimal).Value = 0;
                    costJournalCommand.Parameters.Add("ea_compte", OleDbType.Char).Value = inventoryEntry.Kostenträger;
                    // The cost amount lands on the opposite side when the accounts were swapped.
                    // The full amount is posted at rate 100, so the total equals the amount.
                    costJournalCommand.Parameters.Add("ea_mnt_cre", OleDbType.Decimal).Value = isSwapped ? 0m : inventoryEntry.Betrag;
                    costJournalCommand.Parameters.Add("ea_mnt_deb", OleDbType.Decimal).Value = isSwapped ? inventoryEntry.Betrag : 0m;
                    costJournalCommand.Parameters.Add("ea_taux", OleDbType.Decimal).Value = 100;
                    costJournalCommand.Parameters.Add("ea_total", OleDbType.Decimal).Value = inventoryEntry.Betrag;
                    costJournalCommand.Parameters.Add("ea_diskey", OleDbType.Decimal).Value = 0;

                    try
                    {
                        costJournalConnection.Open();
                        costJournalCommand.ExecuteNonQuery();
                    }
                    catch (Exception exception)
                    {
                        Log.Warn($"{nameof(WriteInventoriesToWinBizAsync)} => Exception occured while writing cost units into winbiz. Message: {exception.Message}, StackTrace: {exception.StackTrace}");
                        // As with the journal, a failure stops the loop and the result is
                        // reported as failed. The journal row written just before keeps its
                        // ECR_ANA link.
                        throw;
                    }
                    finally
                    {
                        costJournalConnection.Close();
                    }
                }

                return new WriteInventoriesResult
                {
                    Successful = true,
                    WriteInventoryDataResult = new WebApiResult { ErrorCode = 0, Successful = true }
                };
            }
            catch (Exception exception)
            {
                Log.Warn($"{nameof(WinBizToDataPoolHelper)}.{nameof(WriteInventoriesToWinBizAsync)} => Exception occured while writing inventories to WinBiz. Message: {exception.Message}, StackTrace: {exception.StackTrace}");
                return new WriteInventoriesResult
                {
                    Successful = false,
                    WriteInventoryDataResult = new WebApiResult { ErrorCode = errorCode, Successful = false }
                };
            }
        }

        /// <summary>
        /// Gets the mandant number.
        /// </summary>
        /// <param name="databasePath"></param>
        /// <param name="businessYear"></param>
        /// <returns></returns>
        private static async Task<int?> GetMandantNumberAsync(string databasePath, int businessYear)
        {
            try
            {
                Log.Info($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetMandantNumberAsync)} => Started.");
                string table = "dos_info.dbf";

                // dos_info.dbf is read from databasePath itself, not from the year subfolder. Only
                // the first row is used. No rows or an error give null.
                DataSet dataSet = await GetDataAsync(databasePath, businessYear, table, ignoreBusinessYear: true);
                foreach (DataRow dataRow in dataSet.Tables[table].Rows)
                {
                    decimal number = (decimal)dataRow["dos_numero"];
                    Log.Info($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetMandantNumberAsync)} => Successfully finished. Mandant Number: {number}");
                    return (int)number;
                }
            }
            catch (Exception exception)
            {
                Log.Warn($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetMandantNumberAsync)} => Exception occured while getting Mandant number. Message: {exception.Message}, StackTrace: {exception.StackTrace}");
            }

            return null;
        }

        /// <summary>
        /// Gets the WinBiz parameters.
        /// </summary>
        /// <param name="databasePath"></param>
        /// <param name="businessYear"></param>
        /// <returns></returns>
        private static async Task<WinBizOperationalData> GetWinBizParameterAsync(string databasePath, int businessYear)
        {
            try
            {
                Log.Info($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetWinBizParameterAsync)} => Started.");
                string table = "parametr.dbf";
                // Only these eight parameter codes are loaded. All other codes in the table are
                // ignored.
                string where = "WHERE pa_code IN ('representativelanguage', 'representativecanton', 'representativelegalform', 'representativepropertytype', 'representativerentalvalue', 'representativecoefficient', 'representativededuction', 'representativefiduciarynumber')";

                DataSet dataSet = await GetDataAsync(databasePath, businessYear, table, where);
                DataTable dataTable = dataSet.Tables[table];

                WinBizOperationalData winBizOperationalData = new WinBizOperationalData();

                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // pa_code is trimmed before the switch, but pa_valeur is parsed as stored, so
                    // int.TryParse must accept its padding.
                    string code = (string)dataRow["pa_code"];
                    string valueString = (string)dataRow["pa_valeur"];

                    switch (code.Trim())
                    {
                        case "representativelanguage":
                            // A value that is not an integer is skipped, and that property keeps
                            // its default. The continue moves to the next row. If a code appears
                            // twice, the last parsable value wins.
                            if (!int.TryParse(valueString, out int language)) continue;
                            winBizOperationalData.Language = language;
                            break;
                        case "representativecanton":
                            if (!int.TryParse(valueString, out int canton)) continue;
                            winBizOperationalData.Canton = canton;
                            break;
                        case "representativelegalform":
                            if (!int.TryParse(valueString, out int legalForm)) continue;
                            winBizOperationalData.LegalForm = legalForm;
                            break;
                        case "representativepropertytype":
                            if (!int.TryParse(valueString, out int ownershipType)) continue;
                            winBizOperationalData.OwnershipType = ownershipType;
                            break;
                        case "representativerentalvalue":
                            if (!int.TryParse(valueString, out int rentalValue)) continue;
                            winBizOperationalData.RentalValue = rentalValue;
                            break;
                        case "representativecoefficient":
                            if (!int.TryParse(valueString, out int coefficient)) continue;
                            winBizOperationalData.Coefficient = coefficient;
                            break;
                        case "representativededuction":
                            if (!int.TryParse(valueString, out int residenceDeduction)) continue;
                            winBizOperationalData.ResidenceDeduction = residenceDeduction;
                            break;
                        case "representativefiduciarynumber":
                            if (!int.TryParse(valueString, out int officeNumber)) continue;
                            winBizOperationalData.OfficeNumber = officeNumber;
                            break;
                    }
                }

                Log.Info($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetWinBizParameterAsync)} => Successfully finished. Office Number: {winBizOperationalData.OfficeNumber}");
                return winBizOperationalData;
            }
            catch (Exception exception)
            {
                Log.Warn($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetWinBizParameterAsync)} => Exception occured while getting WinBiz parameters. Message: {exception.Message}, StackTrace: {exception.StackTrace}");
            }

            return null;
        }

        /// <summary>
        /// Gets the journal lines,
        /// </summary>
        /// <param name="databasePath"></param>
        /// <param name="businessYear"></param>
        /// <returns></returns>
        private static async Task<List<WinBizJournalEntry>> GetJournalEntriesAsync(string databasePath, int businessYear)
        {
            List<WinBizJournalEntry> journalEntries = new List<WinBizJournalEntry>();
            try
            {
                Log.Info($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetJournalEntriesAsync)} => Started.");

                // Cash flow accounts and cost rows are loaded once up front, then matched in
                // memory to every journal row.
                List<WinBizCashflowAccount> cashflows = await GetCashflowAccountsAsync(databasePath, businessYear);
                List<WinBizCostJournal> costUnits = await GetCostJournalAsync(databasePath, businessYear);

                string table = "ecriture.dbf";

                DataSet dataSet = await GetDataAsync(databasePath, businessYear, table);
                DataTable dataTable = dataSet.Tables[table];

                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // Columns 2 and 6–8 are read by position because their names contain accented
                    // characters. A change in column order in ecriture.dbf would shift these
                    // values.
                    decimal journalId = (decimal)dataRow[2];
                    decimal ecrNumero = (decimal)dataRow["ECR_NUMERO"];
                    string bookingType = (string)dataRow["JOURNAL"];
                    DateTime bookingDate = (DateTime)dataRow["DATE"];
                    string bookingText = (string)dataRow[6];
                    string debitAccount = (string)dataRow[7];
                    string creditAccount = (string)dataRow[8];
                    decimal amount = (decimal)dataRow["MONTANT"];
                    decimal vatType = (decimal)dataRow["ECR_TVATYP"];
                    decimal vatAmount = (decimal)dataRow["ECR_TVAMNT"];
                    decimal vatMethod = (decimal)dataRow["ECR_TVABN"];
                    // ECR_ANA is the link to the cost journal row whose index matches. A row with
                    // no match gets a null CostJournal.
                    decimal cashflowLink = (decimal)dataRow["ECR_ANA"];

                    WinBizJournalEntry journalEntry = new WinBizJournalEntry
                    {
                        JournalId = journalId,
                        EcrNumero = ecrNumero,
                        BookingType = bookingType?.Trim(),
                        BookingDate = bookingDate,
                        BookingText = bookingText?.Trim(),
                        DebitAccount = debitAccount?.Trim(),
                        CreditAccount = creditAccount?.Trim(),
                        Amount = amount,
                        VatType = vatType,
                        VatAmount = vatAmount,
                        VatMethod = vatMethod,
                        CostJournal = costUnits.Find(c => c.Index == cashflowLink)
                    };

                    journalEntry.CashflowAccounts = new List<WinBizCashflowAccount>();
                    // Cash flow accounts are attached only when both accounts compare at or below
                    // "8999". This is a string comparison, so "10000" also passes and "9000" does
                    // not. A null account here throws, and the catch returns the entries collected
                    // so far.
                    if (journalEntry.DebitAccount.CompareTo("8999") < 1 && journalEntry.CreditAccount.CompareTo("8999") < 1)
                    {
                        // Every range containing the debit account is added, then every range
                        // containing the credit account. The same cash flow can therefore appear
                        // twice, and ranges are compared as strings too.
                        journalEntry.CashflowAccounts.AddRange(cashflows.FindAll(a => a.AccountFrom.CompareTo(journalEntry.DebitAccount) <= 0 && a.AccountTo.CompareTo(journalEntry.DebitAccount) >= 0));
                        journalEntry.CashflowAccounts.AddRange(cashflows.FindAll(a => a.AccountFrom.CompareTo(journalEntry.CreditAccount) <= 0 && a.AccountTo.CompareTo(journalEntry.CreditAccount) >= 0));
                    }

                    journalEntries.Add(journalEntry);
                }

                Log.Info($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetJournalEntriesAsync)} => Successfully finished. Count: {journalEntries.Count}");
            }
            catch (Exception exception)
            {
                // On an error the entries read before the failing row are still returned, not an
                // empty list.
                Log.Warn($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetJournalEntriesAsync)} => Exception occured while getting journal entries. Message: {exception.Message}, StackTrace: {exception.StackTrace}");
            }

            return journalEntries;
        }

        /// <summary>
        /// Gets the cost journal.
        /// </summary>
        /// <param name="databasePath"></param>
        /// <param name="businessYear"></param>
        /// <returns></returns>
        private static async Task<List<WinBizCostJournal>> GetCostJournalAsync(string databasePath, int businessYear)
        {
            List<WinBizCostJournal> costEntries = new List<WinBizCostJournal>();
            try
            {
                Log.Info($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetCostJournalAsync)} => Started.");

                string table = "ecr_ana.dbf";

                DataSet dataSet = await GetDataAsync(databasePath, businessYear, table);
                DataTable dataTable = dataSet.Tables[table];

                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // EA_NUMERO is the index that ECR_ANA in the journal refers to. Several cost
                    // rows may share one index, but only the first is matched.
                    decimal numero = (decimal)dataRow["EA_NUMERO"];
                    string account = (string)dataRow["EA_COMPTE"];
                    decimal amountDebit = (decimal)dataRow["EA_MNT_DEB"];
                    decimal amountCredit = (decimal)dataRow["EA_MNT_CRE"];

                    WinBizCostJournal costUnit = new WinBizCostJournal
                    {
                        Index = numero,
                        CostUnitAccountNr = account?.Trim(),
                        AmountDebit = amountDebit,
                        AmountCredit = amountCredit,
                    };

                    costEntries.Add(costUnit);
                }

                Log.Info($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetCostJournalAsync)} => Successfully finished. Count: {costEntries.Count}");
            }
            catch (Exception exception)
            {
                Log.Warn($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetCostJournalAsync)} => Exception occured while getting cost journal. Message: {exception.Message}, StackTrace: {exception.StackTrace}");
            }

            return costEntries;
        }

        /// <summary>
        /// Gets the cashflows.
        /// </summary>
        /// <param name="databasePath"></param>
        /// <param name="businessYear"></param>
        /// <returns></returns>
        private static async Task<List<WinBizCashflow>> GetCashflowAsync(string databasePath, int businessYear)
        {
            Log.Info($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetCashflowAsync)} => Started.");

            List<WinBizCashflow> cashflows = new List<WinBizCashflow>();
            try
            {
                string table = "csh_flow.dbf";

                DataSet dataSet = await GetDataAsync(databasePath, businessYear, table);
                DataTable dataTable = dataSet.Tables[table];

                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // CF_CODE is trimmed without a null check. A null code throws and ends the
                    // read with the cash flows gathered so far.
                    string fond = (string)dataRow["CF_CODE"];
                    decimal index = (decimal)dataRow["CF_NUMERO"];

                    WinBizCashflow cashflow = new WinBizCashflow
                    {
                        Fond = fond.Trim(),
                        Index = index
                    };

                    cashflows.Add(cashflow);
                }

                Log.Info($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetCashflowAsync)} => Successfully finished. Count: {cashflows.Count}");
            }
            catch (Exception exception)
            {
                Log.Warn($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetCashflowAsync)} => Exception occured while getting cashflows. Message: {exception.Message}, StackTrace: {exception.StackTrace}");
            }
            return cashflows;
        }

        /// <summary>
        /// Gets the cashflow accounts.
        /// </summary>
        /// <param name="databasePath"></param>
        /// <param name="businessYear"></param>
        /// <returns></returns>
        private static async Task<List<WinBizCashflowAccount>> GetCashflowAccountsAsync(string databasePath, int businessYear)
        {
            List<WinBizCashflowAccount> cashFlowAccounts = new List<WinBizCashflowAccount>();
            try
            {
                Log.Info($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetCashflowAccountsAsync)} => Started.");

                string table = "cfw_acc.dbf";
                // Cash flows are loaded first, so each account range can be bound to its cash flow
                // by index.
                List<WinBizCashflow> cashFlows = await GetCashflowAsync(databasePath, businessYear);

                DataSet dataSet = await GetDataAsync(databasePath, businessYear, table);
                DataTable dataTable = dataSet.Tables[table];

                foreach (DataRow dataRow in dataTable.Rows)
                {
                    decimal index = (decimal)dataRow["FW_CFLOW"];
                    string accountFrom = (string)dataRow["FW_ACC_STA"];
                    string accountTo = (string)dataRow["FW_ACC_END"];

                    WinBizCashflowAccount cashFlowAccount = new WinBizCashflowAccount
                    {
                        AccountFrom = accountFrom?.Trim(),
                        AccountTo = accountTo?.Trim(),
                        Cashflow = cashFlows.Find(c => c.Index == index)
                    };

                    // Ranges whose cash flow index has no matching cash flow are dropped.
                    if (cashFlowAccount.Cashflow != null)
                    {
                        cashFlowAccounts.Add(cashFlowAccount);
                    }
                }

                Log.Info($"{nameof(WinBizToDataPoolHelper)}.{nameof(WinBizCashflowAccount)} => Successfully finished. Count: {cashFlowAccounts.Count}");
            }
            catch (Exception exception)
            {
                Log.Warn($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetCashflowAccountsAsync)} => Exception occured while getting cashflow accounts. Message: {exception.Message}, StackTrace: {exception.StackTrace}");
            }
            return cashFlowAccounts;
        }

        /// <summary>
        /// Gets the nominal accounts.
        /// </summary>
        /// <param name="databasePath"></param>
        /// <param name="businessYear"></param>
        /// <returns></returns>
        private static async Task<List<WinBizNominalAccount>> GetNominalAccountsAsync(string databasePath, int businessYear)
        {
            List<WinBizNominalAccount> nominalAccounts = new List<WinBizNominalAccount>();
            try
            {
                Log.Info($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetNominalAccountsAsync)} => Started.");

                string table = "plan.dbf";

                DataSet dataSet = await GetDataAsync(databasePath, businessYear, table);
                DataTable dataTable = dataSet.Tables[table];

                foreach (DataRow dataRow in dataTable.Rows)
                {
                    decimal nominalAccountClass = (decimal)dataRow["CLASSE"];
                    decimal plaClass = (decimal)dataRow["PLA_CP"];
                    string accountNumber = (string)dataRow["NUMERO"];
                    decimal state = (decimal)dataRow["PLA_STATUS"];
                    string description = (string)dataRow["COMPTE"];

                    WinBizNominalAccount nominalAccount = new WinBizNominalAccount
                    {
                        NominalAccountClass = nominalAccountClass,
                        PlaClass = plaClass,
                        AccountNumber = accountNumber?.Trim(),
                        State = state,
                        Description = description?.Trim()
                    };

                    nominalAccounts.Add(nominalAccount);
                }

                Log.Info($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetNominalAccountsAsync)} => Successfully finished. Count: {nominalAccounts.Count}");
            }
            catch (Exception exception)
            {
                Log.Warn($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetNominalAccountsAsync)} => Exception occured while getting nominal accounts. Message: {exception.Message}, StackTrace: {exception.StackTrace}");
            }
            return nominalAccounts;
        }

        /// <summary>
        /// Gets the cost units.
        /// </summary>
        /// <param name="databasePath"></param>
        /// <param name="businessYear"></param>
        /// <returns></returns>
        private static async Task<List<WinBizCostUnit>> GetCostUnitsAsync(string databasePath, int businessYear)
        {
            List<WinBizCostUnit> costUnits = new List<WinBizCostUnit>();

            try
            {
                Log.Info($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetCostUnitsAsync)} => Started.");

                string table = "centchg.dbf";

                DataSet dataSet = await GetDataAsync(databasePath, businessYear, table);
                DataTable dataTable = dataSet.Tables[table];

                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // The cost unit number is read by position from the first column.
                    string accountNumber = (string)dataRow[0];
                    decimal state = (decimal)dataRow["CC_STATUS"];
                    string description = (string)dataRow["CC_TEXTE"];

                    WinBizCostUnit costUnit = new WinBizCostUnit
                    {
                        AccountNumber = accountNumber?.Trim(),
                        State = state,
                        Description = description?.Trim()
                    };

                    costUnits.Add(costUnit);
                }

                Log.Info($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetCostUnitsAsync)} => Successfully finished. Count: {costUnits.Count}");
            }
            catch (Exception exception)
            {
                Log.Warn($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetCostUnitsAsync)} => Exception occured while getting nominal accounts. Message: {exception.Message}, StackTrace: {exception.StackTrace}");
            }
            return costUnits;
        }

        /// <summary>
        /// Gets the asset inventories.
        /// </summary>
        /// <param name="databasePath"></param>
        /// <param name="businessYear"></param>
        /// <returns></returns>
        private static async Task<List<WinBizAssetInventory>> GetAssetInventoriesAsync(string databasePath, int businessYear)
        {
            List<WinBizAssetInventory> assetInventory = new List<WinBizAssetInventory>();
            try
            {
                Log.Info($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetAssetInventoriesAsync)} => Started.");

                List<WinBizAssetChange> changes = await GetAssetChangesAsync(databasePath, businessYear);
                List<WinBizExtraordinaryAmortization> amortizations = await GetExtraordinaryAmortizationsAsync(databasePath, businessYear);

                string table = "amortiss.dbf";
                // Assets with an empty code are excluded.
                string where = "WHERE AMO_CODE <> ''";

                DataSet dataSet = await GetDataAsync(databasePath, businessYear, table, where);
                DataTable dataTable = dataSet.Tables[table];

                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // The asset index comes from the first column. Extraordinary amortizations and
                    // changes are matched on it via AX_AMO and AO_AMONO.
                    decimal assetIndex = (decimal)dataRow[0];
                    string accountNumber = (string)dataRow["AMO_BILAN"];
                    decimal amortizationBeforeCurrentYear = (decimal)dataRow["AMO_AMORTI"];
                    decimal amortizationCurrentYear = (decimal)dataRow["AMO_MNT"];
                    decimal extraordinaryAmortizationAmount = (decimal)dataRow["AMO_DETMNT"];
                    decimal investments = (decimal)dataRow["AMO_INVEXE"];
                    decimal endValue = (decimal)dataRow["AMO_ENDVAL"];
                    decimal buyingYear = (decimal)dataRow["AMO_ANNEE"];
                    string code = (string)dataRow["AMO_CODE"];

                    WinBizAssetInventory inventory = new WinBizAssetInventory
                    {
                        Index = assetIndex,
                        AccountNumber = accountNumber?.Trim(),
                        AmortizationBeforeCurrentYear = amortizationBeforeCurrentYear,
                        AmortizationCurrentYear = amortizationCurrentYear,
                        ExtraordinaryAmortizationAmount = extraordinaryAmortizationAmount,
                        Investments = investments,
                        EndValue = endValue,
                        BuyingYear = buyingYear,
                        Code = code?.Trim(),
                        ExtraordinaryAmortizations = amortizations.FindAll(a => a.AssetIndex == assetIndex),
                        AssetChanges = changes.FindAll(c => c.AssetIndex == assetIndex)
                    };

                    assetInventory.Add(inventory);
                }

                Log.Info($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetAssetInventoriesAsync)} => Successfully finished. Count: {assetInventory.Count}");
            }
            catch (Exception exception)
            {
                Log.Warn($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetAssetInventoriesAsync)} => Exception occured while getting asset inventory. Message: {exception.Message}, StackTrace: {exception.StackTrace}");
            }

            return assetInventory;
        }

        /// <summary>
        /// Gets the asset changes.
        /// </summary>
        /// <param name="databasePath"></param>
        /// <param name="businessYear"></param>
        /// <returns></returns>
        private static async Task<List<WinBizAssetChange>> GetAssetChangesAsync(string databasePath, int businessYear)
        {
            List<WinBizAssetChange> assetChanges = new List<WinBizAssetChange>();
            try
            {
                Log.Info($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetAssetChangesAsync)} => Started.");

                string table = "amo_ope.dbf";
                // Only change types 3 and 5 are loaded; all other asset operations are left out.
                string where = "WHERE (AO_TYPE = 3 OR AO_TYPE = 5)";

                DataSet dataSet = await GetDataAsync(databasePath, businessYear, table, where);
                DataTable dataTable = dataSet.Tables[table];

                foreach (DataRow dataRow in dataTable.Rows)
                {
                    decimal type = (decimal)dataRow["AO_TYPE"];
                    decimal amono = (decimal)dataRow["AO_AMONO"];

                    WinBizAssetChange assetChange = new WinBizAssetChange
                    {
                        AssetIndex = amono,
                        Type = type
                    };

                    assetChanges.Add(assetChange);
                }

                Log.Info($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetAssetChangesAsync)} => Successfully finished. Count: {assetChanges.Count}");
            }
            catch (Exception exception)
            {
                Log.Warn($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetAssetChangesAsync)} => Exception occured while getting asset changes. Message: {exception.Message}, StackTrace: {exception.StackTrace}");
            }
            return assetChanges;
        }

        /// <summary>
        /// Gets the extraordinary amortizations.
        /// </summary>
        /// <param name="databasePath"></param>
        /// <param name="businessYear"></param>
        /// <returns></returns>
        private static async Task<List<WinBizExtraordinaryAmortization>> GetExtraordinaryAmortizationsAsync(string databasePath, int businessYear)
        {
            List<WinBizExtraordinaryAmortization> extraordinaryAmortizations = new List<WinBizExtraordinaryAmortization>();
            try
            {
                Log.Info($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetExtraordinaryAmortizationsAsync)} => Started.");

                string table = "amo_det.dbf";

                DataSet dataSet = await GetDataAsync(databasePath, businessYear, table);
                DataTable dataTable = dataSet.Tables[table];

                foreach (DataRow dataRow in dataTable.Rows)
                {
                    decimal assetIndex = (decimal)dataRow["AX_AMO"];
                    DateTime date = (DateTime)dataRow["AX_DATE"];
                    decimal amount = (decimal)dataRow["AX_MONTANT"];

                    WinBizExtraordinaryAmortization extraordinaryAmortization = new WinBizExtraordinaryAmortization
                    {
                        AssetIndex = assetIndex,
                        Date = date,
                        Amount = amount
                    };

                    extraordinaryAmortizations.Add(extraordinaryAmortization);
                }

                Log.Info($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetExtraordinaryAmortizationsAsync)} => Successfully finished. Count: {extraordinaryAmortizations.Count}");
            }
            catch (Exception exception)
            {
                Log.Warn($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetExtraordinaryAmortizationsAsync)} => Exception occured while getting extraordinary amortizations. Message: {exception.Message}, StackTrace: {exception.StackTrace}");
            }
            return extraordinaryAmortizations;
        }

        /// <summary>
        /// Gets data from a specific WinBIZ table.
        /// </summary>
        /// <param name="databasePath"></param>
        /// <param name="businessYear"></param>
        /// <param name="table"></param>
        /// <returns></returns>
        private static async Task<DataSet> GetDataAsync(string databasePath, int businessYear, string table, string where = null, bool ignoreBusinessYear = false)
        {
            try
            {
                // Returns null when the query fails. Callers that read .Tables on the result then
                // throw inside their own try blocks and fall back to their empty or partial
                // result.
                return await GetDataBySqlAsync(databasePath, businessYear, table, $"SELECT * FROM {table} {where ?? string.Empty};", ignoreBusinessYear);
            }
            catch (Exception exception)
            {
                Log.Warn($"WinBizToDataPoolHelper.{nameof(GetDataAsync)} => Exception occured while getting WinBiz data. Message: {exception.Message}, StackTrace: {exception.StackTrace}");
            }
            return null;
        }

        /// <summary>
        /// Gets data from a specific WinBIZ table by SQL.
        /// </summary>
        /// <param name="databasePath"></param>
        /// <param name="businessYear"></param>
        /// <param name="table"></param>
        /// <param name="sql"></param>
        /// <param name="ignoreBusinessYear"></param>
        /// <returns></returns>
        private static async Task<DataSet> GetDataBySqlAsync(string databasePath, int businessYear, string table, string sql, bool ignoreBusinessYear)
        {
            try
            {
                // With ignoreBusinessYear the table is looked up directly under databasePath.
                // Otherwise it is looked up under the year subfolder.
                string path = !ignoreBusinessYear ? GetPath(databasePath, businessYear, table) : GetPath(databasePath, table);
                DataSet dataSet = new DataSet { DataSetName = "winbiz" };
                OleDbConnection dos_infoConnection = new OleDbConnection($"Provider=VFPOLEDB.1;Data Source={path};Collating Sequence=machine");

                OleDbCommand dos_infoCommand = new OleDbCommand(sql, dos_infoConnection);
                OleDbDataAdapter dos_infoDataAdapter = new OleDbDataAdapter(dos_infoCommand);

                await Task.Run(() => dos_infoConnection.Open());

                // When the connection did not open, null is returned, just as on an exception.
                if (dos_infoConnection.State == System.Data.ConnectionState.Open)
                {
                    // The DataTable is named after the table file, for example "plan.dbf". Callers
                    // read it back by that same name.
                    await Task.Run(() => dos_infoDataAdapter.Fill(dataSet, table));
                    dos_infoDataAdapter.Dispose();
                    dos_infoConnection.Close();

                    return dataSet;
                }
            }
            catch (Exception exception)
            {
                Log.Warn($"WinBizToDataPoolHelper.{nameof(GetDataBySqlAsync)} => Exception occured while getting WinBiz data. Message: {exception.Message}, StackTrace: {exception.StackTrace}");
            }
            return null;
        }

        /// <summary>
        /// Saves the changes.
        /// </summary>
        /// <param name="databasePath"></param>
        /// <param name="businessYear"></param>
        /// <param name="table"></param>
        /// <param name="dataTable"></param>
        /// <returns></returns>
        private static async Task<DataSet> SaveChangesAsync(string databasePath, int businessYear, string table, DataTable dataTable)
        {
            try
            {
                string path = GetPath(databasePath, businessYear, table);
                OleDbConnection dos_infoConnection = new OleDbConnection($"Provider=VFPOLEDB.1;Data Source={path};Collating Sequence=machine");

                OleDbCommand dos_infoCommand = new OleDbCommand($"SELECT * FROM {table}", dos_infoConnection);
                OleDbDataAdapter dos_infoDataAdapter = new OleDbDataAdapter(dos_infoCommand);

                await Task.Run(() => dos_infoConnection.Open());

                if (dos_infoConnection.State == System.Data.ConnectionState.Open)
                {
                    await Task.Run(() => dos_infoDataAdapter.Update(dataTable));
                    dos_infoDataAdapter.Dispose();
                    dos_infoConnection.Close();
                }
            }
            catch (Exception exception)
            {
                Log.Warn($"WinBizToDataPoolHelper.{nameof(GetDataBySqlAsync)} => Exception occured while getting WinBiz data. Message: {exception.Message}, StackTrace: {exception.StackTrace}");
            }
            return null;
        }

        /// <summary>
        /// Checks if the data of the selected year is available on the local file system.
        /// </summary>
        /// <param name="databasePath"></param>
        /// <param name="businessYear"></param>
        /// <param name="table"></param>
        /// <returns></returns>
        private static bool IsTableAvailable(string databasePath, int businessYear, string table)
        {
            // A table counts as available only if its file exists in the year subfolder. Its
            // content is not checked.
            return File.Exists(GetPath(databasePath, businessYear, table));
        }

        /// <summary>
        /// Gets the directory of the files with the besiness year.
        /// </summary>
        /// <param name="databasePath"></param>
        /// <param name="businessYear"></param>
        /// <returns></returns>
        private static string GetPath(string databasePath, int businessYear, string table)
        {
            // For example, databasePath "D:\wb" with year 42 and table "plan.dbf" gives
            // "D:\wb\42\plan.dbf".
            return Path.Combine(databasePath, businessYear.ToString(), table);
        }

        /// <summary>
        /// Gets the directory of the files.
        /// </summary>
        /// <param name="databasePath"></param>
        /// <param name="table"></param>
        /// <returns></returns>
        private static string GetPath(string databasePath, string table)
        {
            return Path.Combine(databasePath, table);
        }

        /// <summary>
        /// Finds the unit text.
        /// </summary>
        /// <param name="eigenschaftList"></param>
        /// <param name="einheit"></param>
        /// <returns></returns>
        private static string GetUnitText(List<AtEigenschaft> eigenschaftList, int? einheit)
        {
            // Returns the short text of the first matching property, or null when none matches or
            // the unit is null. That null then flows into the booking text.
            return eigenschaftList.Find(e => e.Typ == (int)BetriebsdatenExtensions.DataType.Unit && e.ElementCode == einheit)?.KurzText;
        }

        /// <summary>
        /// Updates the WinBIZ database.
        /// </summary>
        /// <param name="databasePath"></param>
        /// <param name="businessYear"></param>
        /// <param name="table"></param>
        /// <param name="sql"></param>
        /// <returns></returns>
        private static async Task<bool> UpdateDatabaseAsync(string databasePath, int businessYear, string table, string sql)
        {
            try
            {
                string path = GetPath(databasePath, businessYear, table);
                OleDbConnection connection = new OleDbConnection($"Provider=VFPOLEDB.1;Data Source={path};Collating Sequence=machine");

                OleDbCommand command = new OleDbCommand(sql, connection);

                // True only when the statement ran on an open connection. An error or a connection
                // that did not open gives false.
                await Task.Run(() => connection.Open());
                if (connection.State == System.Data.ConnectionState.Open)
                {
                    await command.ExecuteNonQueryAsync();
                    connection.Close();

                    return true;
                }
            }
            catch (Exception exception)
            {
                Log.Warn($"{nameof(WinBizToDataPoolHelper)}.{nameof(GetDataBySqlAsync)} => Exception occured while getting WinBiz data. Message: {exception.Message}, StackTrace: {exception.StackTrace}");
            }
            return false;
        }
    }
}
