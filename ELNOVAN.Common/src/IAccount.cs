/*
 * Declares account data: KontoNr, Description and IsParent can be set, while AccountText and
 * IsTitle are read-only.
 */
namespace ELNOVAN.Common
{
    public interface IAccount
    {
        string KontoNr { get; set; }
        string Description { get; set; }
        string AccountText { get; }
        bool IsParent { get; set; }
        bool IsTitle { get; }
    }
}
