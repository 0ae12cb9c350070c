/*
 * A debit advice option pairs a DebitAdviceType with a localized description. The class supplies
 * the fixed list of choices and a check that an entry is usable.
 */
using System.Collections.Generic;

using ELNOVAN.Common;
using ELNOVAN.Common.Banking;

namespace ELNOVAN.UI.Banking.Model
{
    public class DebitAdvice : BindableBase
    {
        private DebitAdviceType type;
        private string description;

        public DebitAdvice(DebitAdviceType type, string description)
        {
            Type = type;
            Description = description;
        }

        public DebitAdviceType Type
        {
            get => type;
            set => Set(() => Type, ref type, value);
        }

        public string Description
        {
            get => description;
            set => Set(() => Description, ref description, value);
        }

        /// <summary>
        /// Returns a new list on every call, with six entries in this fixed order, each paired with
        /// its localized text, so changes made by one caller do not reach another.
        /// </summary>
        public static List<DebitAdvice> ConvertToBelastungsAnzeigeList()
        {
            return new List<DebitAdvice>
                   {
                       new DebitAdvice(DebitAdviceType.Standard, Localization.BankingLocalization.DebitAdviceDefault),
                       new DebitAdvice(DebitAdviceType.CndBatchbooking, Localization.BankingLocalization.DebitAdviceCndBatchBooking),
                       new DebitAdvice(DebitAdviceType.CwdBatchbooking, Localization.BankingLocalization.DebitAdviceCwdBatchBooking),
                       new DebitAdvice(DebitAdviceType.NoaSammelbuchung, Localization.BankingLocalization.DebitAdviceNoaBatchBooking),
                       new DebitAdvice(DebitAdviceType.SIA, Localization.BankingLocalization.DebitAdviceSia),
                       new DebitAdvice(DebitAdviceType.NOA, Localization.BankingLocalization.DebitAdviceNoa)
                   };
        }

        /// <summary>
        /// The argument must not be null. The entry counts as valid only when its description is
        /// not blank and its Type is zero or higher, so an entry with a whitespace description, or
        /// a negative value cast to the enum, returns false.
        /// </summary>
        public static bool CheckBelastungsAnzeige(DebitAdvice debitAdvice)
        {
            return !string.IsNullOrWhiteSpace(debitAdvice.Description) && debitAdvice.Type >= 0;
        }
    }
}
