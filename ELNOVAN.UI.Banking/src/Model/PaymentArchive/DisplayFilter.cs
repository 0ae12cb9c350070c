/*
 * A payment archive filter that only carries a filter type and a display name for the UI.
 */
using System;
using System.Runtime.Serialization;

using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Banking.PaymentArchive;

namespace ELNOVAN.UI.Banking.Model.PaymentArchive
{
    [Serializable]
    [DataContract]
    public class DisplayFilter : PaymentArchiveFilterBase
    {
        public DisplayFilter(PaymentArchiveFilterType filterType, string displayName) : base(filterType)
        {
            DisplayName = displayName;
        }

        public string DisplayName { get; private set; }

        /// <summary>
        /// Returns the same list instance it receives, with no payments removed, so applying this
        /// filter leaves the payment set unchanged.
        /// </summary>
        public override System.Collections.Generic.List<IPayment> GetMatchingList(System.Collections.Generic.List<IPayment> zahlungList)
        {
            return zahlungList;
        }
    }
}
