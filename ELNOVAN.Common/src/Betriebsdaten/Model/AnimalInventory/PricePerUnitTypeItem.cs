/*
 * Pairs a PricePerUnitType value with an integer Id and a DisplayName, all three set once in the
 * constructor and read-only from outside.
 */
namespace ELNOVAN.Common.Betriebsdaten.Model.AnimalInventory
{
    public class PricePerUnitTypeItem : BindableBase
    {
        private int id;

        private string displayName;

        private PricePerUnitType type;

        /// <summary>
        /// Assigns through the private setters, so each value passes through the inherited Set
        /// helper; the constructor is the only writer shown, which fixes all three values for the
        /// item's life.
        /// </summary>
        public PricePerUnitTypeItem(PricePerUnitType type, int id, string displayName)
        {
            Id = id;
            Type = type;
            DisplayName = displayName;
        }

        public int Id
        {
            get
            {
                return id;
            }

            private set
            {
                Set(() => Id, ref id, value);
            }
        }

        public string DisplayName
        {
            get
            {
                return displayName;
            }

            private set
            {
                Set(() => DisplayName, ref displayName, value);
            }
        }

        /// <summary>
        /// The same type value may appear with different ids or display names; the class does not
        /// check uniqueness.
        /// </summary>
        public PricePerUnitType Type
        {
            get
            {
                return type;
            }

            private set
            {
                Set(() => Type, ref type, value);
            }
        }
    }
}
