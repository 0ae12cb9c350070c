/*
 * A Hausbank kind made of a numeric id and a name. The two constants give the known ids for bank
 * and post.
 */
using ELNOVAN.Common;

namespace ELNOVAN.UI.Banking.Model
{
    public class HausbankType : BindableBase
    {
        /// <summary>
        /// The constructor does not limit id to these two values; any int is stored.
        /// </summary>
        public const int BankId = 1;
        public const int PostId = 2;

        private int id;
        private string name;

        public HausbankType(int id, string name)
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
