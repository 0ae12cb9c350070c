#region

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

#endregion

namespace ELNOVAN.Common.Banking.PaymentArchive
{
    /// <summary>
    /// Each concrete filter must be listed as a KnownType. Without it, the data contract serializer
    /// cannot send or receive that subclass through a base-typed member.
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(DateRangeFilter))]
    [KnownType(typeof(PaymentStackFilter))]
    [KnownType(typeof(BookEntriesFilter))]
    [KnownType(typeof(ReceiverFilter))]
    public abstract class PaymentArchiveFilterBase
    {
        /// <summary>
        /// Set by each subclass constructor, so receivers can tell the filter kind without checking
        /// the runtime type.
        /// </summary>
        [DataMember]
        public PaymentArchiveFilterType FilterType { get; set; }

        #region Constructor

        public PaymentArchiveFilterBase(PaymentArchiveFilterType filterType)
        {
            FilterType = filterType;
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Prueft, ob gegebene Zahlung dem Filter entspricht
        /// </summary>
        /// <param name="zahlungList">Zahlungsliste, die gefiltert werden soll.</param>
        /// <returns>Liste von gefilterten Zahlungen </returns>
        public abstract List<IPayment> GetMatchingList(List<IPayment> zahlungList);

        #endregion
    }
}
