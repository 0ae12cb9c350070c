/*
 * Reports the outcome of a DaldaRia import. It has one overall flag plus five nullable flags, one
 * each for animal inventory, operating data, plots, surface and divisors. All six are data
 * members, and the class computes nothing from them.
 */
using System.Runtime.Serialization;

namespace ELNOVAN.Common.Betriebsdaten.Model.ImportFromDaldaRia
{
    [DataContract]
    public class ImportFromDaldaRiaResult : BindableBase
    {
        /// <summary>
        /// A plain bool, so it defaults to false and is not derived from the five part flags;
        /// setting a part to false leaves this unchanged.
        /// </summary>
        private bool importSuccessful;

        /// <summary>
        /// Each part flag has three states (true, false and null), and null is the default until a
        /// caller sets it.
        /// </summary>
        private bool? importAnimalInventorySuccessful;

        private bool? importOperatingDataSuccessful;

        private bool? importPlotsSuccessful;

        private bool? importSurfaceSuccessful;

        private bool? importDivisorsSuccessful;

        [DataMember]
        public bool ImportSuccessful
        {
            get
            {
                return importSuccessful;
            }

            set
            {
                Set(ref importSuccessful, value);
            }
        }

        /// <summary>
        /// A reader must tell null from false, for example with == true, because a null here does
        /// not count as failed or succeeded by itself.
        /// </summary>
        [DataMember]
        public bool? ImportAnimalInventorySuccessful
        {
            get
            {
                return importAnimalInventorySuccessful;
            }

            set
            {
                Set(ref importAnimalInventorySuccessful, value);
            }
        }

        [DataMember]
        public bool? ImportOperatingDataSuccessful
        {
            get
            {
                return importOperatingDataSuccessful;
            }

            set
            {
                Set(ref importOperatingDataSuccessful, value);
            }
        }

        [DataMember]
        public bool? ImportPlotsSuccessful
        {
            get
            {
                return importPlotsSuccessful;
            }

            set
            {
                Set(ref importPlotsSuccessful, value);
            }
        }

        [DataMember]
        public bool? ImportSurfaceSuccessful
        {
            get
            {
                return importSurfaceSuccessful;
            }

            set
            {
                Set(ref importSurfaceSuccessful, value);
            }
        }

        /// <summary>
        /// Like the other part flags, this one is written only through its setter and stays null
        /// when the result is built and never assigned.
        /// </summary>
        [DataMember]
        public bool? ImportDivisorsSuccessful
        {
            get
            {
                return importDivisorsSuccessful;
            }

            set
            {
                Set(ref importDivisorsSuccessful, value);
            }
        }
    }
}
