/*
 * Bundles usage figures for one office: its mandants, users and house banks with contracts, plus
 * several counts. Only Office, Mandants, Users and HausbankWithContracts carry DataMember, so the
 * data contract serializer leaves out the integer counts, and they arrive as zero.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ELNOVAN.Common.Banking;
namespace ELNOVAN.Common.Management
{
    [DataContract]
    public class TreuhandstelleAppsUsageDataItem
    {
        [DataMember]
        public Office Office { get; set; }
        [DataMember]
        public List<Mandant> Mandants { get; set; }
        public int MandantCount { get; set; }
        public int DemoMandantCount { get; set; }
        public int LicenseCount { get; set; }


        public int ClientCount { get; set; }
        public int ClientCountKmu { get; set; }
        public int LicenseCountKmu { get; set; }
        public int AdministrativeClientCount { get; set; }
        public int ClxNovaCount { get; set; }
        [DataMember]
        public List<User> Users { get; set; }
        [DataMember]
        public List<Hausbank> HausbankWithContracts { get; set; }
    }
}
