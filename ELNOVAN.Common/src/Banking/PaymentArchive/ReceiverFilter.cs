/*
 * Narrows payments to those whose address name contains the Receiver text, ignoring case.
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
    public class ReceiverFilter : PaymentArchiveFilterBase
    {
        #region Constructor

        public ReceiverFilter(string receiver)
            : base(PaymentArchiveFilterType.Receiver)
        {
            Receiver = receiver;
        }

        #endregion

        #region Properties

        [DataMember]
        public string Receiver { get; private set; }

        #endregion

        #region Methods

        public override List<IPayment> GetMatchingList(List<IPayment> zahlungList)
        {
            // A blank or null Receiver disables the filter and returns the very list passed in
            // rather than a copy.
            if (string.IsNullOrWhiteSpace(Receiver))
                return zahlungList;

            // Both sides are lowered with the current culture before a substring test, so Receiver
            // "bau" matches the name "Neubau AG".
            var lowerReceiver = Receiver.ToLower();
            return zahlungList.Where(zahlung => zahlung.PaymentAddress.Name.ToLower().Contains(lowerReceiver)).ToList();
        }

        #endregion
    }
}
