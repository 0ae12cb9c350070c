/*
 * A payment charge option made of a numeric id and a localized display name. GetAllList supplies
 * the fixed set of charge choices.
 */
using System.Collections.Generic;

using ELNOVAN.Common;
using ELNOVAN.UI.Banking.Localization;

namespace ELNOVAN.UI.Banking.Model
{
    public class PaymentCharge : BindableBase
    {
        private int id;
        private string displayName;

        public PaymentCharge(int id, string displayName)
        {
            Id = id;
            DisplayName = displayName;
        }

        public int Id
        {
            get => id;
            private set => Set(() => Id, ref id, value);
        }

        public string DisplayName
        {
            get => displayName;
            private set => Set(() => DisplayName, ref displayName, value);
        }

        /// <summary>
        /// Builds a new list on each call. Id 0 stands for shared charges, 1 for charges to the
        /// sender and 2 for charges to the receiver. Code that matches a selection by Id relies on
        /// these numbers, so they must stay stable.
        /// </summary>
        public static List<PaymentCharge> GetAllList()
        {
            return new List<PaymentCharge>
                   {
                       new PaymentCharge(0, BankingLocalization.PaymentChargeShared),
                       new PaymentCharge(1, BankingLocalization.PaymentChargeToSender),
                       new PaymentCharge(2, BankingLocalization.PaymentChargeToReceiver)
                   };
        }
    }
}
