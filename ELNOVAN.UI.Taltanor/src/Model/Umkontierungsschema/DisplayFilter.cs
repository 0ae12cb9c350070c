/*
 * Pairs a filter type with the text shown for it, as a bindable item. Both values go through
 * private setters, so only the constructor can set them and they stay fixed afterwards, while
 * still routing through the base class's Set.
 */
using ELNOVAN.Common;

namespace ELNOVAN.UI.Taltanor.Model.Umkontierungsschema
{
    public class DisplayFilter : BindableBase
    {
        private DisplayFilterType displayFilterType;
        private string displayName;

        public DisplayFilter(DisplayFilterType displayFilterType, string displayName)
        {
            DisplayFilterType = displayFilterType;
            DisplayName = displayName;
        }

        public DisplayFilterType DisplayFilterType
        {
            get { return displayFilterType; }
            private set {Set(() => DisplayFilterType, ref displayFilterType, value); }
        }
        
        public string DisplayName
        {
            get { return displayName; }
            private set { Set(() => DisplayName, ref displayName, value); }
        }
    }
}
