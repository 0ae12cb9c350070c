/*
 * Carries whether a data pool holds data and, optionally, the time of the last DaldaRia delivery;
 * both are data members and serialized together.
 */
using System;
using System.Runtime.Serialization;

namespace ELNOVAN.Common.Betriebsdaten.Model.ImportFromDaldaRia
{
    [DataContract]
    public class HasDataOnDataPoolResult : BindableBase
    {
        private bool hasData;

        private DateTime? lastDaldaRiaDeliveryTime;

        [DataMember]
        public bool HasData
        {
            get
            {
                return hasData;
            }

            set
            {
                Set(ref hasData, value);
            }
        }

        /// <summary>
        /// Nullable, so a result can carry no time; nothing here ties a null time to HasData being
        /// false.
        /// </summary>
        [DataMember]
        public DateTime? LastDaldaRiaDeliveryTime
        {
            get
            {
                return lastDaldaRiaDeliveryTime;
            }

            set
            {
                Set(ref lastDaldaRiaDeliveryTime, value);
            }
        }
    }
}
