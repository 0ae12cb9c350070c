/*
 * The values 0 and 5 match CostUnitType's Allgemein and DaldaRia. Unknown is -1.
 */
namespace ELNOVAN.Common.Enums
{
    public enum DivisorKostenkontoTypeEnum
    {
        Unknown = -1,
        Globaldivisor = 0,
        Kostenträger = 5
    }
}
