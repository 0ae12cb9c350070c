/*
 * A list entry that pairs the display text shown to the user with the Hausbank it stands for. Both
 * values are fixed at construction through the private setters.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;

namespace ELNOVAN.UI.Banking.Model
{
    public class HausbankListItem : BindableBase
    {
        private Hausbank hausbank;
        private string displayName;

        public HausbankListItem(string displayName, Hausbank hausbank)
        {
            DisplayName = displayName;
            Hausbank = hausbank;
        }

        public Hausbank Hausbank
        {
            get => hausbank;
            private set => Set(() => Hausbank, ref hausbank, value);
        }

        public string DisplayName
        {
            get => displayName;
            private set => Set(() => DisplayName, ref displayName, value);
        }
    }
}
