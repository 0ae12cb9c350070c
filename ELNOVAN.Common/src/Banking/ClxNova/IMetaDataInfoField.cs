/*
 * Declares a single read-only text property, InfoText, that each implementing type supplies.
 */
namespace ELNOVAN.Common.Banking.ClxNova
{
    public interface IMetaDataInfoField
    {
        string InfoText { get; }
    }
}
