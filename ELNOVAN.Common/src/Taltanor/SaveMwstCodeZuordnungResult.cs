/*
 * Carries the outcome of saving VAT code mappings: a success flag and the mappings reported as
 * invalid. Both values are set only in the constructor through private setters that go through
 * BindableBase Set, and both are serialized as data contract members.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ELNOVAN.Common.Taltanor
{
    [DataContract]
    public class SaveMwstCodeZuordnungResult : BindableBase
    {
        private bool isSuccess;
        private List<MwstCodeZuordnung> invalidCodes;

        public SaveMwstCodeZuordnungResult(bool isSuccess, List<MwstCodeZuordnung> invalidCodes)
        {
            this.IsSuccess = isSuccess;
            this.InvalidCodes = invalidCodes;
        }

        [DataMember]
        public bool IsSuccess
        {
            get { return this.isSuccess; }
            private set
            {
                Set(() => IsSuccess, ref isSuccess, value);
            }
        }

        [DataMember]
        public List<MwstCodeZuordnung> InvalidCodes
        {
            get { return this.invalidCodes; }
            private set
            {
                Set(() => InvalidCodes, ref invalidCodes, value);
            }
        }
    }
}
