/*
 * Implements IBetriebsdaten on the client side by sending every call over a WCF channel to a
 * service with the same contract. The constructor builds one channel from the endpoint
 * configuration and stores it in the service field. Each method then awaits the matching operation
 * on that channel with its arguments unchanged and returns the result. All calls on one instance
 * share that single channel, so its state governs every method. Apart from the channel the class
 * holds no state and adds no checks, so results and errors come from the channel and the remote
 * side.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.Common.Betriebsdaten.Model.ImportFinalInventory;
using ELNOVAN.Common.Betriebsdaten.Model.ImportFromDaldaRia;
using ELNOVAN.Common.Betriebsdaten.Model.InventoryReport;
using ELNOVAN.Common.ServiceInterface;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace ELNOVAN.CP.Betriebsdaten.Proxy
{
    public class BetriebsdatenProxy : IBetriebsdaten
    {
        /// <summary>
        /// The channel created in the constructor and never replaced. A WCF channel that enters the
        /// Faulted or Closed state rejects every later call, so from then on all methods of this
        /// instance fail and a new BetriebsdatenProxy has to be constructed.
        /// </summary>
        private IBetriebsdaten service;

        /// <summary>
        /// The endpoint lookup happens during construction. A missing or unusable client endpoint
        /// configuration therefore raises an exception here rather than at the first service call.
        /// </summary>
        public BetriebsdatenProxy()
        {
            // The name "*" makes WCF use the first client endpoint in the application
            // configuration whose contract is IBetriebsdaten, so no endpoint name has to match the
            // configuration.
            var channel = new ChannelFactory<IBetriebsdaten>("*");
            // The channel is not opened explicitly; WCF opens it on the first operation call. The
            // factory is kept only in this local variable, and only the channel is stored.
            service = channel.CreateChannel();
        }

        /// <summary>
        /// Each method below sends its arguments over the channel, so they and the results must be
        /// serializable under the contract for the call to succeed.
        /// </summary>
        public async Task<List<Inventar>> GetInventarAsync(SecurityUser securityUser, string accountNumber, int businessYear, bool isOpeningInventory)
        {
            // Awaiting the channel's task means a communication failure or a fault returned by the
            // service is rethrown here to the caller.
            return await service.GetInventarAsync(securityUser, accountNumber, businessYear, isOpeningInventory);
        }

        public async Task<List<Inventar>> GetAllInventarAsync(SecurityUser securityUser, InventoryClass inventoryClass, int businessYear)
        {
            return await service.GetAllInventarAsync(securityUser, inventoryClass, businessYear);
        }

        public async Task<Inventar> GetSingleInventoryEntryAsync(SecurityUser securityUser, Guid inventoryId)
        {
            return await service.GetSingleInventoryEntryAsync(securityUser, inventoryId);
        }

        public async Task<List<HasInventarEntriesResult>> HasInventarEntriesAsync(SecurityUser securityUser, int businessYear, bool includeOpeningInventory)
        {
            return await service.HasInventarEntriesAsync(securityUser, businessYear, includeOpeningInventory);
        }

        public async Task<bool> IsInventarOpenAsync(SecurityUser securityUser)
        {
            return await service.IsInventarOpenAsync(securityUser);
        }

        /// <summary>
        /// Over WCF the argument is serialized, so the service works on a copy. Changes the service
        /// makes reach the caller only through the returned Inventar, never through the inventar
        /// argument.
        /// </summary>
        public async Task<Inventar> SaveInventarEntryAsync(SecurityUser securityUser, Inventar inventar)
        {
            return await service.SaveInventarEntryAsync(securityUser, inventar);
        }

        public async Task<bool> DeleteInventarEntryAsync(SecurityUser securityUser, Inventar inventar)
        {
            // Only the serialized state of inventar reaches the service; the bool comes back from
            // the remote side.
            return await service.DeleteInventarEntryAsync(securityUser, inventar);
        }

        public async Task<List<Grundstueck>> GetGrundstueckListAsync(SecurityUser securityUser, int businessYear)
        {
            return await service.GetGrundstueckListAsync(securityUser, businessYear);
        }

        /// <summary>
        /// Each of these decimal figures is a separate round trip on the channel; none is computed
        /// locally.
        /// </summary>
        public async Task<decimal> GetPachtflaecheAusGrundstückenAsync(SecurityUser securityUser, int businessYear)
        {
            return await service.GetPachtflaecheAusGrundstückenAsync(securityUser, businessYear);
        }

        public async Task<decimal> GetPachtzinsAusGrundstückenAsync(SecurityUser securityUser, int businessYear)
        {
            return await service.GetPachtzinsAusGrundstückenAsync(securityUser, businessYear);
        }

        public async Task<decimal> GetFlächeInEigentumAusGrundstückenAsync(SecurityUser securityUser, int businessYear)
        {
            return await service.GetFlächeInEigentumAusGrundstückenAsync(securityUser, businessYear);
        }

        public async Task<decimal> GetBetriebsflächeAusGrundstückenAsync(SecurityUser securityUser, int businessYear)
        {
            return await service.GetBetriebsflächeAusGrundstückenAsync(securityUser, businessYear);
        }

        /// <summary>
        /// As with SaveInventarEntryAsync, only the returned Grundstueck carries changes made on
        /// the service side.
        /// </summary>
        public async Task<Grundstueck> SaveGrundstueckAsync(SecurityUser securityUser, Grundstueck grundstueck)
        {
            return await service.SaveGrundstueckAsync(securityUser, grundstueck);
        }

        public async Task<bool> DeleteGrundstueckAsync(SecurityUser securityUser, Grundstueck grundstueck)
        {
            return await service.DeleteGrundstueckAsync(securityUser, grundstueck);
        }

        //Bodennutzung
        public async Task<List<Bodennutzung>> GetBodennutzungListAsync(SecurityUser securityUser, int businessYear)
        {
            return await service.GetBodennutzungListAsync(securityUser, businessYear);
        }

        public async Task<Bodennutzung> SaveBodennutzungAsync(SecurityUser securityUser, Bodennutzung bodennutzung)
        {
            return await service.SaveBodennutzungAsync(securityUser, bodennutzung);
        }

        public async Task<List<BodennutzungDetail>> GetBodennutzungDetailListAsync(SecurityUser securityUser, int businessYear)
        {
            return await service.GetBodennutzungDetailListAsync(securityUser, businessYear);
        }

        public async Task<BodennutzungDetail> SaveBodennutzungDetailAsync(SecurityUser securityUser, BodennutzungDetail bodennutzungDetail)
        {
            return await service.SaveBodennutzungDetailAsync(securityUser, bodennutzungDetail);
        }

        public async Task<bool> DeleteBodennutzungDetailAsync(SecurityUser securityUser, BodennutzungDetail bodennutzungDetail)
        {
            return await service.DeleteBodennutzungDetailAsync(securityUser, bodennutzungDetail);
        }

        //Lieferungen
        public async Task<List<Lieferung>> GetLieferungenListAsync(SecurityUser securityUser, int businessYear)
        {
            return await service.GetLieferungenListAsync(securityUser, businessYear);
        }

        public async Task<Lieferung> GetSingleDeliveryEntryAsync(SecurityUser securityUser, Guid deliveryId)
        {
            return await service.GetSingleDeliveryEntryAsync(securityUser, deliveryId);
        }

        /// <summary>
        /// The same copy rule applies: read changes from the returned Lieferung, not from the
        /// argument.
        /// </summary>
        public async Task<Lieferung> SaveLieferungAsync(SecurityUser securityUser, Lieferung lieferung)
        {
            return await service.SaveLieferungAsync(securityUser, lieferung);
        }

        public async Task<bool> DeleteLieferungAsync(SecurityUser securityUser, Lieferung lieferung)
        {
            return await service.DeleteLieferungAsync(securityUser, lieferung);
        }

        //Divisoren
        public async Task<List<Divisor>> GetDivisorenListAsync(SecurityUser securityUser, int businessYear)
        {
            return await service.GetDivisorenListAsync(securityUser, businessYear);
        }

        public async Task<Divisor> SaveDivisorAsync(SecurityUser securityUser, Divisor divisor)
        {
            return await service.SaveDivisorAsync(securityUser, divisor);
        }

        public async Task<bool> DeleteDivisorAsync(SecurityUser securityUser, Divisor divisor)
        {
            return await service.DeleteDivisorAsync(securityUser, divisor);
        }

        //Gesamtbetriebsdaten
        public async Task<bool> CanCopyInventoryDataAsync(SecurityUser securityUser, int fromYear, int toYear)
        {
            // The check and a following CopyDataAsync are two separate round trips, and this proxy
            // keeps no state between them.
            return await service.CanCopyInventoryDataAsync(securityUser, fromYear, toYear);
        }

        /// <summary>
        /// importItems is serialized in full into the request message, so a long list makes the
        /// message larger and can run into the binding's configured size limits.
        /// </summary>
        public async Task<bool> CopyDataAsync(SecurityUser securityUser, List<ImportFinalInventoryItem> importItems, int fromYear, int toYear)
        {
            return await service.CopyDataAsync(securityUser, importItems, fromYear, toYear);
        }

        public async Task<bool> CanDeleteInventoryDataAsync(SecurityUser securityUser, int yearToDelete)
        {
            return await service.CanDeleteInventoryDataAsync(securityUser, yearToDelete);
        }

        public async Task<bool> CanShowFinalInventoryAsync(SecurityUser securityUser, int yearToDelete)
        {
            return await service.CanShowFinalInventoryAsync(securityUser, yearToDelete);
        }

        public async Task<bool> DeleteInventoryDataAsync(SecurityUser securityUser, int yearToDelete)
        {
            return await service.DeleteInventoryDataAsync(securityUser, yearToDelete);
        }
        
        public async Task<bool> TransferInventoryToFinalInventoryAsync(SecurityUser securityUser, int year)
        {
            return await service.TransferInventoryToFinalInventoryAsync(securityUser, year);
        }

        //AtShared Katalog
        public async Task<bool> ImportAtSharedAsync(SecurityUser securityUser, string richtpreiseDb)
        {
            // richtpreiseDb travels as a plain string in the request; nothing here checks it
            // before sending.
            return await service.ImportAtSharedAsync(securityUser, richtpreiseDb);
        }

        //DaldaRia Austria Tabellen
        //AtVorratInventarProdukt
        public async Task<List<AtVorratInventarProdukt>> GetAllAtVorratInventarProduktAsync(SecurityUser securityUser)
        {
            // Each catalog read returns its whole list in a single reply message, so the reply
            // size grows with the catalog.
            return await service.GetAllAtVorratInventarProduktAsync(securityUser);
        }

        //AtEigenschaft
        public async Task<List<AtEigenschaft>> GetAllAtEigenschaftAsync(SecurityUser securityUser)
        {
            return await service.GetAllAtEigenschaftAsync(securityUser);
        }

        //AtRichtpreis
        public async Task<List<AtRichtpreis>> GetAllAtRichtpreisAsync(SecurityUser securityUser)
        {
            return await service.GetAllAtRichtpreisAsync(securityUser);
        }

        //AtTierart
        public async Task<List<AtTierart>> GetAllAtTierartAsync(SecurityUser securityUser)
        {
            return await service.GetAllAtTierartAsync(securityUser);
        }

        /// <summary>
        /// The result object is deserialized from the reply and handed to the caller unchanged.
        /// </summary>
        public async Task<DataPoolExportResult> ExportToDataPoolAsync(SecurityUser securityUser)
        {
            return await service.ExportToDataPoolAsync(securityUser);
        }

        public async Task<HasDataOnDataPoolResult> HasDataFromDaldaRiaOnDataPoolAsync(SecurityUser securityUser)
        {
            return await service.HasDataFromDaldaRiaOnDataPoolAsync(securityUser);
        }

        public async Task<DataPoolCompanyTypeResult> GetCompanyTypeFromDataPoolAsync(SecurityUser securityUser)
        {
            return await service.GetCompanyTypeFromDataPoolAsync(securityUser);
        }
        public async Task<ImportFromDaldaRiaResult> ImportFromDaldaRiaAsync(SecurityUser securityUser)
        {
            return await service.ImportFromDaldaRiaAsync(securityUser);
        }

        public async Task<byte[]> GetInventoryReportAsync(SecurityUser securityUser, PrintInventoryReportType reportType, List<PrintInventorySection> printSections)
        {
            // The whole report arrives as one byte array in a single reply, so report size is
            // bounded by the binding's message size limits.
            return await service.GetInventoryReportAsync(securityUser, reportType, printSections);
        }

        public async Task<byte[]> GetCompanyReportAsync(SecurityUser securityUser)
        {
            return await service.GetCompanyReportAsync(securityUser);
        }
    }
}
