/*
 * Declares the WCF service contract for business data kept per business year: Inventar entries,
 * Grundstueck, Bodennutzung and BodennutzungDetail records, Lieferung and Divisor entries, plus
 * year transfers, shared reference data, data pool exchange and reports. Every operation is
 * Task-returning and takes a SecurityUser first. Most reads are keyed by an int businessYear,
 * single entries by a Guid. Deletes take the whole entity, not an id. Copying and deleting a
 * year's inventory each have a matching Can query taking the same year arguments.
 */
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.Common.Betriebsdaten.Model.ImportFinalInventory;
using ELNOVAN.Common.Betriebsdaten.Model.ImportFromDaldaRia;
using ELNOVAN.Common.Betriebsdaten.Model.InventoryReport;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace ELNOVAN.Common.ServiceInterface
{
    [ServiceContract]
    public interface IBetriebsdaten
    {
        /// <summary>
        /// Selects by account number and year; isOpeningInventory picks the opening set, and the
        /// next method selects by InventoryClass instead.
        /// </summary>
        [OperationContract]
        Task<List<Inventar>> GetInventarAsync(SecurityUser securityUser, string accountNumber, int businessYear, bool isOpeningInventory);

        [OperationContract]
        Task<List<Inventar>> GetAllInventarAsync(SecurityUser securityUser, InventoryClass inventoryClass, int businessYear);

        [OperationContract]
        Task<Inventar> GetSingleInventoryEntryAsync(SecurityUser securityUser, Guid inventoryId);

        /// <summary>
        /// Returns a list of results rather than one bool, with the opening inventory included only
        /// when includeOpeningInventory is true.
        /// </summary>
        [OperationContract]
        Task<List<HasInventarEntriesResult>> HasInventarEntriesAsync(SecurityUser securityUser, int businessYear, bool includeOpeningInventory);

        [OperationContract]
        Task<bool> IsInventarOpenAsync(SecurityUser securityUser);

        [OperationContract]
        Task<Inventar> SaveInventarEntryAsync(SecurityUser securityUser, Inventar inventar);

        [OperationContract]
        Task<bool> DeleteInventarEntryAsync(SecurityUser securityUser, Inventar inventar);

        [OperationContract]
        Task<List<Grundstueck>> GetGrundstueckListAsync(SecurityUser securityUser, int businessYear);

        /// <summary>
        /// These four operations each return one decimal total derived from the Grundstueck records
        /// of the given year.
        /// </summary>
        [OperationContract]
        Task<decimal> GetPachtflaecheAusGrundstückenAsync(SecurityUser securityUser, int businessYear);

        [OperationContract]
        Task<decimal> GetPachtzinsAusGrundstückenAsync(SecurityUser securityUser, int businessYear);

        [OperationContract]
        Task<decimal> GetFlächeInEigentumAusGrundstückenAsync(SecurityUser securityUser, int businessYear);

        [OperationContract]
        Task<decimal> GetBetriebsflächeAusGrundstückenAsync(SecurityUser securityUser, int businessYear);

        [OperationContract]
        Task<Grundstueck> SaveGrundstueckAsync(SecurityUser securityUser, Grundstueck grundstueck);

        [OperationContract]
        Task<bool> DeleteGrundstueckAsync(SecurityUser securityUser, Grundstueck grundstueck);

        [OperationContract]
        Task<List<Bodennutzung>> GetBodennutzungListAsync(SecurityUser securityUser, int businessYear);

        [OperationContract]
        Task<Bodennutzung> SaveBodennutzungAsync(SecurityUser securityUser, Bodennutzung bodennutzung);

        [OperationContract]
        Task<List<BodennutzungDetail>> GetBodennutzungDetailListAsync(SecurityUser securityUser, int businessYear);

        [OperationContract]
        Task<BodennutzungDetail> SaveBodennutzungDetailAsync(SecurityUser securityUser, BodennutzungDetail bodennutzungDetail);

        [OperationContract]
        Task<bool> DeleteBodennutzungDetailAsync(SecurityUser securityUser, BodennutzungDetail bodennutzungDetail);

        [OperationContract]
        Task<List<Lieferung>> GetLieferungenListAsync(SecurityUser securityUser, int businessYear);

        [OperationContract]
        Task<Lieferung> GetSingleDeliveryEntryAsync(SecurityUser securityUser, Guid deliveryId);

        [OperationContract]
        Task<Lieferung> SaveLieferungAsync(SecurityUser securityUser, Lieferung lieferung);

        [OperationContract]
        Task<bool> DeleteLieferungAsync(SecurityUser securityUser, Lieferung lieferung);

        [OperationContract]
        Task<List<Divisor>> GetDivisorenListAsync(SecurityUser securityUser, int businessYear);

        [OperationContract]
        Task<Divisor> SaveDivisorAsync(SecurityUser securityUser, Divisor divisor);

        [OperationContract]
        Task<bool> DeleteDivisorAsync(SecurityUser securityUser, Divisor divisor);

        /// <summary>
        /// CanCopyInventoryDataAsync takes the same fromYear and toYear as CopyDataAsync, so a
        /// caller can query with the values it will copy with.
        /// </summary>
        [OperationContract]
        Task<bool> CanCopyInventoryDataAsync(SecurityUser securityUser, int fromYear, int toYear);

        /// <summary>
        /// Besides the two years, the copy receives the ImportFinalInventoryItem list the caller
        /// selected.
        /// </summary>
        [OperationContract]
        Task<bool> CopyDataAsync(SecurityUser securityUser, List<ImportFinalInventoryItem> importItems, int fromYear, int toYear);

        /// <summary>
        /// Takes the same year as DeleteInventoryDataAsync.
        /// </summary>
        [OperationContract]
        Task<bool> CanDeleteInventoryDataAsync(SecurityUser securityUser, int yearToDelete);

        [OperationContract]
        Task<bool> CanShowFinalInventoryAsync(SecurityUser securityUser, int yearToDelete);

        [OperationContract]
        Task<bool> DeleteInventoryDataAsync(SecurityUser securityUser, int yearToDelete);

        [OperationContract]
        Task<bool> TransferInventoryToFinalInventoryAsync(SecurityUser securityUser, int year);

        /// <summary>
        /// The reference data arrives as a single string argument.
        /// </summary>
        [OperationContract]
        Task<bool> ImportAtSharedAsync(SecurityUser securityUser, string richtpreiseDb);

        /// <summary>
        /// These four getters return the shared At reference lists and take no year.
        /// </summary>
        [OperationContract]
        Task<List<AtVorratInventarProdukt>> GetAllAtVorratInventarProduktAsync(SecurityUser securityUser);

        [OperationContract]
        Task<List<AtEigenschaft>> GetAllAtEigenschaftAsync(SecurityUser securityUser);

        [OperationContract]
        Task<List<AtRichtpreis>> GetAllAtRichtpreisAsync(SecurityUser securityUser);

        [OperationContract]
        Task<List<AtTierart>> GetAllAtTierartAsync(SecurityUser securityUser);

        /// <summary>
        /// The data pool operations take only the SecurityUser and return dedicated result types
        /// rather than a bool.
        /// </summary>
        [OperationContract]
        Task<DataPoolExportResult> ExportToDataPoolAsync(SecurityUser securityUser);

        [OperationContract]
        Task<HasDataOnDataPoolResult> HasDataFromDaldaRiaOnDataPoolAsync(SecurityUser securityUser);

        [OperationContract]
        Task<DataPoolCompanyTypeResult> GetCompanyTypeFromDataPoolAsync(SecurityUser securityUser);

        [OperationContract]
        Task<ImportFromDaldaRiaResult> ImportFromDaldaRiaAsync(SecurityUser securityUser);

        /// <summary>
        /// Reports come back as raw bytes; the inventory report is shaped by a report type and a
        /// list of sections, the company report takes no options.
        /// </summary>
        [OperationContract]
        Task<byte[]> GetInventoryReportAsync(SecurityUser securityUser, PrintInventoryReportType reportType, List<PrintInventorySection> printSections);

        [OperationContract]
        Task<byte[]> GetCompanyReportAsync(SecurityUser securityUser);
    }
}
