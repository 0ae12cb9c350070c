/*
 * Names four value types with explicit numbers 0 to 3, which stay fixed if the members are
 * reordered.
 */
namespace ELNOVAN.Common
{
    public enum SettingsType
    {
        Int32 = 0,
        Int64 = 1,
        Byte = 2,
        String = 3
    }
}
