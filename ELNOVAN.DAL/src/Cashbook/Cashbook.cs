/*
 * Reads and writes cashbook data per mandant ID through Entity Framework: postings (Buchung),
 * booking templates (BuchungVorlage), nominal accounts (Sachkonto), cost units (Kostenkonto) and
 * VAT codes (Mehrwertsteuer). Each query or write opens its own ELNOVANDbContext and disposes it
 * before returning, so entities handed out are detached. The update methods therefore attach the
 * entities they receive, mark them Modified or removed, and save them in one SaveChanges per call.
 * Account numbers are grouped by prefix (100–103, 107–109, 210) for the used/unused account
 * queries, and the balance methods limit numbers 1070–1099 to the user's current accounting
 * period. Most writes log failures and return false, the unknown-value checks return null both for
 * "nothing unknown" and for errors, and the only shared state is the static logger.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Transactions;
using ELNOVAN.Common;
using ELNOVAN.Common.Management;
using log4net;
using IsolationLevel = System.Transactions.IsolationLevel;

namespace ELNOVAN.DAL.Cashbook
{
  public class Cashbook
  {
    /// <summary>
    /// Logger named after the declaring type, found by reflection on the static initializer; shared
    /// by every instance and used only for error, info and warning entries.
    /// </summary>
    private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Returns the active, non-deleted nominal accounts of the mandant whose number is longer than
    /// three characters and occurs as Konto or Gegenkonto in a qualifying posting. Posting numbers
    /// are collected first into two in-memory lists, and those lists then filter the Sachkonto
    /// table in a second round trip.
    /// </summary>
    public List<Sachkonto> GetUsedFinancialAccounts(Guid mandantID, DateTime accountingDateBegin)
    {
      // ReadUncommitted lets these reads see rows that other transactions have not yet committed,
      // and RequiresNew keeps this scope apart from any ambient transaction of the caller.
      TransactionOptions options = new TransactionOptions();
      options.IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted;
      using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.RequiresNew, options))
      {
        using (ELNOVANDbContext elnovanDataModel = new ELNOVANDbContext())
        {
          // The time of day is dropped from both bounds. Example: a begin of 1 March 10:45 gives
          // previousYearStart = 1 March of the year before, 00:00, and periodStart = 1 March, 00:00.
          DateTime previousYearStart = accountingDateBegin.Date.AddYears(-1);
          DateTime periodStart = accountingDateBegin.Date;
          // Konto values qualify in two ways. Prefixes 100–103 and 210 qualify from one year
          // before the period start. Prefixes 107–109 qualify only from the period start, and only
          // if the posting is not soft-deleted and has a date. Neither branch has an upper date
          // bound, and duplicates are kept because the list only feeds a Contains test.
          List<string> kontoList = elnovanDataModel.Buchungs.Where(dbBuchung =>
                                                                 (dbBuchung.MandantID == mandantID) &&
                                                                 (((dbBuchung.Konto.StartsWith("100") ||
                                                                    dbBuchung.Konto.StartsWith("101") ||
                                                                    dbBuchung.Konto.StartsWith("102") ||
                                                                    dbBuchung.Konto.StartsWith("103") ||
                                                                    dbBuchung.Konto.StartsWith("210")) &&
                                                                   (dbBuchung.Buchungsdatum >= previousYearStart)) ||

                                                                  ((dbBuchung.Konto.StartsWith("107") ||
                                                                    dbBuchung.Konto.StartsWith("108") ||
                                                                    dbBuchung.Konto.StartsWith("109")) &&
                                                                   (dbBuchung.Buchungsdatum >= periodStart) &&
                                                                   (dbBuchung.DeleteTS == null) &&
                                                                   dbBuchung.Buchungsdatum != null))).Select(dbBuchung => dbBuchung.Konto).ToList();
          // Gegenkonto values use the union of both prefix sets, but only from the period start.
          // Every prefix here also needs a non-deleted posting with a date. A posting dated before
          // periodStart therefore counts here for none of the prefixes.
          List<string> gegenKontoList = elnovanDataModel.Buchungs.Where(dbBuchung => (dbBuchung.MandantID == mandantID) &&
                                                                                   (dbBuchung.Gegenkonto.StartsWith("100") ||
                                                                                    dbBuchung.Gegenkonto.StartsWith("101") ||
                                                                                    dbBuchung.Gegenkonto.StartsWith("102") ||
                                                                                    dbBuchung.Gegenkonto.StartsWith("103") ||
                                                                                    dbBuchung.Gegenkonto.StartsWith("210") ||
                                                                                    dbBuchung.Gegenkonto.StartsWith("107") ||
                                                                                    dbBuchung.Gegenkonto.StartsWith("108") ||
                                                                                    dbBuchung.Gegenkonto.StartsWith("109")) &&
                                                                                   (dbBuchung.Buchungsdatum >= periodStart) &&
                                                                                   (dbBuchung.DeleteTS == null) &&
                                                                                   dbBuchung.Buchungsdatum != null).Select(dbBuchung => dbBuchung.Gegenkonto).ToList();

          // The Contains calls on the in-memory lists become SQL IN lists built from their values.
          // An account matches if its number is in either list. Distinct then removes repeats
          // among the loaded entities.
          var dbSachkontos = elnovanDataModel.Sachkontos.Where(dbSachkonto => dbSachkonto.MandantID == mandantID &&
                                                                            (kontoList.Contains(dbSachkonto.SachkontoNr) || gegenKontoList.Contains(dbSachkonto.SachkontoNr)) &&
                                                                            (dbSachkonto.SachkontoNr.Length > 3) &&
                                                                            dbSachkonto.Aktiv &&
                                                                            (dbSachkonto.DeleteTS == null))
                                                  .Distinct()
                                                  .ToList();
          if (dbSachkontos == null)
          {
            return null;
          }
          return dbSachkontos;
        }
      }
    }

    /// <summary>
    /// Returns the active, non-deleted nominal accounts with one of the eight prefixes that do not
    /// occur in the posting lists built below. Since the tests differ from
    /// GetUsedFinancialAccounts, the two results do not have to split the prefixed accounts between
    /// them.
    /// </summary>
    public List<Sachkonto> GetUnusedFinancialAccounts(Guid mandantID, DateTime accountingDateBegin)
    {
      TransactionOptions options = new TransactionOptions();
      options.IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted;
      using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.RequiresNew, options))
      {
        using (ELNOVANDbContext elnovanDataModel = new ELNOVANDbContext())
        {
          // Same bounds as in GetUsedFinancialAccounts: the time of day is dropped, and one bound
          // lies a year before the period start.
          DateTime previousYearStart = accountingDateBegin.Date.AddYears(-1);
          DateTime periodStart = accountingDateBegin.Date;
          List<string> kontoList = elnovanDataModel.Buchungs.Where(dbBuchung =>
                                                                 (dbBuchung.MandantID == mandantID) &&
                                                                 (((dbBuchung.Konto.StartsWith("100") ||
                                                                    dbBuchung.Konto.StartsWith("101") ||
                                                                    dbBuchung.Konto.StartsWith("102") ||
                                                                    dbBuchung.Konto.StartsWith("103") ||
                                                                    dbBuchung.Konto.StartsWith("210")) &&
                                                                   (dbBuchung.Buchungsdatum >= previousYearStart)) ||

                                                                  ((dbBuchung.Konto.StartsWith("107") ||
                                                                    dbBuchung.Konto.StartsWith("108") ||
                                                                    dbBuchung.Konto.StartsWith("109")) &&
                                                                   (dbBuchung.Buchungsdatum >= periodStart) &&
                                                                   (dbBuchung.DeleteTS == null) &&
                                                                   dbBuchung.Buchungsdatum != null))).Select(dbBuchung => dbBuchung.Konto).ToList();

          // Only Gegenkonto values with prefix 108 or 109 mark an account as used here. For
          // example, an account 1001 that appears only as Gegenkonto stays in the unused result.
          List<string> gegenKontoList = elnovanDataModel.Buchungs.Where(dbBuchung => (dbBuchung.MandantID == mandantID)
                                                                                   && (dbBuchung.Gegenkonto.StartsWith("108") ||
                                                                                       dbBuchung.Gegenkonto.StartsWith("109")) &&
                                                                                   (dbBuchung.Buchungsdatum >= periodStart) &&
                                                                                   (dbBuchung.DeleteTS == null) &&
                                                                                   dbBuchung.Buchungsdatum != null).Select(dbBuchung => dbBuchung.Gegenkonto).ToList();

          // An account is reported if it matches none of the collected Konto or Gegenkonto values.
          // It must also be active, not soft-deleted, longer than three characters, and start with
          // one of the eight prefixes.
          var dbSachkontos = elnovanDataModel.Sachkontos.Where(dbSachkonto => (dbSachkonto.MandantID == mandantID) &&
                                                                            !kontoList.Contains(dbSachkonto.SachkontoNr) &&
                                                                            !gegenKontoList.Contains(dbSachkonto.SachkontoNr) &&
                                                                            (dbSachkonto.SachkontoNr.Length > 3) &&
                                                                            dbSachkonto.Aktiv &&
                                                                            (dbSachkonto.DeleteTS == null) &&
                                                                            (dbSachkonto.SachkontoNr.StartsWith("100") ||
                                                                             dbSachkonto.SachkontoNr.StartsWith("101") ||
                                                                             dbSachkonto.SachkontoNr.StartsWith("102") ||
                                                                             dbSachkonto.SachkontoNr.StartsWith("103") ||
                                                                             dbSachkonto.SachkontoNr.StartsWith("107") ||
                                                                             dbSachkonto.SachkontoNr.StartsWith("108") ||
                                                                             dbSachkonto.SachkontoNr.StartsWith("109") ||
                                                                             dbSachkonto.SachkontoNr.StartsWith("210")))
                                                  .Distinct()
                                                  .ToList();
          if (dbSachkontos == null)
          {
            return null;
          }
          return dbSachkontos;
        }
      }
    }

    #region Account entries (Buchungen)

    /// <summary>
    /// Returns the mandant's postings assigned to the given export run. Here a posting counts as
    /// deleted when DeleteUser is set, not when DeleteTS is set.
    /// </summary>
    public List<Buchung> GetAccoungEntriesByExportRun(Guid mandantID, Guid exportBuchungRunId)
    {
      using (ELNOVANDbContext elnovanDataModel = new ELNOVANDbContext())
      {
        return elnovanDataModel.Buchungs.Where(b => b.MandantID == mandantID && b.ExportBuchungRunId == exportBuchungRunId && string.IsNullOrEmpty(b.DeleteUser)).ToList();
      }
    }

    /// <summary>
    /// Returns the non-deleted nominal accounts outside the eight prefixes that appear as
    /// Gegenkonto in a non-deleted, dated posting inside the inclusive range [accountingDateBegin,
    /// accountingDateEnd]. Matches on Konto are not considered.
    /// </summary>
    public List<Sachkonto> GetUsedNonFinancialAccounts(Guid mandantID, DateTime accountingDateBegin, DateTime accountingDateEnd)
    {
      using (ELNOVANDbContext elnovanDataModel = new ELNOVANDbContext())
      {
        // The join pairs each account with every posting whose Gegenkonto equals its number, so an
        // account with many postings yields many rows. Both sides are filtered to the mandant, and
        // Distinct on the selected entity collapses the rows back to one account each. The Aktiv
        // flag is not part of this filter.
        var dbSachkontos = elnovanDataModel.Sachkontos.Join(elnovanDataModel.Buchungs, dbSachkonto => dbSachkonto.SachkontoNr, dbBuchung => dbBuchung.Gegenkonto, (dbSachkonto, dbBuchung) => new { dbSachkonto, dbBuchung }).Where(h => h.dbBuchung.MandantID == mandantID && h.dbSachkonto.MandantID == mandantID && !(h.dbSachkonto.SachkontoNr.StartsWith("100") || h.dbSachkonto.SachkontoNr.StartsWith("101") || h.dbSachkonto.SachkontoNr.StartsWith("102") || h.dbSachkonto.SachkontoNr.StartsWith("103") || h.dbSachkonto.SachkontoNr.StartsWith("107") || h.dbSachkonto.SachkontoNr.StartsWith("108") || h.dbSachkonto.SachkontoNr.StartsWith("109") || h.dbSachkonto.SachkontoNr.StartsWith("210")) && h.dbSachkonto.SachkontoNr.Length > 3 && h.dbSachkonto.DeleteTS == null && h.dbBuchung.DeleteTS == null && h.dbBuchung.Buchungsdatum != null && h.dbBuchung.Buchungsdatum >= accountingDateBegin && h.dbBuchung.Buchungsdatum <= accountingDateEnd).Select(h => h.dbSachkonto).Distinct().ToList();
        if (dbSachkontos == null)
        {
          return null;
        }
        return dbSachkontos;
      }
    }

    /// <summary>
    /// Returns the non-deleted postings in the inclusive date range where the account is Konto or
    /// Gegenkonto. If sachkontoNr is null, the account test is dropped and every posting of the
    /// mandant in the range is returned. The date bounds are compared as given, including their
    /// time of day.
    /// </summary>
    public List<Buchung> GetAccountEntries(Guid mandantID, DateTime accountingDateBegin, DateTime accountingDateEnd, string sachkontoNr)
    {
      using (ELNOVANDbContext elnovanDataModel = new ELNOVANDbContext())
      {
        var dbBuchungen = elnovanDataModel.Buchungs.Where(dbBuchung => dbBuchung.MandantID == mandantID && dbBuchung.Buchungsdatum >= accountingDateBegin && dbBuchung.Buchungsdatum <= accountingDateEnd && ((dbBuchung.Konto == sachkontoNr) || (dbBuchung.Gegenkonto == sachkontoNr) || sachkontoNr == null) && dbBuchung.DeleteTS == null).ToList();
        if (dbBuchungen == null)
        {
          return null;
        }
        else
        {
          //assign the currently selected account, because the testing of the view is based on this
          foreach (Buchung buchung in dbBuchungen)
          {
            // With a null sachkontoNr, every returned posting gets a null CurrentFinanzkonto.
            buchung.CurrentFinanzkonto = sachkontoNr;
          }
          return dbBuchungen;
        }
      }
    }

    public async Task<List<Buchung>> GetAccountEntriesAllAsync(Guid mandantID, bool? onlyDeleted = null)
    {
      using (ELNOVANDbContext elnovanDataModel = new ELNOVANDbContext())
      {
        // Tri-state filter: a null onlyDeleted returns every posting. False returns only postings
        // with no DeleteTS, and true returns only those with a DeleteTS.
        var dbBuchungen = await elnovanDataModel.Buchungs.Where(dbBuchung => dbBuchung.MandantID == mandantID &&
                                                                           ((onlyDeleted == null) || (dbBuchung.DeleteTS == null && onlyDeleted == false) || (dbBuchung.DeleteTS != null && onlyDeleted == true))).ToListAsync();
        if (dbBuchungen == null)
        {
          return null;
        }
        else
        {
          return dbBuchungen;
        }
      }
    }

    /// <summary>
    /// Selects the postings for a WinBiz9 export. Both modes skip postings without a Gegenkonto and
    /// soft-deleted postings. Any exception is logged and turned into null, so null means failure,
    /// while an empty list means nothing to export.
    /// </summary>
    public List<Buchung> GetAccountEntries4WinBiz9Export(Guid mandantID, DateTime accountingDateBegin, DateTime accountingDateEnd, bool exportWiederholung, DateTime exportDatum)
    {
      try
      {
        using (ELNOVANDbContext elnovanDataModel = new ELNOVANDbContext())
        {
          if (exportWiederholung)
          {
            // Repeat mode: returns the postings of the export run whose date equals exportDatum
            // down to the second, compared field by field. Milliseconds are ignored, so an
            // exportDatum of 10:15:30.750 matches a run stamped 10:15:30.000. The booking date
            // range is not applied in this branch.
            return elnovanDataModel.Buchungs.Where(dbBuchung => (dbBuchung.MandantID == mandantID) && (string.IsNullOrEmpty(dbBuchung.Gegenkonto) == false) && (dbBuchung.ExportBuchungRun != null) && (dbBuchung.ExportBuchungRun.ExportBuchungDate.Year == exportDatum.Year) && (dbBuchung.ExportBuchungRun.ExportBuchungDate.Month == exportDatum.Month) && (dbBuchung.ExportBuchungRun.ExportBuchungDate.Day == exportDatum.Day) && (dbBuchung.ExportBuchungRun.ExportBuchungDate.Hour == exportDatum.Hour) && (dbBuchung.ExportBuchungRun.ExportBuchungDate.Minute == exportDatum.Minute) && (dbBuchung.ExportBuchungRun.ExportBuchungDate.Second == exportDatum.Second) && dbBuchung.DeleteTS == null).ToList();
          }
          // First export: returns the postings in the inclusive booking date range that have no
          // export run yet, so each posting is picked up by this branch only until it is assigned
          // to a run.
          return elnovanDataModel.Buchungs.Where(dbBuchung => (dbBuchung.MandantID == mandantID) && (string.IsNullOrEmpty(dbBuchung.Gegenkonto) == false) && (dbBuchung.Buchungsdatum >= accountingDateBegin) && (dbBuchung.Buchungsdatum <= accountingDateEnd) && (dbBuchung.ExportBuchungRun == null) && dbBuchung.DeleteTS == null).ToList();
        }
      }
      catch ( Exception ex )
      {
        Log.ErrorFormat("Exception occured while GetAccountEntries4WinBiz9Export. Exception Message={0},\nStackTrace:\n{1}.", ex.Message, ex.StackTrace);
      }
      return null;
    }
    
    #endregion

    #region Booking templates (Buchungsvorlagen)

    /// <summary>
    /// Returns the mandant's non-deleted templates that have no Regex, sorted by Buchungstext.
    /// GetBookingTemplatesWithRegex returns the other part.
    /// </summary>
    public List<BuchungVorlage> GetBookingTemplates(Guid mandantID)
    {
      using (ELNOVANDbContext elnovanDataModel = new ELNOVANDbContext())
      {
        var dbBookingTemplates = elnovanDataModel.BuchungVorlages.Where(dbBuchungVorlage => (dbBuchungVorlage.MandantID == mandantID) && dbBuchungVorlage.DeleteTS == null && (string.IsNullOrEmpty(dbBuchungVorlage.Regex))).OrderBy(b => b.Buchungstext).ToList();
        if (dbBookingTemplates == null)
        {
          return null;
        }
        else
        {
          return dbBookingTemplates;
        }
      }
    }

    public List<BuchungVorlage> GetBookingTemplatesWithRegex(Guid mandantId)
    {
      using (ELNOVANDbContext elnovanDataModel = new ELNOVANDbContext())
      {
        // The complement of GetBookingTemplates: non-deleted templates with a non-empty Regex,
        // also sorted by Buchungstext.
        var dbBookingTemplates = elnovanDataModel.BuchungVorlages.Where(dbBuchungVorlage => (dbBuchungVorlage.MandantID == mandantId) && dbBuchungVorlage.DeleteTS == null && (string.IsNullOrEmpty(dbBuchungVorlage.Regex) == false)).OrderBy(b => b.Buchungstext).ToList();
        if (dbBookingTemplates == null)
        {
          return null;
        }
        return dbBookingTemplates;
      }
    }

    public async Task<List<BuchungVorlage>> GetBookingTemplatesAllAsync(Guid mandantID, bool? onlyDeleted = null)
    {
      using (ELNOVANDbContext elnovanDataModel = new ELNOVANDbContext())
      {
        // Same tri-state filter as GetAccountEntriesAllAsync: null returns every template, false
        // the undeleted ones, true the soft-deleted ones.
        var dbBookingTemplates = await elnovanDataModel.BuchungVorlages.Where(dbBuchungVorlage => dbBuchungVorlage.MandantID == mandantID &&
                                                                                                ((onlyDeleted == null) || (dbBuchungVorlage.DeleteTS == null && onlyDeleted == false) || (dbBuchungVorlage.DeleteTS != null && onlyDeleted == true))).ToListAsync();
        if (dbBookingTemplates == null)
        {
          return null;
        }
        else
        {
          return dbBookingTemplates;
        }
      }
    }

    public async Task<List<BuchungVorlage>> GetQrBookingTemplateByPaymentAddressIdAsync(Guid mandantId, Guid qrPaymentAddressId)
    {
      using (ELNOVANDbContext elnovanDataModel = new ELNOVANDbContext())
      {
        // Returns the non-deleted templates of the mandant linked to the QR payment address;
        // templates without a QrPaymentAddressId never match.
        var colTemplates = await elnovanDataModel.BuchungVorlages.Where(b => b.QrPaymentAddressId.HasValue && (b.QrPaymentAddressId == qrPaymentAddressId) && (b.MandantID == mandantId) && (b.DeleteTS == null)).ToListAsync();
        return colTemplates;
      }
    }

    public async Task<List<BuchungVorlage>> GetBookingTemplateByZahlungsverbindungIdAsync(Guid mandantId, Guid zahlungsverbindungId)
    {
      using (ELNOVANDbContext elnovanDataModel = new ELNOVANDbContext())
      {
        // Returns the non-deleted templates of the mandant linked to the given Zahlungsverbindung;
        // templates without one never match.
        var colTemplates = await elnovanDataModel.BuchungVorlages.Where(b => b.ZahlungsverbindungId.HasValue && (b.ZahlungsverbindungId == zahlungsverbindungId) && (b.MandantID == mandantId) && (b.DeleteTS == null)).ToListAsync();
        return colTemplates;
      }
    }

    public async Task<List<BuchungVorlage>> GetBookingTemplateByZahlungKontoNrAsync(Guid mandantId, string kontoNr)
    {
      using (ELNOVANDbContext elnovanDataModel = new ELNOVANDbContext())
      {
        // Templates with an empty or null ZahlungKontoNr are excluded, so an empty kontoNr returns
        // an empty list.
        var colTemplates = await elnovanDataModel.BuchungVorlages.Where(b => ((string.IsNullOrEmpty(b.ZahlungKontoNr) == false) && (b.ZahlungKontoNr == kontoNr)) && (b.MandantID == mandantId) && (b.DeleteTS == null)).ToListAsync();
        return colTemplates;
      }
    }

    public List<BuchungVorlage> FindBookingTemplatesByRegex(Guid mandantId)
    {
      using (ELNOVANDbContext elnovanDataModel = new ELNOVANDbContext())
      {
        // Returns the same set as GetBookingTemplatesWithRegex, but the order is left to the
        // database.
        var colTemplates = elnovanDataModel.BuchungVorlages.Where(b => (string.IsNullOrEmpty(b.Regex) == false) && (b.MandantID == mandantId) && (b.DeleteTS == null)).ToList();
        return colTemplates;
      }
    }

    #endregion

    #region Nominal accounts (Sachkonten)

    /// <summary>
    /// Writes back full rows for nominal accounts loaded in another context. Returns true after one
    /// SaveChanges, or false after logging any exception. Examples are a null list, two instances
    /// with the same key in the list, or a database error. An empty list saves nothing and still
    /// returns true.
    /// </summary>
    public bool SaveNominalAccounts(List<Sachkonto> nominalAccounts)
    {
      try
      {
        using (ELNOVANDbContext elnovanDataModel = new ELNOVANDbContext())
        {
          foreach (var nominalAccount in nominalAccounts)
          {
            elnovanDataModel.Sachkontos.Attach(nominalAccount);
            // Marking the entry Modified makes the UPDATE cover every mapped column, so each
            // property of the passed object, including unchanged or default values, overwrites the
            // stored row.
            elnovanDataModel.Entry(nominalAccount).State = System.Data.Entity.EntityState.Modified;
          }
          // All attached accounts are written in this single call, so a failure on one of them
          // stops the whole save and the method returns false.
          elnovanDataModel.SaveChanges();
        }
        return true;
      }
      catch ( Exception ex )
      {
        Log.ErrorFormat("Exception occured while SaveNominalAccounts. Exception Message={0},\nStackTrace:\n{1}.", ex.Message, ex.StackTrace);
      }
      return false;
    }

    #endregion

    #region Cost units (Kostenträger/Kostenstelle)

    /// <summary>
    /// Same attach, mark Modified and save pattern as SaveNominalAccounts, applied to cost units
    /// (Kostenkonto), with the same true/false result.
    /// </summary>
    public bool SaveCostUnits(List<Kostenkonto> costUnits)
    {
      try
      {
        using (ELNOVANDbContext elnovanDataModel = new ELNOVANDbContext())
        {
          foreach (var costUnit in costUnits)
          {
            elnovanDataModel.Kostenkontos.Attach(costUnit);
            elnovanDataModel.Entry(costUnit).State = System.Data.Entity.EntityState.Modified;
          }
          elnovanDataModel.SaveChanges();
        }
        return true;
      }
      catch ( Exception ex )
      {
        Log.ErrorFormat("Exception occured while SaveCostUnits. Exception Message={0},\nStackTrace:\n{1}.", ex.Message, ex.StackTrace);
      }
      return false;
    }

    #endregion

    #region VAT-Codes (MwSt-Codes)

    /// <summary>
    /// Same pattern as SaveNominalAccounts, applied to VAT codes (Mehrwertsteuer), with the same
    /// true/false result.
    /// </summary>
    public bool SaveVatCodes(List<Mehrwertsteuer> vatCodes)
    {
      try
      {
        using (ELNOVANDbContext elnovanDataModel = new ELNOVANDbContext())
        {
          foreach (var vatCode in vatCodes)
          {
            elnovanDataModel.Mehrwertsteuers.Attach(vatCode);
            elnovanDataModel.Entry(vatCode).State = System.Data.Entity.EntityState.Modified;
          }
          elnovanDataModel.SaveChanges();
        }
        return true;
      }
      catch ( Exception ex )
      {
        Log.ErrorFormat("Exception occured while SaveVatCodes. Exception Message={0},\nStackTrace:\n{1}.", ex.Message, ex.StackTrace);
      }
      return false;
    }

    /// <summary>
    /// Computes an account balance from all non-deleted postings of the mandant up to and including
    /// untilDate in which the account is Konto or Gegenkonto. All four sums come from one query.
    /// </summary>
    public async Task<decimal> GetTotalBalanceAsync(SecurityUser securityUser, Guid mandantID, DateTime untilDate, string sachkontoNr)
    {
      decimal total = 0;

      using (ELNOVANDbContext elnovanDataModel = new ELNOVANDbContext())
      {
        var dbBuchungen = elnovanDataModel.Buchungs.Where(dbBuchung => dbBuchung.MandantID == mandantID && dbBuchung.Buchungsdatum <= untilDate && dbBuchung.DeleteTS == null && (dbBuchung.Konto == sachkontoNr || dbBuchung.Gegenkonto == sachkontoNr));
        // For numbers 1070–1099, the postings are further limited to the user's current accounting
        // period. The balance then holds only movements of that period up to untilDate instead of
        // all history.
        if (IsTransferAccount(sachkontoNr))
        {
          dbBuchungen = dbBuchungen.Where(dbBuchung => dbBuchung.Buchungsdatum >= securityUser.CurrentAccountingDateBegin && dbBuchung.Buchungsdatum <= securityUser.CurrentAccountingDateEnd);
        }
        // Grouping by MandantID yields a single group, because the query is already filtered to
        // one mandant. That lets the four conditional sums run in one SQL statement. When no
        // posting matches, there is no group and dbResult is null.
        var dbResult = await dbBuchungen.GroupBy(dbBuchung => dbBuchung.MandantID).Select(g => new { kontoSoll = g.Sum(x => x.Soll != null && x.Konto == sachkontoNr ? x.Soll.Value : 0), kontoHaben = g.Sum(x => x.Haben != null && x.Konto == sachkontoNr ? x.Haben.Value : 0), gegenkontoSoll = g.Sum(x => x.Soll != null && x.Gegenkonto == sachkontoNr ? x.Soll.Value : 0), gegenkontoHaben = g.Sum(x => x.Haben != null && x.Gegenkonto == sachkontoNr ? x.Haben.Value : 0) }).FirstOrDefaultAsync();
        if (dbResult != null)
        {
          // Example: a posting with Konto = account and Soll 100, and another with Gegenkonto =
          // account and Soll 30, give 100 − 0 + (0 − 30) = 70. A posting with the account on both
          // sides adds to all four sums, so its amounts cancel out.
          total = dbResult.kontoSoll - dbResult.kontoHaben + (dbResult.gegenkontoHaben - dbResult.gegenkontoSoll);
        }
        return total;
      }
    }

    /// <summary>
    /// Synchronous twin of GetTotalBalanceAsync, with the same filters, sums and formula. The two
    /// have to be changed together to keep returning the same figure.
    /// </summary>
    public decimal GetTotalBalance(SecurityUser securityUser, Guid mandantID, DateTime untilDate, string sachkontoNr)
    {
      decimal total = 0;

      using (ELNOVANDbContext elnovanDataModel = new ELNOVANDbContext())
      {
        var dbBuchungen = elnovanDataModel.Buchungs.Where(dbBuchung => dbBuchung.MandantID == mandantID && dbBuchung.Buchungsdatum <= untilDate && dbBuchung.DeleteTS == null && (dbBuchung.Konto == sachkontoNr || dbBuchung.Gegenkonto == sachkontoNr));
        if (IsTransferAccount(sachkontoNr))
        {
          dbBuchungen = dbBuchungen.Where(dbBuchung => dbBuchung.Buchungsdatum >= securityUser.CurrentAccountingDateBegin && dbBuchung.Buchungsdatum <= securityUser.CurrentAccountingDateEnd);
        }
        var dbResult = dbBuchungen.GroupBy(dbBuchung => dbBuchung.MandantID).Select(g => new { kontoSoll = g.Sum(x => x.Soll != null && x.Konto == sachkontoNr ? x.Soll.Value : 0), kontoHaben = g.Sum(x => x.Haben != null && x.Konto == sachkontoNr ? x.Haben.Value : 0), gegenkontoSoll = g.Sum(x => x.Soll != null && x.Gegenkonto == sachkontoNr ? x.Soll.Value : 0), gegenkontoHaben = g.Sum(x => x.Haben != null && x.Gegenkonto == sachkontoNr ? x.Haben.Value : 0) }).FirstOrDefault();
        if (dbResult != null)
        {
          total = dbResult.kontoSoll - dbResult.kontoHaben + (dbResult.gegenkontoHaben - dbResult.gegenkontoSoll);
        }

        return total;
      }
    }

    public decimal GetTotalBalanceFirstDay(SecurityUser securityUser, Guid mandantId, DateTime untilDate, string sachkontoNr)
    {
      // Forwards its arguments unchanged to GetTotalBalance, so it gives the same figure for the
      // same untilDate.
      return GetTotalBalance(securityUser, mandantId, untilDate, sachkontoNr);
    }

    #endregion

    #region General stuff

    /// <summary>
    /// Writes back full rows of the given postings in one SaveChanges, using the same pattern and
    /// true/false result as SaveNominalAccounts.
    /// </summary>
    public bool UpdateAccountEntries(List<Buchung> buchungen)
    {
      try
      {
        using (ELNOVANDbContext elnovanDataModel = new ELNOVANDbContext())
        {
          foreach (var buchung in buchungen)
          {
            elnovanDataModel.Buchungs.Attach(buchung);
            elnovanDataModel.Entry(buchung).State = System.Data.Entity.EntityState.Modified;
          }
          elnovanDataModel.SaveChanges();
        }
        return true;
      }
      catch ( Exception ex )
      {
        Log.ErrorFormat("Exception occured while UpdateAccountEntries. Exception Message={0},\nStackTrace:\n{1}.", ex.Message, ex.StackTrace);
      }
      return false;
    }

    /// <summary>
    /// This deletes the rows physically; it does not set DeleteTS. Errors are logged and passed on
    /// to the caller.
    /// </summary>
    public void RemoveAccountEntries(List<Buchung> dbBuchungs)
    {
      try
      {
        using (ELNOVANDbContext elnovanDataModel = new ELNOVANDbContext())
        {
          foreach (var dbBuchung in dbBuchungs)
          {
            // Attach followed by Remove issues a DELETE by primary key, without first loading the
            // row, when SaveChanges runs.
            elnovanDataModel.Buchungs.Attach(dbBuchung);
            elnovanDataModel.Buchungs.Remove(dbBuchung);
          }
          // All deletions go out in this one call. The logged exception is rethrown, so unlike the
          // update methods the caller sees the failure itself.
          elnovanDataModel.SaveChanges();
        }
      }
      catch ( Exception ex )
      {
        Log.ErrorFormat("Exception occured while Remove account entries. Exception Message={0},\nStackTrace:\n{1}.", ex.Message, ex.StackTrace);
        throw;
      }
    }

    /// <summary>
    /// Inserts a new template in its own context. There is no try block, so database errors reach
    /// the caller directly.
    /// </summary>
    public void CreateBookingTemplate(BuchungVorlage bookingTemplate)
    {
      using (var elnovanDataModel = new ELNOVANDbContext())
      {
        elnovanDataModel.BuchungVorlages.Add(bookingTemplate);
        elnovanDataModel.SaveChanges();
      }
    }

    /// <summary>
    /// Overwrites the stored template with every property of the passed object. Returns false after
    /// logging any exception, including one for a template whose row does not exist.
    /// </summary>
    public bool UpdateBookingTemplate(BuchungVorlage bookingTemplate)
    {
      try
      {
        using (ELNOVANDbContext elnovanDataModel = new ELNOVANDbContext())
        {
          elnovanDataModel.BuchungVorlages.Attach(bookingTemplate);
          elnovanDataModel.Entry(bookingTemplate).State = System.Data.Entity.EntityState.Modified;
          elnovanDataModel.SaveChanges();
        }
        return true;
      }
      catch ( Exception ex )
      {
        Log.ErrorFormat("Exception occured while UpdateBookingTemplate. Exception Message={0},\nStackTrace:\n{1}.", ex.Message, ex.StackTrace);
      }
      return false;
    }

    /// <summary>
    /// Physically deletes the template by key. Returns false after logging any exception instead of
    /// throwing.
    /// </summary>
    public bool RemoveBookingTemplate(BuchungVorlage bookingTemplate)
    {
      try
      {
        using (ELNOVANDbContext elnovanDataModel = new ELNOVANDbContext())
        {
          elnovanDataModel.BuchungVorlages.Attach(bookingTemplate);
          elnovanDataModel.BuchungVorlages.Remove(bookingTemplate);
          elnovanDataModel.SaveChanges();
        }
        return true;
      }
      catch ( Exception ex )
      {
        Log.ErrorFormat("Exception occured while RemoveBookingTemplate. Exception Message={0},\nStackTrace:\n{1}.", ex.Message, ex.StackTrace);
      }
      return false;
    }

    /// <summary>
    /// Get an entity of sachkonto
    /// </summary>
    public Sachkonto GetSachkonto(string kontoNr, Guid mandantId)
    {
      try
      {
        using (var elnovanDataModel = new ELNOVANDbContext())
        {
          // SingleOrDefault throws if the mandant has more than one account with this number. The
          // catch then logs it and the method returns null, so null covers both "not found" and
          // "ambiguous". Soft-deleted accounts are not filtered out.
          return elnovanDataModel.Sachkontos.SingleOrDefault(s => s.SachkontoNr == kontoNr && s.MandantID == mandantId);
        }
      }
      catch ( Exception ex )
      {
        Log.ErrorFormat("Exception occured while GetSachkonto. Exception Message={0},\nStackTrace:\n{1}.", ex.Message, ex.StackTrace);
      }
      return null;
    }

    private bool IsTransferAccount(string sachkontoNr)
    {
      int check;
      // True only for a non-empty string of at least four characters that int.TryParse reads as a
      // value from 1070 to 1099. For example, "1085" and "01085" are true, while "1069", "10850"
      // and "107A" are false.
      return (string.IsNullOrEmpty(sachkontoNr) == false) && (sachkontoNr.Length >= 4) && (int.TryParse(sachkontoNr, out check) && ((check >= 1070) && (check <= 1099)));
    }

    #endregion

    /// <summary>
    /// Returns the distinct account numbers used by non-deleted postings in the inclusive date
    /// range that match no non-deleted nominal account of the mandant. Null means everything is
    /// known or an exception occurred. Konto values are checked first, and Gegenkonto values only
    /// when every Konto is known.
    /// </summary>
    public List<string> HasUnknownAccountInAccountEntries(SecurityUser securityUser, Guid mandantId, DateTime fromDate, DateTime toDate)
    {
      try
      {
        Log.Info($"HasUnknownAccountInAccountEntries => Started. MandandId: {mandantId}, From: {fromDate}, To: {toDate}. Request by {securityUser.UserName} (ID: {securityUser.UserID})");
        using (var elnovanDataModel = new ELNOVANDbContext())
        {
          // Konto values are not filtered for null or empty, so such a value is reported as
          // unknown unless some account number equals it.
          var kontoList = elnovanDataModel.Buchungs.Where(b => (b.DeleteTS == null && (b.Buchungsdatum >= fromDate) && (b.Buchungsdatum <= toDate) && b.MandantID == mandantId)).Select(b => b.Konto).Distinct().ToList();
          // Both lists are loaded into memory, and the comparison below uses List.Contains, which
          // is ordinal string equality. It does not use the database collation.
          var sachkontoNrList = elnovanDataModel.Sachkontos.Where(sachkonto => sachkonto.MandantID == mandantId && sachkonto.DeleteTS == null).Select(sachkonto => sachkonto.SachkontoNr).Distinct().ToList();
          // Example: Konto values {"1000", "3200"} against account numbers {"1000"} return
          // ["3200"], and the Gegenkonto check is then skipped.
          var unknownSachkonten = kontoList.FindAll(delegate (string k) { return !sachkontoNrList.Contains(k); });
          if (unknownSachkonten.Any())
          {
            Log.Info($"HasUnknownAccountInAccountEntries => Found unknown account entries with 'Konto'. Count: {unknownSachkonten.Count}");
            foreach (var konto in unknownSachkonten)
            {
              Log.Info($"HasUnknownAccountInAccountEntries => Unknown account entry. Konto: {konto}");
            }
            return unknownSachkonten;
          }

          // Runs only when every Konto is known. Gegenkonto values get the same in-memory
          // comparison, and empty or null values are not filtered out.
          unknownSachkonten = elnovanDataModel.Buchungs
            .Where(b => (b.DeleteTS == null) && (b.Buchungsdatum >= fromDate) && (b.Buchungsdatum <= toDate) && b.MandantID == mandantId)
            .Select(b => b.Gegenkonto)
            .Distinct()
            .ToList()
            .FindAll(delegate (string k) { return !sachkontoNrList.Contains(k); });
          if (unknownSachkonten.Any())
          {
            Log.Info($"HasUnknownAccountInAccountEntries => Found unknown account entries with 'Gegenkonto'. Count: {unknownSachkonten.Count}");
            foreach (var gegenkonto in unknownSachkonten)
            {
              Log.Info($"HasUnknownAccountInAccountEntries => Unknown account entry. Gegenkonto: {gegenkonto}");
            }
            return unknownSachkonten;
          }

          // Returning null rather than an empty list is how callers learn that all Konto and
          // Gegenkonto values are known.
          return null;
        }
      }
      catch ( Exception exception )
      {
        // Failures are logged as warnings and return the same null as the all-known case, so
        // callers cannot tell them apart.
        Log.Warn("HasUnknownAccountInAccountEntries => Exception occured while checking unknown accounts. Message: " + exception.Message + ", StackTrace: " + exception.StackTrace);
        return null;
      }
    }

    /// <summary>
    /// Returns the distinct non-empty Kostenträger values of non-deleted postings in the inclusive
    /// date range that match no non-deleted KostenkontoNr of the mandant. Null means all are known
    /// or an exception occurred.
    /// </summary>
    public List<string> HasUnknownCostUnitInAccountEntries(SecurityUser securityUser, Guid mandantId, DateTime fromDate, DateTime toDate)
    {
      try
      {
        Log.Info($"HasUnknownCostUnitInAccountEntries => Started. MandandId: {mandantId}, From: {fromDate}, To: {toDate}. Request by {securityUser.UserName} (ID: {securityUser.UserID})");
        using (var elnovanDataModel = new ELNOVANDbContext())
        {
          // Unlike the account check, empty or null Kostenträger values are excluded here, so
          // postings without a cost unit are never reported.
          var kostenkontoList = elnovanDataModel.Buchungs.Where(b => (b.DeleteTS == null && (b.Buchungsdatum >= fromDate) && (b.Buchungsdatum <= toDate) && (string.IsNullOrEmpty(b.Kostenträger) == false) && b.MandantID == mandantId)).Select(b => b.Kostenträger).Distinct().ToList();
          var kostenkontoNrList = elnovanDataModel.Kostenkontos.Where(kostenkonto => kostenkonto.MandantID == mandantId && kostenkonto.DeleteTS == null).Select(kostenkonto => kostenkonto.KostenkontoNr).Distinct().ToList();
          // The comparison is ordinal, in memory, against the loaded KostenkontoNr list. For
          // example, {"K1", "K9"} against {"K1"} returns ["K9"].
          var unknownKostenkonten = kostenkontoList.FindAll(delegate (string k) { return !kostenkontoNrList.Contains(k); });
          if (unknownKostenkonten.Any())
          {
            Log.Info($"HasUnknownCostUnitInAccountEntries => Found unknown account entries with 'Kostenträger'. Count: {unknownKostenkonten.Count}");
            foreach (var kostenkonto in unknownKostenkonten)
            {
              Log.Info($"HasUnknownCostUnitInAccountEntries => Unknown account entry. Kostenträger: {kostenkonto}");
            }
            return unknownKostenkonten;
          }

          return null;
        }
      }
      catch ( Exception exception )
      {
        Log.Warn("HasUnknownCostUnitInAccountEntries => Exception occured while checking unknown accounts. Message: " + exception.Message + ", StackTrace: " + exception.StackTrace);
        return null;
      }
    }

    /// <summary>
    /// Returns the distinct non-empty SteuerCode values of non-deleted postings in the inclusive
    /// date range that match no non-deleted Mehrwertsteuer Code of the mandant. Null means all are
    /// known or an exception occurred.
    /// </summary>
    public List<string> HasUnknownVatCodeInAccountEntries(SecurityUser securityUser, Guid mandantId, DateTime fromDate, DateTime toDate)
    {
      try
      {
        Log.Info($"HasUnknownVatCodeInAccountEntries => Started. MandandId: {mandantId}, From: {fromDate}, To: {toDate}. Request by {securityUser.UserName} (ID: {securityUser.UserID})");
        using (var elnovanDataModel = new ELNOVANDbContext())
        {
          // Postings without a SteuerCode are excluded, so only codes that are actually set can be
          // reported.
          var mehrwertsteuerList = elnovanDataModel.Buchungs.Where(b => (b.DeleteTS == null && (b.Buchungsdatum >= fromDate) && (b.Buchungsdatum <= toDate) && (string.IsNullOrEmpty(b.SteuerCode) == false) && b.MandantID == mandantId)).Select(b => b.SteuerCode).Distinct().ToList();
          var mehrwertsteuerCodeList = elnovanDataModel.Mehrwertsteuers.Where(mehrwertsteuer => mehrwertsteuer.MandantID == mandantId && mehrwertsteuer.DeleteTS == null).Select(mehrwertsteuer => mehrwertsteuer.Code).Distinct().ToList();
          // The comparison is ordinal and in memory, so codes that differ only in letter case
          // count as unknown.
          var unknownMehrwertsteuercodes = mehrwertsteuerList.FindAll(delegate (string k) { return !mehrwertsteuerCodeList.Contains(k); });
          if (unknownMehrwertsteuercodes.Any())
          {
            Log.Info($"HasUnknownVatCodeInAccountEntries => Found unknown account entries with 'SteuerCode'. Count: {unknownMehrwertsteuercodes.Count}");
            foreach (var mehrwertsteuerCode in unknownMehrwertsteuercodes)
            {
              Log.Info($"HasUnknownVatCodeInAccountEntries => Unknown account entry. SteuerCode: {mehrwertsteuerCode}");
            }
            return unknownMehrwertsteuercodes;
          }

          return null;
        }
      }
      catch ( Exception exception )
      {
        Log.Warn("HasUnknownVatCodeInAccountEntries => Exception occured while checking unknown accounts. Message: " + exception.Message + ", StackTrace: " + exception.StackTrace);
        return null;
      }
    }

    /// <summary>
    /// True if the mandant has any posting at all, including soft-deleted ones, since DeleteTS is
    /// not checked.
    /// </summary>
    public async Task<bool> HasAccountingDataAsync(Guid mandantId)
    {
      using (var elnovanDataModel = new ELNOVANDbContext())
      {
        return await elnovanDataModel.Buchungs.AnyAsync(b => b.MandantID == mandantId);
      }
    }

    /// <summary>
    /// True if the mandant has any booking template at all, including soft-deleted ones.
    /// </summary>
    public async Task<bool> HasBookingTemplateDataAsync(Guid mandantId)
    {
      using (var elnovanDataModel = new ELNOVANDbContext())
      {
        return await elnovanDataModel.BuchungVorlages.AnyAsync(b => b.MandantID == mandantId);
      }
    }
  }
}
