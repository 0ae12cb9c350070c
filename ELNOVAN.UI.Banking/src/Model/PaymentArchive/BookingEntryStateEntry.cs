/*
 * A payment archive choice that pairs a display text with the BookingEntryState it selects. Both
 * values are set once in the constructor through private setters.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Banking.PaymentArchive;

namespace ELNOVAN.UI.Banking.Model.PaymentArchive
{
    public class BookingEntryStateEntry : BindableBase
    {
        private string displayName;
        private BookingEntryState state;

        public BookingEntryStateEntry(string displayName, BookingEntryState state)
        {
            DisplayName = displayName;
            State = state;
        }

        public string DisplayName
        {
            get => displayName;
            private set => Set(() => DisplayName, ref displayName, value);
        }

        public BookingEntryState State
        {
            get => state;
            private set => Set(() => State, ref state, value);
        }
    }
}
