using System;
using System.Runtime.Serialization;

namespace ELNOVAN.Common.Management
{
    /// <summary>
    /// Whether the inventory of the current Mandant was imported before.
    /// </summary>
    [Serializable]
    [DataContract]
    public class InventarDataResult
    {
        [DataMember]
        public bool IsImportedBefore { get; set; }

        public override string ToString()
        {
            return IsImportedBefore.ToString();
        }
    }

    /// <summary>
    /// Whether the bookings and banking data of a Mandant were imported before.
    /// </summary>
    [Serializable]
    [DataContract]
    public class BookingBankingDataResult
    {
        [DataMember]
        public bool IsImportedBefore { get; set; }

        public override string ToString()
        {
            return IsImportedBefore.ToString();
        }
    }
}
