/*
 * Selects the payments that belong to one stack, identified by StapelId, and carry the requested
 * currency code, optionally capped at MaxItems. The DataContract attributes let these settings
 * travel with serialization, and the base class records the filter type.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

#endregion

namespace ELNOVAN.Common.Banking.PaymentArchive
{
    [Serializable]
    [DataContract]
    public class PaymentStackFilter : PaymentArchiveFilterBase
    {
        #region Constructor

        public PaymentStackFilter(Guid stapelId, string waehrungsCode, int? maxItems)
            : base(PaymentArchiveFilterType.PaymentStack)
        {
            StapelId = stapelId;
            MaxItems = maxItems;
            WaehrungsCode = waehrungsCode;
        }

        #endregion

        #region Properties

        [DataMember]
        public Guid StapelId { get; private set; }

        [DataMember]
        public string WaehrungsCode { get; private set; }

        [DataMember]
        public int? MaxItems { get; private set; }

        #endregion

        #region Methods

        public override List<IPayment> GetMatchingList(List<IPayment> zahlungList)
        {
            // Currency is compared with case-sensitive string equality, so "chf" does not match
            // "CHF"; a null WaehrungsCode matches only payments with a null Currency.
            var resultList = zahlungList.Where(zahlung => zahlung.PaymentStacks.Any(s => s.StapelId == StapelId) 
                && zahlung.Currency == WaehrungsCode);

            // Take keeps the first MaxItems matches in input order; zero or a negative value gives
            // an empty list.
            if (MaxItems.HasValue)
                resultList = resultList.Take(MaxItems.Value);

            return resultList.ToList();
        }

        #endregion
    }
}
