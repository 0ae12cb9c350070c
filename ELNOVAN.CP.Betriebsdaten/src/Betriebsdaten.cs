/*
 * Implements the IBetriebsdaten contract as a thin forwarding layer. Every method builds a fresh
 * ServiceFactory, asks it for an IBetriebsdaten implementation and awaits the method of the same
 * name on it with the arguments unchanged. Which implementation answers is decided only by the
 * Unity configuration the factory loads, so this class adds no logic of its own. Because each call
 * creates its own factory and container, nothing resolved in one call is reused by the next.
 * Results and exceptions from the resolved service reach the caller through await without being
 * changed.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.Common.Betriebsdaten.Model.ImportFinalInventory;
using ELNOVAN.Common.Betriebsdaten.Model.ImportFromDaldaRia;
using ELNOVAN.Common.Betriebsdaten.Model.InventoryReport;
using ELNOVAN.Common.ServiceInterface;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ELNOVAN.CP.Betriebsdaten
{
    /// <summary>
    /// Has no fields, so an instance carries no state between calls; all behaviour comes from the
    /// service resolved inside each method.
    /// </summary>
    public class Betriebsdaten : IBetriebsdaten
    {
        /// <summary>
        /// accountNumber, businessYear and isOpeningInventory go to the service exactly as given;
        /// any filtering on these values happens in the resolved service, not here.
        /// </summary>
        public async Task<List<Inventar>> GetInventarAsync(SecurityUser securityUser, string accountNumber,
            int businessYear, bool isOpeningInventory)
        {
            // A new factory means a new Unity container and a new load of the configuration on
            // every call; each method below repeats this pattern.
            ServiceFactory sf = new ServiceFactory();
            // Resolution happens inside this async method, so if Resolve throws, the caller sees a
            // faulted task when awaiting rather than a synchronous throw at the call site.
            return await sf.GetBetriebsdatenService().GetInventarAsync(securityUser, accountNumber, businessYear, isOpeningInventory);
        }

        /// <summary>
        /// inventoryClass and businessYear are passed through; this layer checks neither for range
        /// nor for validity.
        /// </summary>
        public async Task<List<Inventar>> GetAllInventarAsync(SecurityUser securityUser, InventoryClass inventoryClass, int businessYear)
        {
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().GetAllInventarAsync(securityUser, inventoryClass, businessYear);
        }

        /// <summary>
        /// inventoryId is forwarded as is; what comes back for an id the service does not know is
        /// entirely up to the resolved service.
        /// </summary>
        public async Task<Inventar> GetSingleInventoryEntryAsync(SecurityUser securityUser, Guid inventoryId)
        {
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().GetSingleInventoryEntryAsync(securityUser, inventoryId);
        }

        /// <summary>
        /// Returns the service's list of HasInventarEntriesResult unchanged;
        /// includeOpeningInventory is forwarded without any interpretation here.
        /// </summary>
        public async Task<List<HasInventarEntriesResult>> HasInventarEntriesAsync(SecurityUser securityUser, int businessYear, bool includeOpeningInventory)
        {
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().HasInventarEntriesAsync(securityUser, businessYear, includeOpeningInventory);
        }

        /// <summary>
        /// Takes only the security user, so the answer depends on nothing this layer supplies
        /// beyond that user.
        /// </summary>
        public async Task<bool> IsInventarOpenAsync(SecurityUser securityUser)
        {
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().IsInventarOpenAsync(securityUser);
        }

        /// <summary>
        /// The Inventar returned is the one the service hands back. This layer copies nothing onto
        /// the argument, so callers that need values set by the service must read the returned
        /// instance.
        /// </summary>
        public async Task<Inventar> SaveInventarEntryAsync(SecurityUser securityUser, Inventar inventar)
        {
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().SaveInventarEntryAsync(securityUser, inventar);
        }

        /// <summary>
        /// The bool is whatever the service reports; no check is made here before or after the
        /// delete.
        /// </summary>
        public async Task<bool> DeleteInventarEntryAsync(SecurityUser securityUser, Inventar inventar)
        {
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().DeleteInventarEntryAsync(securityUser, inventar);
        }

        /// <summary>
        /// Returns the service's list for businessYear without sorting or filtering it.
        /// </summary>
        public async Task<List<Grundstueck>> GetGrundstueckListAsync(SecurityUser securityUser, int businessYear)
        {
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().GetGrundstueckListAsync(securityUser, businessYear);
        }

        /// <summary>
        /// This and the next three decimal queries each take only the user and businessYear and
        /// return one figure computed by the service. None of them is derived here from
        /// GetGrundstueckListAsync, so they are separate service calls with separate containers.
        /// </summary>
        public async Task<decimal> GetPachtflaecheAusGrundstückenAsync(SecurityUser securityUser, int businessYear)
        {
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().GetPachtflaecheAusGrundstückenAsync(securityUser, businessYear);
        }

        public async Task<decimal> GetPachtzinsAusGrundstückenAsync(SecurityUser securityUser, int businessYear)
        {
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().GetPachtzinsAusGrundstückenAsync(securityUser, businessYear);
        }

        public async Task<decimal> GetFlächeInEigentumAusGrundstückenAsync(SecurityUser securityUser, int businessYear)
        {
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().GetFlächeInEigentumAusGrundstückenAsync(securityUser, businessYear);
        }

        public async Task<decimal> GetBetriebsflächeAusGrundstückenAsync(SecurityUser securityUser, int businessYear)
        {
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().GetBetriebsflächeAusGrundstückenAsync(securityUser, businessYear);
        }

        /// <summary>
        /// Same save pattern as SaveInventarEntryAsync: only the returned Grundstueck reflects what
        /// the service stored.
        /// </summary>
        public async Task<Grundstueck> SaveGrundstueckAsync(SecurityUser securityUser, Grundstueck grundstueck)
        {
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().SaveGrundstueckAsync(securityUser, grundstueck);
        }

        /// <summary>
        /// Forwards the whole Grundstueck object, not just an id; which of its values the service
        /// uses to find the record is decided there.
        /// </summary>
        public async Task<bool> DeleteGrundstueckAsync(SecurityUser securityUser, Grundstueck grundstueck)
        {
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().DeleteGrundstueckAsync(securityUser, grundstueck);
        }

        //Bodennutzung
        public async Task<List<Bodennutzung>> GetBodennutzungListAsync(SecurityUser securityUser, int businessYear)
        {
            // Bodennutzung has only get and save methods in this class, while BodennutzungDetail
            // below also has a delete.
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().GetBodennutzungListAsync(securityUser, businessYear);
        }

        public async Task<Bodennutzung> SaveBodennutzungAsync(SecurityUser securityUser, Bodennutzung bodennutzung)
        {
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().SaveBodennutzungAsync(securityUser, bodennutzung);
        }

        /// <summary>
        /// Detail rows are fetched by businessYear alone, not by a parent Bodennutzung; any link
        /// between the two is kept by the service.
        /// </summary>
        public async Task<List<BodennutzungDetail>> GetBodennutzungDetailListAsync(SecurityUser securityUser, int businessYear)
        {
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().GetBodennutzungDetailListAsync(securityUser, businessYear);
        }

        public async Task<BodennutzungDetail> SaveBodennutzungDetailAsync(SecurityUser securityUser, BodennutzungDetail bodennutzungDetail)
        {
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().SaveBodennutzungDetailAsync(securityUser, bodennutzungDetail);
        }

        public async Task<bool> DeleteBodennutzungDetailAsync(SecurityUser securityUser, BodennutzungDetail bodennutzungDetail)
        {
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().DeleteBodennutzungDetailAsync(securityUser, bodennutzungDetail);
        }

        //Lieferungen
        public async Task<List<Lieferung>> GetLieferungenListAsync(SecurityUser securityUser, int businessYear)
        {
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().GetLieferungenListAsync(securityUser, businessYear);
        }

        /// <summary>
        /// deliveryId is forwarded unchanged, like inventoryId in GetSingleInventoryEntryAsync.
        /// </summary>
        public async Task<Lieferung> GetSingleDeliveryEntryAsync(SecurityUser securityUser, Guid deliveryId)
        {
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().GetSingleDeliveryEntryAsync(securityUser, deliveryId);
        }

        /// <summary>
        /// As with the other save methods, the caller should take the returned Lieferung rather
        /// than the argument.
        /// </summary>
        public async Task<Lieferung> SaveLieferungAsync(SecurityUser securityUser, Lieferung lieferung)
        {
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().SaveLieferungAsync(securityUser, lieferung);
        }

        public async Task<bool> DeleteLieferungAsync(SecurityUser securityUser, Lieferung lieferung)
        {
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().DeleteLieferungAsync(securityUser, lieferung);
        }

        //Divisoren
        public async Task<List<Divisor>> GetDivisorenListAsync(SecurityUser securityUser, int businessYear)
        {
            // Divisors follow the same get-by-year, save and delete pattern as the sections above.
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().GetDivisorenListAsync(securityUser, businessYear);
        }

        public async Task<Divisor> SaveDivisorAsync(SecurityUser securityUser, Divisor divisor)
        {
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().SaveDivisorAsync(securityUser, divisor);
        }

        public async Task<bool> DeleteDivisorAsync(SecurityUser securityUser, Divisor divisor)
        {
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().DeleteDivisorAsync(securityUser, divisor);
        }

        //Gesamtbetriebsdaten
        public async Task<bool> CanCopyInventoryDataAsync(SecurityUser securityUser, int fromYear, int toYear)
        {
            // Nothing here links this check to CopyDataAsync. A caller that checks first and
            // copies afterwards makes two independent service calls, each with its own container,
            // and this layer does not run the check itself.
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().CanCopyInventoryDataAsync(securityUser, fromYear, toYear);
        }

        /// <summary>
        /// importItems is handed to the service as the same list reference; whether the service
        /// reads or alters it is up to the service.
        /// </summary>
        public async Task<bool> CopyDataAsync(SecurityUser securityUser, List<ImportFinalInventoryItem> importItems, int fromYear, int toYear)
        {
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().CopyDataAsync(securityUser, importItems, fromYear, toYear);
        }

        public async Task<bool> CanDeleteInventoryDataAsync(SecurityUser securityUser, int yearToDelete)
        {
            // Like the copy pair, this check and DeleteInventoryDataAsync are separate calls; the
            // delete method does not call this check first.
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().CanDeleteInventoryDataAsync(securityUser, yearToDelete);
        }

        public async Task<bool> CanShowFinalInventoryAsync(SecurityUser securityUser, int yearToDelete)
        {
            // The yearToDelete argument is forwarded as the single year argument of the service's
            // method of the same name.
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().CanShowFinalInventoryAsync(securityUser,yearToDelete);
        }

        public async Task<bool> DeleteInventoryDataAsync(SecurityUser securityUser, int yearToDelete)
        {
            ServiceFactory sf = new ServiceFactory();
            // Returns the service's bool; this layer does not ask CanDeleteInventoryDataAsync
            // beforehand.
            return await sf.GetBetriebsdatenService().DeleteInventoryDataAsync(securityUser, yearToDelete);
        }

        public async Task<bool> TransferInventoryToFinalInventoryAsync(SecurityUser securityUser, int year)
        {
            ServiceFactory sf = new ServiceFactory();
            // Takes a single year, unlike CopyDataAsync, which takes both a source and a target
            // year.
            return await sf.GetBetriebsdatenService().TransferInventoryToFinalInventoryAsync(securityUser, year);
        }

        //AtShared Katalog
        public async Task<bool> ImportAtSharedAsync(SecurityUser securityUser, string richtpreiseDb)
        {
            // richtpreiseDb is forwarded as a plain string; its content or format is not inspected
            // here.
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().ImportAtSharedAsync(securityUser, richtpreiseDb);
        }

        //DaldaRia Austria Tabellen
        //AtVorratInventarProdukt
        public async Task<List<AtVorratInventarProdukt>> GetAllAtVorratInventarProduktAsync(SecurityUser securityUser)
        {
            // This and the following catalog reads take only the security user and no business
            // year, and they return whatever lists the service produces.
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().GetAllAtVorratInventarProduktAsync(securityUser);
        }

        //AtEigenschaft
        public async Task<List<AtEigenschaft>> GetAllAtEigenschaftAsync(SecurityUser securityUser)
        {
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().GetAllAtEigenschaftAsync(securityUser);
        }

        //AtRichtpreis
        public async Task<List<AtRichtpreis>> GetAllAtRichtpreisAsync(SecurityUser securityUser)
        {
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().GetAllAtRichtpreisAsync(securityUser);
        }

        //AtTierart
        public async Task<List<AtTierart>> GetAllAtTierartAsync(SecurityUser securityUser)
        {
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().GetAllAtTierartAsync(securityUser);
        }

        public async Task<DataPoolExportResult> ExportToDataPoolAsync(SecurityUser securityUser)
        {
            ServiceFactory sf = new ServiceFactory();
            // Takes no data argument; everything exported is chosen by the service from the
            // security user.
            return await sf.GetBetriebsdatenService().ExportToDataPoolAsync(securityUser);
        }

        public async Task<HasDataOnDataPoolResult> HasDataFromDaldaRiaOnDataPoolAsync(SecurityUser securityUser)
        {
            ServiceFactory sf = new ServiceFactory();
            // The result object comes from the service unchanged; this layer does not read it.
            return await sf.GetBetriebsdatenService().HasDataFromDaldaRiaOnDataPoolAsync(securityUser);
        }

        public async Task<DataPoolCompanyTypeResult> GetCompanyTypeFromDataPoolAsync(SecurityUser securityUser)
        {
            ServiceFactory sf = new ServiceFactory();
            return await sf.GetBetriebsdatenService().GetCompanyTypeFromDataPoolAsync(securityUser);
        }

        public async Task<ImportFromDaldaRiaResult> ImportFromDaldaRiaAsync(SecurityUser securityUser)
        {
            ServiceFactory sf = new ServiceFactory();
            // Takes only the security user; whatever is imported is chosen by the service.
            return await sf.GetBetriebsdatenService().ImportFromDaldaRiaAsync(securityUser);
        }


        public async Task<byte[]> GetInventoryReportAsync(SecurityUser securityUser, PrintInventoryReportType reportType, List<PrintInventorySection> printSections)
        {
            ServiceFactory sf = new ServiceFactory();
            // Returns the raw report bytes from the service. This layer neither knows nor checks
            // the document format, and printSections is forwarded as the same list reference.
            return await sf.GetBetriebsdatenService().GetInventoryReportAsync(securityUser, reportType, printSections);
        }

        public async Task<byte[]> GetCompanyReportAsync(SecurityUser securityUser)
        {
            ServiceFactory sf = new ServiceFactory();
            // Like GetInventoryReportAsync, this returns bytes straight from the service, but it
            // takes no report type or sections.
            return await sf.GetBetriebsdatenService().GetCompanyReportAsync(securityUser);
        }
    }
}
