/*
 * Defines a payment recipient's identifier, account numbers, name, zip code and city as data
 * members.
 */
using System;
using System.Runtime.Serialization;

namespace ELNOVAN.Common.Banking
{
    public interface IPaymentAddress
    {
        [DataMember]
        Guid Id { get; set; }

        [DataMember]
        string Iban { get; set; }

        [DataMember]
        string PaymentSlipAccountNumber { get; set; }

        [DataMember]
        string Name { get; set; }

        [DataMember]
        string ZipCode { get; set; }

        [DataMember]
        string City { get; set; }

        /// <summary>
        /// FullAddress alone is read-only and lacks DataMember.
        /// </summary>
        string FullAddress { get; }
    }
}
