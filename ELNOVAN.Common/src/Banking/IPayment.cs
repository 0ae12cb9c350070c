/*
 * Defines the shared contract for customer and vendor payments: the amount in its own currency and
 * in CHF, the execution date, home bank, stacks, booking flags and audit timestamps, plus
 * read-only derived values such as payment type, address and currency sign. Most members carry
 * [DataMember]; CreateTS, UpdateTS, UpdateUser, CurrencySign, IsNew and PaymentInfo do not.
 */
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Interfaces;
using ELNOVAN.Common.Management;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ELNOVAN.Common.Banking
{
    #region INTERFACE

    /// <summary>
    /// Payment (customer payment or vendor payment)
    /// </summary>
    public interface IPayment : IBindableBase
    {
        [DataMember]
        Guid PaymentId { get; set; }

        [DataMember]
        DateTime ExecutionDate { get; set; }

        [DataMember]
        decimal Amount { get; set; }

        [DataMember]
        decimal AmountChf { get; set; }

        /// <summary>
        /// ValidateHomeBank accepts a payment when either Hausbank is set or HomeBankId is not
        /// Guid.Empty.
        /// </summary>
        [DataMember]
        Hausbank Hausbank { get; set; }
        [DataMember]
        Guid HomeBankId { get; set; }

        [DataMember]
        Mandant Mandant { get; set; }
        DateTime? CreateTS { get; set; }
        DateTime? UpdateTS { get; set; }
        string UpdateUser { get; set; }

        [DataMember]
        bool IsBookedToBooking { get; set; }

        [DataMember]
        bool IsBookingInformationCorrect { get; set; }

        [DataMember]
        ICollection<Stapel> PaymentStacks { get; set; }

        [DataMember]
        string Currency { get; set; }

        string CurrencySign { get; }

        [DataMember]
        IPaymentAddress PaymentAddress { get; }

        [DataMember]
        ZahlungsArt PaymentType { get; }

        [DataMember]
        bool IsPayrollPayment { get; }

        bool IsNew { get; }

        string PaymentInfo { get; }
    }

    #endregion
}
