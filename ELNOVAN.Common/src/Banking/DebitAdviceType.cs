/*
 * Numbers debit advice kinds from 100 to 105. The second group of names are aliases with equal
 * values, so they compare and convert exactly like the first group.
 */
namespace ELNOVAN.Common.Banking
{
    public enum DebitAdviceType
    {
        /// <summary>
        /// Because numbering starts at 100, default(DebitAdviceType), which is 0, matches no named
        /// member.
        /// </summary>
        None = 100,
        DebitAdviceCndBatchBooking = 101,
        DebitAdviceCwdBatchBooking = 102,
        DebitAdviceNoaBatchBooking = 103,
        DebitAdviceSia = 104,
        DebitAdviceNoa = 105,

        // Names used by the banking screens
        Standard = None,
        CndBatchbooking = DebitAdviceCndBatchBooking,
        CwdBatchbooking = DebitAdviceCwdBatchBooking,
        NoaSammelbuchung = DebitAdviceNoaBatchBooking,
        SIA = DebitAdviceSia,
        NOA = DebitAdviceNoa
    }
}
