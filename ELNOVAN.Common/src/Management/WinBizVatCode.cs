/*
 * Plain data holder for one VAT code record, with seven settable properties and no logic or
 * validation.
 */
namespace ELNOVAN.Common.Management
{
    public class WinBizVatCode
    {

        public string Description { get; set; }
        public string Code { get; set; }
        public int Art { get; set; }
        public decimal Satz { get; set; }

        public bool Mod { get; set; }
        public bool Aktiv { get; set; }
        public string VtCode { get; set; }
    }
}
