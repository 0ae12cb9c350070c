/*
 * A WCF service contract for accounting: clients list or count Sachkonto, Kostenkonto and
 * Mehrwertsteuer records per mandant ID, fetch single accounts by number for a SecurityUser, and
 * save, delete or bulk-edit Buchung entries through task-returning operations.
 */
namespace ELNOVAN.Common.ServiceInterface {
    using System.ServiceModel;
    
    
    /// <summary>
    /// With no arguments, WCF takes the contract name and namespace from its defaults for this
    /// interface.
    /// </summary>
    [ServiceContract()]
    public interface IAccounting {
        
        /// <summary>
        /// The default of true is filled in by the compiler at each C# call site, so a client built
        /// from this interface sends the flag explicitly on every call.
        /// </summary>
        [OperationContract()]
        System.Collections.Generic.List<Sachkonto> GetNominalAccounts(System.Guid mandantID, bool loadOnlyActiveAccounts= true);
        
        [OperationContract()]
        Sachkonto GetNominalAccount(SecurityUser securityUser, string kontoNr);
        
        [OperationContract()]
        Kostenkonto GetCostUnit(SecurityUser securityUser, string kontoNr);
        
        /// <summary>
        /// Takes the same active-only flag as GetNominalAccounts, so a count and a list requested
        /// with the same arguments describe the same filter.
        /// </summary>
        [OperationContract()]
        long CountNominalAccounts(System.Guid mandantID, bool loadOnlyActiveAccounts= true);
        
        [OperationContract()]
        System.Collections.Generic.List<Kostenkonto> GetCostUnits(System.Guid mandantID, bool loadOnlyActiveCostUnits= true);
        
        [OperationContract()]
        System.Collections.Generic.List<Mehrwertsteuer> GetVatCodes(System.Guid mandantID, bool loadOnlyActiveVatCodes= true);
        
        [OperationContract()]
        System.Threading.Tasks.Task<Buchung> SaveAccountEntryAsync(Buchung buchung, SecurityUser securityUser, bool showAccountKind, bool showCostUnit, bool showVatCode, bool checkOnly= false);
        
        [OperationContract()]
        System.Threading.Tasks.Task<bool> DeleteAccountEntryAsync(Buchung buchung, SecurityUser securityUser);

        /// <summary>
        /// Applies the checked values to each booking of the edit; the result lists the bookings
        /// changed and those that failed.
        /// </summary>
        [OperationContract()]
        System.Threading.Tasks.Task<Cashbook.MultipleAccountEntriesEditResult> SaveMultipleAccountEntryAsync(SecurityUser securityUser, Cashbook.MultipleAccountEntriesEdit multipleAccountEntriesEdit);
        
        [OperationContract()]
        int GetNextFreeBelegNummer(SecurityUser securityUser, string accountNumber, System.DateTime from, System.DateTime to);
    }
}
