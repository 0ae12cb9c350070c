/*
 * A bank group that pairs a numeric id with a name, both set once in the constructor through the
 * private setters, which pass them to the inherited Set.
 */
using ELNOVAN.Common;

namespace ELNOVAN.UI.Banking.Model
{
    public class BankGroup : BindableBase
    {
        private int id;
        private string name;

        public BankGroup(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public int Id
        {
            get => id;
            private set => Set(() => Id, ref id, value);
        }

        public string Name
        {
            get => name;
            private set => Set(() => Name, ref name, value);
        }
    }
}
