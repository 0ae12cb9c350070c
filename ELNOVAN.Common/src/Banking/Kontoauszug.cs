/*
 * Holds one Kontoauszug entry as a serializable business object. It carries valuta and transaction
 * dates, an optional transaction number, two texts, nullable Belastung and Gutschrift amounts, a
 * non-nullable Saldo, account and sequence numbers, and an account servicer reference. The entry
 * belongs to a Mandant and may be grouped under a KontoauszugDurchlauf. It also keeps an in-memory
 * list of IBooking objects, together with a count and a total that are not persisted and that
 * other code must fill in.
 */
namespace ELNOVAN.Common.Banking
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;
    using ELNOVAN.Common.Management;
    using System.Linq.Expressions;
    using ELNOVAN.Common.Interfaces;


	/// <summary>
	/// IsReference lets entries that share a Mandant or other objects serialize each shared
	/// instance once, and it permits cycles.
	/// </summary>
	[DataContract(IsReference = true)]
    [Serializable()]
	public class Kontoauszug : DeleteableBusinessObject
    {
        

        private System.Guid kontoauszugID;

        private System.Guid mandantID;

        private System.Nullable<System.Guid> kontoauszugDurchlaufId;

        private System.DateTime valutaDate;

        private System.DateTime transactionDate;

        private System.Nullable<long> transactionNumber;

        private string buchungsText;

        private string zusatzText;

        private System.Nullable<decimal> belastung;

        private System.Nullable<decimal> gutschrift;

        private decimal saldo;

        private int bcNummer;

        private string kontoNummer;

        private int sequenzNummer;

        private string accountServicerReference;

        private Mandant mandant;

        /// <summary>
        /// The field initializer does not run when DataContractSerializer creates the object, so
        /// the getter below re-creates the list if it is null.
        /// </summary>
        private ObservableCollection<IBooking> _referencedBookingList = new ObservableCollection<IBooking>();

        private int numberOfBookings;

        private decimal? totalAmountBookings;

		public Kontoauszug()
		{
			// Assigns a fresh key so a new entry is never left with Guid.Empty.
			this.KontoauszugID = System.Guid.NewGuid();
		}
		[DataMember]
        [System.ComponentModel.DataAnnotations.Key]
		public System.Guid KontoauszugID
		{
			get {
				return kontoauszugID;
			}
			set {
				// Some properties here use the lambda overload of Set, while
				// KontoauszugDurchlaufId, AccountServicerReference and the NotMapped values pass
				// the name as a literal that must be kept in step by hand.
				Set(() => KontoauszugID, ref kontoauszugID, value);
			}
		}

		[DataMember]
        [System.ComponentModel.DataAnnotations.Schema.Index]
        public System.Guid MandantID
		{
			get {
				return mandantID;
			}
			set {
				Set(() => MandantID, ref mandantID, value);
			}
		}

        /// <summary>
        /// Id Aggregation for several results statements
        /// </summary>
        [DataMember]
        [System.ComponentModel.DataAnnotations.Schema.Index]
        public System.Nullable<System.Guid> KontoauszugDurchlaufId
        {
            get { return this.kontoauszugDurchlaufId; }
            set { this.Set(ref this.kontoauszugDurchlaufId, value, false, "KontoauszugDurchlaufId"); }
        }


		[DataMember]
		public System.DateTime ValutaDate
		{
			get {
				return valutaDate;
			}
			set {
				Set(() => ValutaDate, ref valutaDate, value);
			}
		}

		[DataMember]
		public System.DateTime TransactionDate
		{
			get {
				return transactionDate;
			}
			set {
				Set(() => TransactionDate, ref transactionDate, value);
			}
		}

        [DataMember]
        public System.Nullable<long> TransactionNumber
        {
            get
            {
                return transactionNumber;
            }
            set
            {
                Set(() => TransactionNumber, ref transactionNumber, value);
            }
        }

        [DataMember]
        public string Buchungstext
		{
			get {
				return buchungsText;
			}
			set {
				Set(() => Buchungstext, ref buchungsText, value);
			}
		}

		[DataMember]
		public string Zusatztext
		{
			get {
				return zusatzText;
			}
			set {
				Set(() => Zusatztext, ref zusatzText, value);
			}
		}

		[DataMember]
		public System.Nullable<decimal> Belastung
		{
			get {
				return belastung;
			}
			set {
				Set(() => Belastung, ref belastung, value);
			}
		}

		[DataMember]
		public System.Nullable<decimal> Gutschrift
		{
			get {
				return gutschrift;
			}
			set {
				Set(() => Gutschrift, ref gutschrift, value);
			}
		}

		[DataMember]
		public decimal Saldo
		{
			get {
				return saldo;
			}
			set {
				Set(() => Saldo, ref saldo, value);
			}
		}

		[DataMember]
		public int BcNummer
		{
			get {
				return bcNummer;
			}
			set {
				Set(() => BcNummer, ref bcNummer, value);
			}
		}

		[DataMember]
		public string KontoNummer
		{
			get {
				return kontoNummer;
			}
			set {
				Set(() => KontoNummer, ref kontoNummer, value);
			}
		}

		[DataMember]
		public int SequenzNummer
		{
			get {
				return sequenzNummer;
			}
			set {
				Set(() => SequenzNummer, ref sequenzNummer, value);
			}
		}

        [DataMember]
        public string AccountServicerReference
        {
            get { return this.accountServicerReference; }
            set { this.Set(ref this.accountServicerReference, value, false, "AccountServicerReference"); }
        }

        /// <summary>
        /// Because the property is virtual, Entity Framework can override it for lazy loading.
        /// </summary>
        public virtual Mandant Mandant
		{
			get {
				return mandant;
			}
			set {
				Set(() => Mandant, ref mandant, value);
			}
		}

		/// <summary>
		/// This auto-property bypasses Set, so assigning it does not go through the base class
		/// notification path that the other properties use.
		/// </summary>
		public virtual KontoauszugDurchlauf KontoauszugDurchlauf
		{
            get;
			set;
		}

        /// <summary>
        /// The property has no setter and no DataMember attribute, so it is left out of
        /// data-contract serialization and can only be filled through Add and Remove.
        /// </summary>
        public ObservableCollection<IBooking> ReferencedBookingList
        {
            get
            {
                // This check guards the list against the null that deserialization leaves behind.
                if (_referencedBookingList == null)
                {
                    _referencedBookingList = new ObservableCollection<IBooking>();
                }
                return _referencedBookingList;
            }
        }

        /// <summary>
        /// NumberOfBookings
        /// </summary>
        [NotMapped]
        public int NumberOfBookings
        {
            get { return this.numberOfBookings; }
            set { this.Set(ref this.numberOfBookings, value, false, "NumberOfBookings"); }
        }
        /// <summary>
        /// TotalAmountBookings
        /// </summary>
        [NotMapped]
        public decimal? TotalAmountBookings
        {
            get { return this.totalAmountBookings; }
            set { this.Set(ref this.totalAmountBookings, value, false, "TotalAmountBookings"); }
        }

        /// <summary>
        /// Adding to or removing from the collection only raises the collection's own events. This
        /// method lets callers signal a change on the ReferencedBookingList property itself, so
        /// bindings to the property reread it.
        /// </summary>
        public void RaiseReferencedBookingListChanged()
        {
            OnPropertyChanged("ReferencedBookingList");
        }

    }
}
