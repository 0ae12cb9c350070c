/*
 * Models a batch that holds a tenant id, a transmission date, bank name and number, a total
 * amount, a currency code and sign, an order number, a transmission format, and its Zahlung and
 * QrPayment collections. It is set up both for database mapping and for data-contract
 * serialization. Every setter hands its field to the inherited Set method; some name the property
 * by a string and some by an expression. The two collection setters turn null into an empty list
 * and always store a fresh List copy. DisplayName builds a one-line summary from four stored
 * values, and each constructor gives the new instance its own StapelId.
 */
using ELNOVAN.Common.Management;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using ELNOVAN.Common.Localization;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Interfaces;

namespace ELNOVAN.Common.Banking
{
	/// <summary>
	/// IsReference = true makes the data-contract serializer write each object once and refer back
	/// to it, so shared or cyclic object graphs serialize without duplicates or endless recursion.
	/// </summary>
	[DataContract(IsReference = true)]
	public class Stapel : BusinessObject
	{
		#region Properties

		#region public Guid StapelId
		private Guid stapelId;
		/// <summary>
		/// Both constructors assign a new Guid here, so each batch created in code has a distinct
		/// id before it is ever stored.
		/// </summary>
		[DataMemberAttribute()]
		public Guid StapelId
		{
			get
			{
				return this.stapelId;
			}
			set
			{
				// This form names the property as a string literal, so renaming StapelId means
				// changing the literal as well.
				this.Set<Guid>(ref this.stapelId, value, false, "StapelId");
			}
		}
		#endregion

		#region public DateTime UebermittlungsDatum
		private DateTime uebermittlungsDatum;
		[DataMemberAttribute()]
		public DateTime UebermittlungsDatum
		{
			get
			{
				return this.uebermittlungsDatum;
			}
			set
			{
                this.Set(() => UebermittlungsDatum, ref uebermittlungsDatum, value);
			}
		}
        #endregion

        #region public string BankName
        private string bankName;
        [DataMemberAttribute()]
        public string BankName
        {
            get
            {
                return this.bankName;
            }
            set
            {
                this.Set(() => BankName, ref bankName, value);
            }
        }
        #endregion

        #region public string BankNumber
        private string bankNumber;
        [DataMemberAttribute()]
        public string BankNumber
        {
            get
            {
                return this.bankNumber;
            }
            set
            {
                this.Set(() => BankNumber, ref bankNumber, value);
            }
        }
        #endregion

        #region public decimal TotalAmount
        private decimal totalAmount;
        [DataMemberAttribute()]
        public decimal TotalAmount
        {
            get
            {
                return this.totalAmount;
            }
            set
            {
                this.Set(() => TotalAmount, ref totalAmount, value);
            }
        }
        #endregion

        #region public string WaehrungsCode
        private string waehrungsCode;
        [DataMemberAttribute()]
        public string WaehrungsCode
        {
            get
            {
                return this.waehrungsCode;
            }
            set
            {
                this.Set(() => WaehrungsCode, ref waehrungsCode, value);
            }
        }
        #endregion

        #region public string Währungszeichen
        private string währungszeichen;
        [DataMemberAttribute()]
        public string Währungszeichen
        {
            get
            {
                return this.währungszeichen;
            }
            set
            {
                this.Set(() => Währungszeichen, ref währungszeichen, value);
            }
        }
        #endregion
        
        #region public int AuftragNummer
        private int auftragNummer;
		[DataMemberAttribute()]
		public int AuftragNummer
		{
			get
			{
				return this.auftragNummer;
			}
			set
			{
				this.Set<int>(ref this.auftragNummer, value, false, "AuftragNummer");
			}
		}
		#endregion

		#region public string UebermittlungsFormat
		private string uebermittlungsFormat;
		[DataMemberAttribute()]
		public string UebermittlungsFormat
		{
			get
			{
				return this.uebermittlungsFormat;
			}
			set
			{
				this.Set<string>(ref this.uebermittlungsFormat, value, false, "UebermittlungsFormat");
			}
		}
		#endregion

		#region public Guid MandantID
		private Guid mandantID;
		[DataMemberAttribute()]
		[IndexAttribute] //dank IndexAttribute werden die Indizes in der Tabelle erstellt! 
		public Guid MandantID
		{
			get
			{
				return this.mandantID;
			}
			set
			{
                this.Set(() => MandantID, ref mandantID, value);
			}
		}
		#endregion

		#region public virtual Mandant Mandant
		private Mandant mandant;
		/// <summary>
		/// It has no DataMember attribute, so data-contract serialization carries only MandantID
		/// and not the tenant object; virtual lets a proxy subclass override the property for lazy
		/// loading.
		/// </summary>
		public virtual Mandant Mandant
		{
			get
			{
				return this.mandant;
			}
			set
			{
                this.Set(() => Mandant, ref mandant, value);
			}
		}
		#endregion

		#region Zahlung

		#region public ICollection<Zahlung> Zahlungs
		private ICollection<Zahlung> zahlungs;
		[DataMemberAttribute()]
		public ICollection<Zahlung> Zahlungs
		{
			get
			{
				return this.zahlungs;
			}
			// Example: assigning null stores an empty List, and assigning an ObservableCollection
			// stores a List holding the same items, so later additions to the passed collection do
			// not show up in Zahlungs.
			set
			{
				//sicherstellen dass die Collection nicht null ist
				if (value == null)
					value = new List<Zahlung>();

				//Darf nur als neue Liste zugewiesen werden, da sonst Problem mit IsDirty-Flag behandelt werden mues
                this.Set<ICollection<Zahlung>>(ref this.zahlungs, new List<Zahlung>(value), false, "Zahlungs");
			}
		}
        #endregion

		#region public ICollection<QrPayment> QrPayments
		/// <summary>
		/// The QR payments of the batch; like Zahlungs, always stored as a new list.
		/// </summary>
		private ICollection<QrPayment> qrPayments;
		[DataMemberAttribute()]
		public ICollection<QrPayment> QrPayments
		{
			get
			{
				return this.qrPayments;
			}
			set
			{
				// Same null rule as Zahlungs: after any assignment the getter does not return
				// null.
				if (value == null)
					value = new List<QrPayment>();

				this.Set<ICollection<QrPayment>>(ref this.qrPayments, new List<QrPayment>(value), false, "QrPayments");
			}
		}
        #endregion

        #endregion
        #region public ICollection<StapelLogFile> StapelLogFiles
        private ICollection<StapelLogFile> stapelLogFiles;
        /// <summary>
        /// Unlike the two collections above, this setter neither replaces null nor copies, no
        /// constructor fills it, and it lacks DataMember, so it stays null until assigned and is
        /// left out of data-contract serialization.
        /// </summary>
        public ICollection<StapelLogFile> StapelLogFiles
        {
            get
            {
                return this.stapelLogFiles;
            }
            set
            {
                this.Set(ref this.stapelLogFiles, value, false, "StapelLogFiles");
            }
        }
        #endregion

        #region public string DisplayName
        [NotMapped] //ist eine berechnete Property
        public string DisplayName
        {
            get
            {
                // Gives the date as day.month.four-digit year, then the bank name, then the amount
                // right-aligned in 20 characters with two decimals and culture-dependent group
                // separators, then the currency sign; e.g. a TotalAmount of 1234.5 yields 1,234.50
                // or 1.234,50 depending on culture, padded with spaces to 20 characters.
                return string.Format("{0:dd.MM.yyyy}  {1}  {2,20:N2} {3}", this.UebermittlungsDatum, this.BankName, this.TotalAmount, this.Währungszeichen);
            }
        }
        #endregion

        /// <summary>
        /// Marked NotMapped but DataMember, so the count travels with serialization yet has no
        /// column; nothing in this class computes it, so whoever fills a Stapel must set it.
        /// </summary>
        private int zahlungCount;
        [NotMapped]
        [DataMemberAttribute()]
        public int ZahlungCount
        {
            get
            {
                return this.zahlungCount;
            }
            set
            {
                this.Set(() => ZahlungCount, ref zahlungCount, value);
            }
        }


        #endregion

        #region Constructor

        public Stapel()
		{
			this.StapelId = Guid.NewGuid();
            // The setter copies this ObservableCollection into a plain List, so the stored
            // collection is a List<Zahlung> and not an observable one.
            this.Zahlungs = new ObservableCollection<Zahlung>();
            this.QrPayments = new List<QrPayment>();
        }

		public Stapel(Guid mandantId, DateTime uebermittlungsDatum)
		{
			// Tenant and date are taken from the arguments; the collections start empty, as in the
			// parameterless constructor.
			this.StapelId = Guid.NewGuid();
			this.MandantID = mandantId;
			this.UebermittlungsDatum = uebermittlungsDatum;
            this.BankName = bankName;
            this.BankNumber = bankNumber;
            this.TotalAmount = totalAmount;
            this.Währungszeichen = währungszeichen;
            this.WaehrungsCode = waehrungsCode;
            this.Zahlungs = new ObservableCollection<Zahlung>();
            this.QrPayments = new List<QrPayment>();
        }

        #endregion
    }
}
