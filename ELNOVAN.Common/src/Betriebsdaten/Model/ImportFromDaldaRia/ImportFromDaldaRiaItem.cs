/*
 * Represents one selectable entry in a DaldaRia import list. It holds a display text, an item
 * type, a checked flag and a flag for whether the check may be changed. Only IsChecked and
 * ItemType are data members, so only the chosen types and their states travel when serialized.
 */
using System.Runtime.Serialization;

namespace ELNOVAN.Common.Betriebsdaten.Model.ImportFromDaldaRia
{
    [DataContract]
    public class ImportFromDaldaRiaItem : BindableBase
    {
        private bool isChecked;

        private bool canChangeChecked;

        private string displayText;

        private ImportFromDaldaRiaItemType itemType;

        /// <summary>
        /// Both flags default to true, so an item built without them is checked and editable.
        /// </summary>
        public ImportFromDaldaRiaItem(string displayText, ImportFromDaldaRiaItemType itemType, bool isChecked = true, bool canChangeChecked = true)
        {
            DisplayText = displayText;
            ItemType = itemType;
            IsChecked = isChecked;
            CanChangeChecked = canChangeChecked;
        }

        /// <summary>
        /// Setting IsChecked is not blocked when CanChangeChecked is false; the class only stores
        /// that flag.
        /// </summary>
        [DataMember]
        public bool IsChecked
        {
            get
            {
                return isChecked;
            }

            set
            {
                Set(ref isChecked, value);
            }
        }

        /// <summary>
        /// Not a data member, so after data contract deserialization, which skips constructors,
        /// this reads false and DisplayText reads null.
        /// </summary>
        public bool CanChangeChecked
        {
            get
            {
                return canChangeChecked;
            }

            set
            {
                Set(ref canChangeChecked, value);
            }
        }

        public string DisplayText
        {
            get
            {
                return displayText;
            }

            set
            {
                Set(ref displayText, value);
            }
        }

        [DataMember]
        public ImportFromDaldaRiaItemType ItemType
        {
            get
            {
                return itemType;
            }

            set
            {
                Set(ref itemType, value);
            }
        }
    }
}
