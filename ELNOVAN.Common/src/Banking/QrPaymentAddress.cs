/*
 * Stores the address of the remitter or creditor of a QR payment and builds a one-line display
 * form of it. IPaymentAddress is satisfied through NotMapped aliases: Id maps to the key, and
 * PaymentSlipAccountNumber is always null. The constructor assigns a fresh Guid key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations.Schema;
using ELNOVAN.Common.Banking.QrPayments;
using ELNOVAN.Common.Management;

namespace ELNOVAN.Common.Banking
{
    /// <summary>
    /// Model which represents an address of the remitter or an creditor.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class QrPaymentAddress : DeleteableBusinessObject, IPaymentAddress
    {
        private Guid qrPaymentAddressId;

        [DataMember]
        [Key]
        public Guid QrPaymentAddressId
        {
            get { return qrPaymentAddressId; }
            set { Set(ref qrPaymentAddressId, value); }
        }

        private Guid mandantId;

        [DataMember]
        public Guid MandantId
        {
            get { return mandantId; }
            set { Set(ref mandantId, value); }
        }

        private Mandant mandant;

        [DataMember]
        public Mandant Mandant
        {
            get { return mandant; }
            set { Set(ref mandant, value); }
        }
        
        private string iban;

        [DataMember]
        public string Iban
        {
            get { return iban; }
            set { Set(ref iban, value); }
        }

        private QrPaymentAddressType addressType;

        [DataMember]
        public QrPaymentAddressType AddressType
        {
            get { return addressType; }
            set { Set(ref addressType, value); }
        }

        private string name;

        [DataMember]
        public string Name
        {
            get { return name; }
            set { Set(ref name, value); }
        }

        private string street;

        [DataMember]
        public string Street
        {
            get { return street; }
            set { Set(ref street, value); }
        }

        private string streetNumber;

        [DataMember]
        public string StreetNumber
        {
            get { return streetNumber; }
            set { Set(ref streetNumber, value); }
        }

        private string zipCode;

        [DataMember]
        public string ZipCode
        {
            get { return zipCode; }
            set { Set(ref zipCode, value); }
        }

        private string city;

        [DataMember]
        public string City
        {
            get { return city; }
            set { Set(ref city, value); }
        }

        private string country;

        [DataMember]
        public string Country
        {
            get { return country; }
            set { Set(ref country, value); }
        }

        private ICollection<QrPayment> qrPayments;

        public ICollection<QrPayment> QrPayments
        {
            get { return qrPayments; }
            // The setter copies the incoming collection into a new List, so later changes to the
            // caller's collection don't show up here. Passing null makes the List constructor
            // throw ArgumentNullException. It has no DataMember, so it is not serialized.
            set { Set(ref qrPayments,new List<QrPayment>(value)); }
        }

        [NotMapped]
        public Guid Id
        {
            // Alias of QrPaymentAddressId for IPaymentAddress; writes change the key.
            get { return QrPaymentAddressId; }
            set { QrPaymentAddressId = value; }
        }

        /// <summary>
        /// A QR payment has no payment slip account number.
        /// </summary>
        [NotMapped]
        public string PaymentSlipAccountNumber
        {
            get { return null; }
            // Assignments are discarded, so the getter keeps returning null.
            set { }
        }

        [NotMapped]
        public string FullAddress
        {
            get
            {
                // Joins only the non-blank parts with spaces, so a missing street number leaves no
                // trailing space.
                var streetLine = string.Join(" ", new[] { Street, StreetNumber }.Where(x => !string.IsNullOrWhiteSpace(x)));
                var cityLine = string.Join(" ", new[] { ZipCode, City }.Where(x => !string.IsNullOrWhiteSpace(x)));
                // Example: Name "A", Street "Bahnhofstrasse", StreetNumber "", ZipCode "8001",
                // City "Zürich", Country "CH" gives "A, Bahnhofstrasse, 8001 Zürich, CH". Blank
                // parts are dropped with their separators, and an address with every part blank
                // gives an empty string.
                return string.Join(", ", new[] { Name, streetLine, cityLine, Country }.Where(x => !string.IsNullOrWhiteSpace(x)));
            }
        }

        public QrPaymentAddress()
        {
            QrPaymentAddressId = Guid.NewGuid();
        }
    }
}
