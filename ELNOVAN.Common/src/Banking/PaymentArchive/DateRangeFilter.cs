/*
 * Keeps payments whose stack transmission dates reach the From–To range. Each bound is checked
 * against the payment's stacks on its own.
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
    public class DateRangeFilter : PaymentArchiveFilterBase
    {
        #region Constructor

        public DateRangeFilter(DateTime from, DateTime to)
            : base(PaymentArchiveFilterType.DateRange)
        {
            From = from;
            To = to;
        }

        #endregion

        #region Properties

        [DataMember]
        public DateTime From { get; private set; }

        [DataMember]
        public DateTime To { get; private set; }

        #endregion

        #region Methods

        public override List<IPayment> GetMatchingList(List<IPayment> zahlungList)
        {
            // Different stacks may satisfy the two bounds: stacks sent on day 1 and day 60 pass a
            // range of days 30 to 45, since day 60 ≥ From and day 1 ≤ To. Both bounds are
            // inclusive, and a payment with no stacks never matches.
            return zahlungList.Where(zahlung => zahlung.PaymentStacks.Any(s => s.UebermittlungsDatum >= From) 
                && zahlung.PaymentStacks.Any(s => s.UebermittlungsDatum <= To)).ToList();
        }

        #endregion
    }
}
