/*
 * A transmission format made of a string id and a display name. The constants hold the ids for ISO
 * 20022 and DTA.
 */
using ELNOVAN.Common;

namespace ELNOVAN.UI.Banking.Model
{
    public class UebermittlungsFormat : BindableBase
    {
        /// <summary>
        /// The constructor does not check id against these constants; any string is stored.
        /// </summary>
        public const string IsoId = "ISO20022";
        public const string DtaId = "DTA";

        private string id;
        private string name;

        public UebermittlungsFormat(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Id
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
