/*
 * Payment file formats. Unknown is 0, so an unset value reads as Unknown.
 */
namespace ELNOVAN.Common.Enums
{
    public enum ZahlungsFormat
    {
        Unknown = 0,
        DTA = 1,
        EZAG = 2
    }
}
