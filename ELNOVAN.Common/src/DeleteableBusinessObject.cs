using System.ComponentModel.DataAnnotations;

namespace ELNOVAN.Common
{
    /// <summary>
    /// Base class for stored records that are deleted logically: DeleteTS and DeleteUser mark a
    /// record as deleted while it stays in the table.
    /// </summary>
    [System.Serializable]
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class DeleteableBusinessObject : UpdateableOnlyBusinessObject
    {
        private System.Nullable<System.DateTime> deleteTS;
        [DataType(DataType.DateTime)]
        [System.Runtime.Serialization.DataMember]
        public System.Nullable<System.DateTime> DeleteTS
        {
            get { return deleteTS; }
            set
            {
                Set(() => DeleteTS, ref deleteTS, value);
            }
        }

        private string deleteUser;
        [StringLength(30)]
        [System.Runtime.Serialization.DataMember]
        public string DeleteUser
        {
            get { return deleteUser; }
            set
            {
                Set(() => DeleteUser, ref deleteUser, value);
            }
        }
    }
}
