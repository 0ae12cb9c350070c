using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using ELNOVAN.Common.Enums;
using Newtonsoft.Json;

namespace ELNOVAN.Common.Banking
{
    /// <summary>
    /// This class models a bank account.
    /// </summary>
    [DataContract]
    [Serializable]
    public class KontoabgleichBank : BindableBase
    {
        /// <summary>
        /// The field and property form one bound pair. The setter goes through Set, which raises
        /// change notification for bindings.
        /// </summary>
        private int bankClearingNummer;
        /// <summary>
        /// Bank ClearingNummer.
        /// </summary>
        [DataMember]
        public int BankClearingNummer
        {
            get { return bankClearingNummer; }
            // The expression-based Set overload names the property through a lambda. The other
            // properties in this class use the ref-only overload, which behaves the same way.
            set { Set(() => BankClearingNummer, ref bankClearingNummer, value); }
        }

        private string kontoNr;

        /// <summary>
        /// Account number.
        /// </summary>
        [DataMember]
        public string KontoNr
        {
            get { return kontoNr; }
            set { Set(() => KontoNr, ref kontoNr, value); }
        }

        private string bankUrl;

        /// <summary>
        /// Address of the bank's e-banking.
        /// </summary>
        [DataMember]
        public string BankUrl
        {
            get { return bankUrl; }
            set { Set(() => BankUrl, ref bankUrl, value); }
        }

        private string institute;

        /// <summary>
        /// Name of the institute.
        /// </summary>
        [DataMember]
        public string Institute
        {
            get { return institute; }
            set { Set(() => Institute, ref institute, value); }
        }

        /// <summary>
        /// HasBankSchluessel is stored separately from BankSchluessel. Nothing here keeps the flag
        /// and the key value consistent with each other.
        /// </summary>
        private bool hasBankSchluessel;

        /// <summary>
        /// Indicates whether this bank accounts has a bank key for MT940 fiels.
        /// </summary>
        [DataMember]
        public bool HasBankSchluessel
        {
            get { return hasBankSchluessel; }
            set { Set(ref hasBankSchluessel, value); }
        }

        /// <summary>
        /// A null value means no key has been set.
        /// </summary>
        private Guid? bankSchluessel;

        /// <summary>
        /// Key of the bank for MT940 files.
        /// </summary>
        [DataMember]
        public Guid? BankSchluessel
        {
            get { return bankSchluessel; }
            set { Set(ref bankSchluessel, value); }
        }

        private bool isIso20022;

        /// <summary>
        /// Indicates whether the MT940 is in the ISO20022 (New 2017 standard) format
        /// </summary>
        [DataMember]
        public bool IsIso20022
        {
            get { return isIso20022; }
            set { Set(ref isIso20022, value); }
        }

        private HausbankDownloadFileType downloadFileType;

        /// <summary>
        /// Filetype to download from the bank
        /// </summary>
        [DataMember]
        public HausbankDownloadFileType DownloadFileType
        {
            get { return downloadFileType; }
            set { Set(ref downloadFileType, value); }
        }

        /// <summary>
        /// A collection of all corresponding accounts.
        /// </summary>
        [DataMember]
        public ObservableCollection<Sachkonto> CorrespondingAccounts
        {
            get { return correspondingAccounts; }
            set { Set(() => CorrespondingAccounts, ref correspondingAccounts, value); }
        }

        /// <summary>
        /// This list is created with the object, so it starts empty rather than null. The setter
        /// still accepts null, so readers should not assume it is always non-null.
        /// </summary>
        private ObservableCollection<Sachkonto> correspondingAccounts = new ObservableCollection<Sachkonto>();

        /// <summary>
        /// A null value means no limit has been set for this account.
        /// </summary>
        private int? maxAccountEntries;
        /// <summary>
        /// Max account entries a single import my have (e.g. Raiffeisen has this as a limit)
        /// </summary>
        [DataMember]
        public int? MaxAccountEntries
        {
            get { return maxAccountEntries; }
            set { Set(ref maxAccountEntries, value); }
        }        
        private bool ignoreAccountingServicerReference;
        /// <summary>
        /// Indicates whether accounting servicer Reference should be Ignored in mt940 etc)
        /// </summary>
        [DataMember]
        public bool  IgnoreAccountingServicerReference
        {
            get { return ignoreAccountingServicerReference; }
            set { Set(ref ignoreAccountingServicerReference, value); }
        }        
    }
}
